using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Branevik.Lib.Install
{
    public static class Helper
    {
        public static void ShowErrorDialog(string message, Exception e)
        {
            MessageBox.Show(message + Environment.NewLine + Environment.NewLine + e.Message, "Setup",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// TRA's folder: the environment variable TRA_DIR, else C:\TRA.
        /// </summary>
        public static string GetTraDirectory()
        {
            string dir = Environment.GetEnvironmentVariable("TRA_DIR");
            return string.IsNullOrEmpty(dir) ? @"C:\TRA" : dir;
        }

        /// <summary>
        /// TRA's settings file, tra.ini in TRA's folder.
        /// </summary>
        public static string GetTraIniPath()
        {
            string path = Path.Combine(GetTraDirectory(), "tra.ini");
            if (!File.Exists(path))
                throw new BranevikInstallException("TRA's settings were not found at " + path + ".");
            return path;
        }

        public static string RemoveTrailingSlash(string path)
        {
            return path.TrimEnd('\\', '/');
        }

        /// <summary>
        /// Writes the script through which TRA starts the product's exe from installDir, into the
        /// folder TRA's ini names as [General] ScriptDir (relative to the ini's folder when not rooted).
        /// </summary>
        public static void WriteIntegrationBasFile(string traIniPath, string installDir, string exeName, string basFileName, string productName)
        {
            string scriptDir = new IniConfigManager(traIniPath).GetPrivateProfileString("General", "ScriptDir");
            if (scriptDir.Length == 0)
                throw new BranevikInstallException("TRA's script folder is not set in " + traIniPath + ".");
            scriptDir = Path.Combine(Path.GetDirectoryName(traIniPath), scriptDir);
            Directory.CreateDirectory(scriptDir);
            string exePath = RemoveTrailingSlash(installDir) + "\\" + exeName;
            File.WriteAllText(Path.Combine(scriptDir, basFileName),
                "' Starts " + productName + " from TRA." + Environment.NewLine +
                "Sub Main" + Environment.NewLine +
                "    Shell \"\"\"" + exePath + "\"\"\", vbNormalFocus" + Environment.NewLine +
                "End Sub" + Environment.NewLine);
        }

        /// <summary>
        /// Puts the products on TRA's Services menu ([Services] Menu in TRA's ini, a comma-separated
        /// list), after those already there.
        /// </summary>
        public static void UpdateServicesMenu(string traIniPath, string[] productNames)
        {
            IniConfigManager ini = new IniConfigManager(traIniPath);
            List<string> menu = new List<string>(ini.GetPrivateProfileString("Services", "Menu").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            foreach (string name in productNames)
                if (!menu.Exists(m => string.Equals(m.Trim(), name, StringComparison.OrdinalIgnoreCase)))
                    menu.Add(name);
            ini.WritePrivateProfileString("Services", "Menu", string.Join(",", menu.ToArray()));
        }
    }
}
