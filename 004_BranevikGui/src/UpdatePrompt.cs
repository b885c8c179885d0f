/*
 * Builds a fixed-size dialog saying a newer version is available and asking Yes or No. The caller
 * reads the answer from the DialogResult that ShowDialog returns. All layout is set in the
 * constructor, between SuspendLayout and ResumeLayout, using absolute pixel positions inside a 384
 * by 145 client area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace Branevik.Gui {
	/// <summary>
	/// Asks whether to download and install a newer version: Yes or No.
	/// </summary>
	public class UpdatePrompt : Form {
		private Label messageLabel;
		private LinkLabel urlLabel;
		private Button yesButton;
		private Button noButton;

		public UpdatePrompt(string productName, string newVersion, string currentVersion, string url){
			this.messageLabel = new Label();
			this.urlLabel = new LinkLabel();
			this.yesButton = new Button();
			this.noButton = new Button();
			this.SuspendLayout();

			this.messageLabel.Location = new Point(12, 12);
			this.messageLabel.Size = new Size(360, 64);
			// The placeholders are {0} product, {1} new version, {2} current version and {3} a
			// newline. {3} is used twice to leave a blank line before the question, as in "Version
			// 2.1 of X is available; you have version 2.0." followed by the question.
			this.messageLabel.Text = string.Format("Version {1} of {0} is available; you have version {2}.{3}{3}Download and install it now?",
				productName, newVersion, currentVersion, Environment.NewLine);

			this.urlLabel.Location = new Point(12, 80);
			this.urlLabel.Size = new Size(360, 20);
			this.urlLabel.Text = url;

			this.yesButton.Location = new Point(216, 110);
			this.yesButton.Size = new Size(75, 23);
			this.yesButton.Text = "&Yes";
			this.yesButton.DialogResult = DialogResult.Yes;

			this.noButton.Location = new Point(297, 110);
			this.noButton.Size = new Size(75, 23);
			this.noButton.Text = "&No";
			this.noButton.DialogResult = DialogResult.No;

			// Enter answers Yes and Escape answers No. Both buttons carry a DialogResult, so
			// clicking either one closes the dialog without a Click handler.
			this.AcceptButton = this.yesButton;
			this.CancelButton = this.noButton;
			this.ClientSize = new Size(384, 145);
			this.Controls.AddRange(new Control[] {this.messageLabel, this.urlLabel, this.yesButton, this.noButton});
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
	}
}
