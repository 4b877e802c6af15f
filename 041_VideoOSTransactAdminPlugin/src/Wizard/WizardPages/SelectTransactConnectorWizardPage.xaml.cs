/*
 * Wizard page where the user names a new transaction source, picks a connector and fills in that
 * connector's properties. PageShown loads the available connectors into the combo box, showing a
 * loading placeholder first. Choosing a connector fetches its property definitions into the
 * property editor. Every change to the name, the selection or a property reruns
 * ValidatePageContent, which decides whether forward navigation is enabled. On forward navigation,
 * ApproveNavigation asks the server to validate the entered properties and refuses to move on if
 * they are rejected. Service failures show an error and disable the inputs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.ServiceModel;
using VideoOS.Platform;
using VideoOS.Platform.Transact.Connector.Property;
using VideoOS.Platform.Transact.Services.Exceptions;
using VideoOS.Platform.UI;
using VideoOS.Transact.AdminPlugin.Resources;
using VideoOS.Transact.AdminPlugin.UserControls;
using VideoOS.Transact.Common;
using VideoOS.Transact.Common.WCF;
using VideoOS.Transact.Common.WCF.Client;
using VideoOS.Transact.Common.WCF.DataContracts;

namespace VideoOS.Transact.AdminPlugin.Wizard.WizardPages
{
    /// <summary>
    /// Interaction logic for SelectTransactConnectorWizardPage.xaml
    /// </summary>
    internal partial class SelectTransactConnectorWizardPage : WizardPage
    {
        private readonly ITransactSourceItemManager _sourceItemManager;
        private readonly TransactAdminClient _client;
        /// <summary>
        /// Set to false while a connector's property definitions are being fetched, and to true
        /// only after the property editor is initialised. Forward navigation requires it to be
        /// true.
        /// </summary>
        private bool _connectorPropertiesLoaded;
        /// <summary>
        /// Backing list of the connector combo box. When it is empty, either it was never loaded or
        /// it was cleared after a failure, and PageShown then reloads it.
        /// </summary>
        private readonly ObservableCollection<TransactConnectorInfo> _connectors = new ObservableCollection<TransactConnectorInfo>();

        public string TransactSourceName { get; set; }

        public Guid TransactConnectorId { get; set; }

        public IEnumerable<ConnectorProperty> ConnectorProperties { get; set; }

        /// <summary>
        /// This constructor exists because WPF windows needs an empty constructor, do not use it.
        /// </summary>
        private SelectTransactConnectorWizardPage()
        {
            InitializeComponent();
            // Forward navigation stays off until ValidatePageContent finds the name, the connector
            // and the properties all valid.
            EnableForwardNavigation = false;
            _connectorComboBox.DataContext = _connectors;

            _connectorProperties.ContentChanged += ValidatePageContent;
        }

        public SelectTransactConnectorWizardPage(ITransactSourceItemManager sourceItemManager, TransactAdminClient client)
            : this()
        {
            _sourceItemManager = sourceItemManager;
            _client = client;
        }

        public override bool ApproveNavigation(NavigationType navigationType)
        {
            // Properties are extracted on every navigation, including backward, so the wizard
            // holds the user's current values.
            ConnectorProperties = _connectorProperties.ExtractConnectorProperties();
            if (navigationType == NavigationType.ForwardNavigation)
            {
                using (new WaitCursor())
                {
                    var properties = ConnectorProperties.Select(p => ConnectorPropertyConverter.ConvertToDto(p));

                    var request = new ValidateConnectorPropertiesParameters
                    {
                        ConnectorId = TransactConnectorId,
                        SourceId = Guid.Empty,//unknown atm
                        ResourceCultureName = System.Globalization.CultureInfo.CurrentUICulture.Name,
                        FormatCultureName = System.Globalization.CultureInfo.CurrentCulture.Name,
                        Properties = properties.ToArray()
                    };

                    try
                    {
                        // ApproveNavigation must return a bool, so it waits synchronously on the
                        // async call. Any failure therefore arrives wrapped in an
                        // AggregateException.
                        var result = _client.ValidateConnectorPropertiesAsync(request).Result;
                        if (!result.IsValid)
                        {
                            SetValidationError(result.ErrorText);
                            return false;
                        }
                    }
                    catch (AggregateException exc)
                    {
                        // Flatten collapses nested aggregates. Only a TransactServiceException as
                        // the first inner exception becomes a message and a refusal to navigate.
                        // Any other exception is rethrown.
                        var transactServiceEx = exc.Flatten().InnerException as TransactServiceException;
                        if (transactServiceEx != null)
                        {
                            EnvironmentManager.Instance.Log(true, GetType().Name, $"Failed to validate connectors properties. Exception: {exc}");
                            SetValidationError(Strings.SelectTransactConnectorWizardPage_TransactConnectorValidatePropertiesError);
                            return false;
                        }
                        throw;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Declared async void so the page appears at once with the placeholder while the
        /// connectors load.
        /// </summary>
        public override async void PageShown(NavigationType navigationType)
        {
            ClearValidationErrors();
            _nameTextBox.Text = TransactSourceName ?? string.Empty;

            if (_connectors.Count == 0)
            {
                // The placeholder has Guid.Empty as its Id. When it is selected,
                // AddConnectorProperties does nothing and the connector check in
                // ValidatePageContent fails, so forward navigation stays off.
                _connectors.Add(new TransactConnectorInfo(Guid.Empty, Strings.SelectTransactConnectorWizardPage_Loading));
                _connectorComboBox.SelectedIndex = 0;

                var request = new GetAvailableConnectorsParameters();

                try
                {
                    var result = await _client.GetAvailableConnectorsAsync(request);
                    // Clearing the list also removes the selected placeholder. The selection
                    // handler maps a missing selection to Guid.Empty.
                    _connectors.Clear();
                    foreach (var connector in result.AvailableConnectors)
                    {
                        _connectors.Add(new TransactConnectorInfo(connector.Id, connector.LocalizedName));
                    }
                    _connectorComboBox.IsEnabled = true;
                }
                catch (TransactServiceException exc)
                {
                    // Leaving the list empty means the next PageShown tries the load again. Until
                    // then, the name box and the combo box are disabled.
                    _connectors.Clear();
                    SetValidationError(Strings.SelectTransactConnectorWizardPage_TransactConnectorError);
                    _nameTextBox.IsEnabled = false;
                    _connectorComboBox.IsEnabled = false;

                    EnvironmentManager.Instance.Log(true, GetType().Name, $"Failed to get transaction connectors. Exception: {exc}");
                }
            }
        }

        public override void PageHided(NavigationType navigationType)
        {
        }

        private void _nameTextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // The name is trimmed, so a whitespace-only name becomes empty. The length and
            // uniqueness checks apply to the trimmed text.
            TransactSourceName = _nameTextBox.Text.Trim();
            ValidatePageContent();
        }

        private async void _connectorComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var connectorInfo = _connectorComboBox.SelectedItem as TransactConnectorInfo;
            // Any selection that is not a TransactConnectorInfo, including no selection, yields
            // Guid.Empty.
            TransactConnectorId = connectorInfo != null ? connectorInfo.Id : Guid.Empty;

            // Awaited before validation so that _connectorPropertiesLoaded reflects the load for
            // the newly chosen connector.
            await AddConnectorProperties();
            ValidatePageContent();
        }

        private async Task AddConnectorProperties()
        {
            // For Guid.Empty nothing is fetched or reset here. The connector check in
            // ValidatePageContent keeps forward navigation off.
            if (TransactConnectorId != Guid.Empty)
            {
                try
                {
                    _connectorPropertiesLoaded = false;

                    var propertyDefinitionsRequest = new GetConnectorPropertyDefinitionsParameters
                    {
                        ResourceCultureName = System.Globalization.CultureInfo.CurrentUICulture.Name,
                        FormatCultureName = System.Globalization.CultureInfo.CurrentCulture.Name,
                        ConnectorId = TransactConnectorId
                    };
                    var result = await _client.GetConnectorPropertyDefinitionsAsync(propertyDefinitionsRequest);
                    var connectorPropertyDefinitions = ConnectorPropertyDefinitionConverter.ConvertFromDto(result.ConnectorPropertyDefinitions);

                    IEnumerable<ConnectorProperty> properties = Enumerable.Empty<ConnectorProperty>();
                    // No existing values are passed, so the editor receives only the connector's
                    // definitions.
                    _connectorProperties.Init(connectorPropertyDefinitions, properties);

                    _connectorPropertiesLoaded = true;
                }
                catch (TransactServiceException exc)
                {
                    // A failure here is handled like a failed connector load. The list is cleared,
                    // the inputs are disabled, and _connectorPropertiesLoaded stays false, so
                    // forward navigation stays off.
                    _connectors.Clear();
                    SetValidationError(Strings.SelectTransactConnectorWizardPage_TransactConnectorPropertiesError);
                    _nameTextBox.IsEnabled = false;
                    _connectorComboBox.IsEnabled = false;

                    EnvironmentManager.Instance.Log(true, GetType().Name, $"Failed to get transaction connector properties. Exception: {exc}");
                }
            }
        }

        /// <summary>
        /// Shows at most one message, and a name error takes precedence over a property error. An
        /// empty name disables forward navigation without any message. For example, "   " trims to
        /// "" and is treated as invalid.
        /// </summary>
        private void ValidatePageContent()
        {
            ClearValidationErrors();

            bool isSourceNameValid;
            if (string.IsNullOrWhiteSpace(TransactSourceName))
            {
                isSourceNameValid = false;
            }
            else if (TransactSourceName.Length > 256)
            {
                isSourceNameValid = false;
                SetValidationError(Strings.ItemNameMaxLengthExceeded);
            }
            else
            {
                if (_sourceItemManager.IsNameUnique(TransactSourceName))
                {
                    isSourceNameValid = true;
                }
                else
                {
                    isSourceNameValid = false;
                    SetValidationError(Strings.TransactDuplicateSourceNameError);
                }
            }

            var isTransactConnectorValid = TransactConnectorId != Guid.Empty;

            var connectorPropertyValidation = _connectorProperties.Validate();
            // The property error is shown only when the name is valid, so it never overwrites a
            // name error.
            if (!connectorPropertyValidation.IsValid && isSourceNameValid)
            {
                SetValidationError((string) connectorPropertyValidation.ErrorContent);
            }

            // All four conditions must hold: properties loaded, a connector chosen, a valid name,
            // and valid properties.
            EnableForwardNavigation = _connectorPropertiesLoaded && isTransactConnectorValid && isSourceNameValid && connectorPropertyValidation.IsValid;
        }

        private void ClearValidationErrors()
        {
            _errorTextBlock.Text = string.Empty;
        }

        private void SetValidationError(string errorMessage)
        {
            _errorTextBlock.Text = errorMessage;
        }

        /// <summary>
        /// Display entry for the connector combo box. An Id of Guid.Empty marks the loading
        /// placeholder.
        /// </summary>
        private class TransactConnectorInfo
        {
            public Guid Id { get; set; }
            public string Name { get; set; }

            public TransactConnectorInfo(Guid id, string name)
            {
                Id = id;
                Name = name;
            }
        }
    }
}
