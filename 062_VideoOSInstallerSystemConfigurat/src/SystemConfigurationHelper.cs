using System.Collections.Generic;
using System.Linq;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Helper methods used across the system configuration plug-in.
    /// </summary>
    public static class SystemConfigurationHelper
    {
        /// <summary>
        /// Converts a collection of string into a CSV string.
        /// </summary>
        /// <param name="collection">Collection of strings to convert to CSV.</param>
        /// <returns>A string with a CSV representation of the input collection.</returns>
        public static string ConvertCollectionToCsvString(IEnumerable<string> collection)
        {
            // Items are joined with a comma and a space; for example "a", "b" gives "a, b".
            return string.Join(", ", collection);
        }

        /// <summary>
        /// Converts a CSV into a collection of strings.
        /// </summary>
        /// <param name="value">The CSV string to convert.</param>
        /// <returns>A collection of strings from the input string.</returns>
        public static ICollection<string> ConvertCsvStringToCollection(string value)
        {
            var ret = new List<string>();

            // Null or empty input gives an empty list rather than one empty item.
            if (string.IsNullOrEmpty(value))
            {
                return ret;   
            }

            // Each item is trimmed, so "a, b" gives "a" and "b"; empty items between commas are
            // kept as empty strings.
            return value.Split(',').Select(p => p.Trim()).ToList();
        }
    }
}
