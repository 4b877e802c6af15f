namespace VideoOS.IO.Drivers.DriverFrameworkProcess.Utility
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Reads driver definition files (*.def): one plug-in library name a line, relative to the
    /// folder of the definition file; empty lines and lines starting with '#' are skipped.
    /// </summary>
    public class PluginDefinitionFileReader : IPluginDefinitionFileReader
    {
        public const string DefinitionFileExtension = ".def";

        public IEnumerable<string> ReadPluginNames(string fileName)
        {
            var folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
            return File.ReadAllLines(fileName)
                .Select(line => line.Trim())
                .Where(line => line.Length > 0 && !line.StartsWith("#", StringComparison.Ordinal))
                .Select(line => Path.Combine(folder, line))
                .ToArray();
        }

        public string[] GetDefFiles(string folderPath)
        {
            return Directory.GetFiles(folderPath, "*" + DefinitionFileExtension);
        }

        public bool IsDefFile(string fileName)
        {
            return string.Equals(Path.GetExtension(fileName), DefinitionFileExtension, StringComparison.OrdinalIgnoreCase);
        }
    }
}
