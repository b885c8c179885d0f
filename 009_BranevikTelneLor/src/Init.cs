/*
 * The program entry point. It checks for updates first and starts the wizard only when
 * CheckForUpdates returns false. Before building the form, it asks a running Tra instance for its
 * version and, if that version is new enough, for the active report path. Exceptions from either
 * stage go to Helper.HandleException.
 */
using System;
using System.Windows.Forms;
using Branevik.Gui;
using Branevik.TelneLor.Gui;
using Branevik.TraOleNet;

namespace Branevik.TelneLor
{
    public static class Init
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            try
            {
                Application.EnableVisualStyles();

                AppVariables settings = new AppVariables();
                UpdateChecker uc = new UpdateChecker(settings);
                if (uc.CheckForUpdates() == false)
                {
                    RunApp(settings);
                }
            }
            catch (Exception ex)
            {
                Helper.HandleException(null, ex);
            }
        }

        private static void RunApp(AppVariables settings)
        {
            try
            {
                TraConfig tc = new TraConfig();
                string reportPath = null;
                // Starts as true, so when Tra is not running the form gets true together with a
                // null reportPath.
                bool versionCheckOk = true;

                // The wrapper is disposed before the form is created; only reportPath and
                // versionCheckOk carry past this block.
                using (TraOleWrapper tw = new TraOleWrapper())
                {
                    TraToolkit toolkit = new TraToolkit(tw, tc);
                    if (tw.IsRunning() == true)
                    {
                        // do version check
                        float traVersion = toolkit.GetTraVersionAsFloat();
                        // Example: if MinTraVersion is 3.5 and Tra reports 3.4, the check fails,
                        // no report is read, and the form receives false.
                        versionCheckOk = (traVersion >= settings.MinTraVersion);

                        if (versionCheckOk == true)
                        {
                            reportPath = toolkit.GetActiveReport();
                        }
                    }
                }

                ParentWizardForm mf = new ParentWizardForm(tc, settings, reportPath, versionCheckOk);
                Application.Run(mf);
            }
            catch (Exception ex)
            {
                Helper.HandleException(null, ex);
            }
        }
    }
}
