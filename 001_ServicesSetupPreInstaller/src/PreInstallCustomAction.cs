using System.Configuration.Install;
using Branevik.Lib.Install;
using System;
using System.Collections;

namespace ServicesSetupPreInstaller
{
    /// <summary>
    /// Pre-install Custom Action class
    /// </summary>
    [System.ComponentModel.RunInstaller(true)]
    public class PreInstallCustomAction : Installer
    {
        /// <summary>
        /// Overridden installer method for pre-install custom action.
        /// </summary>
        /// <param name="stateSaver">The installer state dictionary passed to the base install.</param>
        public override void Install(IDictionary stateSaver)
        {
            // The base install runs first; the removals below follow it, and a failure in any of
            // them never aborts the install.
            base.Install(stateSaver);

            UninstallMsiApp("Appraise-It Flood Maps", "{40003EFA-8A60-48B0-AA5B-83510DFCD2CD}");
            UninstallMsiApp("Appraise-It Street Maps", "{5057DD13-747A-48F0-9D93-C677950DC8FC}");
            UninstallMsiApp("Appraise-It Fidelity Data", "{08842943-CF83-4F6A-9D2B-741A6724470D}");

            // These reuse the same upgrade codes as the Appraise-It entries above, so each package
            // is attempted twice under its two names.
            UninstallMsiApp("RealEasy Flood Maps", "{40003EFA-8A60-48B0-AA5B-83510DFCD2CD}");
            UninstallMsiApp("RealEasy Web Maps", "{5057DD13-747A-48F0-9D93-C677950DC8FC}");
            UninstallMsiApp("RealEasy Fidelity Data", "{08842943-CF83-4F6A-9D2B-741A6724470D}");

            UninstallMsiApp("Swift Estimator Integration", "{443566B9-1381-491A-8573-259C9A4E831B}");
        }

        /// <summary>
        /// Uninstalls an MSI given the upgrade ID.
        /// </summary>
        /// <param name="productName">The display name of the product, used in the error message.</param>
        /// <param name="upgradeCode">The upgrade ID of the MSI.</param>
        private void UninstallMsiApp(string productName, string upgradeCode)
        {
            // Each removal is caught on its own, so one failed uninstall shows its dialog and the
            // remaining products are still attempted.
            try
            {
                MsiUninstaller uninstaller = new MsiUninstaller(upgradeCode);
                uninstaller.DoUninstall();
            }
            catch (Exception e)
            {
                // The product name only labels the message; removal is located by upgrade code
                // alone.
                string errMsg = string.Format("An error occurred while performing MSI uninstallation for {0}.", productName);
                Helper.ShowErrorDialog(errMsg, e);
            }
        }
    }
}
