using System.Windows.Forms;

namespace Branevik.Gui {
	/// <summary>
	/// The delegate for a busy control user interface.  
	/// Controls must implement this interface to be used as 
	/// a control to view a managed thread's progress.
	/// </summary>
	public interface BusyControlI {
		#region GETSET

		/// <summary>
		/// Gets the progress data.
		/// </summary>
		/// <value>
		/// The progress.
		/// </value>
		ProgressData Progress { get; }

		/// <summary>
		/// Gets the progress control.
		/// </summary>
		/// <value>
		/// The progress control.
		/// </value>
		ProgressBar ProgressControl { get; }

		/// <summary>
		/// Gets the refresh timer.
		/// </summary>
		/// <value>
		/// The refresh timer.
		/// </value>
		Timer RefreshTimer { get; }
		#endregion

		#region METHODS

		/// <summary>
		/// Starts this instance.
		/// </summary>
		void Start();

		/// <summary>
		/// Stops this instance.
		/// </summary>
		void Stop();

		/// <summary>
		/// Resets this instance.
		/// </summary>
		void Reset();

		/// <summary>
		/// Cancels this instance.
		/// </summary>
		void Cancel();

		/// <summary>
		/// Updates the progress bar.
		/// </summary>
		void UpdateProgressBar();

		/// <summary>
		/// Updates the UI.
		/// </summary>
		void UpdateUI();
		#endregion
	}
}
