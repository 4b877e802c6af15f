/*
 * Tests how the registrars write identity-provider settings: the management server's
 * ServerConfig.xml, the download manager's .url shortcuts and an IIS web.config. A
 * RedirectedFileService points the registrar's config path at a temporary copy, so each test can
 * read back exactly what was written. An in-process ManagementServer supplies the Authority URI
 * that the client registration records. The cases cover a fresh registration, keeping or refusing
 * an existing id, rewriting shortcut addresses, and a failed IIS registration that must leave the
 * old address in place.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net.Http;
using System.Xml;
using ManagementServerStandIn;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.Integration;
using VideoOS.Server.CertificateRegistration;
using VideoOS.ServerConfigurator.CertificateRegistration;
using Xunit;

namespace VideoOS.Server.CertificateRegistration.Tests
{
    public class RegistrarTests
    {
        /// <summary>The management server's ServerConfig.xml, kept in a temporary file.</summary>
        private class RedirectedFileService : IFileService
        {
            /// <summary>
            /// _from is the path the registrar asks for, and _to is the temporary file it gets
            /// instead.
            /// </summary>
            private readonly string _from, _to;
            public RedirectedFileService(string from, string to) { _from = from; _to = to; }
            /// <summary>
            /// Only an exact, case-sensitive match of the whole path is redirected; every other
            /// path reaches the real file system unchanged.
            /// </summary>
            private string Map(string path) => path == _from ? _to : path;
            public bool Exists(string path) => File.Exists(Map(path));
            public Stream Open(string path, FileMode mode, FileAccess access) => File.Open(Map(path), mode, access);
            public Stream Open(string path, FileMode mode, FileAccess access, FileShare share) => File.Open(Map(path), mode, access, share);
            public string ReadAllText(string path) => File.ReadAllText(Map(path));
            public void WriteAllText(string path, string contents) => File.WriteAllText(Map(path), contents);
        }

        private static string ServerConfig(string clientId)
        {
            string path = Path.GetTempFileName();
            // The id is inserted as is, so an empty string gives an empty ClientRegistrationId
            // element, and the registrar has to create a new id.
            File.WriteAllText(path, "<server><ClientRegistrationId>" + clientId + "</ClientRegistrationId><WebApiConfig><AuthorizationServerUri /></WebApiConfig></server>");
            return path;
        }

        private static Status RegisterClient(string configPath, Uri identityProvider)
        {
            // The registrar is handed the real configured ConfigFilePath, and the redirect swaps
            // it for configPath, so reads and writes both land in the temporary file.
            var registrar = new ManagementServerClientEndpointRegistrar(new RedirectedFileService(OemResources.Instance.Server.ConfigFilePath, configPath), OemResources.Instance.Server);
            return registrar.RegisterClient(null, identityProvider);
        }

        [Fact]
        public void ClientRegistrationWritesIdAndAuthorizationServerToServerConfig()
        {
            string path = ServerConfig("");
            using (var identityProvider = new ManagementServer(0))
            {
                identityProvider.Start();
                RegisterClient(path, identityProvider.Authority);
                var doc = new XmlDocument();
                doc.Load(path);
                // Only the GUID format is checked, because the generated value can't be known in
                // advance.
                Assert.True(Guid.TryParse(doc.SelectSingleNode("/server/ClientRegistrationId").InnerText, out _));
                // The stored value must equal the Authority's string form exactly, including any
                // trailing slash.
                Assert.Equal(identityProvider.Authority.ToString(), doc.SelectSingleNode("/server/WebApiConfig/AuthorizationServerUri").InnerText);
            }
        }

        [Fact]
        public void ClientRegistrationKeepsExistingIdAndRefusesMalformedOne()
        {
            var id = Guid.NewGuid().ToString();
            string path = ServerConfig(id);
            using (var identityProvider = new ManagementServer(0))
            {
                identityProvider.Start();
                RegisterClient(path, identityProvider.Authority);
                // An id that is already a valid GUID is kept rather than replaced.
                Assert.Contains(id, File.ReadAllText(path));

                string bad = ServerConfig("not-a-guid");
                // A non-GUID id is reported as UnexpectedError instead of being silently
                // regenerated.
                Assert.Equal(StatusCode.UnexpectedError, RegisterClient(bad, identityProvider.Authority).StatusCode);
                // The refused value is still in the file, so the failure did not overwrite it.
                Assert.Contains("not-a-guid", File.ReadAllText(bad));
            }
        }

        [Fact]
        public void DownloadManagerLinksGetTheNewAddressKeepingTheirPath()
        {
            // The shortcuts are written beside the registrar's assembly, which is where
            // SetManagementServer finds them, as the assertions below show.
            string folder = Path.GetDirectoryName(typeof(DownloadManagerSetManagementServerRegistrar).Assembly.Location);
            string installation = Path.Combine(folder, "Installation.url"), admin = Path.Combine(folder, "AdminInstallation.url");
            File.WriteAllText(installation, "[InternetShortcut]\nURL=http://oldhost/installation/index.html\n");
            File.WriteAllText(admin, "[InternetShortcut]\nURL=http://oldhost/installation/admin/index.html\n");
            try
            {
                var status = new DownloadManagerSetManagementServerRegistrar().SetManagementServer(new Uri("https://newhost:8443/"));
                Assert.Equal(StatusCode.Success, status.StatusCode);
                Assert.Contains("URL=https://newhost:8443/installation/index.html", File.ReadAllText(installation));
                Assert.Contains("URL=https://newhost:8443/installation/admin/index.html", File.ReadAllText(admin));

                File.Delete(admin);
                // Once the admin shortcut is deleted, a second call no longer reports Success.
                Assert.NotEqual(StatusCode.Success, new DownloadManagerSetManagementServerRegistrar().SetManagementServer(new Uri("http://other/")).StatusCode);
            }
            finally
            {
                // Deleting both files again is harmless, because File.Delete does not throw for a
                // file that is already gone.
                File.Delete(installation);
                File.Delete(admin);
            }
        }

        [Fact]
        public void IisRegistrationWithUnreachableIdentityServerKeepsTheOldAddress()
        {
            string webConfig = Path.GetTempFileName();
            File.WriteAllText(webConfig, "<?xml version=\"1.0\"?><configuration><appSettings><add key=\"AuthorizationServerUri\" value=\"http://old/IDP\" /></appSettings></configuration>");
            // The retry delay is static, so setting it to zero affects later tests too; it keeps
            // the failing registration's retries from slowing the run.
            ClientEndpointRegistrarBase.RegistrationRetryDelay = TimeSpan.Zero;

            // Nothing is expected to listen on loopback port 1, so the HTTP failure propagates out
            // of RegisterIisManagementService.
            Assert.Throws<HttpRequestException>(() =>
                new RegistrationIisManagementService().RegisterIisManagementService(webConfig, new Uri("http://127.0.0.1:1/IDP"), null));

            // The web.config is read back through a mapped exe configuration, so appSettings parse
            // the same way the service reads them.
            var config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = webConfig }, ConfigurationUserLevel.None);
            Assert.Equal("http://old/IDP", config.AppSettings.Settings["AuthorizationServerUri"].Value);
            // A ClientRegistrationId is stored even though the registration threw, while the
            // address stays unchanged.
            Assert.True(Guid.TryParse(config.AppSettings.Settings["ClientRegistrationId"].Value, out _));
        }
    }
}
