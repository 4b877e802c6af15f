/*
 * Shows and edits the general settings of one transact source: enabled state, name, transact
 * definition, retention in days and the connector's own properties. Init fills the controls from
 * the item, then awaits two server calls through TransactAdminClient, one for the connector's
 * display name and one for its property definitions. User edits raise ConfigurationChangedByUser
 * and rerun Validate, which checks local rules and shows at most one message in _errorTextBlock.
 * ValidateConfiguration adds a blocking server check of the connector properties.
 * ApplyConfigurationToTransactSourceItem writes the control values back into the item, and Close
 * clears the item so results arriving later are dropped.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VideoOS.Platform.Transact.Connector;
using VideoOS.Platform.Transact.Services.Exceptions;
using VideoOS.Transact.AdminPlugin.Resources;
using VideoOS.Transact.Common;
using VideoOS.Transact.Common.Configuration;
using VideoOS.Transact.Common.WCF;
using VideoOS.Transact.Common.WCF.Client;
using VideoOS.Transact.Common.WCF.DataContracts;

namespace VideoOS.Transact.AdminPlugin.ItemNodeUI.TransactSourceDetails
{
    internal partial class GeneralSettingsTabUserControl : IInternalTransactSourceTabControl
    {
        private TransactSourceItem _transactSourceItem;
        private ITransactSourceItemManager _transactSourceItemManager;
        private TransactAdminClient _client;
        /// <summary>
        /// Set as the definition combo box's DataContext in the constructor, so items added here
        /// show up in the list.
        /// </summary>
        private readonly ObservableCollection<TransactDefinitionItem> _transactDefinitions = 
            new ObservableCollection<TransactDefinitionItem>();
        /// <summary>
        /// Inclusive retention limits used by Validate and the tool tip; for example 1 and 1000
        /// pass, while 0 and 1001 fail.
        /// </summary>
        private const int MinimumRetentionDays = 1;
        private const int MaximumRetentionDays = 1000;
        /// <summary>
        /// Validate rejects names longer than this many characters.
        /// </summary>
        private const int MaximumNameLength = 256;

        public event EventHandler ConfigurationChangedByUser = (c, e) => { };
        public event EventHandler ForceSaveConfiguration = (c, e) => { };
        public UserControl WpfUserControl => this;
        public bool ConfigurationChangesPending { get; set; }

        public GeneralSettingsTabUserControl()
        {
            InitializeComponent();
            // Any edit in the connector property editor reruns Validate and reports a user change.
            _connectorProperties.ContentChanged += ConnectorPropertiesOnContentChanged;
            _transactDefinitionComboBox.DataContext = _transactDefinitions;
            _retentionTextBox.ToolTip = string.Format(
                CultureInfo.CurrentCulture, 
                Strings.InfoTab_RetentionToolTip,
                MinimumRetentionDays, 
                MaximumRetentionDays);
        }

        /// <summary>
        /// Being async void, Init returns to its caller before the connector name and properties
        /// have arrived. A null item leaves the control untouched.
        /// </summary>
        public async void Init(TransactSourceItem transactSourceItem,
                               TransactAdminClient client,
                               TransactDefinitionItemManagerAdmin transactDefinitionItemManager,
                               ITransactSourceItemManager transactSourceItemManager)
        {
            if (transactSourceItem == null)
            {
                return;
            }

            _transactSourceItem = transactSourceItem;
            _client = client;
            _transactSourceItemManager = transactSourceItemManager;

            var isLicensed = _transactSourceItem.IsLicensed;
            // The box is checked only when the source is both enabled and licensed, and it can be
            // toggled only when licensed.
            _enableCheckBox.IsChecked = _transactSourceItem.Enabled && isLicensed;
            _enableCheckBox.IsEnabled = isLicensed;
            if (!isLicensed)
            {
                _licenseLabel.Text = Strings.SourceSettings_NoLicense;
            }
            else if (_transactSourceItem.LicenseExpirationDate != DateTime.MaxValue)
            {
                _licenseLabel.Text = string.Format(
                    CultureInfo.CurrentCulture, 
                    Strings.SourceSettings_LicenseExpires, 
                    _transactSourceItem.LicenseExpirationDate);
            }

            _nameTextBox.Text = _transactSourceItem.Name;
            _retentionTextBox.Text = _transactSourceItem.RetentionDays.ToString();
            ClearValidationErrors();
            FillTransactDefinitionsComboBox(transactDefinitionItemManager);
            // The two loads run one after the other, and each one checks for a cleared item after
            // its await.
            await ShowConnnectorNameAsync();
            await ShowConnectorProperties();
        }

        public object Close()
        {
            // Clearing the item makes pending loads return early instead of filling a closed tab.
            _transactSourceItem = null;
            return null;
        }

        public void ApplyConfigurationToTransactSourceItem()
        {
            _transactSourceItem.Enabled = _enableCheckBox.IsChecked.GetValueOrDefault();
            _transactSourceItem.Name = _nameTextBox.Text;
            var item = _transactDefinitionComboBox.SelectedItem as TransactDefinitionItem;
            // With nothing selected, the definition id becomes Guid.Empty.
            _transactSourceItem.TransactDefinitionId = item?.FQID.ObjectId ?? Guid.Empty;

            // Text that does not parse in the current culture leaves the stored retention
            // unchanged.
            if (int.TryParse(_retentionTextBox.Text, NumberStyles.Integer, Thread.CurrentThread.CurrentCulture, out var retentionDays))
            {
                _transactSourceItem.RetentionDays = retentionDays;
            }

            // Each property returned by the editor is written to the item; the loop writes nothing
            // else.
            foreach (var property in _connectorProperties.ExtractConnectorProperties())
            {
                _transactSourceItem.WriteConnectorProperty(property);
            }
        }

        public bool ValidateConfiguration()
        {
            // Local checks run first, so the server is called only when they pass.
            if (!Validate())
            {
                return false;
            }

            return ValidatePropertiesOnServer();
        }

        private void _enableCheckBox_OnCheckedChanged(object sender, RoutedEventArgs e)
        {
            // Raises a change only when the box differs from the stored value, so toggling back to
            // the stored value raises nothing.
            if (_enableCheckBox.IsChecked.GetValueOrDefault() != _transactSourceItem.Enabled)
            {
                ConfigurationChangedByUser(this, e);
            }
        }

        private void _nameTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            Validate();
            // Validate runs on every text change, but a change is reported only when the text
            // differs from the stored name.
            if (_nameTextBox.Text != _transactSourceItem.Name)
            {
                ConfigurationChangedByUser(this, e);
            }
        }

        private async System.Threading.Tasks.Task ShowConnnectorNameAsync()
        {
            // The loading text shows at once and is replaced when the connector list arrives.
            SetConnectorName(Strings.InfoTab_Loading);
            var parameters = new GetAvailableConnectorsParameters();

            try
            {
                var availableConnectors = await _client.GetAvailableConnectorsAsync(parameters);
                // The tab may have been closed while waiting; in that case the result is dropped.
                if (_transactSourceItem == null)
                {
                    return;
                }

                var found = false;

                // Shows the first connector whose Id matches the source's connector id, or the
                // unknown-connector text when none matches.
                foreach (var connector in availableConnectors.AvailableConnectors)
                {
                    if (connector.Id == _transactSourceItem.TransactConnectorId)
                    {
                        SetConnectorName(connector.LocalizedName);
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    SetConnectorName(Strings.InfoTab_UnknownConnector);
                }
            }
            catch (TransactServiceException ex)
            {
                // Only TransactServiceException is handled here; the combo box keeps the loading
                // text while the error is shown and logged.
                SetValidationError(Strings.InfoTab_TransactConnectorError);
                VideoOS.Platform.EnvironmentManager.Instance.Log(true, GetType().Name, "Failed to get transaction connectors. Exception: " + ex);
            }
        }

        private void SetConnectorName(string name)
        {
            // The combo box holds just this one selected text, so it acts as a display of the
            // connector name.
            _connectorComboBox.Items.Clear();
            _connectorComboBox.Items.Add(name);
            _connectorComboBox.SelectedIndex = 0;
        }

        private async System.Threading.Tasks.Task ShowConnectorProperties()
        {
            if (_transactSourceItem == null)
            {
                return;
            }

            try
            {
                var parameters = new GetConnectorPropertyDefinitionsParameters
                {
                    ResourceCultureName = CultureInfo.CurrentUICulture.Name,
                    FormatCultureName = CultureInfo.CurrentCulture.Name,
                    ConnectorId = _transactSourceItem.TransactConnectorId
                };

                var connectorPropertyDefinitions = await _client.GetConnectorPropertyDefinitionsAsync(parameters);
                if (_transactSourceItem == null)
                {
                    return;
                }

                var propertyDefinitions = ConnectorPropertyDefinitionConverter.ConvertFromDto(connectorPropertyDefinitions.ConnectorPropertyDefinitions);

                // Definitions for which the item has no stored value yield null and are left out,
                // so the editor gets only existing values.
                var properties = propertyDefinitions.Select(def => _transactSourceItem.ReadConnectorProperty(def)).Where(value => value != null);

                // The loading label is hidden only on success; after a service error it stays
                // visible next to the error text.
                PropertiesLoadingLabel.Visibility = Visibility.Collapsed;
                _connectorProperties.Init(propertyDefinitions, properties);
            }
            catch (TransactServiceException ex)
            {
                SetValidationError(Strings.SelectTransactConnectorWizardPage_TransactConnectorPropertiesError);
                VideoOS.Platform.EnvironmentManager.Instance.Log(true, GetType().Name, "Failed to get transaction connector properties. Exception: " + ex);
            }
        }

        private void ConnectorPropertiesOnContentChanged()
        {
            Validate();
            ConfigurationChangedByUser(this, EventArgs.Empty);
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, so only one message is shown:
        /// an empty or whitespace name, a name over 256 characters, a name IsNewNameUnique rejects,
        /// retention that is not an integer from 1 to 1000, then the connector property editor's
        /// own check. A passing run leaves the error text empty.
        /// </summary>
        private bool Validate()
        {
            ClearValidationErrors();

            if (string.IsNullOrWhiteSpace(_nameTextBox.Text))
            {
                SetValidationError(Strings.SourceMustHaveNameError);
                return false;
            }
            if (_nameTextBox.Text.Length > MaximumNameLength)
            {
                SetValidationError(Strings.ItemNameMaxLengthExceeded);
                return false;
            }
            if (!_transactSourceItemManager.IsNewNameUnique(_nameTextBox.Text, _transactSourceItem.FQID.ObjectId))
            {
                SetValidationError(Strings.TransactDuplicateSourceNameError);
                return false;
            }
            if (!int.TryParse(_retentionTextBox.Text, NumberStyles.Integer, Thread.CurrentThread.CurrentCulture, out var retentionDays) ||
                retentionDays < MinimumRetentionDays || retentionDays > MaximumRetentionDays)
            {
                SetValidationError(string.Format(CultureInfo.CurrentCulture,
                    Strings.InvalidRetentionError,
                    MinimumRetentionDays,
                    MaximumRetentionDays));
                return false;
            }

            var validationResult = _connectorProperties.Validate();
            if (!validationResult.IsValid)
            {
                SetValidationError((string)validationResult.ErrorContent);
                return false;
            }

            return true;
        }

        private bool ValidatePropertiesOnServer()
        {
            // The wait cursor stays up while the calling thread blocks on Result until the server
            // answers.
            using (new VideoOS.Platform.UI.WaitCursor())
            {
                var properties = _connectorProperties.ExtractConnectorProperties().Select(p => ConnectorPropertyConverter.ConvertToDto(p));

                var parameters = new ValidateConnectorPropertiesParameters
                {
                    ConnectorId = _transactSourceItem.TransactConnectorId,
                    SourceId = _transactSourceItem.FQID.ObjectId,
                    ResourceCultureName = CultureInfo.CurrentUICulture.Name,
                    FormatCultureName = CultureInfo.CurrentCulture.Name,
                    Properties = properties.ToArray()
                };

                try
                {
                    // Blocking on Result wraps any failure in AggregateException, which is handled
                    // below.
                    var result = _client.ValidateConnectorPropertiesAsync(parameters).Result;

                    if (!result.IsValid)
                    {
                        SetValidationError(result.ErrorText);
                        return false;
                    }
                }
                catch (AggregateException ex)
                {
                    // Only a TransactServiceException as the flattened exception's first inner
                    // exception becomes a validation error; anything else is rethrown.
                    if (ex.Flatten().InnerException is TransactServiceException)
                    {
                        VideoOS.Platform.EnvironmentManager.Instance.Log(true, GetType().Name, "Failed to validate connectors properties. Exception: " + ex);
                        SetValidationError(Strings.SelectTransactConnectorWizardPage_TransactConnectorValidatePropertiesError);
                        return false;
                    }
                    throw;
                }
            }

            return true;
        }

        private void ClearValidationErrors()
        {
            _errorTextBlock.Text = string.Empty;
        }

        private void SetValidationError(string errorMessage)
        {
            _errorTextBlock.Text = errorMessage;
        }

        private void FillTransactDefinitionsComboBox(TransactDefinitionItemManagerAdmin transactDefinitionItemManager)
        {
            foreach (TransactDefinitionItem transactDefinitionItem in transactDefinitionItemManager.GetItems())
            {
                _transactDefinitions.Add(transactDefinitionItem);
            }

            // Selects the definition stored on the source; if none matches, the first in the list
            // is selected, and nothing is selected when the list is empty.
            var selected = _transactDefinitions.FirstOrDefault(p => p.FQID.ObjectId == _transactSourceItem.TransactDefinitionId);
            _transactDefinitionComboBox.SelectedItem = selected ?? _transactDefinitions.FirstOrDefault();
            _transactDefinitionComboBox.IsEnabled = true;
        }

        private void _transactionDefinitionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var transactionDefinitionId = (_transactDefinitionComboBox.SelectedItem as TransactDefinitionItem)?.FQID.ObjectId;
            // Reports a change only when an item is loaded, a definition is selected and its id
            // differs from the stored one.
            if (_transactSourceItem != null && transactionDefinitionId != null && _transactSourceItem.TransactDefinitionId != transactionDefinitionId)
            {
                ConfigurationChangedByUser(sender, e);
            }
        }

        private void _retentionTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Blocks typed text that is not an integer on its own, so a lone minus sign or letter
            // is rejected while digits pass.
            e.Handled = !IsANumber(e.Text);
        }

        private void _retentionTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            Validate();
            // Compares against the stored value formatted with the invariant culture; any
            // difference counts as a user change, even while the text is invalid.
            if (_retentionTextBox.Text != _transactSourceItem.RetentionDays.ToString(CultureInfo.InvariantCulture))
            {
                ConfigurationChangedByUser(this, e);
            }
        }

        private static bool IsANumber(string text)
        {
            // Parses with the current thread culture, the same way Validate and
            // ApplyConfigurationToTransactSourceItem do.
            return int.TryParse(text, NumberStyles.Integer, Thread.CurrentThread.CurrentCulture, out _);
        }

        private void _retentionTextBox_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            // A paste is kept only when it carries string data that parses as a whole integer; for
            // example, pasting 30 goes through and 3a is cancelled.
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                if (!IsANumber((string)e.DataObject.GetData(typeof(string))))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }
    }
}
