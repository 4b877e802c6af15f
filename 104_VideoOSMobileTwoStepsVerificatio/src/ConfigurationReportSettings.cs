/*
 * Builds the rules for reporting the email provider's settings: each stored setting key is mapped
 * to a localized label, and the password value is swapped for a fixed mask. The constructor fills
 * both private dictionaries once. MatchingNamesToReplace and MatchingNamesValueConvertor return
 * those same dictionary instances, not copies, so a caller that edits them changes what this
 * object reports from then on.
 */
using System;
using System.Collections.Generic;

namespace VideoOS.Mobile.TwoStepsVerification.EMailProvider
{
    public class ConfigurationReportSettings : Common.ITwoStepsVerificationConfigurationReport
    {
        /// <summary>
        /// Maps each stored setting key to its display label. The labels are read from Localization
        /// when the constructor runs, so a later culture change does not update them.
        /// </summary>
        private readonly Dictionary<string,string> _matchingNamesToReplace = new Dictionary<string, string>();
        /// <summary>
        /// Keyed by the exact setting name. Each function receives the stored value and returns the
        /// text to report in its place.
        /// </summary>
        private readonly Dictionary<string, Func<string,string>> _exactMatchingKeysValuesToBeReplaced = new Dictionary<string, Func<string,string>>();

        public ConfigurationReportSettings()
        {
            _matchingNamesToReplace.Add("TwoStepsVerificationEMailProviderSMTPServer", Localization.lblSMTPServer_Text);
            _matchingNamesToReplace.Add("TwoStepsVerificationEMailProviderSMTPServerPort", Localization.lblSMTPServerPort_Text);
            _matchingNamesToReplace.Add("TwoStepsVerificationEMailProviderUseSSL", Localization.lblUseSSL_Text);
            _matchingNamesToReplace.Add("TwoStepsVerificationEMailProviderUserName", Localization.lblUserName_Text);
            _matchingNamesToReplace.Add("TwoStepsVerificationEMailProviderPassword", Localization.lblPassword_Text);
            _matchingNamesToReplace.Add("TwoStepsVerificationEMailProviderUseSPA", Localization.lblUseSPA_Text);
            _matchingNamesToReplace.Add("TwoStepsVerificationEMailProviderSenderEmail", Localization.lblSender_Text);
            _matchingNamesToReplace.Add("TwoStepsVerificationEMailProviderSubject", Localization.lblSubject_Text);
            _matchingNamesToReplace.Add("TwoStepsVerificationEMailProviderText", Localization.lblText_Text);
            // The converter ignores its input, so any stored password, including an empty one, is
            // reported as eight asterisks.
            _exactMatchingKeysValuesToBeReplaced.Add("TwoStepsVerificationEMailProviderPassword", (value)=>"********");
        }

        public List<string> ExactMatchingKeysToExclude { get; private set; }
        public List<string> PartiallyMatchingKeysToExclude { get; private set; }
        public Dictionary<string, string> MatchingNamesToReplace { get {
                return _matchingNamesToReplace;
            } }
        public Dictionary<string, Func<string,string>> MatchingNamesValueConvertor { get {
                return _exactMatchingKeysValuesToBeReplaced;
            } }
        public Dictionary<IEnumerable<string>, Func<string, string>> MatchingPartialNamesValueConvertor { get; private set; }
    }
}
