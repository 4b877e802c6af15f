/*
 * Gives the configuration report a map from the four SMS setting keys to their localized label
 * texts. The map is filled once in the constructor and exposed through MatchingNamesToReplace. The
 * exclusion lists and value convertors have private setters that this class never assigns, so they
 * read as null.
 */
using System;
using System.Collections.Generic;
using VideoOS.Mobile.TwoStepsVerification.Common;

namespace VideoOS.Mobile.TwoStepsVerification.SMSProvider
{
    public class ConfigurationReportSettings : ITwoStepsVerificationConfigurationReport
    {
        private readonly Dictionary<string, string> _matchingNamesToReplace = new Dictionary<string, string>();

        public ConfigurationReportSettings()
        {
            // These keys are the same setting names the view model and provider read and write.
            // Add throws on a duplicate key, so each key can appear only once.
            _matchingNamesToReplace.Add("TwoStepsVerificationSMSProviderURL", Localization.lblUrl_Text);
            _matchingNamesToReplace.Add("TwoStepsVerificationSMSProviderProductToken", Localization.lblProductToken_Text);
            _matchingNamesToReplace.Add("TwoStepsVerificationSMSProviderSender", Localization.lblSender_Text);
            _matchingNamesToReplace.Add("TwoStepsVerificationSMSProviderText", Localization.lblText_Text);
        }

        #region Implementation of ITwoStepsVerificationConfigurationReport

        public Dictionary<string, string> MatchingNamesToReplace => _matchingNamesToReplace;
        public List<string> ExactMatchingKeysToExclude { get; private set; }
        public List<string> PartiallyMatchingKeysToExclude { get; private set; }
        public Dictionary<string, Func<string, string>> MatchingNamesValueConvertor { get; private set; }
        public Dictionary<IEnumerable<string>, Func<string, string>> MatchingPartialNamesValueConvertor { get; private set; }

        #endregion
    }
}
