/*
 * Tests the mobile server's configurator registrars against a copy of server.config.template
 * written next to the test binaries: setting the management server address, switching the endpoint
 * between HTTP and HTTPS with certificate binding, registering the service, and cleanup.
 * FreshConfig overwrites that file and re-initialises the shared ServerConfig.Instance, so each
 * test starts from the template and reads its results back through that instance.
 * FakeCertificateUtils finds only the hash AB12 and fails binding when BindFails is set.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using VideoOS.Mobile.CommonUtilities;
using VideoOS.Mobile.Helpers.Certificates;
using VideoOS.Mobile.Portable.Utilities.Transaction;
using VideoOS.Mobile.TrayController.Common.Utilities;
using VideoOS.ServerConfigurator.CertificateRegistration;
using VideoOS.WebService.Common.ServiceRegistrationService;
using Xunit;

namespace VideoOS.Mobile.CertificateRegistration.Tests
{
    /// <summary> Does the server configurator's part between its Pre and Post steps (the service stop and start need a service control manager). </summary>
    public class RegistrarTests
    {
        /// <summary>
        /// Config paths of the secure and plain channels; the tests read each one's Enabled value.
        /// </summary>
        private const string Https = "configuration/HttpSecureMetaChannel/Address";
        private const string Http = "configuration/HttpMetaChannel/Address";
        private static readonly string ConfigPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, TrayUtil.ServerConfigFileName);

        private class Logger : ILogger
        {
            public void LogDebug(string message) { }
            public void LogInfo(string message) { }
            public void LogWarning(string message) { }
            public void LogError(string message) { }
        }

        /// <summary> Certificate utilities over a store of one certificate; binding fails on demand. </summary>
        private class FakeCertificateUtils : CertificateUtilsWrapper, ICertificateUtils
        {
            public bool BindFails;
            /// <summary>
            /// Only AB12 is found and any other hash gives null. These members are declared with
            /// new, so they replace the wrapper's members only when called through
            /// ICertificateUtils or this type.
            /// </summary>
            public new X509Certificate2 TryFindCertificateByHash(StoreName storeName, StoreLocation storeLocation, string certHash) => certHash == "AB12" ? new X509Certificate2() : null;
            public new X509Certificate2 TryFindCertificateByPort(int port) => null;
            public new bool TryBindCertificateToPort(string ip, string port, string certHash, string appId, out string errorMsg)
            {
                // errorMsg is empty when the bind succeeds.
                errorMsg = BindFails ? "bind failed" : string.Empty;
                return !BindFails;
            }
        }

        private static IServerConfig FreshConfig()
        {
            // Overwrites any config left by an earlier test, then ServerConfig.Init loads the
            // copy.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server.config.template"), ConfigPath, true);
            ServerConfig.Init(ConfigPath);
            return ServerConfig.Instance;
        }

        /// <summary>
        /// Each registrar gets a fresh config; the port callback always returns 8082 and the last
        /// callback ignores its argument.
        /// </summary>
        private static MobileServerEndpointRegistrar Endpoint(FakeCertificateUtils utils) =>
            new MobileServerEndpointRegistrar(utils, () => 8082, FreshConfig(), new Transaction(), OemResources.Instance, _ => { });

        [Fact]
        public void SetManagementServer_WritesSchemeHostAndPort()
        {
            FreshConfig();
            var registrar = new MobileServerSetManagementServerRegistrar();
            // Initialize runs first; SetManagementServer then stores scheme, host and port, which
            // read back as the same URI string.
            Assert.True(registrar.Initialize(new Logger()).StatusCode.IsSuccess());
            Assert.True(registrar.SetManagementServer(new Uri("https://127.0.0.1:8443/")).StatusCode.IsSuccess());
            Assert.Equal("https://127.0.0.1:8443/", ServerConfig.Instance.GetManagementServerAddressFromConfig(out _));
        }

        [Fact]
        public void EncryptionOn_SwitchesChannelsAndBinds_UnknownCertificateChangesNothing()
        {
            var registrar = Endpoint(new FakeCertificateUtils());
            // CD34 is not found, so registration fails and HTTP stays enabled; with AB12, HTTP is
            // turned off and HTTPS on.
            Assert.Equal(StatusCode.OperationError, registrar.RegisterEndpoint(true, "CD34").StatusCode);
            Assert.Equal("True", ServerConfig.Instance.GetValueFromConfigFile(Http, "Enabled"));

            Assert.True(registrar.RegisterEndpoint(true, "AB12").StatusCode.IsSuccess());
            Assert.Equal("False", ServerConfig.Instance.GetValueFromConfigFile(Http, "Enabled"));
            Assert.Equal("True", ServerConfig.Instance.GetValueFromConfigFile(Https, "Enabled"));
        }

        [Fact]
        public void FailedBinding_RollsTheChannelSwitchBack()
        {
            var registrar = Endpoint(new FakeCertificateUtils { BindFails = true });
            // Binding fails, so the channel switch is undone through the transaction: HTTP stays
            // on and HTTPS off.
            Assert.Equal(StatusCode.OperationError, registrar.RegisterEndpoint(true, "AB12").StatusCode);
            Assert.Equal("True", ServerConfig.Instance.GetValueFromConfigFile(Http, "Enabled"));
            Assert.Equal("False", ServerConfig.Instance.GetValueFromConfigFile(Https, "Enabled"));
        }

        [Fact]
        public void RegisterService_TakesTheChannelPort_AndOnlyUnregistersWhenTheHostChanged()
        {
            // An entry for the config's service id is registered first, with an HTTP URI on port
            // 8081.
            var instance = Guid.Parse(FreshConfig().GetServiceId());
            var server = new Uri("http://127.0.0.1/");
            var client = new ServiceRegistrationClient(server);
            client.RegisterService(Guid.NewGuid(), instance, new[] { "http://localhost:8081/" }, "Mobile Server", "", "");
            var registrar = new MobileServerServiceRegistrar();
            registrar.Initialize(new Logger());
            try
            {
                // Registering against the same host leaves a single URI for the instance, now with
                // scheme https and port 8082.
                Assert.True(registrar.RegisterThisService(server, true, null).StatusCode.IsSuccess());
                var uri = new Uri(client.GetServices().Single(s => s.instance == instance).uri.Single());
                Assert.Equal(("https", 8082), (uri.Scheme, uri.Port));

                // With a different host and false, the instance is expected to disappear from the
                // first server's list.
                Assert.True(registrar.RegisterThisService(new Uri("http://127.0.0.2/"), false, null).StatusCode.IsSuccess());
                Assert.DoesNotContain(client.GetServices(), s => s.instance == instance);
            }
            finally
            {
                // Removes the entry whatever the assertions did, so the server is not left holding
                // this instance.
                client.UnregisterService(instance);
            }
        }

        [Fact]
        public void Cleanup_Succeeds()
        {
            FreshConfig();
            // Cleanup runs on a registrar made with the parameterless constructor, after the
            // config has been reset.
            Assert.True(new MobileServerEndpointRegistrar().CleanUp().StatusCode.IsSuccess());
        }
    }
}
