/*
 * Runs a retrieval operation on a worker thread while a BusyDialog shows its progress, and blocks
 * the caller until the dialog closes. Without an owner form, the dialog gets its own message loop
 * and the worker starts only once the dialog is shown. With an owner, the dialog is shown modally
 * on the owner's UI thread, and closing the owner cancels the busy dialog. Exec may be called only
 * once per instance and returns the worker thread, which can still be running.
 */
using System;
using Branevik.Net;
using System.Threading;
using System.Windows.Forms;


namespace Branevik.Gui {

	public class BusyDialogThreadedRetriever<T> : ThreadedRetrieverBase<T> {
		private class BusyIndicatorShownHelper{
			private BusyDialogThreadedRetriever<T> retriever;
			private Thread thrd;
			public void busyIndicator_Shown(object sender, EventArgs e){
				// Starting the thread from the Shown event means the dialog and its cancel path
				// exist before any work begins.
				this.retriever.busyIndicator.Start();
				thrd.Start();
			}
			public BusyIndicatorShownHelper(BusyDialogThreadedRetriever<T> retriever, Thread thrd){
				this.retriever = retriever;
				this.thrd = thrd;
			}
		}
		
		
		public override Thread Exec() {
			if(this.hasExecuted){
				throw new ThreadedOperationException("Instances of ThreadedRetrieverBase can only be executed once.");
			}else{
				this.hasExecuted = true;
			}
			if(this.owner == null){
				return this.OwnerlessExec();
			} else {
				return this.WithOwnerExec();
			}
		}
		
		
		private Thread OwnerlessExec(){
			ThreadStart operation = new ThreadStart(this.ThreadExec);
			Thread thrd = new Thread( operation );
			
			BusyDialogThreadedRetriever<T>.BusyIndicatorShownHelper helper = new BusyDialogThreadedRetriever<T>.BusyIndicatorShownHelper(this, thrd);

			this.busyIndicator.Shown += new EventHandler(helper.busyIndicator_Shown);
			// Blocks on the dialog's message loop until the dialog closes, so the returned thread
			// may still be finishing.
			Application.Run(this.busyIndicator);		
			return thrd;
		}
		
		private Thread WithOwnerExec(){
			FormClosingEventHandler ownerIsClosingDelegate = new FormClosingEventHandler(this.owner_FormClosing);
			this.owner.FormClosing += ownerIsClosingDelegate;
			
			try{
				ShowDialogMethod showBusyIndicator = new ShowDialogMethod(this.busyIndicator.ShowDialog);
				object[] showDialogParams = {this.owner};
				IAsyncResult showInfo = this.owner.BeginInvoke(showBusyIndicator, showDialogParams);
				
				this.busyIndicator.Start();
				ThreadStart operation = new ThreadStart(this.ThreadExec);
				Thread thrd = new Thread( operation );
				thrd.Start();
				
				// Waits until the modal dialog, queued onto the owner's thread by BeginInvoke, has
				// been closed.
				this.owner.EndInvoke(showInfo);
				return thrd;
			}finally{
				// The handler is removed so that a later owner close no longer cancels this
				// retrieval. A disposed owner is skipped.
				if( !this.owner.IsDisposed ){
					this.owner.FormClosing -= ownerIsClosingDelegate;
				}
			}
		}
		
		
		private void owner_FormClosing(object sender, FormClosingEventArgs e){
			this.busyIndicator.Cancel();
		}
		
		private readonly Form owner;
		private readonly BusyDialog busyIndicator;

		
		public BusyDialogThreadedRetriever(Form owner, BusyDialog busyIndicator, ArglessGenericMethod<T> op) : base(op, busyIndicator.Progress) {
			this.owner = owner;
			this.busyIndicator = busyIndicator;
		}
	}
}
