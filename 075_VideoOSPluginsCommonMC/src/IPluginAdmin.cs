using System;
using System.Drawing;
using System.Windows.Controls;
using VideoOS.Plugins.Common.AuditLog;
using VideoOS.Plugins.Common.MC.Configuration;

namespace VideoOS.Plugins.Common.MC
{
    /// <summary>
    /// Provides an IPluginAdmin that can deliver generic information about a plugin.
    /// </summary>
    public interface IPluginAdmin
    {
        /// <summary>
        /// PluginInfo describing basic plugin information.
        /// </summary>
        PluginInfo Info { get; }

        /// <summary>
        /// Icon that can be used to identify the plugin.
        /// </summary>
        System.Drawing.Image Icon { get; }

        /// <summary>
        /// Bundle ID of the plugin that something is being done for.
        /// </summary>
        Guid BundleId { get; }

        /// <summary>
        /// Data repository that can access settings related to the plugin.
        /// </summary>
        IPluginConfigurationRepository Repository { get; }

        /// <summary>
        /// Creates a ConfigurationPage that will be used to display settings icon when the Plugin is expanded in the Empty Settings page.
        /// </summary>
        /// <param name="loggerProvider">Logs settings to NotificationArea AuditLog</param>
        IConfigurationPage CreateConfigurationPage(ILoggerProvider loggerProvider);

        /// <summary>
        /// Whether the plugin should be visible to users in the MC or not.
        /// </summary>
        bool Visible { get; }
    }
}
