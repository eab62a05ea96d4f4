using System;
using System.IO;

namespace OSCChartUsercontrolOld.Files
{
    public class FilesINI
    {
        /// <summary>
        /// Reads the value of key within [section] of the INI file at path. Returns "" when the
        /// file, the section or the key is missing. Names are matched without regard to case.
        /// </summary>
        public string INIRead(string section, string key, string path)
        {
            if (!File.Exists(path))
            {
                return "";
            }
            string current = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                int equals = line.IndexOf('=');
                if (equals > 0 && string.Equals(current, section, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(equals + 1).Trim();
                }
            }
            return "";
        }
    }
}
