using System.Globalization;
using System.Resources;

namespace VideoOS.IM.Server.Logger.AuditLog
{
    /// <summary>
    /// Used to get strings from the string resource file.
    /// </summary>
    /// <seealso cref="IStringResourceReader" />
    public class StringResourceReader : IStringResourceReader
    {
        private readonly ResourceManager _resource;

        /// <summary>
        /// Initializes a new instance of the <see cref="StringResourceReader"/> class.
        /// </summary>
        public StringResourceReader()
        {
            // The resource base name and assembly come from the Strings type. Per-culture strings
            // come from the satellite assemblies found next to it.
            _resource = new ResourceManager(typeof(Localization.Resources.Strings));
        }

        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The translated string.</returns>
        public string GetString(string name, CultureInfo culture)
        {
            // Returns null when the name exists in no culture along the fallback chain. A culture
            // with no translation yields the default text.
            return _resource.GetString(name, culture);
        }
    }
}
