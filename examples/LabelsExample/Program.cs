// Example of the Branevik.Labels library: one label of each kind on a blank map image, the rectangle
// label selected with its editor open beside the map. The details label takes the subject's address
// from the report open in TRA when TRA runs. With a file name as argument, the map is also saved as PNG.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Branevik.Labels;
using Branevik.TraOleNet;
using Branevik.Util;

namespace Branevik.Examples
{
    public static class LabelsExample
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // The active report is read only when the other application is running. Otherwise
            // report stays null and the details label is built without it. The wrapper is disposed
            // right after the check.
            TraConfig config = new TraConfig();
            string report = null;
            using (TraOleWrapper wrap = new TraOleWrapper())
                if (wrap.IsRunning())
                    report = new TraToolkit(wrap, config).GetActiveReport();

            MessagePump pump = new MessagePump();
            RectangleLabel rectangle = new RectangleLabel(120, RectangleLabelPosition.UpperLeft);
            rectangle.Position = new Point(60, 60);
            rectangle.Text = TraAddressHelper.GetComparableTypeLabelString(ComparableType.Sale);
            rectangle.CompNumberString = "1";
            DetailsLabel details = new DetailsLabel(1f, pump, config, "Address line 1", "Address line 2", "", report, null, true);
            details.Position = new Point(380, 120);
            details.LabelPosition = new Point(330, 260);
            details.Text = TraAddressHelper.GetAddressTypeLabelString(TraAddressType.Subject);
            // A blue circle drawn into a 24 by 24 bitmap serves as the marker. Width and height 23
            // keep the circle's right and bottom edges inside the 24-pixel image.
            Bitmap marker = new Bitmap(24, 24);
            using (Graphics g = Graphics.FromImage(marker))
                g.FillEllipse(Brushes.Blue, 0, 0, 23, 23);
            ImageLabel image = new ImageLabel(marker);
            image.Position = new Point(560, 40);
            RiskmeterFloodLegendLabel legend = new RiskmeterFloodLegendLabel(640, new LegendFloodZoneData(
                "Springfield", "170604", "OUT", "NO", "X", "17167C0301F", "08/03/2021", "17167", "0012.00", "-89.650", "39.780"));
            // The legend sits at the bottom of the 640 by 480 map: its top is 480 minus the height
            // the legend needs at width 640.
            legend.Position = new Point(0, 480 - RiskmeterFloodLegendLabel.CalculateLegendHeight(640));
            // List order is paint order, so the legend is drawn first and the other labels are
            // drawn over it.
            List<AbstractLabel> labels = new List<AbstractLabel> { legend, rectangle, details, image };
            rectangle.Selected = true;

            Form form = new Form();
            form.Text = "Labels";
            form.ClientSize = new Size(900, 480);
            PictureBox map = new PictureBox();
            map.SetBounds(0, 0, 640, 480);
            map.BackColor = Color.White;
            // Each repaint of the map draws every label, and any label raising PositionableChanged
            // invalidates the map, which triggers a repaint.
            map.Paint += delegate(object sender, PaintEventArgs e) { Draw(e.Graphics, labels); };
            foreach (AbstractLabel label in labels)
                label.PositionableChanged += delegate { map.Invalidate(); };
            // The editor belongs to the selected rectangle label and is placed to the right of the
            // 640-pixel map.
            Control editor = rectangle.CreateEditor();
            editor.SetBounds(650, 10, 240, 200);
            form.Controls.Add(map);
            form.Controls.Add(editor);
            // With a file argument, a Windows Forms timer ticks on the UI thread two seconds after
            // the form is first shown. The tick writes the PNG and closes the form, which ends
            // Application.Run.
            if (args.Length > 0)
                form.Shown += delegate
                {
                    Timer save = new Timer();
                    save.Interval = 2000;
                    save.Tick += delegate { Save(labels, args[0]); form.Close(); };
                    save.Start();
                };
            Application.Run(form);
        }

        private static void Draw(Graphics g, List<AbstractLabel> labels)
        {
            // One black brush and one black pen are shared by all labels for a paint and disposed
            // afterwards.
            using (SolidBrush brush = new SolidBrush(Color.Black))
            using (Pen pen = new Pen(Color.Black))
                foreach (AbstractLabel label in labels)
                    label.Paint(g, brush, pen);
        }

        private static void Save(List<AbstractLabel> labels, string file)
        {
            // The PNG is drawn on its own white 640 by 480 bitmap, matching the map's size, rather
            // than copied from the screen.
            using (Bitmap bitmap = new Bitmap(640, 480))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    Draw(g, labels);
                }
                bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            }
        }
    }
}
