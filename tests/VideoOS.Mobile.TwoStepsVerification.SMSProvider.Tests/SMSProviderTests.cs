/*
 * Composes the SMS two-step verification provider through MEF the way a host would, gives it
 * settings, and checks its number validation and the message it posts. A local HttpListener acts
 * as the gateway: a background task accepts one request and returns its body, which the test
 * parses as XML. Other tests cover the settings view model's load and save round trip and the
 * formatting of the localized validation message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Xml.Linq;
using VideoOS.Mobile.TwoStepsVerification.Common;
using Xunit;

namespace VideoOS.Mobile.TwoStepsVerification.SMSProvider.Tests
{
    /// <summary> The provider class names the WPF settings control in a field and in its contract; under Mono it loads with the one-type PresentationFramework stand-in (stubs/) copied beside the tests. </summary>
    public class SMSProviderTests
    {
        [Fact]
        public void Provider_ComposedLikeTheHost_RejectsABadNumberAndPostsTheCodeToTheGateway()
        {
            // Binding to port 0 lets the system choose a free port. It is released at once so that
            // the gateway can listen on it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/sms/";
            probe.Stop();
            using (var gateway = new HttpListener())
            {
                gateway.Prefixes.Add(url);
                gateway.Start();
                // GetContext blocks until the provider posts, so it runs on a task that the test
                // waits on later.
                var posted = Task.Run(() =>
                {
                    var context = gateway.GetContext();
                    using (var reader = new StreamReader(context.Request.InputStream))
                    {
                        var body = reader.ReadToEnd();
                        // Closing the response completes the provider's request before the body is
                        // returned.
                        context.Response.Close();
                        return body;
                    }
                });
                var messages = new List<string>();
                // A catalog holding only the provider type limits composition to it.
                var container = new CompositionContainer(new TypeCatalog(typeof(TwoStepsSMSProvider)));
                // The provider imports an Action<string> under the contract name
                // MessageBoxHandler. Collecting into a list captures what would otherwise go to a
                // dialog.
                container.ComposeExportedValue<Action<string>>("MessageBoxHandler", messages.Add);
                var provider = container.GetExportedValue<ITwoStepsVerificationProvider>();
                provider.InitFromConfigSettings(new Dictionary<string, string>
                {
                    ["TwoStepsVerificationSMSProviderURL"] = url,
                    ["TwoStepsVerificationSMSProviderProductToken"] = "6f1c2a9e-1b7d-4d4e-9a0c-3c2f9e1d7b55",
                    ["TwoStepsVerificationSMSProviderSender"] = "Mobile",
                    ["TwoStepsVerificationSMSProviderText"] = "Your code is",
                });

                // The short number is rejected, and exactly one message, naming the user, goes
                // through the handler.
                Assert.False(provider.ValidateData("bob", "+45 1234"));
                Assert.Contains("bob", Assert.Single(messages));

                ((ITwoStepVerificationCommunication)provider).SendCode(null, "+4512345678", "482913");
                // Waits up to 30 seconds for the gateway to receive the post.
                Assert.True(posted.Wait(30000));
                var msg = XElement.Parse(posted.Result).Element("MSG");
                // The leading plus becomes 00 in TO. BODY is the configured text, a space, then
                // the code.
                Assert.Equal("004512345678", msg.Element("TO").Value);
                Assert.Equal("Your code is 482913", msg.Element("BODY").Value);
            }
        }

        [Fact]
        public void Settings_LoadReportChangesAndSaveBack()
        {
            var model = new SettingsUserControlViewModel(null);
            var changes = 0;
            // Counts ConfigurationChangedByUser events; filling two settings raises two.
            model.ConfigurationChangedByUser += (s, e) => changes++;
            model.FillData(new Dictionary<string, string>
            {
                ["TwoStepsVerificationSMSProviderURL"] = "http://127.0.0.1:8087/sms",
                ["TwoStepsVerificationSMSProviderSender"] = "Mobile",
            });
            Assert.Equal(2, changes);
            model.Text = "Code {0}";

            var saved = new Dictionary<string, string> { ["TwoStepsVerificationSMSProviderSender"] = "Old" };
            // Existing keys are overwritten with the model's values, and the dictionary ends with
            // four keys although only one was given.
            model.UpdateData(saved);
            Assert.Equal("Mobile", saved["TwoStepsVerificationSMSProviderSender"]);
            Assert.Equal("Code {0}", saved["TwoStepsVerificationSMSProviderText"]);
            Assert.Equal(4, saved.Count);
        }

        [Fact]
        public void ValidationMessage_FormatsWithTheDigitRange()
        {
            // The literal {0-9} in the output means the resource escapes those braces, so
            // string.Format keeps them as text.
            Assert.EndsWith("is a {0-9} digit number.", string.Format(Localization.msgValidationFailed, "45-12", "bob"));
        }
    }
}
