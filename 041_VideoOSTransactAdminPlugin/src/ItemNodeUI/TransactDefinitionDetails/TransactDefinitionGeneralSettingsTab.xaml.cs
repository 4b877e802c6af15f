/*
 * Hosts the parse-configuration WPF view for a transaction definition as one tab page, adapting it
 * to the tab-page contract that the generic WinForms wrapper uses. Init builds a view model from
 * the two item managers, hands it to the view, then loads the item into it. User edits in the view
 * are passed on through ConfigurationChangedByUser, and applying and validating are handed to the
 * view model.
 */
using System;
using System.Windows.Controls;
using VideoOS.Transact.AdminPlugin.UserControls.ViewModels;
using VideoOS.Transact.Common;
using VideoOS.Transact.Common.Configuration;
using VideoOS.Transact.Common.WCF.Client;

namespace VideoOS.Transact.AdminPlugin.ItemNodeUI.TransactDefinitionDetails
{
    /// <summary>
    /// Interaction logic for TransactDefinitionGeneralSettingsTab.xaml
    /// </summary>
    internal partial class TransactDefinitionGeneralSettingsTab : UserControl, IInternalTransactDefinitionTabControl
    {
        private ParseConfigurationViewModel _viewModel;

        /// <summary>
        /// Starts as an empty handler, so it can be raised without a null check even when nobody
        /// has subscribed.
        /// </summary>
        public event EventHandler ConfigurationChangedByUser = (c, e) => { };
        public event EventHandler ForceSaveConfiguration = (c, e) => { };

        public TransactDefinitionGeneralSettingsTab()
        {
            InitializeComponent();
        }

        #region IInternalTransactDefinitionTabControl

        public UserControl WpfUserControl => this;

        public bool ConfigurationChangesPending { get; set; }

        public void Init(TransactDefinitionItem transactDefinitionItem, TransactAdminClient client, ITransactDefinitionItemManager transactDefinitionItemManager, ITransactSourceItemManager transactSourceItemManager)
        {
            _viewModel = new ParseConfigurationViewModel(transactDefinitionItemManager, transactSourceItemManager);
            _parseConfigurationView.Init(_viewModel, client);
            _viewModel.TransactDefinitionItem = transactDefinitionItem;
            _parseConfigurationView.ConfigurationChangedByUser += OnUserChange;
        }

        private void OnUserChange(object sender, EventArgs e)
        {
            ConfigurationChangedByUser(sender, e);
        }

        public void Close()
        {
            _parseConfigurationView.Close();
            // Removes the handler that Init added; calling Init twice without Close in between
            // would attach a second handler and forward each change twice.
            _parseConfigurationView.ConfigurationChangedByUser -= OnUserChange;
        }

        public void ApplyConfigurationToTransactDefinitionItem()
        {
            // Writes the view model's current values back into the item; the wrapper calls this
            // only when the tab is left with saveDetails true.
            _viewModel.StoreSettingsToItem();
        }

        public bool ValidateConfiguration()
        {
            return _viewModel.IsContentValid();
        }

        #endregion
    }
}
