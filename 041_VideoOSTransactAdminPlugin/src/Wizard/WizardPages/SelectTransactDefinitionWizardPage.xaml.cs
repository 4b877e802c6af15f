/*
 * Lets the user pick an existing transaction definition for a source in the wizard, or create a
 * new one through ConfigureParseConfigWindow. The combo box takes its items from _configurations,
 * which FillConfigurationCombo loads from the definition item manager when the page is shown.
 * Changing the selection writes the chosen item's ObjectId to TransactDefinitionId, and
 * ValidateContent enables Next only while that id is not Guid.Empty. The add button saves
 * TransactSourceItem for the duration of the dialog, saves and reselects any accepted definition,
 * then deletes that source from the server and from the configuration, so TransactSourceItem must
 * be set before the button is used.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Messaging;
using VideoOS.Platform.Transact;
using VideoOS.Platform.UI;
using VideoOS.Transact.AdminPlugin.Wizard.WizardPages.HelperDialogs;
using VideoOS.Transact.Common;
using VideoOS.Transact.Common.Configuration;
using VideoOS.Transact.Common.WCF.Client;
using VideoOS.Transact.Common.WCF.DataContracts;

namespace VideoOS.Transact.AdminPlugin.Wizard.WizardPages
{
    /// <summary>
    /// A wizard page for selecting, and starting the wizard for creating, a new Transaction Definition.
    /// </summary>
    partial class SelectTransactDefinitionWizardPage : IComponentConnector
    {
        private readonly TransactAdminClient _client;
        private readonly ITransactSourceItemManager _sourceItemManager;
        private readonly TransactDefinitionItemManagerAdmin _transactDefinitionItemManager;

        public Guid TransactDefinitionId { get; set; }

        /// <summary>
        /// Write-only from outside; the add button replaces its FQID.ObjectId, so the caller's
        /// object keeps the new id afterwards.
        /// </summary>
        public TransactSourceItem TransactSourceItem { private get; set; }

        public SelectTransactDefinitionWizardPage(
            TransactDefinitionItemManagerAdmin transactDefinitionItemManager,
            TransactAdminClient client,
            ITransactSourceItemManager sourceItemManager)
        {
            InitializeComponent();
            // Next starts disabled and is enabled only once a definition is selected, see
            // ValidateContent.
            EnableForwardNavigation = false;
            EnableBackwardNavigation = true;
            // _configurations serves as the combo's data context, so clearing or adding items
            // there changes what the combo offers.
            _configurationComboBox.DataContext = _configurations;
            _transactDefinitionItemManager = transactDefinitionItemManager;
            _client = client;
            _sourceItemManager = sourceItemManager;
        }

        /// <summary>
        /// See base class
        /// </summary>
        /// <param name="navigationType"></param>
        /// <returns></returns>
        public override bool ApproveNavigation(NavigationType navigationType)
        {
            // Every navigation, including cancellation, is allowed; moving on without a definition
            // is blocked by EnableForwardNavigation instead.
            return true;
        }

        /// <summary>
        /// See base class
        /// </summary>
        /// <param name="navigationType"></param>
        public override void PageShown(NavigationType navigationType)
        {
            // Runs on every showing, including a return through Back; the list is loaded only
            // once, but the selection is reapplied from TransactDefinitionId each time.
            FillConfigurationCombo();
        }

        public override void PageHided(NavigationType navigationType)
        {
        }

        private void ValidateContent()
        {
            EnableForwardNavigation = TransactDefinitionId != Guid.Empty;
        }

        private void FillConfigurationCombo()
        {
            // Only an empty collection is reloaded, so callers clear it first when newly saved
            // definitions must appear.
            if (_configurations.Count == 0)
            {
                foreach (TransactDefinitionItem item in _transactDefinitionItemManager.GetItems())
                {
                    _configurations.Add(item);
                }
            }
            // Reselects the item matching TransactDefinitionId, else the first one; with no
            // definitions SelectedItem becomes null, which maps to Guid.Empty and leaves Next
            // disabled.
            var selected = _configurations.FirstOrDefault(p => p.FQID.ObjectId == TransactDefinitionId);
            _configurationComboBox.SelectedItem = selected ?? _configurations.FirstOrDefault();
            _configurationComboBox.IsEnabled = true;
        }

        private readonly ObservableCollection<TransactDefinitionItem> _configurations = new ObservableCollection<TransactDefinitionItem>();

        private void _conFigurationComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selected = _configurationComboBox.SelectedItem as TransactDefinitionItem;
            // No selection maps to Guid.Empty.
            TransactDefinitionId = selected?.FQID.ObjectId ?? Guid.Empty;
            ValidateContent();
        }

        private void _addConfigButton_Click(object sender, RoutedEventArgs e)
        {
            // The source is saved under a fresh ObjectId and with no definition before the dialog
            // opens; the steps after the dialog remove it again whether or not the dialog was
            // accepted.
            TransactSourceItem.TransactDefinitionId = Guid.Empty;
            TransactSourceItem.FQID.ObjectId = Guid.NewGuid();
            Configuration.Instance.BeginMassUpdate();
            Configuration.Instance.SaveItemConfiguration(Constants.TransactPluginId, TransactSourceItem);
            Configuration.Instance.EndMassUpdate();

            var wnd = new ConfigureParseConfigWindow(TransactSourceItem, _client, _transactDefinitionItemManager, _sourceItemManager);
            var dialogResult = wnd.ShowDialog();
            if (dialogResult.HasValue && dialogResult.Value)
            {
                //Save the new transaction definition.
                Configuration.Instance.SaveItemConfiguration(Constants.TransactPluginId, wnd.TransactDefinitionItem);
                EnvironmentManager.Instance.PostMessage(new Message(MessageId.System.ApplicationRefreshTreeViewCommand, TransactKind.TransactDefinition));

                //Refresh the transactDefinitions Combobox and select the new added item.
                _configurations.Clear();
                // Setting the id before refilling makes FillConfigurationCombo select the new
                // definition rather than the first one.
                TransactDefinitionId = wnd.TransactDefinitionItem.FQID.ObjectId;
                FillConfigurationCombo();
            }

            try
            {
                using (new WaitCursor())
                {
                    // Wait blocks the UI thread under a wait cursor until the server delete
                    // finishes; a failure arrives wrapped in an AggregateException.
                    _client.DeleteSourceAsync(new DeleteSourceParameters { SourceId = TransactSourceItem.FQID.ObjectId }).Wait();
                }
            }
            catch (AggregateException ex)
            {
                // Flatten unwraps nested aggregates so the log shows the underlying exception.
                var baseException = ex.Flatten().InnerException;
                EnvironmentManager.Instance.Log(true, GetType().Name, "Failed to delete transaction source. Exception: " + baseException);
                // ignore failure to delete to allow configuration anyway
            }

            // The saved source item is removed from the configuration even when the server delete
            // failed.
            Configuration.Instance.BeginMassUpdate();
            Configuration.Instance.DeleteItemConfiguration(Constants.TransactPluginId, TransactSourceItem);
            Configuration.Instance.EndMassUpdate();
        }
    }
}
