using System.Linq;
using System.Security;
using VideoOS.Installer.Common;
using VideoOS.Installer.SystemConfigurationPlugin;
using Xunit;

namespace VideoOS.Installer.SystemConfigurationPlugin.Tests
{
    public class SystemConfigurationTests
    {
        private static SecureString Secure(string text)
        {
            var secure = new SecureString();
            foreach (char c in text) secure.AppendChar(c);
            return secure;
        }

        [Fact]
        public void HardwareScan_ErrorCodesGiveTheirOwnMessages()
        {
            // The scan itself asks the Configuration API, whose client (part 014) does not start under Mono.
            string timeout = ScanResults.GetErrorMessageFromCode(ScanErrorCode.Timeout);
            string noHardware = ScanResults.GetErrorMessageFromCode(ScanErrorCode.NoHardwareFound);

            Assert.False(string.IsNullOrEmpty(timeout));
            Assert.False(string.IsNullOrEmpty(noHardware));
            Assert.NotEqual(timeout, noHardware);
        }

        [Fact]
        public void SelectHardware_KeepsOnlyValidatedHardware()
        {
            var scanned = new HardwareConfigurations
            {
                new HardwareConfiguration("root", "pw", "1", "10.0.0.1", true, "Cam A"),
                new HardwareConfiguration("root", "pw", "1", "10.0.0.2", false, "Cam B"),
            };

            var selected = HardwareConfigurations.GetFromXml(new SelectHardwarePlugin(80).DoSelectHardware(HardwareConfigurations.GetAsXml(scanned)));

            Assert.Equal(new[] { "Cam A" }, selected.Select(h => h.Name));
        }

        [Fact]
        public void AddUsers_RefusesMismatchedPasswordAndTheSameUserTwice()
        {
            using (var viewModel = new UserPageViewModel())
            {
                Assert.False(viewModel.AddUser(UserPageViewModel.UserType.BasicUser, "ann", Secure("a1"), Secure("a2"), "Operators", null));
                Assert.True(viewModel.AddUser(UserPageViewModel.UserType.BasicUser, "ann", Secure("a1"), Secure("a1"), "Operators", null));
                Assert.False(viewModel.AddUser(UserPageViewModel.UserType.BasicUser, "ANN", Secure("b1"), Secure("b1"), "Operators", null));
                Assert.Single(viewModel.AddedUsers);
            }
        }

        [Fact]
        public void FinishPage_WebClientAddress_UsesServerHostAndHttpPort()
        {
            GlobalData.SetValue("MANAGEMENTAPPNAME", "http://vms-server:80/");
            GlobalData.SetValue("HTTPPORT", "8081");

            Assert.Equal("http://vms-server:8081/", FinishPageHelper.LookupWebClientAddress(new InternalInstallerManager()));
        }

        [Fact]
        public void LicensePage_TakesTheLicenceGivenEarlier()
        {
            GlobalData.SetValue("LICENSE", "/tmp/licence.lic");
            using (var viewModel = new LicensePageViewModel())
            {
                viewModel.LookupLicenseAndSet();
                Assert.Equal("/tmp/licence.lic", viewModel.LicensePath);
            }
        }
    }
}
