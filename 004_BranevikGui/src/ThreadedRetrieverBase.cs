/*
 * Runs a parameterless delegate and keeps either its result or the exception it threw, sharing a
 * ProgressData with the display. Subclasses supply Exec, which returns a Thread; Error, HasError
 * and Result are read once the operation has finished.
 */
using Branevik.Net;

namespace Branevik.Gui
{
	/// <summary>
	/// Base concrete implementation of IThreadedRetriever.
	/// </summary>
	public abstract class ThreadedRetrieverBase<T>: IThreadedRetriever
	{
		protected readonly Branevik.Gui.ArglessGenericMethod<T> op;
		protected readonly Branevik.Gui.ProgressData progress;
		protected bool hasExecuted;
		protected System.Exception opError;
		protected T opResult;

		protected ThreadedRetrieverBase(Branevik.Gui.ArglessGenericMethod<T> op, Branevik.Gui.ProgressData progress)
		{
			this.op = op;
			this.progress = progress;
			this.opError = null;
			this.opResult = default(T);
			hasExecuted = false;
		}
				

		/// <summary>
		/// Any exception is caught into Error instead of ending the thread, and the finally sets
		/// NeedsToClose whether op succeeded or threw, so a display polling that flag can close.
		/// </summary>
		protected virtual void ThreadExec()
		{
			try
			{
				this.opResult = this.op();
			}
			catch(System.Exception e)
			{
				this.opError = e;
			}
			finally
			{
				this.progress.NeedsToClose = true;
			}
		}

		#region IThreadedRetriever
		public abstract System.Threading.Thread Exec();

		public System.Exception Error
		{
			get{return this.opError;}
		}
		public bool HasError()
		{
			return !(this.Error == null);
		}

		public bool IsCanceled()
		{
			return this.progress.Canceled;
		}

		public T Result
		{
			get{return this.opResult;}
		}
		#endregion
	}
}
