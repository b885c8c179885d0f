/*
 * Wraps a progress bar, a ProgressData record and a WinForms timer that calls a caller-supplied
 * update callback once per second. The caller drives the timer with Start and Stop. Reset restarts
 * the measurement, Cancel flags the progress data to close, and UpdateProgressBar copies the
 * current percentage onto the bar.
 */
using System;
using System.Windows.Forms;

// we want to be sure that we call BusyControlBase's Dispose
// method - so we can dispose of the progress control and timer's
// resources.
namespace Branevik.Gui
{
    public class BusyControlBase : BusyControlI, IDisposable
    {
    #region Properties
		public ProgressData Progress
		{
			get { return progressVal; }
		}

		public ProgressBar ProgressControl
		{
			get { return this.progressControlVal; }
		}

		public System.Windows.Forms.Timer RefreshTimer
		{
			get { return this.refreshTimerVal; }
		}

    #endregion // Properties

    #region Public Methods
		public void Start()
		{
			RefreshTimer.Start();
		}

		public void Stop()
		{
			RefreshTimer.Stop();
		}

		public void Reset()
		{
			// Restarts timing from now in UTC and zeroes the byte count, then drops the bar to its
			// minimum and redraws straight away instead of waiting for the next tick.
			Progress.DownloadStartTime = DateTime.UtcNow;
			Progress.DownloadedSize = 0;
			ProgressControl.Value = ProgressControl.Minimum;
			UpdateUI();
		}

		public void Cancel()
		{
			Progress.NeedsToClose = true;
			Progress.Cancel();
		}

		private void refreshTimer_Tick(object sender, System.EventArgs e)
		{
			UpdateUI();
		}

		public void UpdateProgressBar()
		{
			int progressVal = Progress.GetPercent();
			// A result of -1 means no percentage is known, so the bar shows its minimum rather
			// than being given a value outside its range.
			if (progressVal == -1)
			{
				ProgressControl.Value = ProgressControl.Minimum;
				return;
			}
			ProgressControl.Value = progressVal;
		}

		public void UpdateUI()
		{
			updateUiFunction();
			return;
		}
		#endregion // Public Methods

		#region Constructors
		public BusyControlBase(ProgressBar progressControl, MethodInvoker updateUiFunction)
		{
			this.updateUiFunction = updateUiFunction;
			this.progressControlVal = progressControl;
			this.progressVal = new ProgressData();
			ProgressControl.Step = 1;

			refreshTimerVal = new System.Windows.Forms.Timer();
			// The timer ticks once a second, and each tick only calls UpdateUI, so the callback
			// decides what is redrawn.
			RefreshTimer.Interval = 1000;
			RefreshTimer.Tick += new System.EventHandler(refreshTimer_Tick);
		}
		#endregion // Constructors

		#region Destructors
		protected void Dispose(bool disposing)
		{
			// The timer is stopped and released only on explicit disposal; the finalizer passes
			// false, so nothing is done on that path.
			if (disposing)
			{
				if (refreshTimerVal != null)
				{
					refreshTimerVal.Stop();
					refreshTimerVal.Dispose();
				}
				//...so finalize won't be run.We don't need it any more.
				GC.SuppressFinalize(this);
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}

		~BusyControlBase()
		{
			Dispose(false);
		}
		#endregion // Destructors

		#region Private Members
		private ProgressData progressVal;
		private System.Windows.Forms.ProgressBar progressControlVal;
		private System.Windows.Forms.Timer refreshTimerVal;
		private readonly MethodInvoker updateUiFunction;
		#endregion // Private Members
	}
}
