// The plug-in's strings (Resources.resx), written from their callers: the configuration task's error and the
// SQL Server compatibility warning page (headings and bodies).
using System.Globalization;
using System.Resources;

namespace VideoOS.Installer.ServerConfiguratorPlugin.Properties
{
    /// <summary>
    /// Builds one ResourceManager the first time it is needed, then looks each string up by its own
    /// name in Culture.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("VideoOS.Installer.ServerConfiguratorPlugin.Properties.Resources", typeof(Resources).Assembly));

        /// <summary>
        /// While this is null, lookups use the current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// A name that is missing from the table comes back as null rather than throwing.
        /// </summary>
        internal static string ConfigurationPlugin_ErrorOccured => ResourceManager.GetString("ConfigurationPlugin_ErrorOccured", Culture);

        internal static string WarningPageHeadingDetails => ResourceManager.GetString("WarningPageHeadingDetails", Culture);

        internal static string WarningPageBodyDetails => ResourceManager.GetString("WarningPageBodyDetails", Culture);

        internal static string WarningPageHeadingSubsection => ResourceManager.GetString("WarningPageHeadingSubsection", Culture);

        internal static string WarningPageBodySubsection => ResourceManager.GetString("WarningPageBodySubsection", Culture);
    }
}
