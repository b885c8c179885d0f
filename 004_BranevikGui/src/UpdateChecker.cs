/*
 * Checks a vendor update URL for a newer product version and, if the user agrees, downloads the
 * file, checks its hash and opens it. Each network step runs through a BusyDialogThreadedRetriever
 * with no owner form, so Exec blocks on a progress dialog until the work ends. Small nested
 * classes bind a UrlDownloader and its arguments into parameterless methods the retriever can
 * call. ConnectBusyDialog wires the downloader's size events and cancel into the dialog's
 * ProgressData before Exec runs. The settings supply the product name, company, current version,
 * update URL and temp directory.
 */
using System.IO;
using System.Threading;
using Branevik.Net;
using Branevik.Util;
using System;
using System.Diagnostics;
using System.Windows.Forms;


namespace Branevik.Gui {

	public class UpdateChecker {
		private class ArglessGetUpdateInfo{
			private UrlDownloader downloader;
			private string url;
			public UpdateDataContainer GetUpdateInfo(){
				return UpdateDataContainer.RetrieveUpdateData(this.url, downloader);
			}
			public ArglessGetUpdateInfo(UrlDownloader downloader, string url){
				this.downloader = downloader;
				this.url = url;
			}
		}
		
		private class ReturnNullObjectDownloadFile{
			private string updateUrl;
			private string destination;
			private UrlDownloader downloader;
			/// <summary>
			/// Returns null only to fit the retriever's generic result type; the file written to
			/// disk is the real output.
			/// </summary>
			public object DownloadFile(){
				this.downloader.DownloadToFile(this.updateUrl, this.destination);
				return null;
			}
			public ReturnNullObjectDownloadFile(string updateUrl, string destination, UrlDownloader downloader){
				this.updateUrl = updateUrl;
				this.destination = destination;
				this.downloader = downloader;
			}
		}
		
		/// <summary>
		/// Returns false only when update information is found and reports no update for the
		/// current version. Cancel, every error, a declined prompt and a started update all return
		/// true, and errors are shown in a dialog rather than thrown.
		/// </summary>
		public bool CheckForUpdates(){
			try{
				using(BusyDialog busyIndicator = new BusyDialog("Checking for updates.")){
					BusyDialogThreadedRetriever<UpdateDataContainer> updateChecker = this.GetThreadedUpdateChecker(busyIndicator);
					updateChecker.Exec();
					UpdateDataContainer updateData = updateChecker.Result;
					// Cancel is checked first, then the operation's error, then the payload's own
					// error, so a canceled run shows no message.
					if(updateChecker.IsCanceled()){
						return true;
					} else if(updateChecker.HasError()) {
						Exception e = updateChecker.Error;
						IOUtility.ShowErrorDialog(null, e.Message);
						return true;
						
					} else if( updateData.HasError ){
						IOUtility.ShowErrorDialog(null, updateData.Error);
						return true;
						
					} else {
						UpdateData d = updateData.Data;
						if( !d.HasUpdateInfo(settings.InternalProductName, settings.VendorInfo.CompanyName)){
							IOUtility.ShowErrorDialog(null, "Product update information is missing.");
							return true;
						}
						
						UpdateData.ProductUpdateInfo pu = d.GetUpdateInfo(settings.InternalProductName, settings.VendorInfo.CompanyName);
						if( !pu.HasUpdate(this.settings.ProductVersion) ){
							return false;
						}
						
						string url = pu.UpdateUrl;
						string newVersion = pu.Version;
						string sha1Base64Hash = pu.Sha1Base64Hash;						
						
						// Only an explicit Yes starts the download; any other answer falls through
						// to return true.
						using(UpdatePrompt prompt = new UpdatePrompt(this.settings.VendorInfo.ProductName, newVersion, this.settings.ProductVersion, url)){
							prompt.Text = "Update Now?";
							DialogResult res = prompt.ShowDialog();
							if( DialogResult.Equals(res, DialogResult.Yes)){
								this.DoUpdate(url, sha1Base64Hash);
								return true;
							}
						}
						return true;
					}
				}
			} catch (Exception e) {
				IOUtility.ShowErrorDialog(null, e.Message);
				return true;
			}
		}
		
		private void DoUpdate(string url, string sha1Base64Hash){
			string tempExecDir = this.settings.AppTempDataDir;
			// The parse keeps the text after the last slash, and Path.GetFileName drops anything
			// up to a backslash. So "a/b/setup.exe" yields "setup.exe", while a URL ending in a
			// slash yields an empty name, which is rejected below.
			string fileName = Path.GetFileName(this.ParseFileNameFromURL(url));
			if(fileName.Length == 0 || fileName == "." || fileName == ".."){
				throw new IOException("The update URL does not name a file.");
			}
			
			string destination = tempExecDir + "\\" + fileName;
			
			
			if(!Directory.Exists(tempExecDir)){
				Directory.CreateDirectory(tempExecDir);
			}
				
			using(BusyDialog busyIndicator = new BusyDialog("Downloading update.")){
				BusyDialogThreadedRetriever<object> updateDownloader = this.GetThreadedUpdateDownloader(busyIndicator, url, destination);
				Thread thrd = updateDownloader.Exec();
				// Exec returns once the dialog closes, but the worker may still hold the file.
				// Every failure path therefore joins the thread before deleting the partial
				// download.
				if( updateDownloader.IsCanceled()){
					thrd.Join();
					File.Delete(destination);
					return;
				} else if(updateDownloader.HasError()) {
					try{
						Exception e = updateDownloader.Error;
						IOUtility.ShowErrorDialog(null, e.Message);
						return;
					}finally{
						thrd.Join();
						File.Delete(destination);
					}
				}
				
				string sha1Hash = IOUtility.Sha1HashFile(destination);
				// The computed hash must equal the advertised string exactly; a mismatch deletes
				// the file.
				if(!sha1Hash.Equals(sha1Base64Hash)){
					try{
						string msg = string.Format("The hash check failed for the retrieved file.{0}{0}Please try again.  If the problem persists,{0}please contact technical support.", Environment.NewLine);
						IOUtility.ShowErrorDialog(null, msg);
						return;
					}finally{
						thrd.Join();
						File.Delete(destination);
					}
				}
				
				ProcessStartInfo psi = new ProcessStartInfo(destination);
				psi.UseShellExecute = true;
				// With shell execute on, the downloaded file is opened through the shell by its
				// file association.
				Process.Start(psi);
			}
		}
		
		private string ParseFileNameFromURL(string url){
			int lastSlashIndex = url.LastIndexOf("/");
			// With no slash at all, the whole string is taken as the name.
			if(lastSlashIndex < 0){return url;}
			
			// A trailing slash means there is no file part, and the empty result makes DoUpdate
			// throw.
			if(lastSlashIndex == (url.Length-1)){
				return String.Empty;
			}
			
			return url.Substring(lastSlashIndex+1);
		}
		
		private BusyDialogThreadedRetriever<UpdateDataContainer> GetThreadedUpdateChecker(BusyDialog busyIndicator){
			UrlDownloader downloader = new UrlDownloader(-1);
			ArglessGetUpdateInfo getInfo = new ArglessGetUpdateInfo(downloader, this.settings.VendorInfo.UpdateUrl);
			
			ArglessGenericMethod<UpdateDataContainer> op = new ArglessGenericMethod<UpdateDataContainer>(getInfo.GetUpdateInfo);
			BusyDialogThreadedRetriever<UpdateDataContainer> updater = new BusyDialogThreadedRetriever<UpdateDataContainer>(null, busyIndicator, op);
			// The downloader is connected here, before Exec is called, so size updates and cancel
			// reach it from the start.
			this.ConnectBusyDialog(busyIndicator.Progress, downloader);
			return updater;
		}
		
		private BusyDialogThreadedRetriever<object> GetThreadedUpdateDownloader(BusyDialog busyIndicator, string updateUrl, string setupPath){
			UrlDownloader downloader = new UrlDownloader(-1);
			ReturnNullObjectDownloadFile downloadFile = new ReturnNullObjectDownloadFile(updateUrl, setupPath, downloader);
			ArglessGenericMethod<object> op = new ArglessGenericMethod<object>(downloadFile.DownloadFile);
			
			BusyDialogThreadedRetriever<object> updater = new BusyDialogThreadedRetriever<object>(null, busyIndicator, op);
			this.ConnectBusyDialog(busyIndicator.Progress, downloader);
			return updater;
		}
		
		private void ConnectBusyDialog(ProgressData busyData, UrlDownloader downloader){
			downloader.SetTotalSizeEvent += busyData.SetTotalSize;
			downloader.SetDownloadedSizeEvent += busyData.SetDownloadedSize;

			// Raising CancelEvent on the progress data calls the downloader's Cancel.
			MethodInvoker cancel = new MethodInvoker(downloader.Cancel);
			busyData.CancelEvent += cancel;
		}	
		
		public UpdateChecker(AppVariablesBase settings){
			this.settings = settings;
		}
		
		private readonly AppVariablesBase settings;
		
	}//end class UpdateChecker
}
