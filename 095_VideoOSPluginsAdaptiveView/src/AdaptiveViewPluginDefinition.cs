/*
 * Presents the adaptive view to the desktop client with a fixed plug-in id, a name and icon read
 * from the plug-in's resources, and a single view item plug-in. The view item list is built once
 * with the definition, and Close has an empty body.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Plugins.AdaptiveView.Client;

namespace VideoOS.Plugins.AdaptiveView
{
    /// <summary>
    /// The adaptive view plug-in as the desktop client loads it: it offers one view item, <see cref="Client.AdaptiveViewItemPlugin"/>.
    /// </summary>
    public class AdaptiveViewPluginDefinition : PluginDefinition
    {
        /// <summary>
        /// Id returns this constant.
        /// </summary>
        public static readonly Guid AdaptiveViewPluginId = new Guid("8f3b6c1e-2d4a-4e7b-9c15-6a0d2e7f4b31");
        public static readonly Guid AdaptiveViewPluginKind = new Guid("8f3b6c1e-2d4a-4e7b-9c15-6a0d2e7f4b32");
        public static readonly Guid AdaptiveViewItemPlugin = new Guid("8f3b6c1e-2d4a-4e7b-9c15-6a0d2e7f4b33");

        /// <summary>
        /// Created once per definition, so ViewItemPlugins returns this same list and item instance
        /// on every read.
        /// </summary>
        private readonly List<ViewItemPlugin> _viewItemPlugins = new List<ViewItemPlugin> { new AdaptiveViewItemPlugin() };

        public override Guid Id => AdaptiveViewPluginId;

        /// <summary>
        /// Looked up through the resource manager on each read, so it follows the resources'
        /// Culture setting.
        /// </summary>
        public override string Name => Resources.Resources.AdaptiveViewItem;

        public override Image Icon => Resources.Resources.Adaptive_View;

        public override List<ViewItemPlugin> ViewItemPlugins => _viewItemPlugins;

        public override void Close()
        {
        }
    }
}
