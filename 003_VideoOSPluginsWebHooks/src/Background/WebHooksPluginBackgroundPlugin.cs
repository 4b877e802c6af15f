/*
 * Declares a background plugin that targets only the Service environment. Init and Close do
 * nothing, so it supplies just its id, name and target list to the plugin definition's background
 * plugin list.
 */
using System.Collections.Generic;
using VideoOS.Platform;
using VideoOS.Platform.Background;
using VideoOS.Plugins.WebHooks.Common;

namespace VideoOS.Plugins.WebHooks.Background
{
    public class WebHooksPluginBackgroundPlugin : BackgroundPlugin
    {
        public override System.Guid Id => Constants.WebHooksPluginBackgroundPlugin;

        public override string Name => "WebHooksPlugin BackgroundPlugin";

        public override void Init()
        {
        }

        public override void Close()
        {
        }

        public override List<EnvironmentType> TargetEnvironments
        {
            get
            {
                return new List<EnvironmentType>{EnvironmentType.Service};
            }
        }
    }
}
