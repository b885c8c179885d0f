/*
 * Edits the border, fill and text colors of one text label through three buttons, each showing its
 * color as its background. A click opens a color dialog seeded with the label's current color and
 * the last saved custom colors. On OK the choice is written to the label and the button, and the
 * dialog's custom colors are kept in a static field shared by every editor instance. Assigning
 * Label resyncs the buttons, and a null label greys and disables them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Branevik.Labels
{
	/// <summary>
	/// A color editor for text labels
	/// </summary>
	public class TextLabelColorEditor : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Null until a dialog is first accepted; after that, each new dialog starts with these
		/// custom colors.
		/// </summary>
		private static int[] CustomColors = null;
		private AbstractTextLabel assocLabel;
		private System.Windows.Forms.Button textColorButton;
		private System.Windows.Forms.Button fillColorButton;
		private System.Windows.Forms.Button borderColorButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AbstractTextLabel Label
		{
			set
			{
				assocLabel = value;
				if (assocLabel != null)
				{
					borderColorButton.BackColor = assocLabel.BorderColor;
					fillColorButton.BackColor = assocLabel.BackgroundColor;
					textColorButton.BackColor = assocLabel.TextColor;

					EnableDisableControls(true);
				}
				else
				{
					// With no label the buttons are greyed and disabled, so the click handlers,
					// which read from assocLabel, are not reached by a user click.
					borderColorButton.BackColor = Color.Gray;
					fillColorButton.BackColor = Color.Gray;
					textColorButton.BackColor = Color.Gray;

					EnableDisableControls(false);
				}
			}
			get
			{
				return this.assocLabel;
			}
		}

		private void EnableDisableControls(bool enabled)
		{
			borderColorButton.Enabled = enabled;
			fillColorButton.Enabled = enabled;
			textColorButton.Enabled = enabled;
		}

		public TextLabelColorEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Runs after InitializeComponent because the Label setter writes to the buttons that
			// method creates.
			Label = null;
		}

		public TextLabelColorEditor(AbstractTextLabel label) : this()
		{
			Label = label;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private ColorDialog CreateColorDialog(Color oldColor)
		{
			ColorDialog ret = null;
			try
			{
				ret = new ColorDialog();

				ret.Color = oldColor;
				if (CustomColors != null)
				{
					ret.CustomColors = CustomColors;
				}

				return ret;
			}
			catch (Exception)
			{
				// If setting up the dialog throws, it is disposed before rethrowing; on success
				// the caller owns it and disposes it through using.
				if (ret != null)
				{
					ret.Dispose();
				}
				throw;
			}
		}

		private void borderColorButton_Click(object sender, System.EventArgs e)
		{
			Color curColor = assocLabel.BorderColor;

			using (ColorDialog colorDialog = CreateColorDialog(curColor))
			{
				DialogResult result = colorDialog.ShowDialog();
				if (result == DialogResult.OK)
				{
					Color selected = colorDialog.Color;
					assocLabel.BorderColor = selected;
					borderColorButton.BackColor = selected;
					// Saved only on OK, so custom colors edited in a cancelled dialog are dropped.
					CustomColors = colorDialog.CustomColors;
				}
			}
		}

		private void fillColorButton_Click(object sender, System.EventArgs e)
		{
			Color curColor = assocLabel.BackgroundColor;

			using (ColorDialog colorDialog = CreateColorDialog(curColor))
			{
				DialogResult result = colorDialog.ShowDialog();
				if (result == DialogResult.OK)
				{
					Color selected = colorDialog.Color;
					assocLabel.BackgroundColor = selected;
					fillColorButton.BackColor = selected;
					CustomColors = colorDialog.CustomColors;
				}
			}
		}

		private void textColorButton_Click(object sender, System.EventArgs e)
		{
			Color curColor = assocLabel.TextColor;

			using (ColorDialog colorDialog = CreateColorDialog(curColor))
			{
				DialogResult result = colorDialog.ShowDialog();
				if (result == DialogResult.OK)
				{
					Color selected = colorDialog.Color;
					assocLabel.TextColor = selected;
					textColorButton.BackColor = selected;
					CustomColors = colorDialog.CustomColors;
				}
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textColorButton = new System.Windows.Forms.Button();
			this.fillColorButton = new System.Windows.Forms.Button();
			this.borderColorButton = new System.Windows.Forms.Button();
			System.Windows.Forms.Label textColorLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label fillColorLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label borderColorLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// textColorLabel
			// 
			textColorLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			textColorLabel.Location = new System.Drawing.Point(32, 48);
			textColorLabel.Name = "textColorLabel";
			textColorLabel.Size = new System.Drawing.Size(80, 16);
			textColorLabel.TabIndex = 22;
			textColorLabel.Text = "Text Color";
			// 
			// textColorButton
			// 
			this.textColorButton.Location = new System.Drawing.Point(0, 48);
			this.textColorButton.Name = "textColorButton";
			this.textColorButton.Size = new System.Drawing.Size(24, 16);
			this.textColorButton.TabIndex = 19;
			this.textColorButton.Click += new System.EventHandler(this.textColorButton_Click);
			// 
			// fillColorLabel
			// 
			fillColorLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			fillColorLabel.Location = new System.Drawing.Point(32, 24);
			fillColorLabel.Name = "fillColorLabel";
			fillColorLabel.Size = new System.Drawing.Size(80, 16);
			fillColorLabel.TabIndex = 21;
			fillColorLabel.Text = "Fill Color";
			// 
			// fillColorButton
			// 
			this.fillColorButton.Location = new System.Drawing.Point(0, 24);
			this.fillColorButton.Name = "fillColorButton";
			this.fillColorButton.Size = new System.Drawing.Size(24, 16);
			this.fillColorButton.TabIndex = 18;
			this.fillColorButton.Click += new System.EventHandler(this.fillColorButton_Click);
			// 
			// borderColorLabel
			// 
			borderColorLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			borderColorLabel.Location = new System.Drawing.Point(32, 0);
			borderColorLabel.Name = "borderColorLabel";
			borderColorLabel.Size = new System.Drawing.Size(80, 16);
			borderColorLabel.TabIndex = 20;
			borderColorLabel.Text = "Border Color";
			// 
			// borderColorButton
			// 
			this.borderColorButton.Location = new System.Drawing.Point(0, 0);
			this.borderColorButton.Name = "borderColorButton";
			this.borderColorButton.Size = new System.Drawing.Size(24, 16);
			this.borderColorButton.TabIndex = 17;
			this.borderColorButton.Click += new System.EventHandler(this.borderColorButton_Click);
			// 
			// TextLabelColorEditor
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(textColorLabel);
			this.Controls.Add(this.textColorButton);
			this.Controls.Add(fillColorLabel);
			this.Controls.Add(this.fillColorButton);
			this.Controls.Add(borderColorLabel);
			this.Controls.Add(this.borderColorButton);
			this.Name = "TextLabelColorEditor";
			this.Size = new System.Drawing.Size(112, 64);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
