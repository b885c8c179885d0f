/*
 * Builds the editors for details and rectangle labels: each one docks a shared colour editor and
 * one more control at the top, then writes that control's changes straight back to the label. The
 * details editor also passes each new checkbox state to an optional delegate and, when the box is
 * ticked, refreshes the label's address at once.
 */
using System;
using System.Windows.Forms;

namespace Branevik.Labels
{
    /// <summary>
    /// The editor of a details label: its colours, and whether its address follows the report.
    /// </summary>
    public class DetailsLabelEditor : UserControl
    {
        private readonly CheckBox updateAddressCheckBox = new CheckBox();

        public DetailsLabelEditor(DetailsLabel label, UpdateAddressCheckDelegate checkedDelegate)
        {
            TextLabelColorEditor colors = new TextLabelColorEditor(label);
            colors.Dock = DockStyle.Top;
            updateAddressCheckBox.Text = "Update the address from the report";
            updateAddressCheckBox.Dock = DockStyle.Top;
            // Set before the handler is attached, so loading the label's current value does not
            // write it back or call UpdateAddress.
            updateAddressCheckBox.Checked = label.UpdateAddressAutomatically;
            // Without a report there is no address to follow.
            updateAddressCheckBox.Enabled = label.Report != null;
            updateAddressCheckBox.CheckedChanged += delegate
            {
                label.UpdateAddressAutomatically = updateAddressCheckBox.Checked;
                // The delegate is optional; a null one is skipped.
                if (checkedDelegate != null)
                    checkedDelegate(updateAddressCheckBox.Checked);
                if (updateAddressCheckBox.Checked)
                    label.UpdateAddress();
            };
            Controls.Add(updateAddressCheckBox);
            Controls.Add(colors);
            // The two top-docked children sum to the editor's height, so both fit with no spare
            // space.
            Height = colors.Height + updateAddressCheckBox.Height;
        }
    }

    /// <summary>
    /// The editor of a rectangle label: its colours and the corner its pointer leaves from.
    /// </summary>
    public class RectangleLabelEditor : UserControl
    {
        public RectangleLabelEditor(RectangleLabel label)
        {
            TextLabelColorEditor colors = new TextLabelColorEditor(label);
            colors.Dock = DockStyle.Top;
            ComboBox pointer = new ComboBox();
            pointer.DropDownStyle = ComboBoxStyle.DropDownList;
            pointer.Dock = DockStyle.Top;
            // Every enum value is listed, including None, so the pointer can also be removed.
            foreach (RectangleLabelPosition position in Enum.GetValues(typeof(RectangleLabelPosition)))
                pointer.Items.Add(position);
            // Selected before subscribing, so showing the current corner does not reassign
            // LabelPosition.
            pointer.SelectedItem = label.LabelPosition;
            pointer.SelectedIndexChanged += delegate { label.LabelPosition = (RectangleLabelPosition)pointer.SelectedItem; };
            Controls.Add(pointer);
            Controls.Add(colors);
            Height = colors.Height + pointer.Height;
        }
    }
}
