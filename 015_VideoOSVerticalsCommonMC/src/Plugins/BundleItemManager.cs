/*
 * Backs one bundle's node in the Management Client tree. GenerateItemNodes yields a root node
 * served by this manager plus one node per visible plugin. Selecting the root makes
 * GenerateDetailUserControl build a tab container, after which fill, clear and save calls fan out
 * to those tabs. ReleaseUserControl closes the tabs and empties the list, so the next selection
 * rebuilds them. User edits flow from tab to container to this manager's base change handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VideoOS.Verticals.Common.MC.License;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Plugins.Common.AuditLog;
using VideoOS.Plugins.Common.MC;
using VideoOS.Plugins.Common.MC.Configuration;
using VideoOS.UI.Common.WPF.Annotations;

namespace VideoOS.Verticals.Common.MC.Plugins
{
    /// <summary>
    /// Provides a fundamental structure of configuration tree node operating on Management Client.
    /// </summary>
    public sealed class BundleItemManager : ItemManager, IDisposable
    {
        private VerticalConfigurationContainer _configurationContainer;
        private readonly BundleLicenseManager _licenseManager;
        private readonly ILoggerProvider _loggerProvider;
        /// <summary>
        /// Empty until the first detail control is generated, and empty again after release. Fill,
        /// Clear and Save do nothing while it is empty.
        /// </summary>
        private List<IConfigurationPage> _configurationTabs = new List<IConfigurationPage>();
        public IBundleAdmin Bundle { get; }

        public BundleItemManager([NotNull] IBundleAdmin bundle, [NotNull] BundleLicenseManager licenseManager, [NotNull] ILoggerProvider loggerProvider)
        {
            _licenseManager = licenseManager;
            _loggerProvider = loggerProvider;
            Bundle = bundle;
        }

        /// <inheritdoc />
        public override UserControl GenerateDetailUserControl()
        {
            // Existing tabs are reused if still present, but every call creates a new container
            // and inserts the tabs into it.
            if (!_configurationTabs.Any()) _configurationTabs = GenerateBundleConfigurationTabs();
            _configurationContainer = new VerticalConfigurationContainer();
            _configurationContainer.ConfigurationChangedByUser += OnConfigurationChanged;

            foreach (var tab in _configurationTabs)
            {
                _configurationContainer.InsertConfigurationTab(tab);
            }
            return _configurationContainer;
        }

        /// <inheritdoc />
        public override void ReleaseUserControl()
        {
            if (_configurationContainer != null)
            {
                _configurationContainer.ConfigurationChangedByUser -= OnConfigurationChanged;
            }
            // Each tab is closed before the list is replaced, so the next
            // GenerateDetailUserControl builds fresh pages.
            _configurationTabs.ForEach(x => x.Close());
            _configurationTabs = new List<IConfigurationPage>();
            _configurationContainer = null;
        }
        
        /// <inheritdoc />
        public override bool ValidateAndSaveUserControl()
        {
            var retVal = true;
            foreach (var tab in _configurationTabs)
            {
                // Save is evaluated before the &&, so every tab is saved even after one fails. For
                // tab results true, false, true, all three tabs save and the method returns false.
                retVal = tab.Save() && retVal;
            }

            return retVal;
        }

        /// <inheritdoc />
        public override bool IsContextMenuValid(string command)
        {
            return false;
        }
        
        /// <inheritdoc />
        public override void SetItemName(string name) { }

        /// <inheritdoc />
        public override void DeleteItem(Item item) { }

        /// <inheritdoc />
        public override Dictionary<string, string> GetConfigurationReportProperties(Item item)
        {
            var result = new Dictionary<string, string>();
            // Lists the bundle's licensed device names under the Devices key, one name per line.
            result.Add("Devices", string.Join("\n", _licenseManager.GetLicensedDevices().Select(x => x.DeviceName)));

            foreach (var plugin in Bundle.Plugins)
            {
                if (plugin.Repository == null) continue;
                var configuration = plugin.Repository.Get();
                if (configuration.ReportProperties.Count == 0) continue;

                // A heading entry with the configuration item name and an empty value comes before
                // the plugin's pairs. Dictionary.Add throws if a key repeats across plugins or
                // equals Devices.
                result.Add(configuration.Item.Name, string.Empty);
                foreach (var pair in configuration.ReportProperties)
                {
                    result.Add(pair.Key, pair.Value);
                }
            }

            return result;
        }

        private List<IConfigurationPage> GenerateBundleConfigurationTabs()
        {
            // The bundle page always comes first and receives the license manager. Plugin pages
            // follow in plugin order, only for plugins that are both visible and licensed, and
            // they receive the logger provider.
            var configurationPages = new List<IConfigurationPage>
            {
                Bundle.CreateConfigurationPage(_licenseManager)
            };
            foreach (var plugin in Bundle.Plugins.Where(x => x.Visible))
            {
                if (_licenseManager.IsPluginLicensed(plugin.Info.Id))
                {
                    configurationPages.Add(plugin.CreateConfigurationPage(_loggerProvider));
                }
            }

            return configurationPages;
        }

        private void OnConfigurationChanged(object sender, EventArgs e)
        {
            // Passes the container's change notification to the inherited ItemManager handler,
            // with this manager as sender.
            ConfigurationChangedByUserHandler(this, e);
        }

        /// <summary>
        /// Creates and gets ItemNode tree based on <see cref="Bundle"/> bundle.
        /// </summary>
        public IEnumerable<ItemNode> GenerateItemNodes()
        {
            var tree = new List<ItemNode>();
            // The root node uses this manager, so selecting it drives the detail control, and
            // SortKey 201 sets its order among sibling nodes.
            var pluginRoot = new ItemNode(Bundle.Id, Guid.Empty
                , Bundle.Name, Bundle.Icon, Bundle.Name, Bundle.Icon, Category.None, false, ItemsAllowed.One, this, null)
                {
                    SortKey = 201
                };
            tree.Add(pluginRoot);
            var plugins = Bundle.Plugins.Where(x => x.Visible);
            // Visible plugins get nodes here whether or not they are licensed, unlike the
            // configuration tabs.
            tree.AddRange(plugins.Select(x => CreateItemNode(x.Info.Id, x.Info.Name, x.Icon)));
            return tree;
        }

        private static ItemNode CreateItemNode(Guid pluginId, string name, Image icon)
        {
            var actions = new List<SecurityAction>
            {
                new SecurityAction("GENERIC_WRITE", "Manage"),
                new SecurityAction("GENERIC_READ", "View")
            };
            // Plugin nodes get a plain ItemManager and ItemsAllowed.None, and they carry the
            // Manage and View security actions.
            var itemManager = new ItemManager();
            return new ItemNode(pluginId, Guid.Empty
                , name, icon, name, icon, Category.None, false, ItemsAllowed.None, itemManager, null)
                {
                    SecurityActions = actions, PlacementHint = PlacementHint.UserDefinedRoot
                };
        }

        /// <inheritdoc />
        public void Dispose()
        {
            _configurationContainer?.Dispose();
        }

        /// <inheritdoc />
        public override void ClearUserControl()
        {
            foreach (var tab in _configurationTabs)
            {
                tab.Clear();
            }
        }

        /// <inheritdoc />
        public override void FillUserControl(Item item)
        {
            foreach (var tab in _configurationTabs)
            {
                tab.FillPageControl();
            }
        }
    }
}
