/*
 * Runs as an installer custom action: it reads product folder names and a web application root
 * from the Temp section of the INI file found by Helper.GetTraIniPath, joins them into install
 * paths, writes an integration .bas file for each product, then updates the Services menu. A
 * missing Temp value stops all of the integration work. A failure writing one .bas file, or the
 * menu, is shown in a dialog and the later steps still run. Errors from the integration steps are
 * shown to the user and not rethrown.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Collections;
using Branevik.Lib.Install;

namespace Branevik.Install.ServicesSetupPostInstaller
{
    /// <summary>
    /// RunInstaller(true) lets installer tooling find and run this class when the assembly is
    /// invoked as a custom action.
    /// </summary>
    [RunInstaller(true)]
    public class PostInstallCustomAction : System.Configuration.Install.Installer
    {
        public override void Install(IDictionary stateSaver)
        {
            // The base installer runs before any integration work and outside the try. Errors
            // after this point are shown in a dialog and swallowed, so they do not fail the
            // installation.
            base.Install(stateSaver);

            try
            {
                string traIniPath = Helper.GetTraIniPath();
                IniConfigManager iniConfig = new IniConfigManager(traIniPath);

                // Get settings from Temp section, as written by Setup
                string floodName = GetTempSetting(iniConfig, "FloodName");
                string fidelityName = GetTempSetting(iniConfig, "FidelityName");
                string swiftName = GetTempSetting(iniConfig, "SwiftName");
                string locationName = GetTempSetting(iniConfig, "LocationName");
                string webAppPath = GetTempSetting(iniConfig, "WebAppPath");

                // Paths are joined with a single backslash after the root passes through
                // RemoveTrailingSlash; for example, root C:\Web and name Flood give C:\Web\Flood.
                webAppPath = Helper.RemoveTrailingSlash(webAppPath);
                string floodPath = String.Format("{0}\\{1}", webAppPath, floodName);
                string fidelityPath = String.Format("{0}\\{1}", webAppPath, fidelityName);
                string swiftPath = String.Format("{0}\\{1}", webAppPath, swiftName);
                string locationPath = String.Format("{0}\\{1}", webAppPath, locationName);

                // Each helper call catches its own errors, so one failing product does not stop
                // the others or the menu update.
                WriteBasFileHelper(traIniPath, "TelneLor.exe", "telnelor.bas", fidelityName, fidelityPath);
                WriteBasFileHelper(traIniPath, "TRAMap.exe", "tramap.bas", floodName, floodPath);
                WriteBasFileHelper(traIniPath, "SEInt.exe", "swiftest.bas", swiftName, swiftPath);
                WriteBasFileHelper(traIniPath, "TraLoc.exe", "traloc.bas", locationName, locationPath);

                UpdateServicesMenu(traIniPath);
            }
            catch (Exception exc)
            {
                Helper.ShowErrorDialog("An error occurred while integrating with TRA.", exc);
            }
        }

        private string GetTempSetting(IniConfigManager config, string key)
        {
            string tempVal = config.GetPrivateProfileString("Temp", key);
            // An empty value is treated as not written by Setup. The exception skips every later
            // step and lands in the catch in Install.
            if (tempVal.Length == 0)
            {
                string[] args = new string[]
                {
                    Environment.NewLine,
                    config.ConfigFile,
                    "Temp",
                    key
                };
                // Argument {0} is the newline, used twice after the heading to leave a blank line
                // before the File, Section and Key lines.
                string errMsg = String.Format("A temporary setting was not correctly written:" +
                    "{0}{0}File:  {1}{0}Section:  {2}{0}Key:  {3}", args);
                throw new BranevikInstallException(errMsg);
            }
            return tempVal;
        }

        private void WriteBasFileHelper(string traIniPath, string exeName,
            string basFileName, string productName, string installDir)
        {
            try
            {
                Helper.WriteIntegrationBasFile(traIniPath, installDir, exeName, basFileName, productName);
            }
            catch (Exception exc)
            {
                string msg = "An error ocurred while writing " + basFileName + ".";
                Helper.ShowErrorDialog(msg, exc);
            }
        }

        private void UpdateServicesMenu(string traIniPath)
        {
            try
            {
                // These fixed names are passed no matter which folder names were read from the
                // Temp section.
                string[] productNames = new string[]
                {
                    "FloodMaps",
                    "FidelityData",
                    "SwiftEst",
                    "LocationMaps"
                };

                Helper.UpdateServicesMenu(traIniPath, productNames);
            }
            catch (Exception exc)
            {
                Helper.ShowErrorDialog("An error occurred while configuring the Services menu.", exc);
            }
        }
    }
}
