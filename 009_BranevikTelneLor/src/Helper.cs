using System;
using System.Web.Services.Protocols;
using System.Windows.Forms;

using Branevik.Gui;
using Branevik.Net;
using Branevik.Util;

namespace Branevik.TelneLor {
  /// <summary>
  /// Utility methods for this assembly.
  /// </summary>
  public static class Helper {

    /// <summary>
    /// Connect events from the busy dialog to the URL downloader.
    /// </summary>
    /// <param name="busyData">The busy data.</param>
    /// <param name="downloader">The downloader.</param>
    internal static void ConnectBusyDialog(ProgressData busyData, UrlDownloader downloader) {
      // Progress flows from downloader to dialog and cancellation flows back, so the busy dialog
      // shows the size and the user can stop the download. Handlers are only added here, so
      // calling this twice on the same pair reports progress and cancels twice.
      downloader.SetTotalSizeEvent += busyData.SetTotalSize;
      downloader.SetDownloadedSizeEvent += busyData.SetDownloadedSize;
      busyData.CancelEvent += downloader.Cancel;
    }

    /// <summary>
    /// Handle generic exceptions.
    /// </summary>
    /// <param name="owner">The owner window.</param>
    /// <param name="e">The exception object.</param>
    internal static void HandleException(IWin32Window owner, Exception e) {
      String message = null;
      SoapException soapException = e as SoapException;
      // Only faults reported by the service get the service-error prefix; any other exception
      // shows its own message unchanged.
      if (soapException != null) {
        message = GetSoapExceptionMessage(soapException);
      }
      else {
        message = e.Message;
      }
      IOUtility.ShowErrorDialog(owner, message);
    }

    //--Private Methods
    /// <summary>
    /// Get the exception message for a SoapException.
    /// </summary>
    /// <param name="e">The exception.</param>
    /// <returns>The message.</returns>
    private static String GetSoapExceptionMessage(SoapException e) {
      return String.Format("BRANEVIK Service Error:  {0}", e.Message);
    }
  }
}
