/*
 * Provides the administration side for transaction sources: the context menu, the detail tabs, the
 * summary grid, and adding and deleting sources. Init creates an admin client and a query client;
 * if either fails to build, the error is only logged and the field stays null, and later paths
 * check the field and the _initialized flag before using them. Adding runs AddTransactSourceWizard
 * and then registers the license, saves the configuration, writes an audit entry and refreshes the
 * tree. Deleting first asks the query service whether the source has transactions, then asks the
 * user to confirm, deletes on the server, and only then removes the configuration and the license.
 * Detail editing works on a clone that is copied back into CurrentItem on save, and connector
 * names for the summary grid are cached per header request.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Messaging;
using VideoOS.Platform.Transact;
using VideoOS.Platform.Transact.Services.Client;
using VideoOS.Platform.Transact.Services.DataContracts;
using VideoOS.Platform.Transact.Services.Exceptions;
using VideoOS.Platform.UI;
using VideoOS.Platform.Util;
using VideoOS.Transact.AdminPlugin.ItemNodeUI.TransactSourceDetails;
using VideoOS.Transact.AdminPlugin.Resources;
using VideoOS.Transact.AdminPlugin.Wizard;
using VideoOS.Transact.AdminPlugin.Wizard.WizardPages;
using VideoOS.Transact.Common;
using VideoOS.Transact.Common.AuditLog;
using VideoOS.Transact.Common.Configuration;
using VideoOS.Transact.Common.Licensing;
using VideoOS.Transact.Common.WCF;
using VideoOS.Transact.Common.WCF.Client;
using VideoOS.Transact.Common.WCF.DataContracts;

namespace VideoOS.Transact.AdminPlugin
{
    internal class TransactSourceItemManagerAdmin : TransactSourceItemManager
    {
        #region Private fields

        /// <summary>
        /// Created lazily by GenerateDetailUserControlList and set back to null by
        /// ReleaseUserControl, so it is null whenever no detail tabs are open.
        /// </summary>
        private TransactSourceTabControlManager _detailUserControlManager;

        /// <summary>
        /// Built once in the constructor, with their click handlers attached once, and reused by
        /// every GetContextMenu call.
        /// </summary>
        private readonly ContextMenuItem _addSourceContextMenuItem;
        private readonly ContextMenuItem _deleteSourceContextMenuItem;

        /// <summary>
        /// Set at the end of Init and cleared by Close; both click handlers do nothing while it is
        /// false.
        /// </summary>
        private bool _initialized;

        /// <summary>
        /// Either client stays null if its construction throws TransactServiceException in Init, so
        /// every use checks for null first.
        /// </summary>
        private TransactAdminClient _adminClient;
        private ITransactQueryClient _queryClient;
        /// <summary>
        /// Maps connector id to display name; null means not yet loaded, and GetItemSummaryHeaders
        /// resets it so each new summary view loads it again.
        /// </summary>
        private Dictionary<Guid, string> _connectorNames;

        private readonly TransactDefinitionItemManagerAdmin _transactDefinitionItemManager;
        private readonly IAuditLogger _auditLogger;

        /// <summary>
        /// Used as both CountBefore and CountAfter, so the delete check asks for at most one line
        /// on each side of the current time, which is enough to tell whether any lines exist.
        /// </summary>
        private const int CountOfLinesBeforeAndAfterToLoadForDeleteCheck = 1;

        #endregion

        public TransactSourceItemManagerAdmin(TransactDefinitionItemManagerAdmin transactDefinitionItemManager, LicenseManager licenseManager, IAuditLogger auditLogger) : base(licenseManager)
        {
            _addSourceContextMenuItem = new ContextMenuItem { DisplayName = Strings.ContextMenu_CreateNew };
            _addSourceContextMenuItem.OnClickEvent += AddSourceContextMenuItem_OnClickEvent;
            _deleteSourceContextMenuItem = new ContextMenuItem { DisplayName = Strings.ContextMenu_Delete };
            _deleteSourceContextMenuItem.OnClickEvent += DeleteSourceContextMenuItem_OnClickEvent;

            TabBehaviour = AdminTabBehaviour.DetermineFromOtherManager;

            _transactDefinitionItemManager = transactDefinitionItemManager;
            _auditLogger = auditLogger;
        }

        #region Override

        public override void Init()
        {
            try
            {
                // A failure is logged instead of rethrown, so Init still reaches license
                // registration and sets _initialized even without a working client.
                _adminClient = new TransactAdminClient(EnvironmentManager.Instance.MasterSite.ServerId);
            }
            catch (TransactServiceException ex)
            {
                EnvironmentManager.Instance.Log(true, GetType().Name, "Failed to create Transact admin client: " + ex);
            }
            try
            {
                _queryClient = new TransactQueryClient(EnvironmentManager.Instance.MasterSite.ServerId);
            }
            catch (TransactServiceException ex)
            {
                EnvironmentManager.Instance.Log(true, GetType().Name, "Failed to create Transact query client: " + ex);
            }

            // The configured items are registered with the license manager here; the add and
            // delete handlers keep it current with RegisterSource and UnregisterSource.
            LicenseManager.Init(true);
            LicenseManager.RegisterConfiguration(GetItems());

            _initialized = true;
        }

        public override void Close()
        {
            // The flag is cleared before the clients are closed, so a click handler that runs
            // afterwards returns early.
            _initialized = false;
            if (_adminClient != null)
            {
                _adminClient.Close();
            }
            if (_queryClient != null)
            {
                _queryClient.Close();
            }
        }

        /// <summary>
        /// Intentionally empty: IsContextMenuValid disables the built-in RENAME, and names are
        /// changed through column 1 of the summary grid instead.
        /// </summary>
        public override void SetItemName(string name)
        {
        }

        /// <summary>
        /// Returns null because the detail UI is provided as a list of tabs by
        /// GenerateDetailUserControlList.
        /// </summary>
        public override System.Windows.Forms.UserControl GenerateDetailUserControl()
        {
            return null;
        }
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "From base class interface")]
        public override System.Collections.Generic.List<DetailedUserControl> GenerateDetailUserControlList()
        {
            // The existing manager is reused, so repeated calls return the same controls and the
            // change handler is subscribed only once.
            if (_detailUserControlManager == null)
            {
                _detailUserControlManager = new TransactSourceTabControlManager();
                _detailUserControlManager.ConfigurationChangedByUser += _detailUserControlManager_ConfigurationChangedByUser;
            }

            return _detailUserControlManager.DetailedUserControls.Cast<DetailedUserControl>().ToList();
        }

        public override void ReleaseUserControl()
        {
            if (_detailUserControlManager != null)
            {
                // The handler is unsubscribed before the reference is dropped, so a closed manager
                // no longer raises changes through this class.
                _detailUserControlManager.Close();
                _detailUserControlManager.ConfigurationChangedByUser -= _detailUserControlManager_ConfigurationChangedByUser;
                _detailUserControlManager = null;
            }
        }

        public override void FillUserControl(Item item)
        {
            using (new WaitCursor())
            {
                // When the tabs have not been generated, or the item is not a transaction source,
                // nothing is loaded and CurrentItem stays as it was.
                if (_detailUserControlManager != null)
                {
                    var transactSourceItem = item as TransactSourceItem;
                    if (transactSourceItem != null)
                    {
                        CurrentItem = transactSourceItem;
                        // The tabs edit a clone, so CurrentItem is untouched until
                        // ValidateAndSaveUserControl copies the edits back.
                        TransactSourceItem currentTransactSourceItem = transactSourceItem.Clone();
                        _detailUserControlManager.Init(currentTransactSourceItem, _adminClient, _transactDefinitionItemManager, this);
                    }
                }
            }
        }

        public override bool ValidateAndSaveUserControl()
        {
            // Returns true without saving when either item is missing, so the host treats the save
            // as successful.
            var currentTransactSourceItem = CurrentItem as TransactSourceItem;
            var newTransactSourceItem = _detailUserControlManager.TransactSourceItem;

            if (currentTransactSourceItem == null || newTransactSourceItem == null)
            {
                return true;
            }

            using (new WaitCursor())
            {
                // The edits are copied into the original item, the tabs are told the item was
                // saved, and the original is then persisted.
                currentTransactSourceItem.CopyConfiguration(newTransactSourceItem);
                _detailUserControlManager.ItemSaved();
                Configuration.Instance.SaveItemConfiguration(Constants.TransactPluginId, currentTransactSourceItem);
            }

            return true;
        }

        public override bool IsContextMenuValid(string command)
        {
            // Disables the built-in ADD, RENAME and DELETE commands and allows every other
            // command; adding and deleting go through GetContextMenu instead.
            return !(string.Equals(command, "ADD", StringComparison.Ordinal) ||
                     string.Equals(command, "RENAME", StringComparison.Ordinal) ||
                     string.Equals(command, "DELETE", StringComparison.Ordinal));
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification = "Part of the base class")]
        public override Collection<ContextMenuItem> GetContextMenu(Item item = null)
        {
            // Clicking a source makes it CurrentItem, which is the item the delete handler acts
            // on.
            var transactSource = item as TransactSourceItem;
            if (transactSource != null)
            {
                CurrentItem = transactSource;
            }

            var cmi = new Collection<ContextMenuItem>();

            // Without an admin client the menu stays empty.
            if (_adminClient != null)
            {
                var itemNode = PluginManager.GetItemNode(TransactKind.TransactSource);
                // Create is offered only on the parent node (item is null) with create rights;
                // Delete is offered only on a concrete item and also needs the query client for
                // the transaction check.
                if (item == null && SecurityAccess.DifferentiatedAdministrationRights.IsCreateAllowed(itemNode))
                {
                    cmi.Add(_addSourceContextMenuItem);
                }
                if (item != null && _queryClient != null && SecurityAccess.DifferentiatedAdministrationRights.IsDeleteAllowed(itemNode))
                {
                    cmi.Add(_deleteSourceContextMenuItem);
                }
            }

            return cmi;
        }

        private void AddSourceContextMenuItem_OnClickEvent(object sender, EventArgs e)
        {
            if (_initialized && _adminClient != null)
            {
                if (LicenseManager.AvailableLicenses > 0)
                {
                    var wizardHandler = new AddTransactSourceWizard(this, _adminClient, _transactDefinitionItemManager);
                    wizardHandler.ShowWizard();

                    if (wizardHandler.WizardResult == WizardResult.Completed)
                    {
                        var transactSourceItem = wizardHandler.GenerateTransactSourceItem();
                        LicenseManager.RegisterSource(transactSourceItem);
                        Configuration.Instance.BeginMassUpdate();
                        Configuration.Instance.SaveItemConfiguration(Constants.TransactPluginId, transactSourceItem);
                        Configuration.Instance.EndMassUpdate();
                        _auditLogger.TransactionSourceAdded(transactSourceItem.DecoratedName);
                        EnvironmentManager.Instance.PostMessage(new Message(MessageId.System.ApplicationRefreshTreeViewCommand, TransactKind.TransactSource));
                    }
                }
                else
                {
                    MessageBox.Show(Strings.ContextMenu_CreateNewErrorLicenseLimitExceeded, Strings.ContextMenu_CreateNew, MessageBoxButton.OK, MessageBoxImage.Information);
                }

            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void DeleteSourceContextMenuItem_OnClickEvent(object sender, EventArgs e)
        {
            // Every dependency the delete needs is checked up front; if any is missing the click
            // does nothing.
            if (_initialized && _adminClient != null && _queryClient != null && CurrentItem != null && CurrentItem.FQID != null)
            {
                var transactSourceId = CurrentItem.FQID.ObjectId;
                var noTransactsFound = false;

                GetTransactionLinesResult result = null;
                try
                {
                    // The async query is waited on synchronously through Result, so any failure
                    // arrives wrapped in an AggregateException.
                    using (new WaitCursor())
                    {
                        //Looks for at least one transaction
                        result = _queryClient.GetLinesForSourceByTimeAsync(new GetLinesForSourceByTimeParameters
                        {
                            SourceId = transactSourceId,
                            UtcTime = DateTime.UtcNow,
                            CountBefore = CountOfLinesBeforeAndAfterToLoadForDeleteCheck,
                            CountAfter = CountOfLinesBeforeAndAfterToLoadForDeleteCheck
                        }).Result;
                    }
                }
                catch (AggregateException agex)
                {
                    // Only a TransactServiceException that wraps a QueryServiceFaultDetail fault
                    // with TransactionServiceNotConfigured is tolerated, and it sets the flag that
                    // selects the same warning as found lines; any other failure shows a
                    // communication error and aborts.
                    var trex = agex.Flatten().InnerException as TransactServiceException;
                    var fe = trex?.InnerException as System.ServiceModel.FaultException<QueryServiceFaultDetail>;

                    if (fe != null && fe.Detail.ErrorCode == QueryServiceFaultDetail.ErrorCodeEnum.TransactionServiceNotConfigured)
                    {
                        noTransactsFound = true;
                    }
                    else
                    {
                        MessageBox.Show(Strings.ServerCommunicationError, Strings.DeleteTransactionSourceDialog_Caption, MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }

                // For example, a result holding one line selects MessageTransactions, while a null
                // result or an empty list selects MessageNoTransactions.
                var message = noTransactsFound || (result != null && result.TransactionLines != null && result.TransactionLines.Count() > 0) ?
                    Strings.DeleteTransactionSourceDialog_MessageTransactions : Strings.DeleteTransactionSourceDialog_MessageNoTransactions;

                // Answering No returns before anything has been changed on the server or in the
                // configuration.
                if (MessageBox.Show(message, Strings.DeleteTransactionSourceDialog_Caption,
                    MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    return;
                }

                // The server delete runs first; if it fails, the error is logged and the method
                // returns with the configuration and license left in place.
                try
                {
                    using (new WaitCursor())
                    {
                        //Delete the transaction source.
                        _adminClient.DeleteSourceAsync(new DeleteSourceParameters
                        {
                            SourceId = transactSourceId
                        }).Wait();
                        // The audit entry is written only after the server delete has completed.
                        _auditLogger.TransactionSourceRemoved(_transactDefinitionItemManager.SourceItemManager.CurrentItem.Name);
                    }
                }
                catch (AggregateException agex)
                {
                    var innerException = agex.Flatten().InnerException;
                    EnvironmentManager.Instance.Log(true, GetType().Name, "Failed to delete transaction source. Exception: " + innerException);
                    MessageBox.Show(Strings.ServerCommunicationError, Strings.DeleteTransactionSourceDialog_Caption, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // The configuration delete is bracketed by BeginMassUpdate and EndMassUpdate, the
                // same way the add handler brackets its save.
                Configuration.Instance.BeginMassUpdate();
                Configuration.Instance.DeleteItemConfiguration(Constants.TransactPluginId, CurrentItem);
                Configuration.Instance.EndMassUpdate();
                LicenseManager.UnregisterSource(transactSourceId);

                EnvironmentManager.Instance.PostMessage(new Message(MessageId.System.ApplicationRefreshTreeViewCommand, TransactKind.TransactSource));
            }
        }

        void _detailUserControlManager_ConfigurationChangedByUser(object sender, EventArgs e)
        {
            // Re-raises a change made in the detail tabs through the base handler, with this
            // manager as the sender.
            ConfigurationChangedByUserHandler(this, new EventArgs());
        }

        #endregion

        #region Item overview

        #region iPS UI

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Part of the base class")]
        public override List<ItemSummaryHeader> GetItemSummaryHeaders()
        {
            // Clearing the cache means connector names are fetched once per summary view and then
            // reused for each row's GetItemSummary.
            _connectorNames = null;
            return new List<ItemSummaryHeader>()
            {
                new ItemSummaryHeader() { Name = Strings.ItemSummaryEnabled, ReadOnly = false, Type = typeof(bool) },
                new ItemSummaryHeader() { Name = Strings.ItemSummarySourceName, ReadOnly = true, Type = typeof(string) },
                new ItemSummaryHeader() { Name = Strings.ItemSummaryConnector, ReadOnly = true, Type = typeof(string) }
            };
        }

        /// <summary>
        /// On a service error, or with no client, an empty map is cached, so every source then shows the
        /// unknown-connector text instead of retrying for each row.
        /// </summary>
        private async Task GetConnectorsAsync()
        {
            if (_adminClient == null)
            {
                _connectorNames = new Dictionary<Guid, string>();
                return;
            }
            try
            {
                // The continuation uses ConfigureAwait(false) because GetItemSummary waits on this
                // chain synchronously.
                var connectors = await _adminClient.GetAvailableConnectorsAsync(new GetAvailableConnectorsParameters()).ConfigureAwait(false);
                _connectorNames = connectors.AvailableConnectors.ToDictionary(ci => ci.Id, ci => ci.LocalizedName);
            }
            catch (TransactServiceException ex)
            {
                _connectorNames = new Dictionary<Guid, string>();
                EnvironmentManager.Instance.Log(true, GetType().Name, "Failed to get transaction connectors. Exception: " + ex);
            }
        }

        private async Task<string> GetConnectorName(Guid id)
        {
            // The first call loads the whole map; later calls only look up in it.
            if (_connectorNames == null)
            {
                using (new ThreadCulturePreserver())
                {
                    await this.GetConnectorsAsync().ConfigureAwait(false);
                }
            }

            // An id that is not in the map, which includes every id after a failed load, gets the
            // localized unknown-connector text.
            if (_connectorNames.ContainsKey(id))
            {
                return _connectorNames[id];
            }

            return Strings.ItemSummaryUnknownConnector;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public override List<object> GetItemSummary(Item item)
        {
            var result = new List<object>();

            var transactSource = item as TransactSourceItem;
            if (transactSource != null)
            {
                result.Add(transactSource.Enabled);
                result.Add(transactSource.Name);
                result.Add(GetConnectorName(transactSource.TransactConnectorId).Result);
            }

            return result;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public override bool ValidateAndSaveItemSummary(Item item, List<object> allValues, List<int> changedIndices, out int errIndex)
        {
            TransactSourceItem transactSource = item as TransactSourceItem;
            if (transactSource != null && changedIndices != null && allValues != null)
            {
                foreach (var index in changedIndices)
                {
                    // errIndex is set before each value is checked, so a false return reports the
                    // offending column; for example changedIndices [1] with an empty name gives
                    // errIndex 1.
                    errIndex = index;
                    switch (index)
                    {
                        case 0:
                            bool? enabled = allValues[index] as bool?;
                            if (enabled == null)
                            {
                                return false;
                            }
                            transactSource.Enabled = enabled.Value;
                            break;
                        case 1:
                            string name = allValues[index] as string;
                            // A name must be 1 to 256 characters long; a null, empty or longer
                            // value rejects the whole save.
                            if (string.IsNullOrEmpty(name) || name.Length > 256)
                            {
                                return false;
                            }
                            transactSource.Name = name;
                            break;
                        default:
                            return false;
                    }
                }
            }

            // Runs after every changed value has been applied; it persists the item and refreshes
            // the tree, and errIndex -1 signals success.
            Configuration.Instance.SaveItemConfiguration(Constants.TransactPluginId, transactSource);
            EnvironmentManager.Instance.PostMessage(new Message(MessageId.System.ApplicationRefreshTreeViewCommand, TransactKind.TransactSource));

            errIndex = -1;
            return true;
        }

        #endregion

        #endregion
    }
}
