/*
 * Adapts a ResourceManager to IStringResourceReader by passing each name and culture straight to
 * ResourceManager.GetString, so lookups follow that resource manager's culture fallback.
 */
using System.Globalization;
using System.Resources;
using VideoOS.UI.Common.WPF.Annotations;

// ReSharper disable once CheckNamespace
namespace VideoOS.Plugins.Common.AuditLog
{
    public sealed class StringResourceReader : IStringResourceReader
    {
        private readonly ResourceManager _resourceManager;

        public StringResourceReader([NotNull] ResourceManager resourceManager)
        {
            _resourceManager = resourceManager;
        }

        public string GetString(string name, CultureInfo culture)
        {
            return _resourceManager.GetString(name, culture);
        }
    }
}
