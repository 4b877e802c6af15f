/*
 * Looks up a named string for a given culture.
 */
using System.Globalization;

// ReSharper disable once CheckNamespace
namespace VideoOS.Plugins.Common.AuditLog
{
    public interface IStringResourceReader
    {
        string GetString(string name, CultureInfo culture);
    }
}
