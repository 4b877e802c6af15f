/*
 * Turns configuration items into BlurringConfiguration objects, which is the type
 * BlurDefaultTimeoutProvider casts the result to.
 */
using VideoOS.Plugins.Blurring.Common.Domain;
using VideoOS.Plugins.Common.SC.Configuration;

namespace VideoOS.Plugins.Blurring.SC.Infrastructure.Providers
{
    internal class BlurringConfigurationProvider : SmartClientConfigurationProvider
    {
        protected override VideoOS.Plugins.Common.Settings.PluginConfiguration CreatePluginConfiguration(VideoOS.Platform.Item item)
        {
            return new BlurringConfiguration(item);
        }
    }
}
