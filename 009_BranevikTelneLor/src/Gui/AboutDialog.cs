/*
 * A fixed-size About dialog that shows the product details and contact data passed to its public
 * constructor. The email addresses and the website appear as clickable links. The constructor
 * first builds the layout, then fills the labels. Each link label gets one link spanning its text,
 * carrying a mailto: address or the URL, and clicking it starts that target.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Branevik.TelneLor.Gui
{
	public class AboutDialog : Form
	{
		private LinkLabel urlLabel;
		private Label copyrightLabel;
		private Label versionLabel;
		private GradientLabel titleLabel;
		private Label supportLabel;
		private Label faxLabel;
		private Label salesLabel;
		private LinkLabel supportEmailLabel;
		private LinkLabel salesEmailLabel;
		private System.ComponentModel.Container components = null;


		/// <summary>
		/// Only builds the controls, so callers must use the full constructor.
		/// </summary>
		private AboutDialog()
		{
			InitializeComponent();
		}

		public AboutDialog(string productName, string productVersion, string copyright, string supportNumber, string faxNumber, string salesNumber,
			string supportEmail, string salesEmail, string url)
			: this()
		{
			this.titleLabel.Text = productName;
			this.versionLabel.Text = productVersion;
			this.copyrightLabel.Text = copyright;
			this.supportLabel.Text = supportNumber;
			this.faxLabel.Text = faxNumber;
			this.salesLabel.Text = salesNumber;

			string supportLink = "mailto:" + supportEmail;
			string salesLink = "mailto:" + salesEmail;
			SetLinkLabel(this.supportEmailLabel, supportEmail, supportLink);
			SetLinkLabel(this.salesEmailLabel, salesEmail, salesLink);
			SetLinkLabel(this.urlLabel, url, url);
		}

		private void SetLinkLabel(LinkLabel label, string visibleText, string linkText)
		{
			label.Text = visibleText;
			label.Links.Clear();
			// Clearing first leaves exactly one link from index 0 over the whole text. A null
			// visibleText throws here.
			label.Links.Add(0, visibleText.Length, linkText);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.urlLabel = new System.Windows.Forms.LinkLabel();
			this.copyrightLabel = new System.Windows.Forms.Label();
			this.versionLabel = new System.Windows.Forms.Label();
			this.supportLabel = new System.Windows.Forms.Label();
			this.faxLabel = new System.Windows.Forms.Label();
			this.salesLabel = new System.Windows.Forms.Label();
			this.supportEmailLabel = new System.Windows.Forms.LinkLabel();
			this.salesEmailLabel = new System.Windows.Forms.LinkLabel();
			this.titleLabel = new Branevik.TelneLor.Gui.GradientLabel();
			System.Windows.Forms.Button okButton;
			System.Windows.Forms.Label copyrightHeadingLabel;
			System.Windows.Forms.Label versionHeadingLabel;
			System.Windows.Forms.Label supportHeadingLabel;
			System.Windows.Forms.Label faxHeadingLabel;
			System.Windows.Forms.Label salesHeadingLabel;
			System.Windows.Forms.Label urlHeadingLabel;

			okButton = new System.Windows.Forms.Button();
			copyrightHeadingLabel = new System.Windows.Forms.Label();
			versionHeadingLabel = new System.Windows.Forms.Label();
			supportHeadingLabel = new System.Windows.Forms.Label();
			faxHeadingLabel = new System.Windows.Forms.Label();
			salesHeadingLabel = new System.Windows.Forms.Label();
			urlHeadingLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// okButton
			// 
			okButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			okButton.Location = new System.Drawing.Point(257, 210);
			okButton.Name = "okButton";
			okButton.Size = new System.Drawing.Size(72, 24);
			okButton.TabIndex = 1;
			okButton.Text = "&OK";
			okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// copyrightHeadingLabel
			// 
			copyrightHeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			copyrightHeadingLabel.Location = new System.Drawing.Point(8, 80);
			copyrightHeadingLabel.Name = "copyrightHeadingLabel";
			copyrightHeadingLabel.Size = new System.Drawing.Size(73, 24);
			copyrightHeadingLabel.TabIndex = 103;
			copyrightHeadingLabel.Text = "Copyright:";
			copyrightHeadingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// versionHeadingLabel
			// 
			versionHeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			versionHeadingLabel.Location = new System.Drawing.Point(8, 56);
			versionHeadingLabel.Name = "versionHeadingLabel";
			versionHeadingLabel.Size = new System.Drawing.Size(73, 24);
			versionHeadingLabel.TabIndex = 102;
			versionHeadingLabel.Text = "Version:";
			versionHeadingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// supportHeadingLabel
			// 
			supportHeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (System.Byte)(0));
			supportHeadingLabel.Location = new System.Drawing.Point(8, 104);
			supportHeadingLabel.Name = "supportHeadingLabel";
			supportHeadingLabel.Size = new System.Drawing.Size(73, 24);
			supportHeadingLabel.TabIndex = 109;
			supportHeadingLabel.Text = "Support:";
			supportHeadingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// faxHeadingLabel
			// 
			faxHeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (System.Byte)(0));
			faxHeadingLabel.Location = new System.Drawing.Point(8, 152);
			faxHeadingLabel.Name = "faxHeadingLabel";
			faxHeadingLabel.Size = new System.Drawing.Size(73, 24);
			faxHeadingLabel.TabIndex = 111;
			faxHeadingLabel.Text = "FAX:";
			faxHeadingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// salesHeadingLabel
			// 
			salesHeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (System.Byte)(0));
			salesHeadingLabel.Location = new System.Drawing.Point(8, 128);
			salesHeadingLabel.Name = "salesHeadingLabel";
			salesHeadingLabel.Size = new System.Drawing.Size(73, 24);
			salesHeadingLabel.TabIndex = 113;
			salesHeadingLabel.Text = "Sales:";
			salesHeadingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// urlHeadingLabel
			// 
			urlHeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (System.Byte)(0));
			urlHeadingLabel.Location = new System.Drawing.Point(8, 176);
			urlHeadingLabel.Name = "urlHeadingLabel";
			urlHeadingLabel.Size = new System.Drawing.Size(73, 24);
			urlHeadingLabel.TabIndex = 115;
			urlHeadingLabel.Text = "Website:";
			urlHeadingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// urlLabel
			// 
			this.urlLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.urlLabel.Location = new System.Drawing.Point(87, 176);
			this.urlLabel.Name = "urlLabel";
			this.urlLabel.Size = new System.Drawing.Size(242, 24);
			this.urlLabel.TabIndex = 2;
			this.urlLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.urlLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
			// 
			// copyrightLabel
			// 
			this.copyrightLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.copyrightLabel.Location = new System.Drawing.Point(87, 80);
			this.copyrightLabel.Name = "copyrightLabel";
			this.copyrightLabel.Size = new System.Drawing.Size(242, 24);
			this.copyrightLabel.TabIndex = 105;
			this.copyrightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// versionLabel
			// 
			this.versionLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.versionLabel.Location = new System.Drawing.Point(87, 56);
			this.versionLabel.Name = "versionLabel";
			this.versionLabel.Size = new System.Drawing.Size(242, 24);
			this.versionLabel.TabIndex = 104;
			this.versionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// supportLabel
			// 
			this.supportLabel.Location = new System.Drawing.Point(87, 104);
			this.supportLabel.Name = "supportLabel";
			this.supportLabel.Size = new System.Drawing.Size(97, 24);
			this.supportLabel.TabIndex = 110;
			this.supportLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// faxLabel
			// 
			this.faxLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.faxLabel.Location = new System.Drawing.Point(87, 152);
			this.faxLabel.Name = "faxLabel";
			this.faxLabel.Size = new System.Drawing.Size(242, 24);
			this.faxLabel.TabIndex = 112;
			this.faxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// salesLabel
			// 
			this.salesLabel.Location = new System.Drawing.Point(87, 128);
			this.salesLabel.Name = "salesLabel";
			this.salesLabel.Size = new System.Drawing.Size(97, 24);
			this.salesLabel.TabIndex = 114;
			this.salesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// supportEmailLabel
			// 
			this.supportEmailLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.supportEmailLabel.Location = new System.Drawing.Point(190, 104);
			this.supportEmailLabel.Name = "supportEmailLabel";
			this.supportEmailLabel.Size = new System.Drawing.Size(139, 24);
			this.supportEmailLabel.TabIndex = 116;
			this.supportEmailLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.supportEmailLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
			// 
			// salesEmailLabel
			// 
			this.salesEmailLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.salesEmailLabel.Location = new System.Drawing.Point(190, 128);
			this.salesEmailLabel.Name = "salesEmailLabel";
			this.salesEmailLabel.Size = new System.Drawing.Size(139, 24);
			this.salesEmailLabel.TabIndex = 117;
			this.salesEmailLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.salesEmailLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
			// 
			// titleLabel
			// 
			this.titleLabel.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.titleLabel.Font = new Font("Tahoma", 18f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.titleLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.titleLabel.LeftColor = System.Drawing.SystemColors.ActiveCaption;
			this.titleLabel.Location = new Point(0, 0);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.RightColor = System.Drawing.SystemColors.ActiveCaption;
			this.titleLabel.Size = new Size(343, 48);
			this.titleLabel.TabIndex = 108;
			this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// AboutDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(337, 246);
			this.ControlBox = false;
			this.Controls.Add(this.salesEmailLabel);
			this.Controls.Add(this.supportEmailLabel);
			this.Controls.Add(urlHeadingLabel);
			this.Controls.Add(this.salesLabel);
			this.Controls.Add(salesHeadingLabel);
			this.Controls.Add(this.faxLabel);
			this.Controls.Add(faxHeadingLabel);
			this.Controls.Add(this.supportLabel);
			this.Controls.Add(supportHeadingLabel);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(okButton);
			this.Controls.Add(this.urlLabel);
			this.Controls.Add(this.copyrightLabel);
			this.Controls.Add(this.versionLabel);
			this.Controls.Add(copyrightHeadingLabel);
			this.Controls.Add(versionHeadingLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.Name = "AboutDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About";
			this.ResumeLayout(false);

		}
		#endregion

		private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// LinkData is the string given to SetLinkLabel, so "mailto:a@b" opens a mail
				// client.
				Process.Start(e.Link.LinkData.ToString());
			}
			catch (Exception ex)
			{
				// A failed start is reported instead of escaping the event handler.
				Helper.HandleException(this, ex);
			}
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
