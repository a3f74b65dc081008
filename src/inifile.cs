using System;
using System.Collections.Generic;
using System.IO;

namespace BelvaVik
{
    /// <summary>
    /// Reads and writes one Settings.ini file: [section] lines and key=value lines. Section and key
    /// names are matched without regard to case; Read gives "" for a missing file, section or key.
    /// </summary>
    public class inifile
    {
        private readonly string path;

        public inifile(string INIPath)
        {
            path = INIPath;
        }

        public string Read(string Section, string Key)
        {
            if (!File.Exists(path)) return "";
            string current = "";
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2).Trim();
                }
                else if (current.Equals(Section, StringComparison.OrdinalIgnoreCase) && line.Contains("="))
                {
                    string name = line.Substring(0, line.IndexOf('=')).Trim();
                    if (name.Equals(Key, StringComparison.OrdinalIgnoreCase)) return line.Substring(line.IndexOf('=') + 1).Trim();
                }
            }
            return "";
        }

        /// <summary>
        /// Sets Key in Section, replacing its line where it stands or adding it at the end of the
        /// section; a missing section is added at the end of the file.
        /// </summary>
        public void Write(string Section, string Key, string Value)
        {
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            string current = "";
            int sectionEnd = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2).Trim();
                    if (current.Equals(Section, StringComparison.OrdinalIgnoreCase)) sectionEnd = i + 1;
                }
                else if (current.Equals(Section, StringComparison.OrdinalIgnoreCase))
                {
                    if (line.Contains("=") && line.Substring(0, line.IndexOf('=')).Trim().Equals(Key, StringComparison.OrdinalIgnoreCase))
                    {
                        lines[i] = Key + "=" + Value;
                        File.WriteAllLines(path, lines);
                        return;
                    }
                    if (line.Length > 0) sectionEnd = i + 1;
                }
            }
            if (sectionEnd < 0)
            {
                lines.Add("[" + Section + "]");
                sectionEnd = lines.Count;
            }
            lines.Insert(sectionEnd, Key + "=" + Value);
            File.WriteAllLines(path, lines);
        }
    }
}
