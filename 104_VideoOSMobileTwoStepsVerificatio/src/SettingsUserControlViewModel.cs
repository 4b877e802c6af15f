/*
 * Holds the SMTP and message settings edited on the email provider form, converts them to and from
 * a string dictionary of stored settings, and checks them. Stored data comes in through FillData
 * and goes out through UpdateData, and ClearData sets defaults. Every property write goes through
 * SetProperty, which raises PropertyChanged and ConfigurationChangedByUser only when the value
 * really changes. Programmatic loads and resets therefore raise these events as well. ValidateData
 * checks the whole set at once, while the IDataErrorInfo indexer gives WPF one message per field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using VideoOS.Mobile.Helpers;
using VideoOS.Mobile.TwoStepsVerification.Common;

namespace VideoOS.Mobile.TwoStepsVerification.EMailProvider
{
    public class SettingsUserControlViewModel : ITwoStepsVerificationViewModel, INotifyPropertyChanged, IDataErrorInfo
    {
        private string _smtpServer;
        /// <summary>
        /// Nullable: null means no port is set. ValidateData then fails, and the indexer reports a
        /// mandatory-field error.
        /// </summary>
        private int? _smtpServerPort;
        private bool _useSSL;
        private string _userName;
        private string _password;
        private bool _useSPA;
        private string _senderEmail;
        private string _subject;
        private string _text;

        /// <summary>
        /// Raised when data changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling member's name, so a property setter can call this
        /// without arguments.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string property = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        /// <summary>
        /// Posts the action to the application dispatcher and completes once the dispatcher has run
        /// it. Application.Current must exist, or this throws.
        /// </summary>
        protected async Task UIThreadAction(Action act)
        {
             await Application.Current.Dispatcher.BeginInvoke(act);
        }
        /// <summary>
        /// Like NotifyPropertyChanged, but the event runs on the UI thread through the dispatcher.
        /// The handler check is done on the calling thread before posting.
        /// </summary>
        protected async Task NotifyPropertyChangedAsync([CallerMemberName] string property = null)
        {
            if (PropertyChanged != null)
            {
                await UIThreadAction(() => PropertyChanged(this, new PropertyChangedEventArgs(property)));    
            }
        }
        /// <summary>
        /// Compares with object.Equals, so two nulls or two equal strings count as unchanged and
        /// nothing is raised. Otherwise it stores the value, notifies, then raises
        /// ConfigurationChangedByUser, and returns true.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (object.Equals(field, value)) return false;
            field = value;
            NotifyPropertyChanged(propertyName);
            RiseConfigurationChangedByUserEvent();
            return true;
        }

        /// <summary>
        /// Raised after every effective property change, whether the user made it or FillData or
        /// ClearData did.
        /// </summary>
        public event EventHandler ConfigurationChangedByUser;

        /// <summary>
        /// A key missing from data leaves the current value in place. bool.Parse and int.Parse
        /// throw FormatException on a malformed value, for example a port of "abc". Properties set
        /// earlier in the method keep their new values, and later ones are not loaded.
        /// </summary>
        public void FillData(Dictionary<string,string> data)
        {
            SMTPServer = data.ContainsKey("TwoStepsVerificationEMailProviderSMTPServer")? data["TwoStepsVerificationEMailProviderSMTPServer"]:SMTPServer;
            // Runs before the port is set: the UseSSL setter may rewrite the port between 25 and
            // 465, so loading the port afterwards keeps the stored value.
            UseSSL = data.ContainsKey("TwoStepsVerificationEMailProviderUseSSL") ? bool.Parse(data["TwoStepsVerificationEMailProviderUseSSL"]) : UseSSL;
            SMTPServerPort = data.ContainsKey("TwoStepsVerificationEMailProviderSMTPServerPort") ? int.Parse(data["TwoStepsVerificationEMailProviderSMTPServerPort"]) : SMTPServerPort;
            UserName = data.ContainsKey("TwoStepsVerificationEMailProviderUserName") ? data["TwoStepsVerificationEMailProviderUserName"] : UserName;
            Password = data.ContainsKey("TwoStepsVerificationEMailProviderPassword") ? data["TwoStepsVerificationEMailProviderPassword"] : Password;
            UseSPA = data.ContainsKey("TwoStepsVerificationEMailProviderUseSPA") ? bool.Parse(data["TwoStepsVerificationEMailProviderUseSPA"]) : UseSPA;
            SenderEmail = data.ContainsKey("TwoStepsVerificationEMailProviderSenderEmail") ? data["TwoStepsVerificationEMailProviderSenderEmail"] : SenderEmail;
            // The subject is sanitized on load. If it equals the en-US default subject, ignoring
            // case, it is replaced by the default in the current culture, so a stored untranslated
            // default is shown in the user's language. A subject that is still null stays null,
            // because string.Equals is false against the default.
            Subject = data.ContainsKey("TwoStepsVerificationEMailProviderSubject") ? CharactersSanitizer.Sanitized(data["TwoStepsVerificationEMailProviderSubject"]) : Subject;
            Subject = string.Equals(Subject, GetStringUnlocalized(Localization.ResourceManager, nameof(Localization.txtSubject_Text)), StringComparison.InvariantCultureIgnoreCase) ? Localization.txtSubject_Text : Subject;
            // Text gets the same treatment as Subject, checked against the default message.
            Text = data.ContainsKey("TwoStepsVerificationEMailProviderText") ? CharactersSanitizer.Sanitized(data["TwoStepsVerificationEMailProviderText"]) : Text;
            Text = string.Equals(Text, GetStringUnlocalized(Localization.ResourceManager, nameof(Localization.txtMessage_Text)), StringComparison.InvariantCultureIgnoreCase) ? Localization.txtMessage_Text : Text;
        }

        /// <summary>
        /// Reads the en-US value whatever Localization.Culture is. Passing false keeps user
        /// overrides of regional settings out of the culture.
        /// </summary>
        private static string GetStringUnlocalized(ResourceManager resourceManager, string resourceName)
        {
            return resourceManager.GetString(resourceName, new CultureInfo("en-US", false));
        }

        /// <summary>
        /// Writes all nine settings into data, adding each key that is missing and overwriting each
        /// one that exists; other keys are left alone. The booleans are written as "True" or
        /// "False", which bool.Parse accepts on the next FillData. A null port is written as an
        /// empty string.
        /// </summary>
        public void UpdateData(Dictionary<string, string> data)
        {
            if (data.ContainsKey("TwoStepsVerificationEMailProviderSMTPServer"))
            {
                data["TwoStepsVerificationEMailProviderSMTPServer"] = SMTPServer;
            }
            else
            {
                data.Add("TwoStepsVerificationEMailProviderSMTPServer", SMTPServer);
            }
            if (data.ContainsKey("TwoStepsVerificationEMailProviderSMTPServerPort"))
            {
                data["TwoStepsVerificationEMailProviderSMTPServerPort"] = SMTPServerPort.ToString();
            }
            else
            {
                data.Add("TwoStepsVerificationEMailProviderSMTPServerPort", SMTPServerPort.ToString());
            }
            if (data.ContainsKey("TwoStepsVerificationEMailProviderUseSSL"))
            {
                data["TwoStepsVerificationEMailProviderUseSSL"] = UseSSL.ToString();
            }
            else
            {
                data.Add("TwoStepsVerificationEMailProviderUseSSL", UseSSL.ToString());
            }
            if (data.ContainsKey("TwoStepsVerificationEMailProviderUserName"))
            {
                data["TwoStepsVerificationEMailProviderUserName"] = UserName;
            }
            else
            {
                data.Add("TwoStepsVerificationEMailProviderUserName", UserName);
            }
            if (data.ContainsKey("TwoStepsVerificationEMailProviderPassword"))
            {
                data["TwoStepsVerificationEMailProviderPassword"] = Password;
            }
            else
            {
                data.Add("TwoStepsVerificationEMailProviderPassword", Password);
            }
            if (data.ContainsKey("TwoStepsVerificationEMailProviderUseSPA"))
            {
                data["TwoStepsVerificationEMailProviderUseSPA"] = UseSPA.ToString();
            }
            else
            {
                data.Add("TwoStepsVerificationEMailProviderUseSPA", UseSPA.ToString());
            }
            if (data.ContainsKey("TwoStepsVerificationEMailProviderSenderEmail"))
            {
                data["TwoStepsVerificationEMailProviderSenderEmail"] = SenderEmail;
            }
            else
            {
                data.Add("TwoStepsVerificationEMailProviderSenderEmail", SenderEmail);
            }
            if (data.ContainsKey("TwoStepsVerificationEMailProviderSubject"))
            {
                // Sanitized again on write, so a subject typed into the form is cleaned before it
                // is stored.
                data["TwoStepsVerificationEMailProviderSubject"] = CharactersSanitizer.Sanitized(Subject);
            }
            else
            {
                data.Add("TwoStepsVerificationEMailProviderSubject", CharactersSanitizer.Sanitized(Subject));
            }
            if (data.ContainsKey("TwoStepsVerificationEMailProviderText"))
            {
                data["TwoStepsVerificationEMailProviderText"] = CharactersSanitizer.Sanitized(Text);
            }
            else
            {
                data.Add("TwoStepsVerificationEMailProviderText", CharactersSanitizer.Sanitized(Text));
            }
        }

        /// <summary>
        /// The port is set to 25 before UseSSL is cleared, so the UseSSL setter sees 25, not 465,
        /// and swaps nothing. For example, from SSL on with port 465: the port becomes 25, then
        /// UseSSL goes false and the port stays 25.
        /// </summary>
        public void ClearData()
        {
            SMTPServer = string.Empty;
            SMTPServerPort = 25;
            UseSSL = false;
            UserName = string.Empty;
            Password = string.Empty;
            UseSPA = false;
            SenderEmail = string.Empty;
            // Subject and Text default to the current-culture texts, which FillData later
            // recognizes and relocalizes only if they match the en-US defaults.
            Subject = Localization.txtSubject_Text;
            Text = Localization.txtMessage_Text;
        }

        /// <summary>
        /// The defaults for a new configuration are exactly the cleared state.
        /// </summary>
        public void InitDefaultData()
        {
            ClearData();
        }

        /// <summary>
        /// All conditions must hold. For example, port 70000 or a sender "abc" makes it fail. On
        /// failure, one general message goes to the handler if one was given, not the name of the
        /// failing field.
        /// </summary>
        public bool ValidateData()
        {
            bool isValid = (!string.IsNullOrWhiteSpace(SMTPServer)
                && !string.IsNullOrWhiteSpace(UserName)
                && !string.IsNullOrWhiteSpace(Password)
                && !string.IsNullOrWhiteSpace(SenderEmail)
                && EMailValidator.IsValidEmail(SenderEmail)
                && SMTPServerPort != null 
                && SMTPServerPort > 0
                && SMTPServerPort <= 65535 
                && Subject.Length > 0
                && Text.Length > 0);

            if (!isValid && _messageBoxHandler != null)
                _messageBoxHandler(Localization.msgSettingsValidationFailed);

            return isValid;
        }

        /// <summary>
        /// The callback passed at construction. When it is null, validation failures are silent.
        /// </summary>
        private readonly Action<string> _messageBoxHandler;

        public string SMTPServer
        {
            get
            {
                return _smtpServer;
            }
            set
            {
                SetProperty(ref _smtpServer, value);
            }
        }
        public int? SMTPServerPort
        {
            get
            {
                return _smtpServerPort;
            }
            set
            {
                SetProperty(ref _smtpServerPort, value);
            }
        }
        public bool UseSSL
        {
            get
            {
                return _useSSL;
            }
            set
            {
                // Ports other than 25 and 465 are kept when SSL is toggled, so 587 stays 587. The
                // port is changed before _useSSL, so listeners get the SMTPServerPort notification
                // first.
                if (value != _useSSL)
                {
                    if ( _useSSL == false && SMTPServerPort == 25)
                    {
                        SMTPServerPort = 465;
                    }

                    if (_useSSL == true && SMTPServerPort == 465)
                    {
                        SMTPServerPort = 25;
                    }
                }

                // Called even when the value is unchanged; SetProperty then returns without
                // raising anything.
                SetProperty(ref _useSSL, value);
            }
        }
        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                SetProperty(ref _userName, value);
            }
        }
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                SetProperty(ref _password, value);
            }
        }
        public bool UseSPA
        {
            get
            {
                return _useSPA;
            }
            set
            {
                SetProperty(ref _useSPA, value);
            }
        }
        public string SenderEmail
        {
            get
            {
                return _senderEmail;
            }
            set
            {
                SetProperty(ref _senderEmail, value);
            }
        }
        public string Subject
        {
            get
            {
                return _subject;
            }
            set
            {
                SetProperty(ref _subject, value);
            }
        }
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                SetProperty(ref _text, value);
            }
        }

        /// <summary>
        /// Raised with null event args.
        /// </summary>
        private void RiseConfigurationChangedByUserEvent()
        {
            if (ConfigurationChangedByUser != null)
                ConfigurationChangedByUser(this, null);

        }
        public SettingsUserControlViewModel(Action<string> messageBoxHandler)
        {
            _messageBoxHandler = messageBoxHandler;
        }

        #region IDataErrorInfo Members

        /// <summary>
        /// Returns a message only when the asked-for column is this property and its value is null,
        /// empty or whitespace; otherwise null.
        /// </summary>
        private string ValidateNonEmptyField(string columnName, string propertyName, string field)
        {
            string error = null;

            if (columnName == propertyName && string.IsNullOrWhiteSpace(field))
            {
                error = Localization.msgMandatoryField;
            }

            return error;
        }

        /// <summary>
        /// WPF asks with one property name at a time. Each check applies only to its own name, and
        /// ?? keeps the first error found. With lifted comparisons a null port fails both the &lt;=
        /// 0 and &gt; 65535 tests, so it gets only the mandatory message, while 0 or 70000 gets the
        /// invalid-input message. An empty sender also fails IsValidEmail, but ?? keeps the
        /// mandatory message. Unknown names return null, meaning no error.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string error = ValidateNonEmptyField(columnName, nameof(SMTPServer), SMTPServer);
                error = error ?? ValidateNonEmptyField(columnName, nameof(UserName), UserName);
                if (columnName == nameof(SMTPServerPort))
                {
                    if (SMTPServerPort == null)
                    {
                        error = error ?? Localization.msgMandatoryField;
                    }
                    if (SMTPServerPort <= 0 || SMTPServerPort > 65535)
                    {
                        error = error ?? Localization.msgInvalidInput;
                    }
                }
                error = error ?? ValidateNonEmptyField(columnName, nameof(Password), Password);
                if (columnName == nameof(SenderEmail))
                {
                    if (string.IsNullOrWhiteSpace(SenderEmail))
                    {
                        error = error ?? Localization.msgMandatoryField;
                    }
                    if (!EMailValidator.IsValidEmail(SenderEmail))
                    {
                        error = error ?? Localization.msgInvalidInput;
                    }
                }
                error = error ?? ValidateNonEmptyField(columnName, nameof(Subject), Subject);
                error = error ?? ValidateNonEmptyField(columnName, nameof(Text), Text);

                return error;
            }
        }

        /// <summary>
        /// Only per-property errors are reported; the object-level error is always empty.
        /// </summary>
        public string Error
        {
            get { return string.Empty; }
        }

        #endregion

    }
}
