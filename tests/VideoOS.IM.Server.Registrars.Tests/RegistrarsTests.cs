/*
 * Drives the registrars through their configurator steps against real machine state: the HKLM
 * WebSiteId value, the local IIS configuration with a test website on HTTP 8080 and HTTPS 8443, a
 * service registration endpoint on a local port, and an identity provider started per test. The
 * constructor installs the test website. Dispose removes it, restores or deletes WebSiteId and
 * deletes the temporary folder, so every test starts from the same site and leaves the machine's
 * earlier WebSiteId in place. Each registrar is initialized with a silent logger before its step
 * runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using ManagementServerStandIn;
using Microsoft.Win32;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.EnvironmentServices.Web;
using VideoOS.IdentityServer.Common.Handlers;
using VideoOS.IM.Server.Registrars.Configuration;
using VideoOS.IM.Server.Registrars.Identities;
using VideoOS.IM.Server.Service.OEM;
using VideoOS.IM.Server.Service.WindowsRegistries;
using VideoOS.Server.Admin.Utilities;
using VideoOS.ServerConfigurator.CertificateRegistration;
using VideoOS.Utilities.Configuration;
using VideoOS.Utilities.Cryptography;
using VideoOS.WebService.Common.ServiceRegistrationService;
using Xunit;

namespace VideoOS.IM.Server.Registrars.Tests
{
    /// <summary>Each registrar as the configurator runs it: Initialize, then the step. IIS is the stand-in's local file, with a test website.</summary>
    public class RegistrarsTests : IDisposable
    {
        private const string ServerKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\VideoOS\Installation\Server";
        private const string SiteId = "IMRegistrarsTest";
        /// <summary>
        /// Captured at construction, before any test touches the key, so Dispose can put back the
        /// machine's earlier value; null means the value was absent.
        /// </summary>
        private readonly object _savedWebSiteId = Registry.GetValue(ServerKey, "WebSiteId", null);
        /// <summary>
        /// Unique per test instance; it holds Web.config and the secret files, and Dispose deletes
        /// it recursively.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        /// <summary>
        /// Discards all output, since Initialize only needs some ILogger.
        /// </summary>
        private sealed class Logger : ILogger
        {
            public void LogDebug(string message) { }
            public void LogInfo(string message) { }
            public void LogWarning(string message) { }
            public void LogError(string message) { }
        }

        /// <summary>The pool's worker process runs (its owner is the pool identity) or not (as AppPoolIdentityProvider then throws).</summary>
        private sealed class PoolIdentity : IAppPoolIdentityProvider
        {
            /// <summary>
            /// Tests flip this on the same registrar instance to move from the failing registration
            /// path to the succeeding one.
            /// </summary>
            public bool Running;
            /// <summary>
            /// When not running it throws with the message LINQ gives for a predicate that matches
            /// nothing.
            /// </summary>
            public string GetAppPoolIdentity(string appPoolName) =>
                Running ? @"IIS APPPOOL\" + appPoolName : throw new InvalidOperationException("Sequence contains no matching element");
        }

        /// <summary>
        /// Every write returns null, which SetManagementServer is expected to report as
        /// DefaultError; reads echo the default and deletes do nothing.
        /// </summary>
        private sealed class RefusingRegistry : IWinRegistryService
        {
            public string ReadRegistryValue(string keyValueName, string defaultValue) => defaultValue;
            public string WriteRegistryValue(string keyValueName, string value) => null;
            public void DeleteRegSubKey() { }
        }

        /// <summary>
        /// xUnit builds a new instance per test, so this runs before each one; any leftover site
        /// with the test id is removed first so the add never leaves two sites with the same id.
        /// </summary>
        public RegistrarsTests()
        {
            Directory.CreateDirectory(_folder);
            IisConfiguration.Update(c =>
            {
                c.Sites.RemoveAll(s => s.Id == SiteId);
                c.Sites.Add(new IisWebsite { Id = SiteId, Name = SiteId, HttpPort = 8080, HttpsPort = 8443 });
                return true;
            });
        }

        /// <summary>
        /// Runs after each test even when it fails; passing false to DeleteValue and using ?. on
        /// OpenSubKey keep an absent value or key from throwing.
        /// </summary>
        public void Dispose()
        {
            IisConfiguration.Update(c => c.Sites.RemoveAll(s => s.Id == SiteId));
            if (_savedWebSiteId != null)
                Registry.SetValue(ServerKey, "WebSiteId", _savedWebSiteId);
            else
                Registry.LocalMachine.OpenSubKey(@"SOFTWARE\VideoOS\Installation\Server", true)?.DeleteValue("WebSiteId", false);
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Generic so call sites keep the concrete registrar type and can call its own step method
        /// right after Initialize.
        /// </summary>
        private static T Initialized<T>(T registrar) where T : WindowsServiceConfiguratorBase
        {
            registrar.Initialize(new Logger());
            return registrar;
        }

        [Fact]
        public void RegisterEndpoint_SwitchesSslOfTheApplication_AndFailsWithoutAConfiguredWebsite()
        {
            var registrar = Initialized(new IncidentManagerRegisterEndpointRegistrar());
            // With WebSiteId removed the registrar has no website to find, which must give
            // StatusCode.Error.
            Registry.LocalMachine.OpenSubKey(@"SOFTWARE\VideoOS\Installation\Server", true)?.DeleteValue("WebSiteId", false);
            Assert.Equal(StatusCode.Error, registrar.RegisterEndpoint(true, "AB12").StatusCode);

            Registry.SetValue(ServerKey, "WebSiteId", SiteId);
            // Reads the RequireSsl flag of the /IncidentManager application on the test site;
            // Update returns whatever the lambda returns.
            bool RequireSsl() => IisConfiguration.Update(c => c.Site(SiteId).Applications.Single(a => a.Path == "/IncidentManager").RequireSsl);
            // Enabling with a non-null second argument sets RequireSsl, and disabling with null
            // clears it again, so both directions are checked on one site.
            Assert.True(registrar.RegisterEndpoint(true, "AB12").StatusCode.IsSuccess());
            Assert.True(RequireSsl());
            Assert.True(registrar.RegisterEndpoint(false, null).StatusCode.IsSuccess());
            Assert.False(RequireSsl());
        }

        [Fact]
        public void RegisterService_RewritesTheRegisteredAddressWithTheWebsitesSchemeAndPort()
        {
            Registry.SetValue(ServerKey, "WebSiteId", SiteId);
            var server = new Uri("http://127.0.0.1:18112/");
            var client = new ServiceRegistrationClient(server);
            var instance = Guid.NewGuid();
            // Pre-registers under a fresh instance GUID with a portless localhost address, giving
            // the registrar an entry to rewrite and the lookups below exactly one match.
            client.RegisterService(ServiceTypes.ServiceType_IncidentManagerService, instance, new[] { "http://localhost/IncidentManager/" }, "Incident Manager", "", "");
            var registrar = Initialized(new IncidentManagerServiceRegistrationUpdateRegistrar());
            try
            {
                Assert.True(registrar.RegisterThisService(server, true, null).StatusCode.IsSuccess());
                var uri = new Uri(client.GetServices().Single(s => s.instance == instance).uri.Single());
                // With SSL on, the address takes the site's HTTPS port 8443 and keeps its path;
                // with SSL off it takes HTTP and port 8080.
                Assert.Equal(("https", 8443, "/IncidentManager/"), (uri.Scheme, uri.Port, uri.AbsolutePath));

                Assert.True(registrar.RegisterThisService(server, false, null).StatusCode.IsSuccess());
                uri = new Uri(client.GetServices().Single(s => s.instance == instance).uri.Single());
                Assert.Equal(("http", 8080), (uri.Scheme, uri.Port));
            }
            finally
            {
                // Unregistering in finally keeps a failed run from leaving the entry behind at the
                // registration endpoint.
                client.UnregisterService(instance);
            }
        }

        [Fact]
        public void SetManagementServer_StoresTheAddressInTheRegistry_CleanupRemovesIt_AndFailsWhenTheWriteGivesNothing()
        {
            // A separate HKLM test key keeps the real settings untouched; the finally block
            // deletes the tree whether or not CleanUp already did.
            const string key = @"SOFTWARE\VideoOS\IMRegistrarsTest";
            var registry = new WinRegistryService(key, new RegistryService());
            var registrar = Initialized(new IncidentManagerSetManagementServerRegistrar(TimeSpan.FromSeconds(1), registry, new ServiceControllerFactory(), new WebRequestFactory()));
            try
            {
                Assert.True(registrar.SetManagementServer(new Uri("https://127.0.0.1:8443/")).StatusCode.IsSuccess());
                Assert.Equal("https://127.0.0.1:8443/", registry.ReadRegistryValue("ManagementServerAddress", ""));
                Assert.True(registrar.CleanUp().StatusCode.IsSuccess());
                // CleanUp is expected to remove the whole subkey, not just the value.
                Assert.Null(Registry.LocalMachine.OpenSubKey(key));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(key, false);
            }

            // Same registrar with a registry whose writes return null, so the store step cannot
            // succeed.
            var refused = Initialized(new IncidentManagerSetManagementServerRegistrar(TimeSpan.FromSeconds(1), new RefusingRegistry(), new ServiceControllerFactory(), new WebRequestFactory()));
            Assert.Equal(StatusCode.DefaultError, refused.SetManagementServer(new Uri("https://127.0.0.1:8443/")).StatusCode);
        }

        /// <summary>
        /// Writes a minimal Web.config holding only an initial AuthorizationServerUri, so a test
        /// can see whether registration overwrote it; the secret goes to idp.tmp and idp.sec in the
        /// test folder.
        /// </summary>
        private IncidentManagerClientEndpointRegistrar ClientRegistrar(string webConfig, PoolIdentity pool)
        {
            File.WriteAllText(webConfig, "<configuration><appSettings><add key=\"AuthorizationServerUri\" value=\"http://localhost/idp\" /></appSettings></configuration>");
            return Initialized(new IncidentManagerClientEndpointRegistrar(OemResourceService.Instance,
                new IncidentManagerOpenIdConnectConfiguration(new ConfigurationFileController(webConfig)),
                new ExeConfigurationRegistrationParametersHandler(webConfig, "Incident Manager Server", new[] { "managementserver" }),
                new FileSecretProvider(_folder, "idp.tmp", "idp.sec"), "VideoOS IM AppPool", pool));
        }

        /// <summary>
        /// Reads one appSettings value from the file on disk; Single throws if the key is absent or
        /// duplicated.
        /// </summary>
        private static string Setting(string webConfig, string key) =>
            XDocument.Load(webConfig).Descendants("add").Single(e => (string)e.Attribute("key") == key).Attribute("value").Value;

        [Fact]
        public void RegisterClient_StoresTheClientAndTheAuthorizationServer_OnlyWhenTheRegistrationSucceeds()
        {
            var webConfig = Path.Combine(_folder, "Web.config");
            var pool = new PoolIdentity();
            var registrar = ClientRegistrar(webConfig, pool);

            using (var identityProvider = new ManagementServer(0))
            {
                identityProvider.Start();
                // With the pool not running, the identity lookup throws; the registrar reports
                // UnexpectedError and leaves AuthorizationServerUri at its initial value.
                Assert.Equal(StatusCode.UnexpectedError, registrar.RegisterClient(null, identityProvider.Authority).StatusCode);
                Assert.Equal("http://localhost/idp", Setting(webConfig, "AuthorizationServerUri"));

                // Same registrar, now with the pool running: registration writes the provider's
                // authority, a GUID client id and the secret file.
                pool.Running = true;
                Assert.True(registrar.RegisterClient(null, identityProvider.Authority).StatusCode.IsSuccess());
                Assert.Equal(identityProvider.Authority.ToString(), Setting(webConfig, "AuthorizationServerUri"));
                Assert.True(Guid.TryParse(Setting(webConfig, "ClientRegistrationId"), out _));
                Assert.True(File.Exists(Path.Combine(_folder, "idp.tmp")));
            }
        }

        [Fact]
        public async Task RegisterClient_TheStoredSecretGetsTheClientAServiceToken()
        {
            var webConfig = Path.Combine(_folder, "Web.config");
            using (var identityProvider = new ManagementServer(0))
            {
                identityProvider.Start();
                Assert.True(ClientRegistrar(webConfig, new PoolIdentity { Running = true }).RegisterClient(null, identityProvider.Authority).StatusCode.IsSuccess());

                var clientId = Setting(webConfig, "ClientRegistrationId");
                // The secret is read through SecretHandler from the same file pair the registrar
                // wrote.
                var secret = new string(new SecretHandler(new FileSecretProvider(_folder, "idp.tmp", "idp.sec")).ReadSecret());
                var handler = new IdentityServerTokenHandler(new IdentityServerClientSettings(new Uri(Setting(webConfig, "AuthorizationServerUri")), clientId), "managementserver", secret);
                // The token's subject must equal the registered client id, so the stored secret is
                // one the provider accepts for that client.
                Assert.Equal(clientId, (await handler.RequestTokenAsync()).Subject);
            }
        }
    }
}
