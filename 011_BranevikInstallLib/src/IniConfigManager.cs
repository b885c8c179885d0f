/*
 * Reading scans the lines in order, tracking the current section and returning at the first
 * matching key. Writing reads the whole file, changes it in memory, and writes all the lines back.
 * BranevikInstallException carries a setup error's message.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Branevik.Lib.Install
{
    /// <summary>
    /// Reads and writes an INI file: [Section] lines and key=value lines under them. Section and
    /// key names are compared without regard to case, values are trimmed, ';' starts a comment line.
    /// </summary>
    public class IniConfigManager
    {
        public readonly string ConfigFile;

        public IniConfigManager(string configFile)
        {
            ConfigFile = configFile;
        }

        /// <summary>
        /// The key's value in the section, or empty when either is absent.
        /// </summary>
        public string GetPrivateProfileString(string section, string key)
        {
            // Before any header, current is null, so keys above the first section never match.
            string current = null;
            foreach (string raw in File.ReadAllLines(ConfigFile))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    current = line.Substring(1, line.Length - 2).Trim();
                else if (string.Equals(current, section, StringComparison.OrdinalIgnoreCase) && !line.StartsWith(";"))
                {
                    // Requiring equals > 0 skips lines with an empty key, such as "=x", and lines
                    // with no '='.
                    int equals = line.IndexOf('=');
                    if (equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                        return line.Substring(equals + 1).Trim();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Sets the key in the section, adding either when absent.
        /// </summary>
        public void WritePrivateProfileString(string section, string key, string value)
        {
            List<string> lines = new List<string>(File.Exists(ConfigFile) ? File.ReadAllLines(ConfigFile) : new string[0]);
            string current = null;
            // Ends up as the index just past the section's last non-blank line, counting its
            // header; it stays -1 while the section is unseen.
            int sectionEnd = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    current = line.Substring(1, line.Length - 2).Trim();
                else if (string.Equals(current, section, StringComparison.OrdinalIgnoreCase))
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        // Only the first matching line is replaced, and it is rewritten with the
                        // caller's spelling of the key and no spaces around '='.
                        lines[i] = key + "=" + value;
                        File.WriteAllLines(ConfigFile, lines.ToArray());
                        return;
                    }
                }
                // Blank lines are not counted, so a new key goes before any blank gap. For
                // example, in "[A]", "x=1", "", "[B]", setting A's y inserts "y=1" at index 2,
                // ahead of the blank line.
                if (string.Equals(current, section, StringComparison.OrdinalIgnoreCase) && line.Length > 0)
                    sectionEnd = i + 1;
            }
            // When the section is absent, its header is appended at the end of the file and the
            // key follows directly below it.
            if (sectionEnd < 0)
            {
                lines.Add("[" + section + "]");
                sectionEnd = lines.Count;
            }
            lines.Insert(sectionEnd, key + "=" + value);
            File.WriteAllLines(ConfigFile, lines.ToArray());
        }
    }

    public class BranevikInstallException : ApplicationException
    {
        public BranevikInstallException(string message) : base(message)
        {
        }
    }
}
