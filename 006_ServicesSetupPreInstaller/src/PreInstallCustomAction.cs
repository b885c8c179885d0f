/*
 * Removes a fixed set of older MSI products while this installer runs, identifying each by an
 * upgrade code after the base installer's own Install step has run. Each removal is wrapped on its
 * own, so a failure shows an error dialog naming the product and the calls carry on with the next
 * one.
 */
using System.Configuration.Install;
using System;
using System.ComponentModel;
using Branevik.Lib.Install;

namespace ServicesSetupPreInstaller
{
    [RunInstaller(true)]
    public class PreInstallCustomAction : Installer
    {
        public override void Install(System.Collections.IDictionary stateSaver)
        {
            base.Install(stateSaver);
           
            this.UninstallMsiApp("Appraise-It Flood Maps", "{40003EFA-8A60-48B0-AA5B-83510DFCD2CD}");
            this.UninstallMsiApp("Appraise-It Street Maps", "{5057DD13-747A-48F0-9D93-C677950DC8FC}");
            this.UninstallMsiApp("Appraise-It Fidelity Data", "{08842943-CF83-4F6A-9D2B-741A6724470D}");

            // These calls reuse the upgrade codes above; only the product name, which appears in
            // any error message, differs.
            this.UninstallMsiApp("RealEasy Flood Maps", "{40003EFA-8A60-48B0-AA5B-83510DFCD2CD}");
            this.UninstallMsiApp("RealEasy Web Maps", "{5057DD13-747A-48F0-9D93-C677950DC8FC}");
            this.UninstallMsiApp("RealEasy Fidelity Data", "{08842943-CF83-4F6A-9D2B-741A6724470D}");
            this.UninstallMsiApp("Swift Estimator Integration", "{443566B9-1381-491A-8573-259C9A4E831B}");
        }

        private void UninstallMsiApp(string productName, string upgradeCode)
        {
            // Exceptions are caught here and not rethrown, so one failed uninstall neither aborts
            // Install nor skips the remaining calls.
            try
            {
                var uninstaller = new MsiUninstaller(upgradeCode);
                uninstaller.DoUninstall();
            }
            catch (Exception ex)
            {
                var message = "An error occurred while performing MSI uninstallation for " + productName + ".";
                Helper.ShowErrorDialog(message, ex);
            }
        }
    }
}
