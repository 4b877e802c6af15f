using System;
using System.Collections.Generic;
using System.Windows.Controls;
using VideoOS.Mobile.Mappings;

namespace VideoOS.Mobile.TwoStepsVerification.Common
{
    /// <summary>
    /// A way of sending the second-step code (SMS, e-mail ...), exported through MEF and loaded by the mobile server and its admin plug-in.
    /// </summary>
    public interface ITwoStepsVerificationProvider
    {
        string Name { get; }
        string DisplayName { get; }
        bool IsDataRequired { get; }
        string DataHint { get; }
        IPropertiesSchema PropertiesSchema { get; }
        UserControl SettingsUserControl { get; }
        ITwoStepsVerificationViewModel SettingsUserControlViewModel { get; }
        ITwoStepsVerificationConfigurationReport ConfigurationReportConfig { get; }

        /// <summary> Checks a user's contact data (phone number, address). </summary>
        bool ValidateData(string userName, string data);

        void InitFromConfigSettings(Dictionary<string, string> settings);
    }

    public interface ITwoStepVerificationCommunication
    {
        /// <summary> Sends token to the user's contact, or to data when the user has no group (a test from the settings screen). </summary>
        void SendCode(UserData userData, string data, string token);
    }

    /// <summary> The provider's settings screen model; settings travel as key/value pairs. </summary>
    public interface ITwoStepsVerificationViewModel
    {
        event EventHandler ConfigurationChangedByUser;
        void FillData(Dictionary<string, string> data);
        void UpdateData(Dictionary<string, string> data);
        void ClearData();
        void InitDefaultData();
        bool ValidateData();
    }

    /// <summary> How the provider's settings show in the configuration report. </summary>
    public interface ITwoStepsVerificationConfigurationReport
    {
        Dictionary<string, string> MatchingNamesToReplace { get; }
        List<string> ExactMatchingKeysToExclude { get; }
        List<string> PartiallyMatchingKeysToExclude { get; }
        Dictionary<string, Func<string, string>> MatchingNamesValueConvertor { get; }
        Dictionary<IEnumerable<string>, Func<string, string>> MatchingPartialNamesValueConvertor { get; }
    }

    /// <summary> The contact data kept for a user of a two-step-verification group. </summary>
    public class UserData
    {
        public string GroupSid { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
    }
}
