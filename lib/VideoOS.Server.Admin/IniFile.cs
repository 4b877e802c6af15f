// The server administration library's INI file access (VideoOS.Server.Admin.Utilities): reads and writes one value
// of a [section] of an INI file such as an Internet shortcut (.url). Section and key names are matched without
// regard to case; other lines of the file are kept as they are.
using System;
using System.Collections.Generic;
using System.IO;

namespace VideoOS.Server.Admin.Utilities
{
    public interface IIniFile
    {
        string ReadValue(string section, string key);

        void WriteValue(string section, string key, string value);
    }

    public class IniFile : IIniFile
    {
        private readonly string _path;

        public IniFile(string path)
        {
            _path = path ?? throw new ArgumentNullException(nameof(path));
        }

        /// <summary>The value, or an empty string when the file, section or key is missing.</summary>
        public string ReadValue(string section, string key)
        {
            var lines = File.Exists(_path) ? File.ReadAllLines(_path) : new string[0];
            int index = FindKey(lines, section, key, out _);
            if (index < 0)
            {
                return string.Empty;
            }
            string line = lines[index];
            return line.Substring(line.IndexOf('=') + 1).Trim();
        }

        /// <summary>Replaces the key's value, or adds the key (and the section) when missing.</summary>
        public void WriteValue(string section, string key, string value)
        {
            var lines = new List<string>(File.Exists(_path) ? File.ReadAllLines(_path) : new string[0]);
            int index = FindKey(lines, section, key, out int sectionEnd);
            string entry = key + "=" + value;
            if (index >= 0)
            {
                lines[index] = entry;
            }
            else if (sectionEnd >= 0)
            {
                lines.Insert(sectionEnd, entry);
            }
            else
            {
                lines.Add("[" + section + "]");
                lines.Add(entry);
            }
            File.WriteAllLines(_path, lines);
        }

        /// <summary>Index of the key's line in the section, or -1; sectionEnd is where a new key of the section goes (-1: no section).</summary>
        private static int FindKey(IList<string> lines, string section, string key, out int sectionEnd)
        {
            sectionEnd = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[", StringComparison.Ordinal) && line.EndsWith("]", StringComparison.Ordinal))
                {
                    if (inSection)
                    {
                        return -1;
                    }
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (inSection)
                    {
                        sectionEnd = i + 1;
                    }
                    continue;
                }
                if (!inSection)
                {
                    continue;
                }
                if (line.Length > 0)
                {
                    sectionEnd = i + 1;
                }
                int equals = line.IndexOf('=');
                if (equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
