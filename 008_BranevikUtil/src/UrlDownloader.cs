using System;
using System.IO;
using System.Net;

namespace Branevik.Net
{
    /// <summary>
    /// Receives a byte count from UrlDownloader.
    /// </summary>
    public delegate void DownloadSizeDelegate(long size);

    /// <summary>
    /// Downloads a URL to a file, reporting the total and downloaded byte counts as it goes. Cancel
    /// stops a download in progress; the partly written file is left to the caller.
    /// </summary>
    public class UrlDownloader
    {
        private readonly int timeout;
        private volatile bool canceled;

        /// <summary>
        /// Raised once the response gives the total size (-1 when the server does not say).
        /// </summary>
        public event DownloadSizeDelegate SetTotalSizeEvent;

        /// <summary>
        /// Raised after every block with the bytes downloaded so far.
        /// </summary>
        public event DownloadSizeDelegate SetDownloadedSizeEvent;

        /// <param name="timeout">Milliseconds to wait for the server, or -1 to wait without limit.</param>
        public UrlDownloader(int timeout)
        {
            this.timeout = timeout;
        }

        public void Cancel()
        {
            canceled = true;
        }

        public void DownloadToFile(string url, string destination)
        {
            WebRequest request = WebRequest.Create(url);
            request.Timeout = timeout;
            using (WebResponse response = request.GetResponse())
            using (Stream input = response.GetResponseStream())
            using (FileStream output = File.Create(destination))
            {
                if (SetTotalSizeEvent != null)
                    SetTotalSizeEvent(response.ContentLength);

                byte[] buffer = new byte[8192];
                long downloaded = 0;
                int read;
                while (!canceled && (read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, read);
                    downloaded += read;
                    if (SetDownloadedSizeEvent != null)
                        SetDownloadedSizeEvent(downloaded);
                }
            }
        }
    }
}
