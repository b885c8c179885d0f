/*
 * Shows download progress in a status strip's progress bar and label, which the host passes in,
 * and adds a cancel button as a user control. Start, Stop, Reset, Cancel and progress-bar refresh
 * are all passed through to a BusyControlBase. That base is built around the strip's progress bar,
 * takes this control's UpdateUI as its callback, and owns the ProgressData and refresh timer.
 * UpdateUI reads that ProgressData and then either stops the base or redraws the status strip
 * items.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;


namespace Branevik.Gui {
	public class BusyControl : UserControl, BusyControlI {
		
		private IContainer components;
		private Button cancelButton;
		
		public ProgressData Progress {
			get{ return this.baseFunctionality.Progress;}
		}
		
		public ProgressBar ProgressControl {
			get{ return this.baseFunctionality.ProgressControl;}
		}
		
		public Timer RefreshTimer {
			get{ return this.baseFunctionality.RefreshTimer;}
		}

		public void Start(){
			this.baseFunctionality.Start();
		}

		public void Stop(){
			this.baseFunctionality.Stop();
		}

		public void Reset(){
			this.baseFunctionality.Reset();
		}

		public void Cancel(){
			this.baseFunctionality.Cancel();
		}
		
		public void UpdateProgressBar(){
			this.baseFunctionality.UpdateProgressBar();
		}
		
		public void UpdateUI(){
			// Once the progress data asks to close, the base is stopped and nothing is redrawn.
			if (this.Progress.NeedsToClose) {
				this.Stop();
				return;
			}

			// While nothing has been downloaded, the label and bar stay hidden. Once some bytes
			// arrive, the label reads "D / T at S" for downloaded size D, total size T and speed
			// S.
			if (this.Progress.DownloadedSize != 0) {
				string totalSiz = this.Progress.GetTotalSize();
				string dwnldSiz = this.Progress.GetDownloadedSize();
				string dwnldSpd = this.Progress.GetDownloadSpeed();

				string formatted = string.Format("{0} / {1} at {2}", dwnldSiz, totalSiz, dwnldSpd);
				this.progressDescriptionLabel.Text = formatted;
				this.progressDescriptionLabel.Visible = true;
				this.ProgressControl.Visible = true;
			} else {
				this.progressDescriptionLabel.Text = string.Empty;
				this.progressDescriptionLabel.Visible = false;
				this.ProgressControl.Visible = false;
			}

			this.UpdateProgressBar();
		}
		
		private void InitializeComponent(){
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.Location = new System.Drawing.Point(224, 8);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(80, 24);
			this.cancelButton.TabIndex = 99;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// BusyControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cancelButton);
			this.Name = "BusyControl";
			this.Size = new System.Drawing.Size(316, 40);
			this.ResumeLayout(false);
		}
		
		
		private void cancelButton_Click(object sender, EventArgs e){
			this.Cancel();
		}
		
		/// <summary>
		/// Gives the cancel button focus, but only when the control already sits on a form.
		/// </summary>
		public void InitFocus(){
			if (this.ParentForm != null) {
				this.ParentForm.ActiveControl = this.cancelButton;
			}
		}

		public BusyControl(ToolStripProgressBar progressControl,  ToolStripStatusLabel progressDescriptionLabel){
			this.InitializeComponent();
			this.progressDescriptionLabel = progressDescriptionLabel;
			
			MethodInvoker callUpdateUI = new MethodInvoker(this.UpdateUI);
			// The base works on the ProgressBar inside the ToolStripProgressBar. Reset runs only
			// after the base exists, because every member forwards to it.
			this.baseFunctionality = new BusyControlBase(progressControl.ProgressBar, callUpdateUI);
			
			this.Reset();
		}
		
		
		private readonly ToolStripStatusLabel progressDescriptionLabel;
		private readonly BusyControlBase baseFunctionality;
		
		
		protected override void Dispose(bool disposing){
			if (disposing) {
				if(this.baseFunctionality != null){
					this.baseFunctionality.Dispose();
				}
				if (this.components != null) {
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
	}//end class BusyControl

}
