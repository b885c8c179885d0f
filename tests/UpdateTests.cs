using System.IO;
using Branevik.Net;
using Branevik.Util;
using Xunit;

namespace Branevik.Tests
{
    public class UpdateTests
    {
        [Fact]
        public void PublishedUpdateDownloadsWithItsHash()
        {
            using (FisStandIn fis = new FisStandIn())
            {
                UpdateDataContainer container = UpdateDataContainer.RetrieveUpdateData(fis.Url + "update/TelneLorUpdate.xml", new UrlDownloader(-1));
                Assert.False(container.HasError);
                UpdateData.ProductUpdateInfo info = container.Data.GetUpdateInfo("telnelor", "BRANEVIK");
                Assert.False(info.HasUpdate("1.0.0.0"));
                Assert.True(info.HasUpdate("0.9.12.0"));
                Assert.False(container.Data.HasUpdateInfo("TelneLor", "Other"));

                string file = Path.GetTempFileName();
                long total = 0, downloaded = 0;
                UrlDownloader downloader = new UrlDownloader(5000);
                downloader.SetTotalSizeEvent += size => total = size;
                downloader.SetDownloadedSizeEvent += size => downloaded = size;
                downloader.DownloadToFile(info.UpdateUrl.Replace("http://localhost:8731/", fis.Url), file);
                Assert.Equal(new FileInfo(file).Length, total);
                Assert.Equal(total, downloaded);
                Assert.Equal(info.Sha1Base64Hash, IOUtility.Sha1HashFile(file));
                File.Delete(file);

                Assert.True(UpdateDataContainer.RetrieveUpdateData(fis.Url + "update/missing.xml", new UrlDownloader(-1)).HasError);
            }
        }
    }
}
