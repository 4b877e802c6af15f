/*
 * Registers the adaptive view item with the client and builds one analyzer when the plugin is
 * constructed. That same analyzer is handed to every item manager the plugin generates. Init and
 * shutdown events go through it only when the client runs in offline mode.
 */
using System;
using System.Drawing;
using JetBrains.Annotations;
using VideoOS.Plugins.AdaptiveView.Telemetry;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Platform.Messaging;
using VideoOS.Plugins.AdaptiveView.Resources;

namespace VideoOS.Plugins.AdaptiveView.Client
{
    /// <inheritdoc />
    /// <summary>
    /// This class represents the plugin and allows other plugins to interact with this view plugin.
    /// </summary>
    public class AdaptiveViewItemPlugin : ViewItemPlugin
    {
        [NotNull] private readonly IAdaptiveViewAnalyzer _adaptiveViewAnalyzer;
        /// <summary>
        /// Field initializers run before the constructor body, so this one-minute span is already
        /// set when the moving list is built.
        /// </summary>
        private TimeSpan telemetryQueueLength = new TimeSpan(0,1,0);
        /// <summary>
        /// Inti the plugin
        /// </summary>
        public AdaptiveViewItemPlugin()
        {
            _adaptiveViewAnalyzer = new AdaptiveViewAnalyzer(new TelemetryConnector(), new MovingList(telemetryQueueLength));
        }
        /// <inheritdoc/>
        public override void Init()
        {
            // Init and Close test the same flag, so if the mode stays the same, a shutdown event
            // is sent exactly when an init event was.
            if (EnvironmentManager.Instance.SmartClientInOfflineMode)
            {
                _adaptiveViewAnalyzer.SendInitEvent();
            }
        }

        /// <inheritdoc/>
        public override void Close()
        {
            if (EnvironmentManager.Instance.SmartClientInOfflineMode)
            {
                _adaptiveViewAnalyzer.SendShutdownEvent();
            }
        }

        /// <inheritdoc/>
        public override Guid Id => AdaptiveViewPluginDefinition.AdaptiveViewItemPlugin;

        /// <inheritdoc/>
        public override Image Icon => Resources.Resources.Adaptive_View;

        /// <inheritdoc/>
        public override string Name => Resources.Resources.AdaptiveViewItem;

        /// <inheritdoc/>
        internal override bool PreventInclusion => true;

        /// <inheritdoc/>
        public override ViewItemManager GenerateViewItemManager()
        {
            // Each manager gets the shared analyzer, so events from every adaptive view item feed
            // one moving list.
            return new AdaptiveViewItemManager(_adaptiveViewAnalyzer);
        }
        
        /// <inheritdoc/>
        public override bool HideSetupItem => !EnvironmentManager.Instance.SmartClientInOfflineMode;
    }
}
