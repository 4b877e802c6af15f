using System.Globalization;
using System.Resources;

namespace SSCMStringLibrary
{
    /// <summary>
    /// Localized names shown by the download manager: groups, products, platforms, languages and page headers.
    /// A group, page or platform with no entry in the string table is shown under the name it was given.
    /// </summary>
    public static class SSCMStringLibrary
    {
        private static readonly ResourceManager Strings = new ResourceManager("SSCMStringLibrary.Strings", typeof(SSCMStringLibrary).Assembly);

        internal static string GetString(string key, CultureInfo culture)
        {
            return Strings.GetString(key, culture);
        }

        private static string Lookup(string prefix, string name, CultureInfo culture)
        {
            string text = Strings.GetString(prefix + name, culture);
            return string.IsNullOrEmpty(text) ? name : text;
        }

        /// <summary>The group's name in <paramref name="culture"/>; <paramref name="language"/> is the component's language.</summary>
        public static string GetGroupStringSingle(string group, string language, CultureInfo culture)
        {
            return Lookup("Group_", group, culture);
        }

        public static string GetGroupDescriptionString(string group, string language, CultureInfo culture)
        {
            return string.Format(culture, Strings.GetString("GroupDescription", culture), GetGroupStringSingle(group, language, culture));
        }

        /// <summary>"x86" or "x64" as shown after a version, e.g. "(64-bit)".</summary>
        public static string GetPlatformString(string platform, CultureInfo culture)
        {
            return Lookup("Platform_", platform.ToLowerInvariant(), culture);
        }

        /// <summary>The name of <paramref name="language"/> written in <paramref name="culture"/>.</summary>
        public static string GetLocalizedLanguage(string group, string language, CultureInfo culture)
        {
            string text = Strings.GetString("Language_" + language, culture);
            if (!string.IsNullOrEmpty(text))
            {
                return text;
            }
            CultureInfo lang = new CultureInfo(language);
            return lang.Name == culture.Name ? lang.NativeName : lang.EnglishName;
        }

        /// <summary>The product as listed: its display name (or product name) and the language it is for.</summary>
        public static string GetProductString(string group, string product, string language, string displayName, CultureInfo culture)
        {
            string name = string.IsNullOrEmpty(displayName) ? product : displayName;
            return string.Format(culture, Strings.GetString("ProductFormat", culture), name, GetLocalizedLanguage(group, language, culture));
        }

        /// <summary>The header of a download page, e.g. "VideoOS downloads".</summary>
        public static string GetPageHeaderString(string systemId, string name, string language, CultureInfo culture)
        {
            return string.Format(culture, Lookup("PageHeader_", name, culture), GetGroupStringSingle(systemId, language, culture));
        }
    }
}
