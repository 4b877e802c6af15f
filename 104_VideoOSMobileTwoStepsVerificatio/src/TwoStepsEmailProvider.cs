/*
 * Sends one-time verification codes by e-mail over SMTP, as a provider exported through MEF.
 * InitFromConfigSettings copies the SMTP server, port, SSL flag, credentials, sender, subject and
 * body template from a string dictionary into fields. SendCode later reads those fields, so
 * configuration has to be loaded before a code is sent, or the defaults apply (port 25, empty
 * strings, SSL off). ValidateData checks a recipient address and reports failures through the
 * injected message box handler. The same handler is passed to the settings view model, which is
 * built lazily.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Windows.Controls;
using VideoOS.Mobile.Mappings;
using VideoOS.Mobile.TwoStepsVerification.Common;
using VideoOS.Mobile.Utilities;

namespace VideoOS.Mobile.TwoStepsVerification.EMailProvider
{
    /// <summary>
    /// MEF discovers this class as one of the available verification providers.
    /// </summary>
    [Export(typeof(ITwoStepsVerificationProvider))]
    public class TwoStepsEmailProvider : ITwoStepsVerificationProvider, ITwoStepVerificationCommunication
    {
        /// <summary>
        /// Placeholder in the body template that SendCode replaces with the token.
        /// </summary>
        public static string CodeString = "{0}";

        private readonly string _name = "EMail";

        private string _smtpServer = string.Empty;
        private string _smtpUserName = string.Empty;
        private string _smtpPassword = string.Empty;
        private int _smtpPort = 25;
        private string _senderEmail = string.Empty;
        private string _subject = string.Empty;
        private string _text = string.Empty;

        private SettingsUserControl _settingsUserControl;
        private ITwoStepsVerificationViewModel _settingsUserControlViewModel;

        private Action<string> _messageBoxHandler;

        private ConfigurationReportSettings _configurationReportSettings;

        private bool _useSSL = false;
        private bool _useSPA = false;
        
        /// <summary>
        /// MEF supplies the constructor argument from the export named "MessageBoxHandler".
        /// </summary>
        [ImportingConstructor]
        public TwoStepsEmailProvider([Import("MessageBoxHandler")] Action<string> messageBoxHandler)
        {
            _messageBoxHandler = messageBoxHandler;
        }

        public string Name => _name;

        public string DisplayName => Localization.ProviderDisplayName;

        public bool IsDataRequired => true;

        public IPropertiesSchema PropertiesSchema { get; } = new TwoStepEmailSchema();

        public string DataHint => Localization.DetailsHelperText;

        /// <summary>
        /// The control and its view model are each created once, on first access; the control's
        /// DataContext is the same view model instance returned below.
        /// </summary>
        public UserControl SettingsUserControl => _settingsUserControl ?? (_settingsUserControl = new SettingsUserControl() {DataContext = SettingsUserControlViewModel});

        public ITwoStepsVerificationViewModel SettingsUserControlViewModel => _settingsUserControlViewModel ?? (_settingsUserControlViewModel = new SettingsUserControlViewModel(_messageBoxHandler));

        public bool ValidateData(string userName, string data)
        {
            var isValid = EMailValidator.IsValidEmail(data);
            // Without a handler the result is still returned, just with no message shown.
            if (!isValid && _messageBoxHandler != null)
            {
                // An empty entry gets a message naming only the user; a non-empty invalid entry
                // gets one naming both the rejected address and the user.
                var errorMessage = string.IsNullOrEmpty(data) ? string.Format(Localization.EmptyFieldErrorMessage, userName) : string.Format(Localization.msgValidationFailed, data, userName);
                _messageBoxHandler(errorMessage);
            }

            return isValid;
        }

        public ITwoStepsVerificationConfigurationReport ConfigurationReportConfig => _configurationReportSettings ?? (_configurationReportSettings = new ConfigurationReportSettings());

        public void InitFromConfigSettings(Dictionary<string, string> settings)
        {
            // Each key is optional; a missing key leaves the field's current value in place.
            if (settings.ContainsKey("TwoStepsVerificationEMailProviderSMTPServer"))
            {
                _smtpServer = settings["TwoStepsVerificationEMailProviderSMTPServer"];
            }

            if (settings.ContainsKey("TwoStepsVerificationEMailProviderSMTPServerPort"))
            {
                // TryParse writes 0 to the port when the text is not a number, so an unparsable
                // entry replaces the default 25.
                int.TryParse(settings["TwoStepsVerificationEMailProviderSMTPServerPort"], out _smtpPort);
            }

            if (settings.ContainsKey("TwoStepsVerificationEMailProviderUseSSL"))
            {
                // An unparsable value sets the flag to false.
                bool.TryParse(settings["TwoStepsVerificationEMailProviderUseSSL"], out _useSSL);
            }

            if (settings.ContainsKey("TwoStepsVerificationEMailProviderUserName"))
            {
                _smtpUserName = settings["TwoStepsVerificationEMailProviderUserName"];
            }

            if (settings.ContainsKey("TwoStepsVerificationEMailProviderPassword"))
            {
                _smtpPassword = settings["TwoStepsVerificationEMailProviderPassword"];
            }

            if (settings.ContainsKey("TwoStepsVerificationEMailProviderUseSPA"))
            {
                bool.TryParse(settings["TwoStepsVerificationEMailProviderUseSPA"], out _useSPA);
            }

            if (settings.ContainsKey("TwoStepsVerificationEMailProviderSenderEmail"))
            {
                _senderEmail = settings["TwoStepsVerificationEMailProviderSenderEmail"];
            }

            if (settings.ContainsKey("TwoStepsVerificationEMailProviderSubject"))
            {
                _subject = settings["TwoStepsVerificationEMailProviderSubject"];
            }

            if (settings.ContainsKey("TwoStepsVerificationEMailProviderText"))
            {
                _text = settings["TwoStepsVerificationEMailProviderText"];
            }
        }

        public void SendCode(UserData userData, string data, string token)
        {
            // A null user or an empty GroupSid sends to the address passed in; otherwise the
            // user's stored e-mail is used.
            var receiver = userData == null || string.IsNullOrEmpty(userData.GroupSid) ? data : userData.Email;
            // Template "Code: {0}" with token 1234 gives "Code: 1234"; template "Your code is  "
            // with no placeholder is trimmed, then the token is appended after one space, giving
            // "Your code is 1234".
            var text = _text.Contains(CodeString) ? _text.Replace(CodeString, token) : _text.TrimEnd() + " " + token;

            MailMessage msg = new MailMessage(_senderEmail, receiver, _subject, text);
            msg.BodyEncoding = UTF8Encoding.UTF8;
            msg.IsBodyHtml = false;

            SmtpClient client = new SmtpClient(_smtpServer, _smtpPort);
            client.Credentials = new NetworkCredential(_smtpUserName, _smtpPassword);
            client.EnableSsl = _useSSL;
            // The send is synchronous, and any SMTP exception propagates to the caller.
            client.Send(msg);
        }

    }
}
