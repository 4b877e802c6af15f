using System;
using System.Drawing;
using System.Windows.Controls;
using VideoOS.Plugins.Blurring.Common;
using VideoOS.Plugins.Blurring.Common.AuditLog;
using VideoOS.Plugins.Common.AuditLog;
using VideoOS.Plugins.Common.MC;
using VideoOS.Plugins.Common.MC.Configuration;

namespace VideoOS.Plugins.Blurring.MC
{
  /// <summary>
  ///   This class represents the blurring plugin configuration page in the XProtect Management Client.
  /// </summary>
  public sealed class BlurringConfigurationPage : PluginConfigurationPage
  {
    /// <summary>
    ///   The title of the page, preferably a singular noun.
    /// </summary>
    public override string Title => Common.Resources.MCStrings.BlurringConfigurationName;

    /// <summary>
    ///   The icon of the page
    /// </summary>
    public override System.Drawing.Image Icon { get; }

    /// <summary>
    ///   Create a new configuration page.
    /// </summary>
    public BlurringConfigurationPage(Guid bundleId, System.Drawing.Image blurringIcon, ILoggerProvider loggerProvider)
      : base(Common.Blurring.BlurringId, bundleId, Common.Blurring.BlurringConfigurationKind, loggerProvider)
    {
      Icon = blurringIcon;
    }

    /// <summary>
    /// The cast assumes the base class loaded a BlurringConfiguration for this configuration kind.
    /// </summary>
    protected override ConfigurationPageViewModel CreateViewModel()
    {
      // The audit logger is built from the logger provider that was passed down from the admin
      // class.
      return new BlurringConfigurationViewModel((BlurringConfiguration)ConfigurationItem, ConfigurationRepository, new BlurringAuditLogger(_loggerProvider));
    }

    /// <summary>
    ///   Creates the user interface.
    /// </summary>
    /// <returns>A UserControl instance</returns>
    protected override UserControl CreateControl()
    {
      return new BlurringConfigControl();
    }

    /// <summary>
    /// pluginId and configurationKind are ignored because the repository always uses the fixed
    /// Blurring id and kind.
    /// </summary>
    protected override IPluginConfigurationRepository CreatePluginConfigurationRepository(Guid pluginId, Guid configurationKind)
    {
      return new BlurringConfigurationRepository(BundleId);
    }
  }
}
