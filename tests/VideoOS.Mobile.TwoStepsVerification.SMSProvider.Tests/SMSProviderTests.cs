using System.Collections.Generic;
using Xunit;

namespace VideoOS.Mobile.TwoStepsVerification.SMSProvider.Tests
{
    /// <summary> The provider class carries the WPF settings control in its contract and does not load under Mono; its settings model loads as far as it does not touch the provider class. </summary>
    public class SMSProviderTests
    {
        [Fact]
        public void Settings_LoadReportChangesAndSaveBack()
        {
            var model = new SettingsUserControlViewModel(null);
            var changes = 0;
            model.ConfigurationChangedByUser += (s, e) => changes++;
            model.FillData(new Dictionary<string, string>
            {
                ["TwoStepsVerificationSMSProviderURL"] = "http://127.0.0.1:8087/sms",
                ["TwoStepsVerificationSMSProviderSender"] = "Mobile",
            });
            Assert.Equal(2, changes);
            model.Text = "Code {0}";

            var saved = new Dictionary<string, string> { ["TwoStepsVerificationSMSProviderSender"] = "Old" };
            model.UpdateData(saved);
            Assert.Equal("Mobile", saved["TwoStepsVerificationSMSProviderSender"]);
            Assert.Equal("Code {0}", saved["TwoStepsVerificationSMSProviderText"]);
            Assert.Equal(4, saved.Count);
        }

        [Fact]
        public void ValidationMessage_FormatsWithTheDigitRange()
        {
            Assert.EndsWith("is a {0-9} digit number.", string.Format(Localization.msgValidationFailed, "45-12", "bob"));
        }
    }
}
