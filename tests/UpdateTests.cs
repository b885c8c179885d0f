/*
 * Tests the update path. The first test writes the update XML into the FisStandIn data directory
 * behind a WizardHost and runs UpdateChecker, whose messages the host records as dialogs. The
 * second test reads the published XML through UpdateDataContainer, queries its product entry,
 * downloads the installer with UrlDownloader while listening to its size events, and compares the
 * file's SHA1 with the published hash.
 */
using System.IO;
using Branevik.Gui;
using Branevik.Net;
using Branevik.TelneLor;
using Branevik.Util;
using Xunit;

namespace Branevik.Tests
{
    [Collection("TRA")]
    public class UpdateTests
    {
        [Fact]
        public void StartGoesOnWithoutNewerVersionAndChecksTheDownloadedHash()
        {
            using (WizardHost host = new WizardHost())
            {
                AppVariables settings = new AppVariables();
                // A file under DataDir/www is served at Fis.Url, which is why UpdateUrl below is
                // built from host.Fis.Url plus "update/".
                string info = Path.Combine(host.Fis.DataDir, "www", "update", "TelneLorUpdate.xml");
                string entry = "<UpdateData><Product Name=\"{0}\" Company=\"{1}\" Version=\"{2}\" UpdateUrl=\"{3}update/TelneLorSetup.exe\" Sha1Base64Hash=\"{4}\" /></UpdateData>";
                // The entry carries the current product version, so no update is offered:
                // CheckForUpdates returns false, no dialog appears, and the bogus hash "x" is
                // never checked.
                File.WriteAllText(info, string.Format(entry, settings.InternalProductName, settings.VendorInfo.CompanyName, settings.ProductVersion, host.Fis.Url, "x"));
                Assert.False(new UpdateChecker(settings).CheckForUpdates());
                Assert.Empty(host.Dialogs);

                // With version 99.0 the update is offered and downloaded. The two dialogs come in
                // order, first the offer and then the failed hash check, and CheckForUpdates still
                // returns true.
                File.WriteAllText(info, string.Format(entry, settings.InternalProductName, settings.VendorInfo.CompanyName, "99.0", host.Fis.Url, "not the hash"));
                Assert.True(new UpdateChecker(settings).CheckForUpdates());
                Assert.Contains("Version 99.0 of TelneLor is available", host.Dialogs[0]);
                Assert.Contains("The hash check failed", host.Dialogs[1]);
            }
        }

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
                // The UpdateUrl in the published file carries a fixed local base, which is swapped
                // for this fis.Url so that the download reaches the running FisStandIn.
                downloader.DownloadToFile(info.UpdateUrl.Replace("http://localhost:8731/", fis.Url), file);
                // The total-size event reports the full file length, and the last downloaded-size
                // event equals it, so the downloaded figure is cumulative.
                Assert.Equal(new FileInfo(file).Length, total);
                Assert.Equal(total, downloaded);
                Assert.Equal(info.Sha1Base64Hash, IOUtility.Sha1HashFile(file));
                File.Delete(file);

                // A missing update file is reported through HasError rather than by an exception.
                Assert.True(UpdateDataContainer.RetrieveUpdateData(fis.Url + "update/missing.xml", new UrlDownloader(-1)).HasError);
            }
        }
    }
}
