/*
 * Exercises the event server's registrars against local fakes: an in-memory registry that can be
 * told to refuse writes, a logger that discards everything, and a file service that redirects
 * every path into a fresh temp folder. One test registers an HTTP event server with a service
 * registration client on a random local port, then checks that re-registration switches the scheme
 * to HTTPS and that an address with no registration gives a warning. The others check the registry
 * values written for the management server and the ServiceEndpoints.xml elements the endpoint
 * registrars write. They also check that those registrars fail on a locked or empty file, and that
 * the client endpoint registrar keeps one client id across repeated registrations. Each test
 * builds its own fakes, so no state passes between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using ManagementServerStandIn;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.EnvironmentServices.Web;
using VideoOS.EventServer.Registrars;
using VideoOS.EventServer.Utils;
using VideoOS.ServerConfigurator.CertificateRegistration;
using VideoOS.Utilities.Cryptography;
using VideoOS.WebService.Common.ServiceRegistrationService;
using Xunit;

namespace VideoOS.EventServer.Registrars.Tests
{
    public class RegistrarsTests
    {
        private sealed class Registry : IRegistryTools
        {
            public bool Fail;
            public readonly Dictionary<string, string> Values = new Dictionary<string, string>();
            /// <summary>
            /// Returning false before touching Values leaves earlier successful writes in place, so
            /// a refused write shows only in the return value; a repeated name overwrites its
            /// earlier value.
            /// </summary>
            public bool WriteRegistryValue(string name, string value) { if (Fail) return false; Values[name] = value; return true; }
        }

        /// <summary>
        /// Every message is dropped; each registrar is given this logger through Initialize before
        /// it is used.
        /// </summary>
        private sealed class Logger : ILogger
        {
            public void LogDebug(string message) { }
            public void LogInfo(string message) { }
            public void LogWarning(string message) { }
            public void LogError(string message) { }
        }

        /// <summary>The machine's file system, with the event server's data folder moved under a temp folder.</summary>
        private sealed class TempFiles : IFileService
        {
            private readonly FileService _files = new FileService();
            /// <summary>
            /// Each instance gets its own GUID-named folder under the temp path, so tests never see
            /// each other's files; the folder itself is created only by Open and WriteAllText.
            /// </summary>
            public readonly string Root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            /// <summary>
            /// Only the file name is kept, so any directory a registrar passes is dropped: a path
            /// ending in ...\ServiceEndpoints.xml maps to Root\ServiceEndpoints.xml, which is where
            /// Config reads it.
            /// </summary>
            public string Map(string path) => Path.Combine(Root, Path.GetFileName(path));
            public bool Exists(string path) => _files.Exists(Map(path));
            /// <summary>Set to refuse every write, as a locked file does.</summary>
            public bool Locked;
            /// <summary>
            /// While Locked, any open asking for more than read access throws IOException, yet
            /// read-only opens still succeed so the existing file can be checked; Root is created
            /// first because it does not exist before the first write.
            /// </summary>
            public Stream Open(string path, FileMode mode, FileAccess access) { if (Locked && access != FileAccess.Read) throw new IOException("The file is locked."); Directory.CreateDirectory(Root); return _files.Open(Map(path), mode, access); }
            /// <summary>
            /// Unlike the three-argument overload, this one neither checks Locked nor creates Root.
            /// </summary>
            public Stream Open(string path, FileMode mode, FileAccess access, FileShare share) => _files.Open(Map(path), mode, access, share);
            public string ReadAllText(string path) => _files.ReadAllText(Map(path));
            /// <summary>
            /// Creating Root first lets a test seed the file before any registrar has run, as the
            /// empty-file test does.
            /// </summary>
            public void WriteAllText(string path, string contents) { Directory.CreateDirectory(Root); _files.WriteAllText(Map(path), contents); }
            /// <summary>
            /// Parses ServiceEndpoints.xml from Root on every access and returns its root element,
            /// so each read sees the latest write.
            /// </summary>
            public XElement Config => XDocument.Load(Map("ServiceEndpoints.xml")).Root;
        }

        [Fact]
        public void RegisterService_ReregistersTheEventServerWithTheChosenScheme_OrWarnsWhenNotRegistered()
        {
            // Random.Next excludes its upper bound, so the port is 20000 to 59999; the client's
            // StorePath file is removed in finally.
            var managementServer = new Uri("http://127.0.0.1:" + new Random().Next(20000, 60000) + "/");
            var registrations = new ServiceRegistrationClient(managementServer);
            // Seeds a plain-HTTP event server registration on port 22331 so the registrar has an
            // existing entry to re-register.
            registrations.RegisterService(ServiceTypes.ServiceType_EventServerService, Guid.NewGuid(), new[] { "http://127.0.0.1:22331/" }, "Event Server", "", "");
            try
            {
                var registrar = new EventServerRegisterService();
                registrar.Initialize(new Logger());

                // Passing true is expected to re-register the existing entry over HTTPS; the next
                // assertions check that the scheme changed while port 22331 was kept.
                Assert.True(registrar.RegisterThisService(managementServer, true, null).StatusCode.IsSuccess());
                var uri = new Uri(registrations.GetServices()[0].uri[0]);
                Assert.Equal(Uri.UriSchemeHttps, uri.Scheme);
                Assert.Equal(22331, uri.Port);

                // A management server one port higher, where nothing was registered, is expected
                // to give Warning rather than an error.
                var elsewhere = new Uri("http://127.0.0.1:" + (managementServer.Port + 1) + "/");
                Assert.Equal(StatusCode.Warning, registrar.RegisterThisService(elsewhere, true, null).StatusCode);
            }
            finally
            {
                // Runs even when an assertion fails, so the registration store does not carry over
                // to a later run.
                File.Delete(registrations.StorePath);
            }
        }

        [Fact]
        public void SetManagementServer_WritesStatusServerHostAndPort_OrFailsWhenRegistryRefuses()
        {
            var registry = new Registry();
            var registrar = new EventServerSetManagementServerRegistrar(null, TimeSpan.FromSeconds(1), registry, new ServiceControllerFactory(), new WebRequestFactory());
            registrar.Initialize(new Logger());

            Assert.True(registrar.SetManagementServer(new Uri("https://127.0.0.1:8443/")).StatusCode.IsSuccess());
            Assert.Equal("127.0.0.1", registry.Values["StatusServerAddress"]);
            Assert.Equal("8443", registry.Values["StatusServerPort"]);

            // The address registrar writes into the same registry fake and is expected to store
            // the whole URI, trailing slash included, under ManagementServerAddress.
            var address = new EventServerSetManagementServerAddressRegistrar(null, TimeSpan.FromSeconds(1), registry, new ServiceControllerFactory(), new WebRequestFactory());
            address.Initialize(new Logger());
            Assert.True(address.SetManagementServer(new Uri("https://127.0.0.1:8443/")).StatusCode.IsSuccess());
            Assert.Equal("https://127.0.0.1:8443/", registry.Values["ManagementServerAddress"]);

            // With Fail set every write returns false, and SetManagementServer is expected to turn
            // that into a non-success status.
            registry.Fail = true;
            Assert.False(registrar.SetManagementServer(new Uri("https://127.0.0.1:8443/")).StatusCode.IsSuccess());
        }

        [Fact]
        public void EndpointRegistrars_CreateServiceEndpointsFile_AndStoreTheirCertificates()
        {
            var files = new TempFiles();
            // Both endpoint registrars share one settings factory and one TempFiles, so the second
            // writes into the file the first created.
            var factory = new HttpSysSettingsFactory(Guid.NewGuid(), 22331, "Event Server");
            var endpoint = new ServerEndpointRegistrar(files, factory);
            endpoint.Initialize(new Logger());
            // With no ServiceEndpoints.xml yet, the first registration is expected to create it
            // with the hash and the enabled flag.
            Assert.True(endpoint.RegisterEndpoint(true, "AB12").StatusCode.IsSuccess());

            var events = new EventsAndStatusServerEndpointRegistrar(files, factory);
            events.Initialize(new Logger());
            Assert.True(events.RegisterEndpoint(true, "CD34").StatusCode.IsSuccess());

            // The file must hold both registrars' results at once: adding
            // ServerEndpointsCertificateHash must not lose CertificateHash or CertificateEnabled.
            var config = files.Config;
            Assert.Equal("AB12", config.Element("CertificateHash").Value);
            Assert.Equal("true", config.Element("CertificateEnabled").Value);
            Assert.Equal("CD34", config.Element("ServerEndpointsCertificateHash").Value);
        }

        [Fact]
        public void EndpointRegistrars_ReportAnError_WhenTheConfigurationCannotBeWritten()
        {
            var files = new TempFiles();
            var factory = new HttpSysSettingsFactory(Guid.NewGuid(), 22331, "Event Server");
            var endpoint = new ServerEndpointRegistrar(files, factory);
            endpoint.Initialize(new Logger());
            Assert.True(endpoint.RegisterEndpoint(true, "AB12").StatusCode.IsSuccess());

            // Once the file exists, Locked makes every write open throw; both registrars are
            // expected to return a failing status instead of throwing, and the stored hash must
            // still be AB12.
            files.Locked = true;
            Assert.False(endpoint.RegisterEndpoint(true, "EF56").StatusCode.IsSuccess());
            var events = new EventsAndStatusServerEndpointRegistrar(files, factory);
            events.Initialize(new Logger());
            Assert.False(events.RegisterEndpoint(true, "CD34").StatusCode.IsSuccess());
            Assert.Equal("AB12", files.Config.Element("CertificateHash").Value);
        }

        [Fact]
        public void EndpointRegistrars_ReportAnError_WhenTheConfigurationFileIsEmpty()
        {
            var files = new TempFiles();
            // An existing but empty file is not valid XML, and both registrars are expected to
            // report failure on it.
            files.WriteAllText("ServiceEndpoints.xml", "");
            var factory = new HttpSysSettingsFactory(Guid.NewGuid(), 22331, "Event Server");
            var endpoint = new ServerEndpointRegistrar(files, factory);
            endpoint.Initialize(new Logger());
            Assert.False(endpoint.RegisterEndpoint(true, "AB12").StatusCode.IsSuccess());
            var events = new EventsAndStatusServerEndpointRegistrar(files, factory);
            events.Initialize(new Logger());
            Assert.False(events.RegisterEndpoint(true, "CD34").StatusCode.IsSuccess());
        }

        [Fact]
        public void ClientEndpointRegistrar_KeepsOneClientIdInTheFile()
        {
            var files = new TempFiles();
            // The handler type is found by its full name through reflection and built with
            // Activator, passing the file name, the file service, the service name and a one-item
            // list of strings.
            var handlerType = typeof(ServerEndpointRegistrar).Assembly.GetType("VideoOS.EventServer.Registrars.RegistrationParametersHandler");
            var handler = (IRegistrationParametersHandler)Activator.CreateInstance(handlerType, "ServiceEndpoints.xml", files, "Event Server", new List<string> { "managementserver" });
            // The secret provider keeps its files in the same temp Root, which is why the last
            // assertion can find idp.tmp there.
            var registrar = new EventServerClientEndpointRegistrar(handler, new FileSecretProvider(files.Root, "idp.tmp", "idp.sec"), null);
            Assert.True(registrar.Initialize(new Logger()).StatusCode.IsSuccess());
            // Started inside using so it is disposed even when an assertion fails; its Authority
            // is the address given to RegisterClient.
            using (var identityProvider = new ManagementServer(0))
            {
                identityProvider.Start();
                Assert.True(registrar.RegisterClient(null, identityProvider.Authority).StatusCode.IsSuccess());
                var clientId = Guid.Parse(files.Config.Element("ClientRegistrationId").Value);
                // A second registration against the same authority must leave ClientRegistrationId
                // unchanged, so the existing client entry is reused rather than replaced.
                Assert.True(registrar.RegisterClient(null, identityProvider.Authority).StatusCode.IsSuccess());
                Assert.Equal(clientId, Guid.Parse(files.Config.Element("ClientRegistrationId").Value));
            }
            Assert.True(File.Exists(Path.Combine(files.Root, "idp.tmp")));
        }
    }
}
