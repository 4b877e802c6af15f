/*
 * MEF exports this class as a two-step verification provider that sends codes by posting an XML
 * SMS message over HTTP. The host supplies a message-box callback through the importing
 * constructor. The view model, settings control and report are created lazily on first access and
 * then reused. InitFromConfigSettings caches the URL, token, sender and text. SendCode builds its
 * message only from these cached values, so before that call the token is empty and nothing is
 * sent. ValidateData accepts a user's phone number only if it is all digits.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Controls;
using System.Xml.Linq;
using VideoOS.Mobile.Mappings;
using VideoOS.Mobile.TwoStepsVerification.Common;
using VideoOS.Mobile.Utilities;

namespace VideoOS.Mobile.TwoStepsVerification.SMSProvider
{
    [Export(typeof(ITwoStepsVerificationProvider))]
    public class TwoStepsSMSProvider : ITwoStepsVerificationProvider, ITwoStepVerificationCommunication
    {
        /// <summary>
        /// ClearData in the view model uses this as the default URL, so a reset leaves the URL
        /// empty.
        /// </summary>
        public static string DefaultURL = string.Empty;
        /// <summary>
        /// Placeholder in the message text that SendCode replaces with the code.
        /// </summary>
        public static string CodeString = "{0}";

        // Text fields can contain up to 63 characters, if DCS 0 or 8
        // 63 characters for text is +2 characters for each newline (CR/LF)
        public static int MaximumTextSymbols = 63;
        /// <summary>
        /// Limit shared by the sender text box and the view model's validation.
        /// </summary>
        public static int MaximumSenderSymbols = 11;

        private SettingsUserControl _settingsUserControl;
        private ITwoStepsVerificationViewModel _settingsUserControlViewModel;
        private Action<string> _messageBoxHandler;
        #region Name, DisplayName

        private readonly string _name = "SMS";
        private ITwoStepsVerificationConfigurationReport _configurationReportSettings;

        public string Name => _name;
        public string DisplayName => Localization.ProviderDisplayName;

        #endregion Name, DisplayName

        #region var for reading from settings

        private string _productToken = string.Empty;
        private string _url = string.Empty;
        private string _sender = string.Empty;
        private string _text = string.Empty;

        #endregion var for reading from settings

        #region ITwoStepsVerificationProvider

        public IPropertiesSchema PropertiesSchema { get; } = new TwoStepSMSSchema();

        public bool IsDataRequired => true;

        public string DataHint => Localization.DetailsHelperText;

        public UserControl SettingsUserControl
        {
            // The control is built on first access with the shared view model as DataContext, so
            // the form edits the same instance this provider exposes.
            get => _settingsUserControl ?? (_settingsUserControl = new SettingsUserControl()
            {
                DataContext = SettingsUserControlViewModel
            });
        }

        public ITwoStepsVerificationViewModel SettingsUserControlViewModel
        {
            // Passes along the handler that the constructor already set.
            get => _settingsUserControlViewModel ?? (_settingsUserControlViewModel = new SettingsUserControlViewModel(_messageBoxHandler));
        }


        // i.e phone number must be a number from 0 to 9
        public bool ValidateData(string userName, string data)
        {
            // Whitespace or empty fails at once. A number such as "+4512345678" also fails,
            // because '+' is not a digit.
            var valid = !string.IsNullOrWhiteSpace(data);
            if (valid)
            {
               valid = data.All(Char.IsDigit);       // check if the input is a digit
            }
            if (!valid)
            {
                _messageBoxHandler?.Invoke(string.Format(Localization.msgValidationFailed, data, userName));
            }
            return valid;
        }

        public ITwoStepsVerificationConfigurationReport ConfigurationReportConfig
        {
            get => _configurationReportSettings ?? (_configurationReportSettings = new ConfigurationReportSettings());
        }


        /// <summary>
        /// Only keys that are present overwrite the cached values; absent keys keep what an earlier
        /// call set.
        /// </summary>
        public void InitFromConfigSettings(System.Collections.Generic.Dictionary<string, string> settings)
        {
            if (settings.ContainsKey("TwoStepsVerificationSMSProviderProductToken"))
            {
                _productToken = settings["TwoStepsVerificationSMSProviderProductToken"];
            }

            if (settings.ContainsKey("TwoStepsVerificationSMSProviderURL"))
            {
                _url = settings["TwoStepsVerificationSMSProviderURL"];
            }

            if (settings.ContainsKey("TwoStepsVerificationSMSProviderSender"))
            {
                _sender = settings["TwoStepsVerificationSMSProviderSender"];
            }

            if (settings.ContainsKey("TwoStepsVerificationSMSProviderText"))
            {
                _text = settings["TwoStepsVerificationSMSProviderText"];
            }
        }        
        public void SendCode(UserData userData, string data, string token)
        {
            // Assumes there is only one group, and null group sid is tied to configuring 2SV (via Test button)
            // which passes the phone number directly in 'data'
            string phone = (userData == null || string.IsNullOrEmpty(userData.GroupSid)) ? data : userData.PhoneNumber;
            // Every '+' becomes "00", for example "+4512345678" becomes "004512345678".
            phone = phone.Replace("+", "00");

            // A token that is not a GUID means no request is made and no error is reported.
            if (Guid.TryParse(_productToken, out var produktToken))
            {
                // With a placeholder, each "{0}" becomes the code, e.g. "Code: {0}" becomes "Code:
                // 123456". Without one, the code is appended after trimming trailing whitespace
                // and adding one space.
                string xmlContent = createXml(produktToken, _sender, phone, (_text.Contains(CodeString) ? _text.Replace(CodeString, token) : _text.TrimEnd() + " " + token));

                // UploadString sends the UTF-8 XML synchronously with POST to the cached URL; any
                // exception goes to the caller.
                var client = new WebClient() { Encoding = Encoding.UTF8 };
                client.UploadString(_url, xmlContent);
            }
        }

        private string createXml(Guid productToken, string sender, string recipient, string message)
        {
            // XElement escapes the values, and ToString returns the element tree without an XML
            // declaration.
            return new XElement("MESSAGES",
                new XElement("AUTHENTICATION", new XElement("PRODUCTTOKEN", productToken)), // Prod token tied to service provider account
                new XElement("MSG",
                    new XElement("FROM", sender), // Name of sender, 11 characters predefined in config user control
                    new XElement("TO", recipient), // Phone number where msg will be sent
                    new XElement("DCS", "8"), // Should be 8 according to documentation
                    new XElement("BODY", message) //Text body
                )
            ).ToString();

        }

        #endregion ITwoStepsVerificationProvider

        /// <summary>
        /// MEF builds the provider through this constructor, importing the action exported under
        /// the contract name "MessageBoxHandler".
        /// </summary>
        [ImportingConstructor]
        public TwoStepsSMSProvider([Import("MessageBoxHandler")] Action<string> messageBoxHandler)
        {
            _messageBoxHandler = messageBoxHandler;
        }
    }
}
