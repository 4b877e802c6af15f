/*
 * Exercises the installer's system-configuration steps: a hardware scan, hardware selection, role
 * creation while configuring hardware, adding basic and Windows users, and reading values set
 * earlier for the finish and licence pages. Several tests pass data through GlobalData, so each
 * test first sets the keys it depends on, such as ServerPort, HTTPPORT or LICENSE, and then
 * creates the object that reads them. The scan and configure tests start a ConfigurationService
 * host on a free local port and close it in a finally block, so a failed assertion does not leave
 * the host running.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Threading;
using VideoOS.ConfigurationAPI;
using VideoOS.Installer.Common;
using VideoOS.Installer.SystemConfigurationPlugin;
using Xunit;

namespace VideoOS.Installer.SystemConfigurationPlugin.Tests
{
    public class SystemConfigurationTests
    {
        /// <summary>
        /// Copies the text into a SecureString one character at a time, because AddUser takes
        /// passwords in that form; the result is neither made read-only nor disposed here.
        /// </summary>
        private static SecureString Secure(string text)
        {
            var secure = new SecureString();
            foreach (char c in text) secure.AppendChar(c);
            return secure;
        }

        /// <summary>Serves the Configuration API stand-in on a free port of this machine, as the installer's client looks for it.</summary>
        private static System.ServiceModel.ServiceHost Serve(ConfigurationService service, out int port)
        {
            // Binding port 0 lets the operating system choose a free loopback port; the port is
            // read back and the listener stopped so that ConfigurationService.Open can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return ConfigurationService.Open(service, port);
        }

        [Fact]
        public void HardwareScan_WithoutALocalRecorder_EndsInAGenericError()
        {
            // The service is created with no setup, so the scan is expected to end with
            // ScanErrorCode.Generic rather than a more specific code.
            var host = Serve(new ConfigurationService(), out int port);
            try
            {
                using (var serviceManager = new VideoOS.Installer.Common.Utilities.ConfigurationApiServiceManager(port))
                {
                    // Only the port and the service manager carry information; every other scan
                    // argument is null or false, and the token never cancels.
                    var results = new HardwareScanPlugin(port).DoHardwareScan(true, null, null, null, null, null, null, false, serviceManager, CancellationToken.None);
                    Assert.Equal(ScanErrorCode.Generic, results.ErrorCode);
                }
            }
            finally
            {
                host.Close();
            }
            // After the host is closed, the message lookup is checked to give non-empty, distinct
            // texts for Timeout and NoHardwareFound.
            string timeout = ScanResults.GetErrorMessageFromCode(ScanErrorCode.Timeout);
            string noHardware = ScanResults.GetErrorMessageFromCode(ScanErrorCode.NoHardwareFound);

            Assert.False(string.IsNullOrEmpty(timeout));
            Assert.False(string.IsNullOrEmpty(noHardware));
            Assert.NotEqual(timeout, noHardware);
        }

        [Fact]
        public void SelectHardware_KeepsOnlyValidatedHardware()
        {
            // The two entries differ only in the fifth constructor argument and the name; only the
            // entry with true is expected to survive selection.
            var scanned = new HardwareConfigurations
            {
                new HardwareConfiguration("root", "pw", "1", "10.0.0.1", true, "Cam A"),
                new HardwareConfiguration("root", "pw", "1", "10.0.0.2", false, "Cam B"),
            };

            // Selection works on the XML form, so the list goes in through GetAsXml and the result
            // comes back through GetFromXml.
            var selected = HardwareConfigurations.GetFromXml(new SelectHardwarePlugin(80).DoSelectHardware(HardwareConfigurations.GetAsXml(scanned)));

            Assert.Equal(new[] { "Cam A" }, selected.Select(h => h.Name));
        }

        [Fact]
        public void ConfigureHardware_CreatesTheOperatorsRoleWithItsPermissions()
        {
            var service = new ConfigurationService();
            var host = Serve(service, out int port);
            try
            {
                // The view model reaches the Configuration API through the ServerPort value, so
                // that value is set before the view model is created.
                GlobalData.SetValue("ServerPort", port.ToString());
                var viewModel = new ConfigureHardwareViewModel();
                // Even with an empty hardware list, configuring is expected to create the
                // Operators role, record it in GlobalData under Roles, and set its permissions on
                // the service.
                viewModel.SetConfiguredHardware(new HardwareConfigurations());
                viewModel.InitStartConfiguringHardware(null, null);

                Assert.True(GlobalData.TryGetValue("Roles", out string roles));
                Assert.Contains("Operators", roles);
                // Single() requires exactly one role with permissions on the service; its Cameras
                // group must map VIEW_LIVE to Allow.
                var cameras = service.RolePermissions.Values.Single()["Cameras"];
                Assert.Equal("Allow", cameras["VIEW_LIVE"]);
            }
            finally
            {
                host.Close();
            }
        }

        [Fact]
        public void AddUsers_RefusesMismatchedPasswordAndTheSameUserTwice()
        {
            using (var viewModel = new UserPageViewModel())
            {
                // The first call fails because the password and its confirmation differ, the
                // second adds ann, and the third fails because ANN is treated as the same name, so
                // only one user is kept.
                Assert.False(viewModel.AddUser(UserPageViewModel.UserType.BasicUser, "ann", Secure("a1"), Secure("a2"), "Operators", null));
                Assert.True(viewModel.AddUser(UserPageViewModel.UserType.BasicUser, "ann", Secure("a1"), Secure("a1"), "Operators", null));
                Assert.False(viewModel.AddUser(UserPageViewModel.UserType.BasicUser, "ANN", Secure("b1"), Secure("b1"), "Operators", null));
                Assert.Single(viewModel.AddedUsers);
            }
        }

        [Fact]
        public void AddUsers_WindowsUserGetsTheIdentityItsNameResolvesTo()
        {
            using (var viewModel = new UserPageViewModel())
            {
                // A name that does not resolve to a Windows account is refused with the
                // invalid-identity message; Everyone resolves, and the stored identity keeps its
                // name and SID.
                Assert.False(viewModel.AddUser(UserPageViewModel.UserType.WindowsUser, "nosuchuser43", null, null, "Operators", null));
                Assert.Equal(Properties.Resources.UserPageInvalidIdentity, viewModel.ErrorMessage);
                Assert.True(viewModel.AddUser(UserPageViewModel.UserType.WindowsUser, "Everyone", null, null, "Operators", null));
                var identity = viewModel.AddedUsers.Single().Identity;
                Assert.Equal("Everyone", identity.Name);
                Assert.Equal("S-1-1-0", identity.Sid);
            }
        }

        [Fact]
        public void FinishPage_WebClientAddress_UsesServerHostAndHttpPort()
        {
            // Only the host of MANAGEMENTAPPNAME is kept; its port 80 is replaced by the HTTPPORT
            // value 8081.
            GlobalData.SetValue("MANAGEMENTAPPNAME", "http://vms-server:80/");
            GlobalData.SetValue("HTTPPORT", "8081");

            Assert.Equal("http://vms-server:8081/", FinishPageHelper.LookupWebClientAddress(new InternalInstallerManager()));
        }

        [Fact]
        public void LicensePage_TakesTheLicenceGivenEarlier()
        {
            // LookupLicenseAndSet copies the LICENSE value into LicensePath unchanged.
            GlobalData.SetValue("LICENSE", "/tmp/licence.lic");
            using (var viewModel = new LicensePageViewModel())
            {
                viewModel.LookupLicenseAndSet();
                Assert.Equal("/tmp/licence.lic", viewModel.LicensePath);
            }
        }
    }
}
