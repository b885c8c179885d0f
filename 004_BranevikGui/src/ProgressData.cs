/*
 * Holds download progress shared between a worker thread and a progress display: the worker writes
 * byte counts and flags, and the display reads them back as formatted text for time remaining,
 * speed, size and percent. Byte counts use Interlocked 64-bit access and the flags use locks, so
 * either side can touch them from its own thread. A total size of -1 means unknown, and every
 * elapsed-time figure is measured from DownloadStartTime.
 */
using System;

namespace Branevik.Gui
{
	/// <summary>
	/// Data for ProgressDialog.
	/// </summary>
	public class ProgressData
	{
		//volatile bools
		private volatile bool canceledValue;
		private volatile bool needsToCloseValue;
				
		//object locks
		private object canceledLock;
		private object needsToCloseLock;
		private object downloadStartTimeLock;

		//long with some specialized properties for converting to string
		private System.Int64 currentDownloadedSize;
		private System.Int64 currentTotalSize;

		private System.DateTime startTime;

		public ProgressData()
		{
			canceledLock = new object();
			needsToCloseLock = new object();
			downloadStartTimeLock = this;
			// -1 marks the total size as unknown until a caller sets it; GetPercent, GetTotalSize
			// and GetTimeRemaining each check for this value.
			currentTotalSize = -1;
			startTime = DateTime.UtcNow;
		}

		public event System.Windows.Forms.MethodInvoker CancelEvent;

		#region Properties
		public System.Boolean Canceled
		{
			get
			{
				lock(this.canceledLock)
				{
					return this.canceledValue;
				}
			}
			set
			{
				lock(canceledLock)
				{
					canceledValue = value;
				}
			}
		}

		public System.Boolean NeedsToClose
		{
			get
			{
				lock(this.needsToCloseLock)
				{
					return this.needsToCloseValue;
				}
			}
			set
			{
				lock(needsToCloseLock)
				{
					needsToCloseValue = value;
				}
			}
		}

		public System.DateTime DownloadStartTime
		{
			get
			{
				lock(this.downloadStartTimeLock)
				{
					return this.startTime;
				}
			}
			set
			{
				lock(this.downloadStartTimeLock)
				{
					this.startTime = value;
				}
			}
		}
		#endregion

		/// <summary>
		/// Both flags are set before CancelEvent is raised, so handlers and any loop polling
		/// NeedsToClose already see the cancel; handlers run on the thread that called Cancel.
		/// </summary>
		public void Cancel()
		{
			this.Canceled = true;
			this.NeedsToClose = true;
			
			if(this.CancelEvent != null)
			{
				this.CancelEvent();
			}
		}

		public Int64 DownloadedSize
		{
			get
			{
				// Interlocked.Read keeps the 64-bit read atomic even in a 32-bit process, where a
				// plain long read from another thread could be torn.
				return System.Threading.Interlocked.Read(ref currentDownloadedSize);
			}
			set
			{
				System.Threading.Interlocked.Exchange(ref currentDownloadedSize, value);
			}
		}

		public Int64 TotalSize
		{
			get
			{
				return System.Threading.Interlocked.Read(ref currentTotalSize);
			}
			set
			{
				System.Threading.Interlocked.Exchange(ref currentTotalSize, value);
			}
		}

		public void SetTotalSize(System.Int64 size)
		{			
			this.TotalSize = size;
		}

		public void SetDownloadedSize(System.Int64 size)
		{
			this.DownloadedSize = size;
		}

		/// <summary>
		/// Projects the average rate so far onto the bytes left: total 1000 and downloaded 250
		/// after 10 s gives 0.04 s per byte, times 750 bytes left, so 30 s and the text "30
		/// seconds".
		/// </summary>
		public System.String GetTimeRemaining()
		{
			System.Int64 total = this.TotalSize;
			System.Int64 downloaded = this.DownloadedSize;				
			
			// Before any bytes arrive the seconds-per-byte division would be by zero, and an
			// unknown or zero total has nothing to project, so all three cases return "Unknown".
			if (downloaded == 0 || total == -1 || total == 0)
				return "Unknown";			
				
			//compute remaining seconds
			System.DateTime currentTime = DateTime.UtcNow;
			System.TimeSpan diff = currentTime - DownloadStartTime;			
			System.Int64 bytesRemaining = total - downloaded;
			
			//get number of seconds per byte
			System.Double numSeconds = diff.TotalSeconds;			
			System.Double secPerByte = numSeconds / downloaded;
			
			//multiply that by bytes remaining			
			System.Double timeRemainInSec = bytesRemaining * secPerByte;

			System.Double doubleSeconds = Math.Ceiling(timeRemainInSec);
			int seconds = Convert.ToInt32(doubleSeconds);

			System.TimeSpan timeRemaining = new System.TimeSpan(0, 0, seconds);
				
			// These are whole totals, not remainders: 3700 s gives hours 1 and mins 61, and
			// FormatTime subtracts the larger unit back out; secs is the full second count.
			int days = Convert.ToInt32(Math.Floor(timeRemaining.TotalDays));
			int hours = Convert.ToInt32(Math.Floor(timeRemaining.TotalHours));
			int mins = Convert.ToInt32(Math.Floor(timeRemaining.TotalMinutes));
			System.Int32 secs = Convert.ToInt32(Math.Ceiling(timeRemaining.TotalSeconds));

			string formattedTime = String.Empty;

			// The largest nonzero unit is chosen; zero seconds left, as when downloaded equals
			// total, gives "Done".
			if(days != 0)
			{
				formattedTime = FormatTime(days, hours, 24, "days", "hours");
			}
			else if(hours != 0)
			{
				formattedTime = FormatTime(hours, mins, 60, "hours", "minutes");
			}
			else if(mins != 0)
			{
				formattedTime = FormatTime(mins, secs, 60, "minutes", "seconds");
			}
			else if(secs != 0)
			{
				formattedTime = String.Format("{0} seconds", secs);
			}
			else
			{
				formattedTime = "Done";
			}

			return formattedTime;			
		}

		/// <summary>
		/// Shows the leftover smaller units after taking out the whole larger units, so (1, 90, 60)
		/// gives "1 minutes, 30 seconds"; the second part is dropped when the leftover is zero.
		/// </summary>
		private string FormatTime(int larger, int smaller, int smallerInLarger, string largerUnits, string smallerUnits)
		{
			string formattedTime = String.Format("{0} {1}", larger, largerUnits);

			int smallerInLargerTime = larger * smallerInLarger;
			int difference = smaller - smallerInLargerTime;

			if(difference != 0)
			{
				formattedTime = String.Format("{0}, {1} {2}", formattedTime, difference, smallerUnits);
			}
			return formattedTime;
		}

		/// <summary>
		/// Averages kilobytes of 1000 bytes over all time since DownloadStartTime, rounded to a
		/// whole number: 60000 bytes over 20 s gives "3 KB/s". Nothing downloaded or no elapsed
		/// time gives "0 KB/s".
		/// </summary>
		public System.String GetDownloadSpeed()
		{
			System.Int64 downloaded = this.DownloadedSize;
					
			System.Decimal kilobytes = Convert.ToDecimal(downloaded) / 1000;
			
			decimal	seconds = new decimal(0);
			decimal kilobytesPerSecond = new decimal(0);			
			
			if (downloaded != 0) // if we downloaded at all
			{
				System.DateTime currentTime = DateTime.UtcNow;
				System.TimeSpan diffSeconds = currentTime - DownloadStartTime;
				seconds = Convert.ToDecimal(diffSeconds.TotalSeconds);

				if(seconds != new decimal(0))
				{
					kilobytesPerSecond = decimal.Round(kilobytes / seconds, 0);
				}
			}

			return kilobytesPerSecond.ToString() + " KB/s";
		}

		/// <summary>
		/// While the count is still zero, each call moves DownloadStartTime to now, so speed and
		/// remaining time are measured from the last poll before the first bytes arrived rather
		/// than from construction.
		/// </summary>
		public System.String GetDownloadedSize()
		{			
			System.Int64 downloaded = this.DownloadedSize;

			// Example: 1234567 bytes becomes 1234.57 KB after dividing by 1000 and rounding to two
			// places.
			System.Decimal kilobytes = Convert.ToDecimal(downloaded) / 1000;
			System.Decimal kilobytesRounded = System.Decimal.Round(kilobytes, 2);
			
			// if we are starting out, reset the start time
			if (downloaded == 0)
				DownloadStartTime = DateTime.UtcNow;
									
			return kilobytesRounded.ToString() + " KB";
		}		
		
		/// <summary>
		/// Returns -1 for an unknown total, 100 for a zero total, otherwise the rounded percentage:
		/// 2500 of 10000 gives 25.
		/// </summary>
		public int GetPercent()
		{					
			System.Decimal downloaded = Convert.ToDecimal(this.DownloadedSize);
			System.Decimal total = Convert.ToDecimal(this.TotalSize);				

			if (total == -1)
				return -1;

			if(total == 0)
				return 100;

			System.Decimal percent = (downloaded / total) * 100;			
			percent = decimal.Round(percent, 0);			
			return Convert.ToInt32(percent);
		}		

		public System.String GetPercentString()
		{
			System.Int32 percent = GetPercent();

			string progress = String.Empty;

			// GetPercent's -1 for an unknown total is shown as "?" instead of a percentage.
			if(percent == -1)
				progress = "?";
			else
				progress = percent.ToString() + "%";

			return progress;
		}	

		public string GetTotalSize()
		{				
			System.Int64 total = this.TotalSize;
			
			if (total == -1)
				return "Unknown";
			
			System.Decimal kiloTotal = Convert.ToDecimal(total) / 1000;
			kiloTotal = System.Decimal.Round(kiloTotal, 2);

			return kiloTotal.ToString() + " KB";
		}		
	}
}
