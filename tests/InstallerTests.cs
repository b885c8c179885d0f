/*
 * Runs the setup's custom action assemblies under Mono's installutil in a scratch directory and
 * checks the files they change. RunInstallUtil copies a built project's DLLs plus
 * WindowsInstallerStandIn.dll into that directory and passes TRA_DIR and MSI_PRODUCTS_DIR through
 * the environment. It returns the captured output. The pre-install theory checks that the products
 * list is pruned, and the post-install theory checks the TRA scripts and tra.ini. The "TRA"
 * collection keeps these tests from running in parallel with the other tests in that collection.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Branevik.Tests
{
    /// <summary>
    /// Runs each custom action the way the setup does, under Mono's installutil, with the
    /// Windows Installer stand-in beside it.
    /// </summary>
    [Collection("TRA")]
    public class InstallerTests
    {
        private static string RunInstallUtil(string part, string assembly, string traDir, string msiDir)
        {
            string work = Path.Combine(Path.GetTempPath(), "install-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            // Each part is a numbered project folder three levels above the test output directory,
            // and its Debug output is what gets installed.
            string built = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", part, "bin", "Debug");
            foreach (string file in Directory.GetFiles(built, "*.dll"))
                File.Copy(file, Path.Combine(work, Path.GetFileName(file)));
            // Copied last with overwrite, so this copy replaces any DLL of the same name from the
            // build output.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WindowsInstallerStandIn.dll"), Path.Combine(work, "WindowsInstallerStandIn.dll"), true);

            // The assembly path is relative; WorkingDirectory makes it resolve inside the scratch
            // directory.
            ProcessStartInfo start = new ProcessStartInfo("mono", "/usr/lib/mono/4.5/installutil.exe " + assembly);
            start.WorkingDirectory = work;
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            // A test that needs only one of the two directories passes an empty string for the
            // other.
            start.EnvironmentVariables["TRA_DIR"] = traDir;
            start.EnvironmentVariables["MSI_PRODUCTS_DIR"] = msiDir;
            using (Process process = Process.Start(start))
            {
                // Output is read to the end before waiting, so a full pipe cannot stall the child.
                // The wait is capped at 60 seconds.
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                Directory.Delete(work, true);
                return output;
            }
        }

        [Theory]
        [InlineData("001_ServicesSetupPreInstaller")]
        [InlineData("006_ServicesSetupPreInstaller")]
        public void PreInstallRemovesTheEarlierProducts(string part)
        {
            string msi = Path.Combine(Path.GetTempPath(), "msi-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(msi);
            // products.txt from the test output is the starting list of installed products.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "products.txt"), Path.Combine(msi, "products.txt"));

            RunInstallUtil(part, "ServicesSetupPreInstaller.dll", "", msi);

            string[] left = File.ReadAllLines(Path.Combine(msi, "products.txt"));
            Directory.Delete(msi, true);
            // Only the unrelated product is left, so both pre-install parts removed the earlier
            // ones.
            Assert.Single(left);
            Assert.Contains("An unrelated product", left[0]);
        }

        [Theory]
        [InlineData("002_BranevikInstallServicesSetupPost", true)]
        [InlineData("005_BranevikInstallServicesSetupPost", false)]
        public void PostInstallIntegratesWithTra(string part, bool updatesServicesMenu)
        {
            using (TraStandIn tra = new TraStandIn())
            {
                RunInstallUtil(part, "Branevik.Install.ServicesSetupPostInstaller.dll", tra.Dir, "");

                // The telnelor script must carry the installed executable's path, and four .bas
                // scripts are expected in all.
                string script = File.ReadAllText(Path.Combine(tra.Dir, "Scripts", "telnelor.bas"));
                Assert.Contains(@"C:\Program Files\Branevik\Fidelity Data\TelneLor.exe", script);
                Assert.Equal(4, Directory.GetFiles(Path.Combine(tra.Dir, "Scripts"), "*.bas").Length);
                string ini = File.ReadAllText(Path.Combine(tra.Dir, "tra.ini"));
                // Only part 002 is expected to write the services menu line; part 005 leaves
                // tra.ini without it.
                Assert.Equal(updatesServicesMenu, ini.Contains("Menu=FloodMaps,FidelityData,SwiftEst,LocationMaps"));
            }
        }
    }
}
