/*
 * Hosts the webhooks plug-in definition in-process and drives it through its item manager and its
 * rule action. The constructor resets the platform configuration, registers a log server address
 * and captures the environment log in a StringWriter. It also clears the audit entries stored for
 * that address and starts a timer that clicks through modal dialogs, then calls Init; Dispose
 * reverses this. Helpers add and edit webhooks by filling the detail control's text boxes and
 * saving, and Execute runs the action on a new thread. A loopback HttpListener records each POST's
 * body and headers, so tests can check the signature, the API version and that a rejected post is
 * not retried.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using VideoOS.LogServer.Communication.Writers;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Data;
using Xunit;

namespace VideoOS.Plugins.WebHooks.Tests
{
    /// <summary>
    /// Runs the plug-in as the host joins it: its definition's item manager (with its own detail control, dialogs
    /// answered as a user would), its rule action against a receiver on 127.0.0.1, and its audit log. Needs an X
    /// display (Xvfb) for the WinForms control.
    /// </summary>
    public class WebHooksPluginTests : IDisposable
    {
        private const string LogServerUri = "http://127.0.0.1:22337/LogServer";
        private readonly WebHooksPluginDefinition _plugin = new WebHooksPluginDefinition();
        private readonly StringWriter _log = new StringWriter();
        private readonly System.Windows.Forms.Timer _dialogs = new System.Windows.Forms.Timer { Interval = 50 };

        /// <summary>
        /// xUnit builds a new instance for each test, so this set-up and Dispose run around every
        /// test and no webhook or audit entry carries over.
        /// </summary>
        public WebHooksPluginTests()
        {
            // A new Configuration replaces any left by an earlier test before the log server is
            // registered under its server id.
            Configuration.Instance = new Configuration();
            // Registers the log server URI under a fixed service type GUID; AuditTexts reads the
            // entries stored for that same URI.
            Configuration.Instance.RegisterServiceUriInfo(Configuration.Instance.ServerFQID.ServerId, new Configuration.ServiceURIInfo
            {
                Type = new Guid("3d6f1153-92ad-43f1-b467-9482ffd291b2"), UriArray = new[] { LogServerUri }
            });
            // Synchronized because the action writes the log from its own thread while the test
            // reads it through WaitFor.
            EnvironmentManager.LogWriter = TextWriter.Synchronized(_log);
            LogServerStore.For(new Uri(LogServerUri)).Entries.Clear();
            // The user answers Yes to the HTTP question and OK to error dialogs.
            _dialogs.Tick += (s, e) =>
            {
                // ToList copies the open forms before clicking, since a click closes a dialog and
                // changes Application.OpenForms; First throws if a modal form has neither a Yes
                // nor an OK button.
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    form.Controls.OfType<Button>().First(b => b.Text == "Yes" || b.Text == "OK").PerformClick();
            };
            // A WinForms timer fires only through a message loop, which a modal dialog runs; the
            // forms are checked every 50 ms.
            _dialogs.Start();
            _plugin.Init();
        }

        public void Dispose()
        {
            // Stops the dialog timer before closing the plug-in, then points the environment log
            // back at the console.
            _dialogs.Dispose();
            _plugin.Close();
            EnvironmentManager.LogWriter = Console.Out;
        }

        /// <summary>
        /// The definition is expected to expose exactly one item node; Single throws otherwise.
        /// </summary>
        private ItemManager Manager => _plugin.ItemNodes.Single().ItemManager;

        private bool Add(string name, string address, string token = "")
        {
            // The detail control is generated before CreateItem, and Save then fills and saves it.
            var control = Manager.GenerateDetailUserControl();
            Manager.CreateItem(null, new FQID(new ServerId(), Guid.Empty, Guid.NewGuid(), FolderType.No, _plugin.ItemNodes[0].Kind));
            return Save(control, name, address, token);
        }

        private bool Edit(string name, string newName)
        {
            var control = Manager.GenerateDetailUserControl();
            // FillUserControl loads the existing item into the control; Save is passed null
            // address and token, which leaves those boxes as loaded, so only the name changes.
            Manager.FillUserControl(Manager.GetItems().Single(i => i.Name == name));
            return Save(control, newName, null, null);
        }

        private bool Save(UserControl control, string name, string address, string token)
        {
            // Text boxes are found by name anywhere under the control, and Single throws if a name
            // is missing or repeated; ReleaseUserControl runs after every save, whether or not
            // validation passed.
            control.Controls.Find("textBoxName", true).Single().Text = name;
            if (address != null) control.Controls.Find("textBoxAddress", true).Single().Text = address;
            if (token != null) control.Controls.Find("textBoxToken", true).Single().Text = token;
            var saved = Manager.ValidateAndSaveUserControl();
            Manager.ReleaseUserControl();
            return saved;
        }

        private static string[] AuditTexts() => LogServerStore.For(new Uri(LogServerUri)).Entries.Select(e => e.Text).ToArray();

        [Fact]
        public void AdminItemManagerCreatesEditsListsAndDeletesWebhooksAndAuditsEachChange()
        {
            Assert.True(Add("Alarm hook", "https://127.0.0.1/a"));
            Assert.True(Edit("Alarm hook", "Door hook"));
            var item = Manager.GetItems().Single();
            Assert.Equal("Door hook", item.Name);
            Assert.Equal("https://127.0.0.1/a", item.Properties["Address"]);
            // ApiVersion "v1.0" is expected on the item without the test supplying it.
            Assert.Equal("v1.0", item.Properties["ApiVersion"]);

            // A detail control is generated before DeleteItem, matching the order used in Add and
            // Edit.
            Manager.GenerateDetailUserControl();
            Manager.DeleteItem(item);
            Assert.Empty(Manager.GetItems());
            // Each change is expected to leave one audit entry named as the item was at that
            // moment: created under the old name, then updated and deleted under the new one.
            Assert.Equal(new[] { "Webhook 'Alarm hook' created.", "Webhook 'Door hook' updated.", "Webhook 'Door hook' deleted." }, AuditTexts());
        }

        [Fact]
        public void ValidatorRefusesEmptyAndDuplicateNamesAndLeavesTheStoredItemUnchanged()
        {
            Assert.True(Add("Alarm hook", "https://127.0.0.1/a"));
            Assert.True(Add("Other", "https://127.0.0.1/b"));

            // " ALARM hook " differs from an existing name only by case and surrounding spaces,
            // and "  " is blank after trimming; both edits are expected to be refused without
            // renaming anything.
            Assert.False(Edit("Other", " ALARM hook "));
            Assert.False(Edit("Other", "  "));
            Assert.Equal(new[] { "Alarm hook", "Other" }, Manager.GetItems().Select(i => i.Name).OrderBy(n => n));
        }

        [Fact]
        public void RuleActionPostsTheEventSignedWithTheTokenToTheWebhook()
        {
            using (var receiver = new Receiver(HttpStatusCode.OK))
            {
                // "s3cret" is the token the signature check below uses as the HMAC key.
                Assert.True(Add("Receiver", receiver.Address, "s3cret"));
                var eventId = Guid.NewGuid();
                Execute(eventId);

                var request = receiver.Next();
                Assert.Contains(eventId.ToString(), request.Body);
                Assert.Equal("v1.0", request.ApiVersion);
                // The signature is expected as "sha256=" followed by the base64 HMAC-SHA256 of the
                // exact received body, keyed with the token's UTF-8 bytes.
                var expected = "sha256=" + Convert.ToBase64String(new HMACSHA256(Encoding.UTF8.GetBytes("s3cret")).ComputeHash(Encoding.UTF8.GetBytes(request.Body)));
                Assert.Equal(expected, request.Signature);
            }
        }

        [Fact]
        public void RuleActionRefusesAnAddressThatIsNotHttp()
        {
            Assert.True(Add("Ftp hook", "ftp://127.0.0.1/hook"));
            Execute(Guid.NewGuid());
            // WaitFor polls the captured log for up to about ten seconds, and the whole log
            // becomes the failure message.
            Assert.True(WaitFor(() => _log.ToString().Contains("Unsupported protocol")), _log.ToString());
        }

        [Fact]
        public void RejectedPostIsNotRetriedAndIsLogged()
        {
            using (var receiver = new Receiver(HttpStatusCode.BadRequest))
            {
                Assert.True(Add("Receiver", receiver.Address));
                Execute(Guid.NewGuid());
                // Next waits for the single POST; once the log reports BadRequest, a Count still
                // at 1 shows no second attempt had been made by then.
                receiver.Next();
                Assert.True(WaitFor(() => _log.ToString().Contains("not successful: BadRequest")), "log: " + _log + " count " + receiver.Count);
                Assert.Equal(1, receiver.Count);
            }
        }

        [Fact]
        public void BackgroundPluginRunsInTheServiceEnvironmentOnly()
        {
            var background = _plugin.BackgroundPlugins.Single();
            // Exactly one background plug-in is expected, targeting only the Service environment;
            // Init and Close are then called to check that they run here without throwing.
            Assert.Equal(EnvironmentType.Service, Assert.Single(background.TargetEnvironments));
            background.Init();
            background.Close();
        }

        private void Execute(Guid eventId)
        {
            // The single action definition is run against every stored webhook, with an event
            // whose id the receiver's body can be matched against.
            var definition = _plugin.ActionManager.GetActionDefinitions().Single();
            var items = new Collection<FQID>(Manager.GetItems().Select(i => i.FQID).ToList());
            // The event server runs actions on its own threads, not on this test's WinForms thread. A pool thread can
            // carry the WinForms context that a test's controls left on it, so the action gets a new thread.
            var thread = new Thread(() => _plugin.ActionManager.ExecuteAction(definition.Id, items, new BaseEvent { EventHeader = new EventHeader { ID = eventId, Name = "Test" } }));
            thread.Start();
            // Join waits only for ExecuteAction to return; tests still wait through Receiver.Next
            // or WaitFor rather than reading results right after it.
            thread.Join();
        }

        private static bool WaitFor(Func<bool> condition)
        {
            // Checks up to 100 times, 100 ms apart (about ten seconds), then returns one last
            // check, so a condition met during the final sleep still counts.
            for (var i = 0; i < 100 && !condition(); i++) Thread.Sleep(100);
            return condition();
        }

        /// <summary>
        /// HTTP endpoint on a loopback port that answers every request with the status given to its
        /// constructor and queues each request's body, signature and API version headers.
        /// </summary>
        private sealed class Receiver : IDisposable
        {
            public sealed class Request { public string Body, Signature, ApiVersion; }

            private readonly HttpListener _listener = new HttpListener();
            private readonly BlockingCollection<Request> _requests = new BlockingCollection<Request>();
            public string Address { get; }
            public int Count { get; private set; }

            public Receiver(HttpStatusCode answer)
            {
                // Binding a TcpListener to port 0 and then stopping it yields a free port number
                // to build the HttpListener prefix from.
                var socket = new TcpListener(IPAddress.Loopback, 0);
                socket.Start();
                var port = ((IPEndPoint)socket.LocalEndpoint).Port;
                socket.Stop();
                Address = $"http://127.0.0.1:{port}/hook";
                // The prefix covers the whole port, so /hook and any other path reach the
                // listener.
                _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
                _listener.Start();
                // Serves requests on a background thread until the listener is closed; GetContext
                // then throws, and the empty catch ends the loop.
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            var context = _listener.GetContext();
                            // Count rises as each request arrives, before its body is read, so it
                            // also counts requests that Next has not yet taken.
                            Count++;
                            using (var reader = new StreamReader(context.Request.InputStream))
                                _requests.Add(new Request { Body = reader.ReadToEnd(), Signature = context.Request.Headers["X-Hub-Signature-256"], ApiVersion = context.Request.Headers["X-Calbevia-Api-Version"] });
                            context.Response.StatusCode = (int)answer;
                            context.Response.Close();
                        }
                    }
                    catch (Exception) { }
                }) { IsBackground = true }.Start();
            }

            public Request Next()
            {
                // Waits up to ten seconds for the next recorded request and fails the test if none
                // arrives.
                Assert.True(_requests.TryTake(out var request, TimeSpan.FromSeconds(10)), "no request received");
                return request;
            }

            /// <summary>
            /// Closing the listener makes the serving thread's GetContext throw, which ends that
            /// thread.
            /// </summary>
            public void Dispose() => _listener.Close();
        }
    }
}
