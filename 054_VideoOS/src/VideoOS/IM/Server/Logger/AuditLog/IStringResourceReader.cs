using System.Globalization;

namespace VideoOS.IM.Server.Logger.AuditLog
{
    /// <summary>
    /// Used to get strings from the string resource file.
    /// </summary>
    public interface IStringResourceReader
    {
        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The translated string.</returns>
        string GetString(string name, CultureInfo culture);
    }
}
