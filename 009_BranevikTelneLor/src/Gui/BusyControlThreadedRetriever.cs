using System.Threading;
using System.Windows.Forms;
using Branevik.Gui;

namespace Branevik.TelneLor.Gui
{
    /// <summary>
    /// Runs the operation on a worker thread while the owner form keeps pumping messages and the
    /// status-bar BusyControl shows progress. Exec returns when the operation ends, or at once when
    /// it is cancelled (the owner closing cancels it).
    /// </summary>
    public class BusyControlThreadedRetriever<T> : ThreadedRetrieverBase<T>
    {
        private readonly Form owner;
        private readonly BusyControl busyIndicator;

        public BusyControlThreadedRetriever(Form owner, BusyControl busyIndicator, ArglessGenericMethod<T> op)
            : base(op, busyIndicator.Progress)
        {
            this.owner = owner;
            this.busyIndicator = busyIndicator;
        }

        public override Thread Exec()
        {
            if (hasExecuted)
                throw new ThreadedOperationException("Instances of ThreadedRetrieverBase can only be executed once.");
            hasExecuted = true;

            FormClosingEventHandler ownerClosing = delegate { busyIndicator.Cancel(); };
            owner.FormClosing += ownerClosing;
            Thread thrd = new Thread(ThreadExec);
            try
            {
                busyIndicator.Start();
                thrd.Start();
                while (thrd.IsAlive && !progress.Canceled)
                {
                    Application.DoEvents();
                    thrd.Join(20);
                }
            }
            finally
            {
                busyIndicator.Stop();
                owner.FormClosing -= ownerClosing;
            }
            return thrd;
        }
    }
}
