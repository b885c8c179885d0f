/*
 * Downloads update information to a temporary file and deserializes it as UpdateData. Network and
 * format failures become an error message instead of an exception. Exactly one of Data and Error
 * is set, and HasError tells which.
 */
using System;
using System.IO;
using System.Net;
using System.Xml.Serialization;

namespace Branevik.Net
{
    /// <summary>
    /// The update information fetched from a URL, or the reason it could not be had.
    /// </summary>
    public class UpdateDataContainer
    {
        public readonly UpdateData Data;
        public readonly string Error;

        public bool HasError
        {
            get { return Error != null; }
        }

        private UpdateDataContainer(UpdateData data, string error)
        {
            Data = data;
            Error = error;
        }

        public static UpdateDataContainer RetrieveUpdateData(string url, UrlDownloader downloader)
        {
            // GetTempFileName creates an empty file on disk, which the finally block deletes
            // whether parsing succeeds or throws. XmlSerializer reports malformed or mismatched
            // XML as InvalidOperationException, which is caught below. Any other exception still
            // propagates.
            string file = Path.GetTempFileName();
            try
            {
                downloader.DownloadToFile(url, file);
                using (FileStream stream = File.OpenRead(file))
                    return new UpdateDataContainer((UpdateData)new XmlSerializer(typeof(UpdateData)).Deserialize(stream), null);
            }
            catch (WebException e)
            {
                return new UpdateDataContainer(null, "The update information could not be retrieved: " + e.Message);
            }
            catch (InvalidOperationException e)
            {
                return new UpdateDataContainer(null, "The update information could not be read: " + e.Message);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
