/*
 * Declares the tab contracts for transaction sources, in the same pairing as the
 * transaction-definition tabs: an inner contract for WPF pages and an outer one for the hosting
 * tab wrappers. Unlike the definition side, the inner Init takes the admin definition manager
 * type, and Close returns an object.
 */
using System;
using System.Windows.Forms;
using VideoOS.Platform.Admin;
using VideoOS.Platform.UI;
using VideoOS.Transact.Common;
using VideoOS.Transact.Common.Configuration;
using VideoOS.Transact.Common.WCF.Client;

namespace VideoOS.Transact.AdminPlugin.ItemNodeUI.TransactSourceDetails
{
    internal interface IInternalTransactSourceTabControl
    {
        event EventHandler ConfigurationChangedByUser;
        event EventHandler ForceSaveConfiguration;

        System.Windows.Controls.UserControl WpfUserControl { get; }

        bool ConfigurationChangesPending { get; set; }

        void Init(TransactSourceItem transactSourceItem, TransactAdminClient client, TransactDefinitionItemManagerAdmin transactDefinitionItemManager, ITransactSourceItemManager transactSourceItemManager);

        object Close();

        void ApplyConfigurationToTransactSourceItem();

        bool ValidateConfiguration();
    }

    internal interface ITransactSourceTabControl
    {
        event EventHandler ConfigurationChangedByUser;

        bool ConfigurationChangesPending { get; set; }

        void Init(TransactSourceItem transactSourceItem, TransactAdminClient client, TransactDefinitionItemManagerAdmin transactDefinitionItemManager, ITransactSourceItemManager transactSourceItemManager);

        void Close();
    }
}
