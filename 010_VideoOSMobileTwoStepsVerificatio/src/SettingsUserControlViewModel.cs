/*
 * View model for the SMS settings form, holding URL, product token, sender and message text. Every
 * setter goes through SetProperty, so a real change raises PropertyChanged and then
 * ConfigurationChangedByUser. This happens whether the change comes from the form or from FillData
 * and ClearData. FillData copies values in from a settings dictionary and UpdateData writes all
 * four back. ClearData and InitDefaultData reset to defaults. ValidateData checks all four fields
 * and reports failure through the callback passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using VideoOS.Mobile.TwoStepsVerification.Common;

namespace VideoOS.Mobile.TwoStepsVerification.SMSProvider
{
    public class SettingsUserControlViewModel : ITwoStepsVerificationViewModel, INotifyPropertyChanged
    {
        private string _url;
        private string _productToken;
        private string _sender;
        private string _text;
        /// <summary>
        /// May be null; it is only invoked with a null-conditional call.
        /// </summary>
        private Action<string> _messageBoxHandler;

        #region INotify Support

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string property = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        /// <summary>
        /// Queues the action on the application's dispatcher and awaits that operation, so
        /// Application.Current must exist.
        /// </summary>
        protected async Task UIThreadAction(Action act)
        {
            await Application.Current.Dispatcher.BeginInvoke(act);
        }

        /// <summary>
        /// Posts the notification to the UI thread only when there is at least one subscriber.
        /// </summary>
        protected async Task NotifyPropertyChangedAsync([System.Runtime.CompilerServices.CallerMemberName] string property = null)
        {
            if (PropertyChanged != null)
            {
                await UIThreadAction(() => { PropertyChanged.Invoke(this, new PropertyChangedEventArgs(property)); });
            }
        }

        /// <summary>
        /// Equals(object, object) compares strings by value and treats two nulls as equal. An
        /// unchanged value returns false and raises no events.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            if (Equals(field, value))
                return false;

            field = value;
            NotifyPropertyChanged(propertyName);
            // Runs after PropertyChanged, so the form has already seen the new value when the host
            // hears of the change.
            RiseConfigurationChangedByUserEvent();
            return true;
        }

        #endregion

        public event EventHandler ConfigurationChangedByUser;
        public void FillData(Dictionary<string, string> data)
        {
            // A missing key assigns the property to itself, which SetProperty treats as unchanged,
            // so no event fires for that field.
            Url = data.ContainsKey("TwoStepsVerificationSMSProviderURL") ? data["TwoStepsVerificationSMSProviderURL"] : Url;
            ProductToken = data.ContainsKey("TwoStepsVerificationSMSProviderProductToken") ? data["TwoStepsVerificationSMSProviderProductToken"] : ProductToken;
            Sender = data.ContainsKey("TwoStepsVerificationSMSProviderSender") ? data["TwoStepsVerificationSMSProviderSender"] : Sender;
            Text = data.ContainsKey("TwoStepsVerificationSMSProviderText") ? data["TwoStepsVerificationSMSProviderText"] : Text;
        }

        /// <summary>
        /// Writes all four properties, adding any missing keys. Afterwards the dictionary always
        /// holds every key, with null for a field that was never set.
        /// </summary>
        public void UpdateData(Dictionary<string, string> data)
        {
            if (data.ContainsKey("TwoStepsVerificationSMSProviderURL"))
            {
                data["TwoStepsVerificationSMSProviderURL"] = Url;
            }
            else
            {
                data.Add("TwoStepsVerificationSMSProviderURL", Url);
            }

            if (data.ContainsKey("TwoStepsVerificationSMSProviderProductToken"))
            {
                data["TwoStepsVerificationSMSProviderProductToken"] = ProductToken;
            }
            else
            {
                data.Add("TwoStepsVerificationSMSProviderProductToken", ProductToken);
            }

            if (data.ContainsKey("TwoStepsVerificationSMSProviderSender"))
            {
                data["TwoStepsVerificationSMSProviderSender"] = Sender;
            }
            else
            {
                data.Add("TwoStepsVerificationSMSProviderSender", Sender);
            }

            if (data.ContainsKey("TwoStepsVerificationSMSProviderText"))
            {
                data["TwoStepsVerificationSMSProviderText"] = Text;
            }
            else
            {
                data.Add("TwoStepsVerificationSMSProviderText", Text);
            }
        }

        /// <summary>
        /// Each field that actually changes raises both events. DefaultURL is an empty string, so
        /// the URL field is cleared.
        /// </summary>
        public void ClearData()
        {
            Url = TwoStepsSMSProvider.DefaultURL;
            ProductToken = string.Empty;
            Sender = string.Empty;
            Text = Localization.txtMessage_Text;
        }

        /// <summary>
        /// Defaults are the same as a cleared form.
        /// </summary>
        public void InitDefaultData()
        {
            ClearData();
        }

        public bool ValidateData()
        {
            // Four checks must all pass. The URL must be absolute http or https. The token must
            // parse as a GUID. The sender must be non-blank and at most 11 characters. The text
            // must be non-blank, and its count must be at most 63. The text count uses the same
            // formula as the text box, but with a strict >. So text counting exactly 63 is valid
            // here, even though the box stops typing at that point.
            var valid = !string.IsNullOrWhiteSpace(Url) && Uri.TryCreate(Url, UriKind.Absolute, out var uriResult) && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps)
                && !string.IsNullOrWhiteSpace(ProductToken) && Guid.TryParse(ProductToken, out _)
                && !string.IsNullOrWhiteSpace(Sender) && Sender.Length <= TwoStepsSMSProvider.MaximumSenderSymbols
                && !string.IsNullOrWhiteSpace(Text) && !(Text.Replace(TwoStepsSMSProvider.CodeString, string.Empty).Replace(Environment.NewLine, string.Empty).Length + (Text.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Length - 1) * 2 > TwoStepsSMSProvider.MaximumTextSymbols);
            if (!valid)
            {
                // One generic message is shown, whichever field failed.
                _messageBoxHandler?.Invoke(Localization.msgSettingsValidationFailed);
            }
            return valid;
        }

        #region Properties

        public string Url
        {
            get => _url;
            set => SetProperty(ref _url, value);
        }

        public string ProductToken
        {
            get => _productToken;
            set => SetProperty(ref _productToken, value);
        }
        public string Sender
        {
            get => _sender;
            set => SetProperty(ref _sender, value);
        }

        public string Text
        {
            get => _text;
            set => SetProperty(ref _text, value);
        }

        #endregion Properties
       
        /// <summary>
        /// The handler is stored for ValidateData and may be null.
        /// </summary>
        public SettingsUserControlViewModel(Action<string> messageBoxHandler)
        {
            _messageBoxHandler = messageBoxHandler;
        }

        private void RiseConfigurationChangedByUserEvent()
        {
            // Raised with null EventArgs.
            ConfigurationChangedByUser?.Invoke(this, null);
        }
    }
}
