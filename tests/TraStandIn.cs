using System;
using System.IO;
using Xunit;

namespace Branevik.Tests
{
    /// <summary>
    /// Points TRA_DIR at a fresh copy of the TRA stand-in's files; the tests that use it share
    /// one collection, as TRA_DIR is the process's.
    /// </summary>
    public sealed class TraStandIn : IDisposable
    {
        public readonly string Dir;

        public TraStandIn()
        {
            Dir = CopyToTemp("TraData");
            Environment.SetEnvironmentVariable("TRA_DIR", Dir);
        }

        /// <summary>
        /// A fresh copy of a folder of the test output in a new temporary folder.
        /// </summary>
        public static string CopyToTemp(string folder)
        {
            string dir = Path.Combine(Path.GetTempPath(), folder + "-" + Guid.NewGuid().ToString("N"));
            string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder);
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string target = dir + file.Substring(source.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            return dir;
        }

        public string Report
        {
            get { return Path.Combine(Dir, "Reports", "sample.rpt"); }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TRA_DIR", null);
            Directory.Delete(Dir, true);
        }
    }

    [CollectionDefinition("TRA", DisableParallelization = true)]
    public class TraCollection
    {
    }
}
