using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using VideoOS.Plugins.AdaptiveView.Factories;
using VideoOS.Plugins.AdaptiveView.Telemetry;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Platform.Messaging;

namespace VideoOS.Plugins.AdaptiveView.Client
{
    /// <inheritdoc cref="ViewItemManager" />
    /// <summary>
    /// Item manager for the AdaptiveView Item. The managers responsability is to initialize the Adaptiveview usercontrol
    /// </summary>
    public class AdaptiveViewItemManager : ViewItemManager
    {
        /// <summary>
        /// Current selected cameras as configuration items
        /// </summary>
        [NotNull] 
        public List<Item> ConfigItems => _configItems;

        /// <summary>
        /// Implementation of <see cref="ViewItemManager.RelatedCameraIds"/> 
        /// </summary>
        public override IEnumerable<FQID> RelatedCameraIds =>  ConfigItems.Select(t => t.FQID);

        [NotNull] private List<Item> _configItems = new List<Item>();
        [NotNull] private readonly IAdaptiveViewAnalyzer _adaptiveViewAnalyzer;

        /// <summary>
        /// Initializes and registers receivers
        /// </summary>
        /// <param name="adaptiveViewAnalyzer"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public AdaptiveViewItemManager([NotNull] IAdaptiveViewAnalyzer adaptiveViewAnalyzer) : base("AdaptiveViewItemManager")
        {
            _adaptiveViewAnalyzer = adaptiveViewAnalyzer ?? throw new ArgumentNullException(nameof(adaptiveViewAnalyzer));

            // register listener for configuration changed
            // -> check if cameras were changed, reload if true and save config
            if (!EnvironmentManager.Instance.SmartClientInOfflineMode)
            {
                // The handler is registered only in online mode; the returned receiver object is
                // never kept, so it is never unregistered.
                var message = EnvironmentManager.Instance.RegisterReceiver(ConfigurationChangedHandler, new MessageIdFilter(MessageId.System.SystemConfigurationChangedIndication));
            }
        }

        private object ConfigurationChangedHandler(Message message, FQID destination, FQID sender)
        {
            // Re-picks up to 100 cameras and only saves when the set of FQIDs differs, so a
            // reorder alone never triggers SaveProperties.
            var newItems = GetCameras(100).ToList();
            if (IsCamerasSetChanged(newItems) == false)
                return null;
            _configItems = newItems;
            SaveProperties();
            return null;
        }

        private bool IsCamerasSetChanged(List<Item> newItems)
        {
            // The count check short-circuits the hash-set comparison; SetEquals ignores order and
            // duplicates, so equal counts plus equal sets mean no change.
            return newItems.Count != _configItems.Count ||
                    !newItems.Select(i => i.FQID).ToHashSet().SetEquals(_configItems.Select(i => i.FQID));
        }

        /// <summary>
        /// Loads the configured cameras, or picks cameras when none are configured yet
        /// </summary>
        public override void PropertiesLoaded()
        {
            var savedConfigItems = Configuration.Instance.GetItemConfigurations(AdaptiveViewPluginDefinition.AdaptiveViewPluginId, null, AdaptiveViewPluginDefinition.AdaptiveViewPluginKind);
            // A null or empty saved list is treated as a new item, so the cameras are picked
            // automatically instead of being left empty.
            if (savedConfigItems != null && savedConfigItems.Count != 0) // If items already configured
            {
                _configItems = savedConfigItems;
            }
            else // If plugin item just was created, or new view created
            {
                _configItems = GetCameras(100).ToList();
            }
        }

        /// <summary>
        /// Gets a configured amount of cameras
        /// </summary>
        /// <param name="howMany">How many cameras to query</param>
        /// <returns>Maximum of howMany camera configuration items</returns>
        [NotNull]
        private static IEnumerable<Item> GetCameras(int howMany)
        {
            // If a level has no children, e.g. a system with no cameras, no cameras are returned.
            var serverTop = Configuration.Instance.GetItemsByKind(Kind.Camera, ItemHierarchy.SystemDefined).FirstOrDefault();
            var serverLevel = serverTop?.GetChildren().FirstOrDefault();
            var serverSubLevel = serverLevel?.GetChildren().FirstOrDefault();
            if (serverSubLevel == null)
                return Enumerable.Empty<Item>();
            // Take yields fewer than howMany when fewer cameras exist; the result is lazy until
            // the caller calls ToList.
            return serverSubLevel.GetChildren().Take(howMany);
        }

        /// <summary>
        /// Creates the view control
        /// </summary>
        /// <returns></returns>
        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            // Each generated control gets its own sort, sequence and layout managers, so sort
            // state is never shared between controls; only the analyzer is shared.
            var strategyFactory = new SortStrategyFactory();
            var sortManager = new CameraSortManager(strategyFactory);
            var sequenceManager = new SequenceManager();
            var layoutManager = new ViewLayoutManager();
            return new AdaptiveViewUserControl(this, sequenceManager, layoutManager, sortManager, _adaptiveViewAnalyzer);
        }
    }
}
