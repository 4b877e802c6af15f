using System.Collections.Generic;

namespace SSCMStringLibrary
{
    /// <summary>
    /// The product name and the cultures that the download manager's strings are offered in.
    /// </summary>
    public static class OemResources
    {
        public static string ProductName
        {
            get { return SSCMStringLibrary.GetString("ProductName", System.Globalization.CultureInfo.CurrentUICulture); }
        }

        /// <summary>Culture names with translated strings; a culture folder not listed here is ignored.</summary>
        public static readonly List<string> Languages = new List<string> { "en-US", "da-DK" };
    }
}
