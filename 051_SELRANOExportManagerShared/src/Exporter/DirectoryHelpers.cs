using System.IO;
using System.Text;

namespace SELRANO.ExportManager.Shared.Exporter
{
    /// <summary>Sizes of export folders, as the retention check and the data manager show them.</summary>
    public static class DirectoryInfoHelper
    {
        /// <summary>Bytes of all files in the folder and its subfolders.</summary>
        public static long GetDirectorySize(DirectoryInfo directory)
        {
            long size = 0;
            foreach (FileInfo file in directory.GetFiles("*", SearchOption.AllDirectories))
            {
                size += file.Length;
            }
            return size;
        }

        public static string FormatSize(long size)
        {
            return ProcessStorageInfo.FormatSize(size);
        }
    }

    public static class DirectoryNameHelper
    {
        /// <summary>
        /// Replaces each character that a file or folder name cannot hold with the replacement;
        /// with trim, blanks and dots at either end are removed as well.
        /// </summary>
        public static string MakeValidFileName(string name, char replacement, bool trim)
        {
            StringBuilder sb = new StringBuilder(name ?? string.Empty);
            foreach (char invalid in Path.GetInvalidFileNameChars())
            {
                sb.Replace(invalid, replacement);
            }
            // Backslash and colon are path separators on Windows, where the exports are read.
            sb.Replace('\\', replacement).Replace(':', replacement).Replace('*', replacement).Replace('?', replacement).Replace('"', replacement).Replace('<', replacement).Replace('>', replacement).Replace('|', replacement);
            string result = sb.ToString();
            return trim ? result.Trim(' ', '.') : result;
        }
    }
}
