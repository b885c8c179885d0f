// Stand-in for TRA, the appraisal report program, which is not here: the automation object that
// TraOleWrapper obtains by ProgId. It keeps TRA's state in tra.ini in TRA's folder (TRA_DIR, else
// C:\TRA): [General] Running, Version, ActiveReport. Each report is an ini file too: [Report] Type
// and Forms, then a section per form with its cells (number=text). It has no window.
using System;
using System.IO;
using System.Runtime.InteropServices;
using Branevik.Lib.Install;

namespace Branevik.Stubs.Tra
{
    [ComVisible(true)]
    [ProgId("TRA.Application")]
    public class TraApplication
    {
        private readonly IniConfigManager state;

        public TraApplication()
        {
            state = new IniConfigManager(Path.Combine(Helper.GetTraDirectory(), "tra.ini"));
        }

        public bool IsRunning()
        {
            return File.Exists(state.ConfigFile) && state.GetPrivateProfileString("General", "Running") == "1";
        }

        public string GetVersion()
        {
            return state.GetPrivateProfileString("General", "Version");
        }

        /// <summary>
        /// The active report's full path; empty when no report is open.
        /// </summary>
        public string GetActiveReport()
        {
            string report = state.GetPrivateProfileString("General", "ActiveReport");
            return report.Length == 0 ? report : Path.GetFullPath(Path.Combine(Path.GetDirectoryName(state.ConfigFile), report));
        }

        public string GetReportType(string report)
        {
            return Open(report).GetPrivateProfileString("Report", "Type");
        }

        public string[] GetForms(string report)
        {
            return Open(report).GetPrivateProfileString("Report", "Forms").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public string GetCell(string report, string form, int cell)
        {
            return Open(report).GetPrivateProfileString(form, cell.ToString());
        }

        public void SetCell(string report, string form, int cell, string value)
        {
            if (Array.IndexOf(GetForms(report), form) < 0)
                throw new ArgumentException("The report has no form " + form + ".");
            Open(report).WritePrivateProfileString(form, cell.ToString(), value);
        }

        /// <summary>
        /// TRA redraws the form on screen; the stand-in has no screen, so there is nothing to do.
        /// </summary>
        public void RefreshCurrentForm()
        {
        }

        private static IniConfigManager Open(string report)
        {
            if (!File.Exists(report))
                throw new FileNotFoundException("The report does not exist.", report);
            return new IniConfigManager(report);
        }
    }
}
