using System;
using System.IO;
using Branevik.Lib.Install;

namespace Branevik.TraOleNet
{
    /// <summary>
    /// Where TRA keeps its files and where this product's map files are. TRA's folder is the
    /// environment variable TRA_DIR, else C:\TRA; its settings are tra.ini there.
    /// </summary>
    public class TraConfig
    {
        public const string DefaultAppName = "TRA";
        public readonly string TraDirectory;

        public TraConfig()
        {
            TraDirectory = Helper.GetTraDirectory();
        }

        public string IniPath
        {
            get { return Path.Combine(TraDirectory, "tra.ini"); }
        }

        /// <summary>
        /// The map files ship beside the program, one per report type.
        /// </summary>
        public string MapFileDirectory
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MapFiles"); }
        }

        /// <summary>
        /// The name the appraiser's TRA goes by ([General] AppName in tra.ini), or "TRA".
        /// </summary>
        public string GetTraAppNameOrUseDefault()
        {
            string name = File.Exists(IniPath) ? new IniConfigManager(IniPath).GetPrivateProfileString("General", "AppName") : string.Empty;
            return name.Length > 0 ? name : DefaultAppName;
        }
    }
}
