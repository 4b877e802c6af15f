using System.Collections.Generic;
using VideoOS.Mobile.Mappings;
using Xunit;

namespace VideoOS.Mobile.TwoStepsVerification.EMailProvider.Tests
{
    /// <summary>
    /// The provider class itself carries the WPF settings control in its contract and does not load under Mono;
    /// its settings model, address check and report schema do.
    /// </summary>
    public class EMailProviderTests
    {
        private static Dictionary<string, string> Settings() => new Dictionary<string, string>
        {
            ["TwoStepsVerificationEMailProviderSMTPServer"] = "127.0.0.1",
            ["TwoStepsVerificationEMailProviderSMTPServerPort"] = "2525",
            ["TwoStepsVerificationEMailProviderUseSSL"] = "False",
            ["TwoStepsVerificationEMailProviderUserName"] = "mailer",
            ["TwoStepsVerificationEMailProviderPassword"] = "pw",
            ["TwoStepsVerificationEMailProviderUseSPA"] = "False",
            ["TwoStepsVerificationEMailProviderSenderEmail"] = "mobile@example.com",
            ["TwoStepsVerificationEMailProviderSubject"] = "Code <b>",
            ["TwoStepsVerificationEMailProviderText"] = "Your code: {0}",
        };

        [Fact]
        public void Settings_LoadSanitizedValidateAndSaveBack()
        {
            var messages = new List<string>();
            var model = new SettingsUserControlViewModel(messages.Add);
            model.FillData(Settings());
            Assert.Equal("Code _b_", model.Subject);
            Assert.True(model.ValidateData());

            model.UseSSL = true;
            Assert.Equal(2525, model.SMTPServerPort);
            model.SenderEmail = "not-an-address";
            Assert.False(model.ValidateData());
            Assert.Single(messages);
            Assert.NotNull(model[nameof(model.SenderEmail)]);

            var saved = new Dictionary<string, string>();
            model.UpdateData(saved);
            Assert.Equal("True", saved["TwoStepsVerificationEMailProviderUseSSL"]);
        }

        [Fact]
        public void SslSwitch_MovesOnlyTheDefaultPorts()
        {
            var model = new SettingsUserControlViewModel(null);
            model.ClearData();
            model.UseSSL = true;
            Assert.Equal(465, model.SMTPServerPort);
            model.UseSSL = false;
            Assert.Equal(25, model.SMTPServerPort);
        }

        [Fact]
        public void Addresses_AreCheckedWithTheirInternationalDomain()
        {
            Assert.True(EMailValidator.IsValidEmail("alice@example.com"));
            Assert.True(EMailValidator.IsValidEmail("alice@bücher.example"));
            Assert.False(EMailValidator.IsValidEmail("alice@"));
            Assert.False(EMailValidator.IsValidEmail(null));
        }

        [Fact]
        public void Report_MasksThePasswordAndShowsCheckboxes()
        {
            var schema = (IPropertiesSchema)System.Activator.CreateInstance(typeof(EMailValidator).Assembly.GetType("VideoOS.Mobile.TwoStepsVerification.EMailProvider.TwoStepEmailSchema"));
            var settings = Settings();
            var values = new Dictionary<string, string>();
            foreach (var mapping in schema.SingleProperties)
                values[mapping.Key] = MappingHelper.GetValue(mapping, settings);
            Assert.Equal(ParamMappers.Mask, values["TwoStepsVerificationEMailProviderPassword"]);
            Assert.Equal("Disabled", values["TwoStepsVerificationEMailProviderUseSSL"]);
            Assert.Equal("********", new ConfigurationReportSettings().MatchingNamesValueConvertor["TwoStepsVerificationEMailProviderPassword"]("pw"));
        }
    }
}
