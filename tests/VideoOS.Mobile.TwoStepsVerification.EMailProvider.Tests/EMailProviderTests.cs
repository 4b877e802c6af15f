/*
 * Tests the two-step verification e-mail provider end to end, together with its settings view
 * model and helpers. One test composes the provider through MEF the way a host does, exporting a
 * message callback under the name MessageBoxHandler. It points the provider at a minimal SMTP
 * server on a loopback port, which records one conversation for the assertions. The others drive
 * the settings view model through load, validation, SSL port switching and save, and check the
 * address validator with an international domain. The last one reads the configuration report
 * schema to confirm that the password is masked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using VideoOS.Mobile.Mappings;
using VideoOS.Mobile.TwoStepsVerification.Common;
using Xunit;

namespace VideoOS.Mobile.TwoStepsVerification.EMailProvider.Tests
{
    /// <summary>
    /// The provider class names the WPF settings control in a field and in its contract; under Mono it loads with the one-type
    /// PresentationFramework stand-in (stubs/) copied beside the tests.
    /// </summary>
    public class EMailProviderTests
    {
        /// <summary>
        /// Baseline settings under the provider's keys; the subject holds "&lt;b&gt;" so sanitizing
        /// can be checked, and the body format has one {0} slot for the code. Each call returns a
        /// new dictionary, so tests can change entries freely.
        /// </summary>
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
        public void Provider_ComposedLikeTheHost_RejectsABadAddressAndMailsTheCode()
        {
            // Port 0 lets the system pick a free loopback port, which then replaces 2525 in the
            // settings.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                // The server runs on a pool thread, blocking in AcceptTcpClient until the provider
                // connects; its Result is the full client transcript.
                var received = Task.Run(() => ServeOneMail(listener));
                var messages = new List<string>();
                var container = new CompositionContainer(new TypeCatalog(typeof(TwoStepsEmailProvider)));
                // Routing the callback to messages.Add lets the test read what would have been
                // shown to a user.
                container.ComposeExportedValue<Action<string>>("MessageBoxHandler", messages.Add);
                var provider = container.GetExportedValue<ITwoStepsVerificationProvider>();
                var settings = Settings();
                settings["TwoStepsVerificationEMailProviderSMTPServerPort"] = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
                provider.InitFromConfigSettings(settings);

                // "bob@" has no domain, so validation is expected to fail and post exactly one
                // message that names the user.
                Assert.False(provider.ValidateData("bob", "bob@"));
                Assert.Contains("bob", Assert.Single(messages));

                ((ITwoStepVerificationCommunication)provider).SendCode(new UserData { GroupSid = "S-1-5-32-545", Email = "bob@example.com" }, "ignored@example.com", "482913");
                Assert.True(received.Wait(30000));
                Assert.Contains("RCPT TO:<bob@example.com>", received.Result);
                // The body is expected base64-encoded from UTF-8, so the formatted text "Your
                // code: 482913" is compared in that encoding.
                Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("Your code: 482913")), received.Result);
            }
            finally
            {
                // Stopping the listener in finally also makes a pending AcceptTcpClient throw if
                // the provider never connected.
                listener.Stop();
            }
        }

        /// <summary> A minimal SMTP server for one message; returns what the client sent. </summary>
        private static string ServeOneMail(TcpListener listener)
        {
            using (var client = listener.AcceptTcpClient())
            using (var stream = client.GetStream())
            {
                // AutoFlush sends each reply at once, and NewLine is CRLF as SMTP requires.
                var reader = new StreamReader(stream, Encoding.ASCII);
                var writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                var log = new StringBuilder();
                writer.WriteLine("220 localhost ESMTP");
                string line;
                var inData = false;
                // Every line is logged, commands and body alike, until QUIT or until the client
                // closes the connection.
                while ((line = reader.ReadLine()) != null)
                {
                    log.AppendLine(line);
                    // Inside DATA only a line holding a single dot ends the message and gets the
                    // 250 reply; other lines are body and get no reply.
                    if (inData)
                    {
                        if (line == ".") { inData = false; writer.WriteLine("250 queued"); }
                        continue;
                    }
                    var verb = line.Split(' ')[0].ToUpperInvariant();
                    if (verb == "QUIT") { writer.WriteLine("221 bye"); break; }
                    // EHLO gets a two-line reply advertising AUTH PLAIN, AUTH is accepted at once,
                    // DATA gets 354 and switches to body mode, and any other verb such as MAIL or
                    // RCPT gets 250.
                    writer.WriteLine(verb == "EHLO" ? "250-localhost\r\n250 AUTH PLAIN" : verb == "AUTH" ? "235 ok" : verb == "DATA" ? "354 go on" : "250 ok");
                    inData = verb == "DATA";
                }
                return log.ToString();
            }
        }

        [Fact]
        public void Settings_LoadSanitizedValidateAndSaveBack()
        {
            var messages = new List<string>();
            var model = new SettingsUserControlViewModel(messages.Add);
            model.FillData(Settings());
            // FillData is expected to replace the angle brackets in the subject, so "Code <b>"
            // becomes "Code _b_".
            Assert.Equal("Code _b_", model.Subject);
            Assert.True(model.ValidateData());

            // With a stored port of 2525, turning SSL on is expected to leave it unchanged, since
            // only the default ports are swapped.
            model.UseSSL = true;
            Assert.Equal(2525, model.SMTPServerPort);
            // An invalid sender fails validation, posts one message and puts an error on the
            // SenderEmail indexer entry.
            model.SenderEmail = "not-an-address";
            Assert.False(model.ValidateData());
            Assert.Single(messages);
            Assert.NotNull(model[nameof(model.SenderEmail)]);

            var saved = new Dictionary<string, string>();
            // UpdateData writes back under the same keys, with the boolean as "True".
            model.UpdateData(saved);
            Assert.Equal("True", saved["TwoStepsVerificationEMailProviderUseSSL"]);
        }

        [Fact]
        public void SslSwitch_MovesOnlyTheDefaultPorts()
        {
            var model = new SettingsUserControlViewModel(null);
            // From the cleared defaults, turning SSL on is expected to give 465 and turning it off
            // again 25.
            model.ClearData();
            model.UseSSL = true;
            Assert.Equal(465, model.SMTPServerPort);
            model.UseSSL = false;
            Assert.Equal(25, model.SMTPServerPort);
        }

        [Fact]
        public void StoredPortIsKeptWhateverItsSslSetting()
        {
            var settings = Settings();
            // Port 25 with SSL on is not the SSL default pair; FillData is expected to keep both
            // values rather than move the port to 465.
            settings["TwoStepsVerificationEMailProviderSMTPServerPort"] = "25";
            settings["TwoStepsVerificationEMailProviderUseSSL"] = "True";
            var model = new SettingsUserControlViewModel(null);
            model.ClearData();
            model.FillData(settings);
            Assert.Equal(25, model.SMTPServerPort);
            Assert.True(model.UseSSL);
        }

        [Fact]
        public void Addresses_AreCheckedWithTheirInternationalDomain()
        {
            Assert.True(EMailValidator.IsValidEmail("alice@example.com"));
            // A domain with non-ASCII letters is expected to pass, while a missing domain or null
            // is expected to fail.
            Assert.True(EMailValidator.IsValidEmail("alice@bücher.example"));
            Assert.False(EMailValidator.IsValidEmail("alice@"));
            Assert.False(EMailValidator.IsValidEmail(null));
        }

        [Fact]
        public void Report_MasksThePasswordAndShowsCheckboxes()
        {
            // The schema type is reached by name through reflection and created with its
            // parameterless constructor.
            var schema = (IPropertiesSchema)System.Activator.CreateInstance(typeof(EMailValidator).Assembly.GetType("VideoOS.Mobile.TwoStepsVerification.EMailProvider.TwoStepEmailSchema"));
            var settings = Settings();
            var values = new Dictionary<string, string>();
            // Each single-property mapping is applied to the baseline settings, giving the text a
            // configuration report would show for that key.
            foreach (var mapping in schema.SingleProperties)
                values[mapping.Key] = MappingHelper.GetValue(mapping, settings);
            // Password masking is checked twice: through the schema mapping, which yields
            // ParamMappers.Mask, and through the report's name-based converter; "False" for UseSSL
            // is expected to read "Disabled".
            Assert.Equal(ParamMappers.Mask, values["TwoStepsVerificationEMailProviderPassword"]);
            Assert.Equal("Disabled", values["TwoStepsVerificationEMailProviderUseSSL"]);
            Assert.Equal("********", new ConfigurationReportSettings().MatchingNamesValueConvertor["TwoStepsVerificationEMailProviderPassword"]("pw"));
        }
    }
}
