using System;
using VideoOS.Plugins.Blurring.Common;
using VideoOS.Plugins.Common.MC;
using VideoOS.Plugins.Common.Settings;
using VideoOS.Platform;
using VideoOS.Plugins.Blurring.Common.AuditLog;

namespace VideoOS.Plugins.Blurring.MC
{
  /// <summary>
  /// Specialized configuration repository for Blurring.
  /// </summary>
  public sealed class BlurringConfigurationRepository : PluginConfigurationRepository
  {
    /// <summary>
    ///   Create a new <see cref="BlurringConfigurationRepository"/>.
    /// </summary>
    public BlurringConfigurationRepository(Guid bundleId)
      : base(Common.Blurring.BlurringId, bundleId, Common.Blurring.BlurringConfigurationKind)
    { }

    /// <summary>
    ///   Creates a configuration object for the plug-in on this Management Server.
    /// </summary>
    /// <returns><see cref="BlurringConfiguration"/>s specific for Blurring.</returns>
    protected override PluginConfiguration CreatePluginConfiguration()
    {
      // The plug-in-wide configuration uses the fixed Blurring id and kind with the bundle id of
      // this installation.
      return new BlurringConfiguration(Common.Blurring.BlurringId, BundleId, Common.Blurring.BlurringConfigurationKind);
    }

    /// <summary>
    ///   Creates a configuration object for a specific item in the VMS configuration.
    /// </summary>
    /// <param name="item">The item to create the configuration for.</param>
    /// <returns><see cref="BlurringConfiguration"/>s specific for Blurring.</returns>
    protected override PluginConfiguration CreatePluginConfiguration(Item item)
    {
      // Per-item configurations are built straight from the VMS item.
      return new BlurringConfiguration(item);
    }
  }
}
