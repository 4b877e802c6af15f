/*
 * Builds the two detail tabs for a transact source (general settings and associated cameras) and
 * passes lifecycle calls on to them. Init hands the source item and service clients to every tab,
 * but subscribes to each tab's change event only on the first Init, so repeated Init calls add no
 * duplicate handlers. When any tab reports a user change, every tab is marked as having pending
 * changes and the manager raises its own ConfigurationChangedByUser. ItemSaved clears that flag on
 * all tabs. Close unsubscribes, closes and removes the tabs, so a later Init on the same instance
 * reaches no tabs.
 */
namespace VideoOS.Transact.AdminPlugin.ItemNodeUI.TransactSourceDetails
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using Resources;
    using VideoOS.Transact.Common;
    using VideoOS.Transact.Common.Configuration;
    using VideoOS.Transact.Common.WCF.Client;

    /// <summary>
    /// This object manages all the predefined tab controls for the transact source detail tabs.
    /// </summary>
    internal class TransactSourceTabControlManager
    {
        /// <summary>
        /// Tabs are enumerated in the order the constructor adds them, and the constructor is the
        /// only place that adds them.
        /// </summary>
        private readonly IList<ITransactSourceTabControl> _tabControls = new List<ITransactSourceTabControl>();
        private TransactSourceItem _transactSourceItem;
        /// <summary>
        /// Stays true across repeated Init calls so handlers are attached once; only Close resets
        /// it.
        /// </summary>
        private bool _initialized;

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public TransactSourceTabControlManager()
        {
            // If the embedded image is missing, LoadTabImage returns null and the tab is built
            // with a null image.
            _tabControls.Add(new TransactSourceTabControl<GeneralSettingsTabUserControl>(Strings.TransactSourceGeneralSettingTab_Title, LoadTabImage("TabGeneralSettings.png"), "TransactSource_GeneralSettings") { TabHelpId = "Transaction_SourceSettings" });
            _tabControls.Add(new TransactSourceTabControl<AssociatedCamerasTabUserControl>(Strings.TransactSourceAssociatedCamerasTab_Title, LoadTabImage("TabAssociatedCameras.png"), "TransactSource_AssociatedCameras") { TabHelpId = "Transaction_SourceSettings" });
        }

        public TransactSourceItem TransactSourceItem
        {
            get { return _transactSourceItem; }
        }

        internal IEnumerable<ITransactSourceTabControl> DetailedUserControls
        {
            get { return _tabControls; }
        }

        /// <summary>
        /// Starts with an empty delegate so it can be raised without a null check.
        /// </summary>
        internal EventHandler ConfigurationChangedByUser = delegate { };


        public void Init(TransactSourceItem transactSourceItem, TransactAdminClient client, TransactDefinitionItemManagerAdmin transactDefinitionItemManager, ITransactSourceItemManager transactSourceItemManager)
        {
            _transactSourceItem = transactSourceItem;

            foreach (ITransactSourceTabControl tabControl in _tabControls)
            {
                tabControl.Init(transactSourceItem, client, transactDefinitionItemManager, transactSourceItemManager);
                if (!_initialized)
                {
                    tabControl.ConfigurationChangedByUser += DetailUserControl_ConfigurationChangedByUser;
                }
            }
            _initialized = true;
        }

        public void Close()
        {
            foreach (ITransactSourceTabControl tabControl in _tabControls)
            {
                tabControl.ConfigurationChangedByUser -= DetailUserControl_ConfigurationChangedByUser;
                tabControl.Close();
            }
            _tabControls.Clear();
            _initialized = false;
        }

        private void DetailUserControl_ConfigurationChangedByUser(object sender, EventArgs e)
        {
            foreach (ITransactSourceTabControl tabControl in _tabControls)
            {
                // Every tab is flagged, not only the sender.
                tabControl.ConfigurationChangesPending = true;
            }

            ConfigurationChangedByUser(this, EventArgs.Empty);
        }

        public void ItemSaved()
        {
            foreach (ITransactSourceTabControl tabControl in _tabControls)
            {
                tabControl.ConfigurationChangesPending = false;
            }
        }

        private static Image LoadTabImage(string imageResourceName)
        {
            // Get the current assembly.
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Get the assembly name.
            string name = assembly.GetName().Name;
            // Get the resource.
            Stream stream = assembly.GetManifestResourceStream(name + ".Resources." + imageResourceName);

            return stream != null ? Image.FromStream(stream) : null;
        }
    }
}
