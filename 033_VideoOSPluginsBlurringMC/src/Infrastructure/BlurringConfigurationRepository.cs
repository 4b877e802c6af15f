/*
 * Loads and creates blurring configuration items for one bundle, passing the blurring plugin id
 * and configuration kind to the shared repository base.
 */
using System;
using VideoOS.Platform;
using VideoOS.Plugins.Blurring.Common.Core;
using VideoOS.Plugins.Blurring.Common.Domain;
using VideoOS.Plugins.Common.MC;
using VideoOS.Plugins.Common.Settings;

namespace VideoOS.Plugins.Blurring.MC.Infrastructure
{
    public sealed class BlurringConfigurationRepository : PluginConfigurationRepository
    {
        public BlurringConfigurationRepository(Guid bundleId) : base(
            Common.Core.Blurring.BlurringId,
            bundleId,
            Common.Core.Blurring.BlurringConfigurationKind)
        {
        }

        /// <summary>
        /// The parameterless overload builds a new configuration from the fixed ids and this
        /// bundle; the Item overload wraps an existing platform item.
        /// </summary>
        protected override PluginConfiguration CreatePluginConfiguration() =>
            new BlurringConfiguration(Common.Core.Blurring.BlurringId, BundleId, Common.Core.Blurring.BlurringConfigurationKind);

        protected override PluginConfiguration CreatePluginConfiguration(Item item) =>
            new BlurringConfiguration(item);
    }
}
