/*
 * Builds and coordinates the two tabs shown for a transaction definition: general settings and
 * associated events. Init passes the same item, client and managers to each tab. A user change on
 * any tab marks every tab as having pending changes and raises the manager's own
 * ConfigurationChangedByUser, and ItemSaved clears the flag on all tabs. Close unhooks and closes
 * each tab, then empties the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using VideoOS.Transact.AdminPlugin.Resources;
using VideoOS.Transact.Common;
using VideoOS.Transact.Common.Configuration;
using VideoOS.Transact.Common.WCF.Client;

namespace VideoOS.Transact.AdminPlugin.ItemNodeUI.TransactDefinitionDetails
{
    internal class TransactDefinitionTabControlManager
    {
        private TransactDefinitionItem _transactDefinitionItem = null;
        private readonly IList<ITransactDefinitionTabControl> _tabControls = new List<ITransactDefinitionTabControl>();

        public TransactDefinitionItem TransactDefinitionItem => _transactDefinitionItem;
        internal IEnumerable<ITransactDefinitionTabControl> DetailedUserControls => _tabControls;

        private bool _initialized = false;

        /// <summary>
        /// This is a field rather than an event; it starts as an empty handler so it can be invoked
        /// without a null check.
        /// </summary>
        internal EventHandler ConfigurationChangedByUser = (c, e) => { };

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Handled by TransactDefinitionTabControl.Close() called in Close method")]
        public TransactDefinitionTabControlManager()
        {
            // The object initializer runs after the constructor, so TabHelpId ends up as
            // "Transaction_DefinitionSettings", replacing the "TransactDefinition_GeneralSettings"
            // passed as the third argument.
            _tabControls.Add(new TransactDefinitionTabControl<TransactDefinitionGeneralSettingsTab>(Strings.TransactDefinitionGeneralSettingTab_Title, LoadTabImage("TabGeneralSettings.png"), "TransactDefinition_GeneralSettings")
            {
                TabHelpId = "Transaction_DefinitionSettings",
            });

            _tabControls.Add(new TransactDefinitionTabControl<TransactDefinitionAssociatedEventsTab>(Strings.TransactDefinitionAssociatedEventsTab_Title, LoadTabImage("TabEvents.png"), "TransactDefinition_Events")
            {
                TabHelpId = "Transaction_DefinitionEvents",
            });
        }

        public void Init(TransactDefinitionItem transactDefinitionItem, TransactAdminClient client, TransactDefinitionItemManagerAdmin transactDefinitionItemManager, ITransactSourceItemManager transactSourceItemManager)
        {
            _transactDefinitionItem = transactDefinitionItem;

            foreach (var detailUserControl in _tabControls)
            {
                detailUserControl.Init(transactDefinitionItem, client, transactDefinitionItemManager, transactSourceItemManager);
                // Init may be called again for another item; the flag keeps each tab's handler
                // from being attached twice, which would raise the manager event twice for each
                // edit.
                if (!_initialized)
                {
                    detailUserControl.ConfigurationChangedByUser += DetailUserControl_ConfigurationChangedByUser;
                }
            }
            _initialized = true;
        }

        public void Close()
        {
            foreach (var detailUserControl in _tabControls)
            {
                detailUserControl.ConfigurationChangedByUser -= DetailUserControl_ConfigurationChangedByUser;
                detailUserControl.Close();
            }
            // Only the constructor fills the list, so a later Init after Close finds no tabs.
            _tabControls.Clear();

            _initialized = false;
        }

        private void DetailUserControl_ConfigurationChangedByUser(object sender, EventArgs e)
        {
            // Every tab is flagged, not just the sender, so a tab opened later still knows the
            // item has unsaved edits.
            foreach (var tabControl in _tabControls)
            {
                tabControl.ConfigurationChangesPending = true;
            }
            ConfigurationChangedByUser(this, EventArgs.Empty);
        }

        public void ItemSaved()
        {
            foreach (var tabControl in _tabControls)
            {
                tabControl.ConfigurationChangesPending = false;
            }
        }

        private static Image LoadTabImage(string imageResourceName)
        {
            Assembly objAssemblyInfo = Assembly.GetExecutingAssembly();
            string strAssemblyName = objAssemblyInfo.GetName().Name;
            Stream objResourceStream = objAssemblyInfo.GetManifestResourceStream(strAssemblyName + ".Resources." + imageResourceName);
            if (objResourceStream != null)
                return Image.FromStream(objResourceStream);
            else
                return null;
        }
    }
}
