/*
 * Edits the event rules attached to one transact definition, as a tab of the definition's detail
 * view. Init builds an AssociatedEventsViewModel from the definition's id and current rules, hands
 * it to the _associatedEvents control and forwards its change notifications.
 * ApplyConfigurationToTransactDefinitionItem copies the edited rules back, and
 * ValidateConfiguration defers to the view model. Init must run before any other member, since
 * each one reads the fields it sets.
 */
using System;
using VideoOS.Platform.Admin;
using VideoOS.Transact.AdminPlugin.UserControls.ViewModels;
using VideoOS.Transact.Common;
using VideoOS.Transact.Common.Configuration;
using VideoOS.Transact.Common.WCF.Client;
using Item = VideoOS.Platform.Item;

namespace VideoOS.Transact.AdminPlugin.ItemNodeUI.TransactDefinitionDetails
{
    internal partial class TransactDefinitionAssociatedEventsTab : IInternalTransactDefinitionTabControl
    {
        private TransactDefinitionItem _transactDefinitionItem;
        private AssociatedEventsViewModel _associatedEventsViewModel;

        /// <summary>
        /// Empty default handlers let both events be raised without a null check.
        /// </summary>
        public event EventHandler ConfigurationChangedByUser = (c, e) => { };
        public event EventHandler ForceSaveConfiguration = (c, e) => { };

        public TransactDefinitionAssociatedEventsTab()
        {
            InitializeComponent();
        }

        public System.Windows.Controls.UserControl WpfUserControl => this;
        public bool ConfigurationChangesPending { get; set; }

        public void Init(TransactDefinitionItem transactDefinitionItem, TransactAdminClient client,
            ITransactDefinitionItemManager transactDefinitionItemManager,
            ITransactSourceItemManager transactSourceItemManager)
        {
            _transactDefinitionItem = transactDefinitionItem;
            _associatedEventsViewModel = new AssociatedEventsViewModel(transactDefinitionItem.FQID.ObjectId, transactDefinitionItem.EventRules, transactDefinitionItemManager);
            _associatedEventsViewModel.ConfigurationChangedByUser += OnUserChange;
            _associatedEvents.Init(_associatedEventsViewModel);
        }

        private void OnUserChange(object sender, EventArgs e)
        {
            ConfigurationChangedByUser(sender, e);
        }

        public void Close()
        {
            // Unsubscribes so the view model no longer raises changes through this tab; Init must
            // have run first.
            _associatedEventsViewModel.ConfigurationChangedByUser -= OnUserChange;
        }

        public void ApplyConfigurationToTransactDefinitionItem()
        {
            _transactDefinitionItem.EventRules = _associatedEventsViewModel.EventRules;
        }

        public bool ValidateConfiguration()
        {
            return _associatedEventsViewModel.IsContentValid();
        }
    }
}
