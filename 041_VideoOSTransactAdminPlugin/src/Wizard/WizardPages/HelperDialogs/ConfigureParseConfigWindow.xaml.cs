/*
 * Modal WPF dialog for building a new transaction definition for a given source. The constructor
 * wires a Help command, creates a view model holding a fresh TransactDefinitionItem for the master
 * site, and hands the view model and client to the embedded parse-configuration view. Callers show
 * it with ShowDialog and, after OK, read TransactDefinitionItem. Closing the window closes the
 * embedded view and detaches the help handlers.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using VideoOS.Platform;
using VideoOS.Transact.AdminPlugin.UserControls.ViewModels;
using VideoOS.Transact.Common;
using VideoOS.Transact.Common.Configuration;
using VideoOS.Transact.Common.WCF;
using VideoOS.Transact.Common.WCF.Client;

namespace VideoOS.Transact.AdminPlugin.Wizard.WizardPages.HelperDialogs
{
    /// <summary>
    /// Interaction logic for ConfigureParseConfigWindow.xaml
    /// </summary>
    internal partial class ConfigureParseConfigWindow : Window
    {
        private const int TransactionsHelpTopicId = 56649;

        private readonly ParseConfigurationViewModel _viewModel;
        private CommandBinding helpBinding;

        public ConfigureParseConfigWindow(TransactSourceItem sourceItem, TransactAdminClient client, ITransactDefinitionItemManager transactDefinitionItemManager, ITransactSourceItemManager sourceItemManager)
        {
            InitializeComponent();

            helpBinding = new CommandBinding(ApplicationCommands.Help);
            helpBinding.CanExecute += CanHelpExecute;
            helpBinding.Executed += HelpExecuted;
            CommandBindings.Add(helpBinding);

            _viewModel = new ParseConfigurationViewModel(transactDefinitionItemManager, sourceItemManager);
            // The definition starts with a new random Guid and an empty name. It is the item the
            // view model starts editing, and it is what the TransactDefinitionItem property
            // returns.
            _viewModel.TransactDefinitionItem = new TransactDefinitionItem(EnvironmentManager.Instance.MasterSite.ServerId, Guid.NewGuid(), "");

            DataContext = _viewModel;

            _parseConfigurationView.TransactSourceItem = sourceItem;
            _parseConfigurationView.Init(_viewModel, client);
        }

        public TransactDefinitionItem TransactDefinitionItem
        {
            get { return _viewModel.TransactDefinitionItem; }
        }

        public new bool? ShowDialog()
        {
            // When the dialog is hosted inside a WinForms application, its owner becomes the first
            // open form, so it stays above that form. If OpenForms is null, the comparison is
            // false and no owner is set.
            if (System.Windows.Forms.Application.OpenForms?.Count > 0)
            {
                new WindowInteropHelper(this).Owner = System.Windows.Forms.Application.OpenForms[0].Handle;
            }

            return base.ShowDialog();
        }

        private void _okButton_Click(object sender, RoutedEventArgs e)
        {
            // Pending filter edits are pushed into the view model first, so IsContentValid sees
            // them. If the content is invalid, DialogResult is never set and the dialog stays
            // open.
            _parseConfigurationView.CommitPendingFilterChanges();
            if (!_viewModel.IsContentValid())
            {
                e.Handled = true;
                return;
            }
            DialogResult = true;
        }

        private void HelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ClientControl.Instance.ShowHelp((System.Windows.Forms.Control)null, TransactionsHelpTopicId);
            e.Handled = true;
        }

        private void CanHelpExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            _parseConfigurationView.Close();
            // The handlers are detached here because the binding was subscribed in the
            // constructor.
            helpBinding.CanExecute -= CanHelpExecute;
            helpBinding.Executed -= HelpExecuted;
        }
    }
}
