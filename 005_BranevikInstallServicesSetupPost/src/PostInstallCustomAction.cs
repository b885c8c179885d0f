/*
 * After the base installer runs, reads five settings from the "Temp" section of the INI file whose
 * path Helper supplies, joins each product name onto the web application path, and writes one .bas
 * integration file per product. A missing setting throws before any .bas file is written, and the
 * outer catch reports it in a dialog. A failure writing one .bas file is reported, and the
 * remaining files are still attempted.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using Branevik.Lib.Install;

namespace Branevik.Install.ServicesSetupPostInstaller
{
    /// <summary>
    /// RunInstaller(true) lets installer tools such as InstallUtil find this class and call
    /// Install.
    /// </summary>
    [RunInstaller(true)]
    public class PostInstallCustomAction : Installer
    {
        public override void Install(IDictionary stateSaver)
        {
            // The base call comes first so the installers it runs finish before the integration
            // files are written.
            base.Install(stateSaver);

            try
            {
                var traIniPath = Helper.GetTraIniPath();
                var config = new IniConfigManager(traIniPath);
                string floodName = GetTempSetting(config, "FloodName");
                string fidelityName = GetTempSetting(config, "FidelityName");
                string swiftName = GetTempSetting(config, "SwiftName");
                string locationName = GetTempSetting(config, "LocationName");
                var webAppPath = GetTempSetting(config, "WebAppPath");

                //normalize path strings
                webAppPath = Helper.RemoveTrailingSlash(webAppPath);

                //define install paths
                var floodInstallPath = String.Format("{0}\\{1}", webAppPath, floodName);
                // Each path is the web app path, a backslash, then the product name: for example,
                // C:\Web and X give C:\Web\X.
                var fidelityInstallPath =  String.Format("{0}\\{1}", webAppPath, fidelityName);
                var swiftInstallPath =  String.Format("{0}\\{1}", webAppPath, swiftName);
                var locationInstallPath =  String.Format("{0}\\{1}", webAppPath, locationName);

                //write basic script files
                WriteBasFileHelper(traIniPath, "TelneLor.exe", "telnelor.bas", fidelityName, fidelityInstallPath);
                WriteBasFileHelper(traIniPath, "TRAMap.exe", "tramap.bas", floodName, floodInstallPath);
                WriteBasFileHelper(traIniPath, "SEInt.exe", "swiftest.bas", swiftName, swiftInstallPath);
                WriteBasFileHelper(traIniPath, "TraLoc.exe", "traloc.bas", locationName, locationInstallPath);
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so a failure here shows a dialog but does not
                // fail the install.
                Helper.ShowErrorDialog("An error occurred while integrating with TRA.", ex);
            }
        }

        private string GetTempSetting(IniConfigManager config, string key)
        {
            var result = config.GetPrivateProfileString("Temp", key);

            // An empty value counts as not written; the message puts the file, section and key
            // each on its own line.
            if (result.Length == 0)
            {
                var errorMsgParams = new[] { Environment.NewLine, config.ConfigFile, "Temp", key };
                var errorMessage = String.Format("A temporary setting was not correctly written:"
                                                 + "{0}{0}File:  {1}"
                                                 + "{0}Section:  {2}"
                                                 + "{0}Key:  {3}",
                    errorMsgParams);
                throw new BranevikInstallException(errorMessage);
            }

            return result;
        }

        private void WriteBasFileHelper(string traIniPath, string exeName, string basFileName, string productName, string installDir)
        {
            try
            {
                Helper.WriteIntegrationBasFile(traIniPath, installDir, exeName, basFileName, productName);
            }
            catch (Exception ex)
            {
                // Catching here lets the caller go on to the next .bas file.
                var error = "An error ocurred while writing " + basFileName + ".";
                Helper.ShowErrorDialog(error, ex);
            }
        }

    }
}
