/*
 * A fixed-size wait dialog that shows downloaded size and speed, total size, time remaining and
 * percentage, and also puts the percentage in front of the window caption. Like BusyControl, it
 * forwards its lifecycle calls to a BusyControlBase built around its own progress bar, with
 * UpdateUI as the callback. Cancel comes from the button, the Escape key or the user closing the
 * window. Once the progress data reports that it needs to close, UpdateUI stops the base and
 * closes the form, and the form then disposes itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Branevik.Gui {
public class BusyDialog : Form {
		
		private Container components;
		private Label timeRemainingLabel;
		private Label totalSizeLabel;
		private Label downloadedLabel;
		private Label percentLabel;
		private ProgressBar downloadProgressBar;
		
		/// <summary>
		/// Base caption from the constructor, kept so the percentage prefix can be rebuilt on every
		/// update.
		/// </summary>
		private string caption;		
		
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
		
		private void ShowPercentageInCaption(string percentage){
			// A "?" percentage leaves the bare caption. Any other string P gives "P - caption",
			// for example "50% - Downloading update.".
			if (!percentage.Equals("?")) {
				this.Text = percentage + " - " + this.caption;
				return;
			}
			
			this.Text = this.caption;
		}
		
		private void refreshTimer_Tick(object sender, EventArgs e){
			this.UpdateUI();
		}
		
		public void UpdateUI(){
			// Closing here raises FormClosing with NeedsToClose already set, so the closing
			// handler does not cancel the operation.
			if (this.Progress.NeedsToClose) {
				this.Stop();
				this.Close();
				return;
			}

			string dwnldSiz = this.Progress.GetDownloadedSize();
			string dwnldSpd = this.Progress.GetDownloadSpeed();
			string percentage = this.Progress.GetPercentString();
			string totalSiz = this.Progress.GetTotalSize();
			string timeRemain = this.Progress.GetTimeRemaining();
			this.totalSizeLabel.Text = totalSiz;
			this.downloadedLabel.Text = string.Format("{0} at {1}", dwnldSiz, dwnldSpd);
			this.percentLabel.Text = percentage;
			this.ShowPercentageInCaption(percentage);
			this.timeRemainingLabel.Text = timeRemain;
			this.UpdateProgressBar();
		}
		
		private void cancelButton_Click(object sender, System.EventArgs e) {
			this.Cancel();
		}
		
		private void cancelButton_KeyDown(object sender, KeyEventArgs e){
			if (e.KeyCode.Equals(Keys.Escape)) {
				this.Cancel();
			}
		}
		
		private void InitializeComponent(){
			System.Windows.Forms.Button cancelButton = new System.Windows.Forms.Button();
			System.Windows.Forms.Label totalSizeTitleLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label downloadedTitleLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label timeRemainingTitleLabel = new System.Windows.Forms.Label();
			this.totalSizeLabel = new System.Windows.Forms.Label();
			this.downloadedLabel = new System.Windows.Forms.Label();
			this.downloadProgressBar = new System.Windows.Forms.ProgressBar();
			this.percentLabel = new System.Windows.Forms.Label();
			this.timeRemainingLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// cancelButton
			// 
			cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			cancelButton.Location = new System.Drawing.Point(104, 136);
			cancelButton.Name = "cancelButton";
			cancelButton.Size = new System.Drawing.Size(80, 32);
			cancelButton.TabIndex = 0;
			cancelButton.Text = "&Cancel";
			cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			cancelButton.KeyDown += new KeyEventHandler(this.cancelButton_KeyDown);
			// 
			// totalSizeLabel
			// 
			this.totalSizeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.totalSizeLabel.Location = new System.Drawing.Point(112, 40);
			this.totalSizeLabel.Name = "totalSizeLabel";
			this.totalSizeLabel.Size = new System.Drawing.Size(168, 24);
			this.totalSizeLabel.TabIndex = 3;
			this.totalSizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// totalSizeTitleLabel
			// 
			totalSizeTitleLabel.Location = new System.Drawing.Point(16, 48);
			totalSizeTitleLabel.Name = "totalSizeTitleLabel";
			totalSizeTitleLabel.Size = new System.Drawing.Size(64, 16);
			totalSizeTitleLabel.TabIndex = 4;
			totalSizeTitleLabel.Text = "Total Size";
			// 
			// downloadedLabel
			// 
			this.downloadedLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.downloadedLabel.Location = new System.Drawing.Point(112, 8);
			this.downloadedLabel.Name = "downloadedLabel";
			this.downloadedLabel.Size = new System.Drawing.Size(168, 24);
			this.downloadedLabel.TabIndex = 5;
			this.downloadedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// downloadedTitleLabel
			// 
			downloadedTitleLabel.Location = new System.Drawing.Point(16, 16);
			downloadedTitleLabel.Name = "downloadedTitleLabel";
			downloadedTitleLabel.Size = new System.Drawing.Size(72, 16);
			downloadedTitleLabel.TabIndex = 6;
			downloadedTitleLabel.Text = "Downloaded";
			// 
			// downloadProgressBar
			// 
			this.downloadProgressBar.Location = new System.Drawing.Point(8, 104);
			this.downloadProgressBar.Name = "downloadProgressBar";
			this.downloadProgressBar.Size = new System.Drawing.Size(216, 24);
			this.downloadProgressBar.TabIndex = 7;
			// 
			// percentLabel
			// 
			this.percentLabel.Location = new System.Drawing.Point(232, 112);
			this.percentLabel.Name = "percentLabel";
			this.percentLabel.Size = new System.Drawing.Size(40, 16);
			this.percentLabel.TabIndex = 8;
			// 
			// timeRemainingLabel
			// 
			this.timeRemainingLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.timeRemainingLabel.Location = new System.Drawing.Point(112, 72);
			this.timeRemainingLabel.Name = "timeRemainingLabel";
			this.timeRemainingLabel.Size = new System.Drawing.Size(168, 24);
			this.timeRemainingLabel.TabIndex = 9;
			this.timeRemainingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// timeRemainingTitleLabel
			// 
			timeRemainingTitleLabel.Location = new System.Drawing.Point(16, 80);
			timeRemainingTitleLabel.Name = "timeRemainingTitleLabel";
			timeRemainingTitleLabel.Size = new System.Drawing.Size(88, 16);
			timeRemainingTitleLabel.TabIndex = 10;
			timeRemainingTitleLabel.Text = "Time Remaining";
			// 
			// BusyDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(290, 175);
			this.Controls.Add(timeRemainingTitleLabel);
			this.Controls.Add(this.timeRemainingLabel);
			this.Controls.Add(this.percentLabel);
			this.Controls.Add(this.downloadProgressBar);
			this.Controls.Add(downloadedTitleLabel);
			this.Controls.Add(this.downloadedLabel);
			this.Controls.Add(totalSizeTitleLabel);
			this.Controls.Add(this.totalSizeLabel);
			this.Controls.Add(cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "BusyDialog";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Please Wait";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BusyDialog_FormClosed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BusyDialog_FormClosing);
			this.ResumeLayout(false);
		}
		
		private void BusyDialog_FormClosing(object sender, FormClosingEventArgs e){
			// Only a close started by the user while NeedsToClose is still unset counts as a
			// cancel.
			if (!this.Progress.NeedsToClose) {
				if(FormClosingEventArgs.Equals(e.CloseReason, CloseReason.UserClosing)) {
					this.Cancel();
				}
			}
		}
		
		private void BusyDialog_FormClosed(object sender, FormClosedEventArgs e){
			// The form disposes itself as soon as it has closed, and that also disposes the base.
			this.Dispose();
		}
		
		
		private readonly BusyControlBase baseFunctionality;
		
		
		/// <summary>
		/// Chains to the public constructor with an empty caption.
		/// </summary>
		private BusyDialog() : this(string.Empty){}
		
		public BusyDialog(string caption){
			this.InitializeComponent();
			this.caption = caption;
			this.Text = this.caption;
			
			MethodInvoker callUpdateUI = new MethodInvoker(this.UpdateUI);
			this.baseFunctionality = new BusyControlBase(this.downloadProgressBar, callUpdateUI);
			this.Reset();
		}
		
		protected override void Dispose(bool disposing){
			if( disposing ){
				if(this.baseFunctionality != null){
					this.baseFunctionality.Dispose();
				}
				if(this.components != null){
					this.components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
	}//end class BusyDialog
}
