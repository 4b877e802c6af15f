/*
 * Tests the registrars that change the management server's IIS website. The IisSite fixture adds a
 * temporary site to the IIS configuration and points the registry's WebSiteId at it. It also
 * writes the IDP appsettings.json and the ManagementServer Web.config in a temp folder, and
 * Dispose undoes all of this. Fakes stand in for IIS service registration, the VMO system settings
 * client, service registration and DNS, and they record what the registrars pass them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.Integration;
using VideoOS.Management.VmoClient;
using VideoOS.Server.Admin.Utilities;
using VideoOS.Server.CertificateRegistration;
using VideoOS.ServerConfigurator.CertificateRegistration;
using VideoOS.Utilities.Windows.Http;
using VideoOS.WebService.Common.ServiceRegistrationService;
using Xunit;

namespace VideoOS.Server.CertificateRegistration.Tests
{
    /// <summary>The registrars that work on the management server's IIS website (IDP and ManagementServer applications).</summary>
    public class IisRegistrarTests
    {
        private const string InstallationKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\VideoOS\Installation\Server";
        private const string IdpAppPool = "VideoOS IDP AppPool";

        /// <summary>A website of its own, configured as the management server's, with the IDP settings and ManagementServer web.config in a temporary folder.</summary>
        private sealed class IisSite : IDisposable
        {
            /// <summary>
            /// Field initializers run before the constructor body, so this captures the existing
            /// WebSiteId before the constructor overwrites it, and Dispose can restore it.
            /// </summary>
            private readonly object _previousSiteId = Registry.GetValue(InstallationKey, "WebSiteId", null);
            /// <summary>
            /// True only when this fixture created the IDP app pool, so Dispose removes a pool only
            /// if it added it.
            /// </summary>
            private readonly bool _poolAdded;
            public readonly string Id = Guid.NewGuid().ToString("N");
            public readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            public string IdpSettings => Path.Combine(Folder, "IDP", "appsettings.json");
            public string WebConfig => Path.Combine(Folder, "ManagementServer", "Web.config");

            public IisSite()
            {
                Directory.CreateDirectory(Path.GetDirectoryName(IdpSettings));
                Directory.CreateDirectory(Path.GetDirectoryName(WebConfig));
                // The authority starts at oldhost:80, so tests can see that it was rewritten.
                File.WriteAllText(IdpSettings, "{\"IdentityProviderSettings\":{\"Authority\":\"http://oldhost:80/IDP\"}}");
                // One OAuthAuthentication endpoint is commented out and an
                // OAuthAuthenticationTransport endpoint is active. The first test expects the
                // comment to be turned back into an endpoint, leaving two endpoints and no
                // comments.
                File.WriteAllText(WebConfig, "<configuration><system.serviceModel><services><service name=\"S\">" +
                    "<!--<endpoint binding=\"wsHttpBinding\" bindingConfiguration=\"OAuthAuthentication\" contract=\"C\" />-->" +
                    "<endpoint binding=\"wsHttpBinding\" bindingConfiguration=\"OAuthAuthenticationTransport\" contract=\"C\" />" +
                    "</service></services></system.serviceModel></configuration>");
                // The callback adds the site and returns false if the IDP pool already exists, or
                // adds the pool and returns true.
                _poolAdded = IisConfiguration.Update(c =>
                {
                    // HTTP port 8080 and HTTPS port 8443 are the ports the report server test
                    // expects in its URIs.
                    c.Sites.Add(new IisWebsite { Id = Id, HttpPort = 8080, HttpsPort = 8443, PhysicalPath = Folder });
                    if (c.AppPools.Any(p => p.Name == IdpAppPool))
                        return false;
                    c.AppPools.Add(new IisAppPool { Name = IdpAppPool });
                    return true;
                });
                Registry.SetValue(InstallationKey, "WebSiteId", Id);
            }

            public void Dispose()
            {
                IisConfiguration.Update(c => c.Sites.RemoveAll(s => s.Id == Id) + (_poolAdded ? c.AppPools.RemoveAll(p => p.Name == IdpAppPool) : 0));
                // Restores the previous WebSiteId. If there was none, the value is deleted; a
                // missing key or value is tolerated.
                if (_previousSiteId != null)
                    Registry.SetValue(InstallationKey, "WebSiteId", _previousSiteId);
                else
                    using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\VideoOS\Installation\Server", true))
                        key?.DeleteValue("WebSiteId", false);
                Directory.Delete(Folder, true);
            }

            public string Authority() => (string)JObject.Parse(File.ReadAllText(IdpSettings))["IdentityProviderSettings"]["Authority"];
        }

        private sealed class NullLogger : ILogger
        {
            public void LogDebug(string message) { }
            public void LogInfo(string message) { }
            public void LogWarning(string message) { }
            public void LogError(string message) { }
        }

        [Fact]
        public void EndpointWithoutEncryptionPointsTheIdpAtTheHttpPortAndRestoresThePlainEndpoint()
        {
            using (var site = new IisSite())
            {
                // No HTTP.sys settings factory is passed, since this test touches only the website
                // files.
                var registrar = new ManagementServerEndpointRegistrar(null, OemResources.Instance.Server, new FileService(), new RegistryService());
                registrar.Initialize(new NullLogger());

                registrar.RegisterEndpoint(false, null);

                // The host part is this machine's name as DNS gives it (Mono gives an empty one), so only the rest is checked.
                Assert.NotEqual("http://oldhost:80/IDP", site.Authority());
                // Only the scheme and the IDP suffix are checked, because the host comes from the
                // machine's DNS name.
                Assert.Matches("^http://.*IDP$", site.Authority());
                var doc = new XmlDocument();
                doc.Load(site.WebConfig);
                Assert.Equal(2, doc.GetElementsByTagName("endpoint").Count);
                Assert.Empty(doc.SelectNodes("//comment()").Cast<XmlNode>());
            }
        }

        [Fact]
        public void CleanupRemovesTheServerApiBindingOfThePort()
        {
            const int port = 48123;
            // A binding with a certificate hash is saved first, so that its removal can be seen
            // when the settings are reloaded.
            var binding = new HttpSysSettings(WellKnownAppIds.ServerApiService, port) { CertificateHash = new byte[] { 1, 2 } };
            binding.SaveSettings();
            var registrar = new ManagementServerEndpointRegistrar(new HttpSysSettingsFactory(WellKnownAppIds.ServerApiService, port, "svc"),
                OemResources.Instance.Server, new FileService(), new RegistryService());

            registrar.RemoveServerHttpSysConfigurationAndReservation(port);

            // Reloading the settings for the same app id and port yields no hash once the binding
            // has been removed.
            Assert.Null(new HttpSysSettings(WellKnownAppIds.ServerApiService, port).CertificateHash);
            // Without a settings factory (the default constructor's) the failure is logged, not thrown.
            new ManagementServerEndpointRegistrar().RemoveServerHttpSysConfigurationAndReservation(port);
        }

        /// <summary>
        /// Records the config path handed to RegisterIisManagementService; every other member does
        /// nothing.
        /// </summary>
        private sealed class IisRegistration : IRegistrationIisManagementService
        {
            public string WebConfig;
            public void RegisterIisManagementService(string iisConfigFilePath, Uri authorizationServerUri, ILogger logger) => WebConfig = iisConfigFilePath;
            public void RegisterReportService(string reportConfigFilePath, Uri authorizationServerUri, ILogger logger) { }
            public void CleanupIisManagementService() { }
            public void CleanupReportService() { }
        }

        /// <summary>The management server's system settings and addresses.</summary>
        private sealed class SystemSettings : IVmoSystemSettingClient
        {
            public readonly Dictionary<string, string> Settings = new Dictionary<string, string> { ["ServerLanAddress"] = "http://oldhost:8081/" };
            public readonly List<Address> Addresses = new List<Address>
            {
                new Address(new Uri("http://oldhost:8081/"), AddressType.ServerLan),
                new Address(new Uri("http://oldhost/"), AddressType.ServerWan),
                new Address(new Uri("http://other/"), AddressType.ServerWan)
            };
            /// <summary>
            /// When set, Connect throws an unauthorized exception, which the registrar reports as
            /// UsernameOrPasswordIncorrect.
            /// </summary>
            public bool Refuse;
            public void Connect() { if (Refuse) throw new VmoUnauthorizedAccessException("refused"); }
            public void Disconnect() { }
            public string GetSystemSetting(string name) => Settings[name];
            public void SetSystemSetting(string name, string value) => Settings[name] = value;
            public IEnumerable<Address> ManagementServerAddresses => Addresses;
            public void RemoveSiteAddresses(IEnumerable<Address> addresses) => addresses.ToList().ForEach(a => Addresses.Remove(a));
            public void Dispose() { }
        }

        [Fact]
        public void HostChangeMovesIdpAuthorityRegistersIisServiceAndReplacesOldAddresses()
        {
            using (var site = new IisSite())
            {
                var iis = new IisRegistration();
                var settings = new SystemSettings();
                // The factory lambdas ignore their arguments and return the fixed fakes, so the
                // test can inspect what the registrar changed.
                var registrar = new ManagementServerSystemConfigurationRegistrar("svc", new FileService(), iis, _ => new IisHelper(), (a, i, c) => settings, null);
                registrar.Initialize(new NullLogger());
                // Kept in a delegate so the identical call can be repeated once Refuse is set.
                Func<Status> configure = () => registrar.ConfigureSystem("oldhost", new Uri("http://newhost/"), new Uri("http://newhost/"),
                    new Uri("https://newhost:8443/"), new Credential("admin", "pw"));

                Assert.Equal(StatusCode.Success, configure().StatusCode);

                // The IDP authority becomes the HTTPS address given to the registrar plus "IDP".
                Assert.Equal("https://newhost:8443/IDP", site.Authority());
                // The expected file name is the lowercase web.config, as the registrar passes it,
                // unlike the fixture's Web.config.
                Assert.Equal(Path.Combine(site.Folder, "ManagementServer", "web.config"), iis.WebConfig);
                // Only the host changes; port 8081 of the old LAN address is kept.
                Assert.Equal("http://newhost:8081/", settings.Settings["ServerLanAddress"]);
                Assert.Equal(new[] { "http://oldhost:8081/", "http://other/" }, settings.Addresses.Select(a => a.ServerUrl.ToString()));

                settings.Refuse = true;
                Assert.Equal(StatusCode.UsernameOrPasswordIncorrect, configure().StatusCode);
            }
        }

        private sealed class Registrations : IServiceRegistrationFactory, IServiceRegistration
        {
            /// <summary>
            /// An existing report server registration. RegisterService overwrites its uri, which is
            /// how the test reads the registered address.
            /// </summary>
            public ServiceInfo Report = new ServiceInfo { type = ServiceTypes.ServiceType_ReportService, instance = Guid.NewGuid(), uri = new[] { "http://thishost/ReportServer/" }, name = "Report Server" };
            public IServiceRegistration Create(Uri managementServerAddress, System.Net.NetworkCredential credential) => this;
            public bool RegisterService(Guid type, Guid instance, string[] uri, string name, string description, string customData) { Report.uri = uri; return true; }
            public void UnregisterService(Guid instance) { }
            public ServiceInfo[] GetServices() => new[] { Report };
            public void Dispose() { }
        }

        /// <summary>
        /// The host name and the DNS entry's full name differ, so the expected URIs show which one
        /// is used: the full name.
        /// </summary>
        private sealed class Dns : IDnsService
        {
            public string GetHostName() => "thishost";
            public System.Net.IPHostEntry GetHostEntry(string hostNameOrAddress) => new System.Net.IPHostEntry { HostName = "thishost.example.test" };
        }

        [Fact]
        public void ReportServerIsRegisteredWithTheWebsitesPortForTheScheme()
        {
            using (new IisSite())
            {
                var registrations = new Registrations();
                var service = new ReportServerRegisterService(registrations, new Dns(), "svc");

                // With true the URI uses https and the site's HTTPS port 8443, and the
                // ReportServer/ path of the existing registration is kept.
                Assert.Equal(StatusCode.Success, service.RegisterThisService(new Uri("http://managementserver/"), true, null).StatusCode);
                Assert.Equal(new[] { "https://thishost.example.test:8443/ReportServer/" }, registrations.Report.uri);

                // With false the same registration switches to http and the site's HTTP port 8080.
                service.RegisterThisService(new Uri("http://managementserver/"), false, null);
                Assert.Equal(new[] { "http://thishost.example.test:8080/ReportServer/" }, registrations.Report.uri);
            }
        }
    }
}
