/*
 * Tests the event server installer task and the helpers it uses during an upgrade. The
 * finalize-mode runs drive Initialize, Install and Run against a connection string that cannot
 * connect, and check which step fails. The migration tests feed small implementations of the
 * provider interfaces into the credential, category and rule updaters. They check that old
 * MD5-based identifiers and old-format passwords are rewritten to their new forms. The remaining
 * tests check the certificate content, the tray shortcuts, and the unregistration request sent to
 * a local HTTP listener on uninstall.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using EventServerTaskPlugin;
using EventServerTaskPlugin.AccessControlCategories;
using EventServerTaskPlugin.AccessControlSources;
using EventServerTaskPlugin.Controllers.Encryptions.MasterKeyBased;
using EventServerTaskPlugin.Controllers.Encryptions.TripleDES;
using EventServerDbUpdate.UpdateActions;
using EventServerInstallerCommon.XmlDocument;
using Microsoft.Win32;
using VideoOS.EventServer.Cryptography;
using VideoOS.Installer.Common;
using VideoOS.Installer.Interfaces;
using VideoOS.Platform.AccessControl.Elements;
using VideoOS.Platform.AccessControl.Internal.AccessControlSystem;
using VideoOS.Platform.AccessControl.Internal.PluginWrappers;
using VideoOS.Platform.AccessControl.Plugin;
using VideoOS.ServiceHost.EventServer;
using VideoOS.SoftwareManager.Core.Task;
using VideoOS.Utilities.EnvironmentServices;
using Xunit;

namespace EventServerTaskPlugin.Tests
{
    public class EventServerTaskPluginTests
    {
        /// <summary>
        /// Port 1 on the loopback address with a one-second timeout, so every connection attempt
        /// fails quickly.
        /// </summary>
        private const string Unreachable = "Data Source=127.0.0.1,1;Initial Catalog=Surveillance_ES;User Id=sa;Password=x;Connect Timeout=1";

        /// <summary>
        /// Splits each "key=value" at the first '=' only, so a value may contain more. For
        /// "SQL_CONNECTION_STRING_ES=Data Source=..." the key is SQL_CONNECTION_STRING_ES and the
        /// value starts at Data Source.
        /// </summary>
        private static List<IPackageParameter> Parameters(params string[] pairs) =>
            pairs.Select(p => (IPackageParameter)new PackageParameter(p.Split('=')[0], p.Substring(p.IndexOf('=') + 1))).ToList();

        private sealed class InstallerTaskWithoutAcl : EventServerInstallerTask
        {
            // The secure folder's ACL (Windows only) is left out; every later step runs.
            internal override void CreateSecureProgramDataFolder() { }
        }

        [Fact]
        public void Install_InFinalizeMode_RunsUpToTheDatabaseSetup()
        {
            // FINALIZE-MODE lives in global data shared with the task and with other tests, so it
            // is removed again in finally.
            GlobalData.SetValue("FINALIZE-MODE", "true");
            try
            {
                // The same instance goes through Initialize, Install and Run in that order, and
                // Install is given the same parameters as Initialize.
                var task = new InstallerTaskWithoutAcl();
                var parameters = Parameters("INSTALLDIR=" + Path.GetTempPath(), "SERVICEACCOUNT=svc-es", "SQL_CONNECTION_STRING_ES=" + Unreachable);
                task.Initialize(parameters);
                task.Install("EventServer.msi", parameters);

                Assert.Equal(TaskResult.Failed, task.Run("EventServer.msi"));
                // Connection string, certificates and password steps pass; the database setup reads the version from SQL Server.
                Assert.IsType<VideoOS.Utilities.Database.DatabaseException>(task.LastError);
                // The stack trace ties the exception to DatabaseConfigurator.Init rather than to
                // any other database call.
                Assert.Contains("DatabaseConfigurator.Init", task.LastError.StackTrace);
            }
            finally
            {
                GlobalData.RemoveValue("FINALIZE-MODE");
            }
        }

        [Fact]
        public void Install_WithoutServiceAccount_IsRefused()
        {
            GlobalData.SetValue("FINALIZE-MODE", "true");
            try
            {
                // The unmodified task is used here, and the test expects the missing
                // SERVICEACCOUNT to be reported as the failure.
                var task = new EventServerInstallerTask();
                var parameters = Parameters("INSTALLDIR=" + Path.GetTempPath(), "SQL_CONNECTION_STRING_ES=" + Unreachable);
                task.Initialize(parameters);
                task.Install("EventServer.msi", parameters);

                Assert.Equal(TaskResult.Failed, task.Run("EventServer.msi"));
                Assert.Contains("SERVICEACCOUNT", task.LastError.Message);
            }
            finally
            {
                GlobalData.RemoveValue("FINALIZE-MODE");
            }
        }

        /// <summary>
        /// Supplies a fixed set of access control systems to the credentials provider.
        /// </summary>
        private sealed class Systems : IAccessControlSystemManagerProvider
        {
            public IEnumerable<AccessControlSystemManager> AccessControlSystemManagers { get; set; }
        }

        /// <summary>
        /// Returns one wrapped plugin, so categories and property definitions come from Plugin
        /// below.
        /// </summary>
        private sealed class Plugins : IAccessControlDrarivelPluginsProvider
        {
            public IEnumerable<ACPluginWrapper> GetDrarivelPlugins() => new[] { new ACPluginWrapper(new Plugin()) };
        }

        private sealed class Plugin : ACPlugin
        {
            public static readonly Guid PluginId = new Guid("0d8c5a50-7a7f-4a4e-9b8e-5f0b0d1c2a31");
            public override Guid Id => PluginId;
            public override string Name => "Doors";
            /// <summary>
            /// Only Password is declared with the password value type; Address is a plain string.
            /// </summary>
            public override IEnumerable<ACPropertyDefinition> PropertyDefinitions => new[]
            {
                new ACPropertyDefinition { Key = "Password", ValueType = "PasswordStringType" },
                new ACPropertyDefinition { Key = "Address", ValueType = "StringType" },
            };
        }

        /// <summary>
        /// Serializes the plugin configuration with XmlSerializer and wraps the resulting XML in a
        /// system with a new id.
        /// </summary>
        private static AccessControlSystemManager System(params ACProperty[] properties)
        {
            var configuration = new ACConfiguration { PluginId = Plugin.PluginId, ACProperties = properties.ToList() };
            var writer = new StringWriter();
            new System.Xml.Serialization.XmlSerializer(typeof(ACConfiguration)).Serialize(writer, configuration);
            return new AccessControlSystemManager(Guid.NewGuid(), writer.ToString());
        }

        [Fact]
        public void CredentialsMigration_ReencryptsOldPasswordsOnly_AndRewritesTheConfigurationData()
        {
            var oldFormat = new TripleDESBasedController();
            // The new-format controller gets a 32-byte key encoded as Base64.
            var newFormat = new MasterKeyBasedController(new EventServerEncryptionSymmetric(Convert.ToBase64String(new byte[32])));
            string oldPassword = oldFormat.Encrypt("door-secret");
            string alreadyNew = newFormat.Encrypt("other");
            // The first system has an old-format Password, plus an Address also encrypted the old
            // way, which must not move because its definition is not a password. The second
            // system's password is already in the new format.
            var systems = new Systems
            {
                AccessControlSystemManagers = new[]
                {
                    System(new ACProperty { Key = "Password", Value = oldPassword }, new ACProperty { Key = "Address", Value = oldFormat.Encrypt("10.0.0.1") }),
                    System(new ACProperty { Key = "Password", Value = alreadyNew }),
                },
            };
            var provider = new AccessControlCredentialsProvider(systems, new Plugins(), new AccessControlPluginPropertyProvider(), oldFormat, newFormat);

            var migrated = provider.AccessControlSystemCredentialsToBeMigrated;

            // The dictionary maps each old ciphertext to its new-format replacement; only the
            // first system's password qualifies.
            Assert.Equal(new[] { oldPassword }, migrated.Keys.ToArray());
            Assert.Equal("door-secret", newFormat.Decrypt(migrated[oldPassword]));
            // With the same pending credentials, passing true as the first argument reports that
            // no migration is needed.
            Assert.True(AccessControlCredentialsMigrationProvider.Instance(false, provider).IsMigrationRequired);
            Assert.False(AccessControlCredentialsMigrationProvider.Instance(true, provider).IsMigrationRequired);

            // The updater swaps the old ciphertext for its mapped new value inside the stored
            // configuration text and keeps the markup around it.
            string document = new ConfigurationDataAccessControlCredentialsDocumentUpdater(provider)
                .Update(new KeyValuePair<string, string>("system", "<p name=\"Password\">" + oldPassword + "</p>"));
            Assert.Equal("<p name=\"Password\">" + migrated[oldPassword] + "</p>", document);
        }

        /// <summary>
        /// Reports no elements, events, groups or sub-kinds, so only category ids can change in the
        /// configuration document.
        /// </summary>
        private sealed class NoElements : IAccessControlElementsGuidHashingProvider
        {
            public IEnumerable<HashedElement> GetAll() => Enumerable.Empty<HashedElement>();
            public IEnumerable<KeyValuePair<Guid, Guid>> GetEvents() => Enumerable.Empty<KeyValuePair<Guid, Guid>>();
            public IEnumerable<KeyValuePair<Guid, Guid>> GetGroups() => Enumerable.Empty<KeyValuePair<Guid, Guid>>();
            public IEnumerable<KeyValuePair<Guid, Guid>> GetSubKinds() => Enumerable.Empty<KeyValuePair<Guid, Guid>>();
        }

        [Fact]
        public void ConfigurationDocument_CategoryIdsMoveFromMd5ToSha1()
        {
            // Each category gets an id from each hashing creator; the pair's Key is the one the
            // document holds before the update, and Value the one it holds after.
            var categories = new AccessControlCategoriesGuidHashingProvider(new AccessControlCategoriesProvider(new Plugins()), new Md5GuidHashingCreator(), new Sha1GuidHashingCreator());
            var pair = categories.GetCategories().First();
            // The id is written in upper case, so the match must ignore case, and the test expects
            // the replacement in lower case.
            var document = global::System.Xml.Linq.XDocument.Parse("<Configuration><Category id=\"" + pair.Key.ToUpperInvariant() + "\" /></Configuration>");

            new ConfigurationDocumentUpdater(categories, new NoElements()).Update(ref document);

            // The two ids must differ, or the replacement could not be seen.
            Assert.NotEqual(pair.Key.ToLowerInvariant(), pair.Value.ToLowerInvariant());
            Assert.Equal(pair.Value.ToLowerInvariant(), document.Root.Element("Category").Attribute("id").Value);
        }

        private sealed class Elements : IAccessControlElementsGuidHashingProvider
        {
            /// <summary>
            /// Fixed pairs of old and new ids for one source and one group; events and sub-kinds
            /// stay empty.
            /// </summary>
            public static readonly Guid Md5Source = Guid.NewGuid(), Sha1Source = Guid.NewGuid(), Md5Group = Guid.NewGuid(), Sha1Group = Guid.NewGuid();
            public IEnumerable<HashedElement> GetAll() => new[] { new HashedElement { Md5Guid = Md5Source.ToString(), Sha1Guid = Sha1Source.ToString() } };
            public IEnumerable<KeyValuePair<Guid, Guid>> GetEvents() => Enumerable.Empty<KeyValuePair<Guid, Guid>>();
            public IEnumerable<KeyValuePair<Guid, Guid>> GetGroups() => new[] { new KeyValuePair<Guid, Guid>(Md5Group, Sha1Group) };
            public IEnumerable<KeyValuePair<Guid, Guid>> GetSubKinds() => Enumerable.Empty<KeyValuePair<Guid, Guid>>();
        }

        private sealed class Rules : IDocumentRepository
        {
            /// <summary>
            /// Documents is what Get returns; Saved records the first collection handed to Save so
            /// the test can inspect it.
            /// </summary>
            public List<XDocument> Documents = new List<XDocument>();
            public List<XDocument> Saved;
            public string UpdateMessage => "rules";
            public IEnumerable<XDocument> Get() => Documents;
            public void Save(params IEnumerable<XDocument>[] documents) => Saved = documents[0].ToList();
        }

        [Fact]
        public void RulesTable_EventTypesSourcesAndGroupsMoveFromMd5ToSha1()
        {
            var categories = new AccessControlCategoriesGuidHashingProvider(new AccessControlCategoriesProvider(new Plugins()), new Md5GuidHashingCreator(), new Sha1GuidHashingCreator());
            var category = categories.GetCategories().First();
            // Builds a rule whose event type, source id and group id all use old ids; the event
            // type is the value passed in.
            string Rule(object eventType) => "<Rule><RuleType type=\"Event\"><EventType>" + eventType + "</EventType><Sources><SourceList><SourceId>" + Elements.Md5Source
                + "</SourceId></SourceList><GroupList><GroupId>" + Elements.Md5Group + "</GroupId></GroupList></Sources></RuleType></Rule>";
            // A rule with a random event type and no sources, which no mapping matches.
            var unrelated = "<Rule><RuleType type=\"Event\"><EventType>" + Guid.NewGuid() + "</EventType></RuleType></Rule>";
            var rules = new Rules { Documents = { RuleXDocument.Parse(Guid.NewGuid(), Rule(category.Key)), RuleXDocument.Parse(Guid.NewGuid(), unrelated) } };
            var updater = new RulesDocumentUpdater(categories, new Elements());

            // Both rules reach Save after the update, in the order they were read, whether changed
            // or not.
            new UpdateContentInXmlTableAction(new XmlDocumentUpdateManager(rules, updater)).Update();

            var updated = (RuleXDocument)rules.Saved[0];
            Assert.True(updated.Modified);
            Assert.Equal(category.Value, updated.Descendants("EventType").Single().Value);
            Assert.Equal(Elements.Sha1Source.ToString(), updated.Descendants("SourceId").Single().Value);
            Assert.Equal(Elements.Sha1Group.ToString(), updated.Descendants("GroupId").Single().Value);
            Assert.False(((RuleXDocument)rules.Saved[1]).Modified);
            // A document that is not a rule read from the rules table is refused.
            var plain = new Rules { Documents = { XDocument.Parse(Rule(category.Key)) } };
            Assert.Throws<ArgumentNullException>(() => new XmlDocumentUpdateManager(plain, updater).Update());
        }

        [Fact]
        public void CertificateSubscriber_NamesTheEventServerGroupAndRegistrarsThatExist()
        {
            // The content needs no parameters and describes one server certificate group and the
            // endpoints tied to it.
            var content = new EventServerCertificateSubscriber().GetContent();

            var group = content.ServerCertificateGroups.Single();
            Assert.Equal("EVENTSERVERENABLEENCRYPTION", group.EnableEncryptionParameter);
            Assert.Contains(content.ServerEndpoints, e => e.GroupId == group.Id);
            var registrars = typeof(VideoOS.EventServer.Registrars.ServerEndpointRegistrar).Assembly;
            // Collects every registration and registrar type name from server and client
            // endpoints; unset names are null and are dropped.
            var typeNames = content.ServerEndpoints.SelectMany(e => new[] { e.RegistrationServiceType, e.ServiceRegistrarTypeName })
                .Concat(content.ClientEndpoints.SelectMany(e => new[] { e.RegistrationServiceType, e.SetServerAddressType }))
                .Where(n => n != null).ToList();
            Assert.Equal(6, typeNames.Distinct().Count());
            // Names may be assembly-qualified, so only the part before the first comma is looked
            // up. GetType with false returns null instead of throwing, and the assertion reports
            // that null.
            Assert.All(typeNames, n => Assert.NotNull(registrars.GetType(n.Split(',')[0], false)));
        }

        [Fact]
        public void TrayShortcuts_AreCreatedAndRemoved()
        {
            // An installer task is initialized with no parameters before the configurator is
            // created.
            EventServerOemResourcesLoaded();
            var configurator = new EventServerTrayApplicationConfigurator(Path.GetTempPath());
            // The startup shortcut is looked up in the all-users startup folder.
            string startup = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartup), "Event Server Manager.lnk");

            configurator.CreateShortcuts();
            Assert.True(File.Exists(startup));
            configurator.RemoveShortcuts();
            configurator.RemoveStartMenuFolder();
            Assert.False(File.Exists(startup));
        }

        private static void EventServerOemResourcesLoaded() => new EventServerInstallerTask().Initialize(new List<IPackageParameter>());

        [Fact]
        public void Uninstall_UnregistersTheRegisteredInstanceAtTheStatusServer()
        {
            var instance = Guid.NewGuid();
            // Binding to port 0 lets the system pick a free port; the listener is stopped at once
            // so the HTTP listener can take that port below.
            var free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            const string key = @"SOFTWARE\Calbevia\XProtect Event Server";
            // The instance id is written in the 32-bit registry view, and the cleanup below uses
            // the same view.
            using (var root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (var k = root.CreateSubKey(key))
            {
                k.SetValue("ServiceInstance", instance.ToString());
            }
            // The status server's address as the event server's set-management-server registrar (083) stores it.
            var registrar = new VideoOS.EventServer.Registrars.EventServerSetManagementServerRegistrar(null, TimeSpan.FromSeconds(1), new VideoOS.EventServer.Utils.RegistryTools(),
                new VideoOS.Common.EnvironmentServices.ServiceControllerFactory(), new VideoOS.Common.EnvironmentServices.Web.WebRequestFactory());
            registrar.Initialize(null);
            Assert.True(VideoOS.ServerConfigurator.CertificateRegistration.StatusCodeExtensions.IsSuccess(registrar.SetManagementServer(new Uri("http://127.0.0.1:" + port + "/")).StatusCode));
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            try
            {
                // Serves exactly one request on a background task. It reads the body, answers with
                // an empty UnregisterServiceResponse SOAP envelope, and returns the request path
                // and body for the assertions.
                var received = Task.Run(() =>
                {
                    var context = listener.GetContext();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    byte[] response = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><UnregisterServiceResponse xmlns=\"http://vendor.example/2/XProtectCSServiceRegistration\" /></soap:Body></soap:Envelope>");
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.OutputStream.Write(response, 0, response.Length);
                    context.Response.Close();
                    return context.Request.Url.AbsolutePath + " " + body;
                });

                // Called on the test thread while the background task waits for its request.
                EventServerConfigurator.UnregisterEventServerService(new CertificateRepository(Path.GetTempPath(), new FileService(), new LogManagerWrapper()));

                // Waits at most 20 seconds, so a request that never arrives fails the test instead
                // of hanging it; Result is read only after the wait succeeds.
                Assert.True(received.Wait(TimeSpan.FromSeconds(20)));
                Assert.StartsWith("/serverAPI/ServiceRegistrationService.asmx ", received.Result);
                // The body must carry the instance id written to the registry key above.
                Assert.Contains("<instance>" + instance + "</instance>", received.Result);
            }
            finally
            {
                // Stopping the listener also ends a GetContext call that is still waiting when the
                // request never came.
                listener.Stop();
                using (var root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
                    root.DeleteSubKeyTree(key, false);
            }
        }
    }
}
