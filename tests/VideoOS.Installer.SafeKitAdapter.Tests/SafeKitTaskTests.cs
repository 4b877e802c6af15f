/*
 * Tests the SafeKit installer and uninstaller tasks. It checks the options Install adds to the
 * caller's parameter list, the unattended modes in which Run does nothing, and the CUSTOMOPTION
 * value the uninstaller puts on its logged command line. The constructor gives each test its own
 * log folder and an empty GlobalData, since xUnit creates a new instance per test.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VideoOS.Installer.Common;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using VideoOS.SoftwareManager.Core.Task;
using Xunit;

namespace VideoOS.Installer.SafeKitAdapter.Tests
{
    public class SafeKitTaskTests
    {
        public SafeKitTaskTests()
        {
            LogManager.LogFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            GlobalData.Clear();
        }

        [Fact]
        public void InstallAddsTheOemOptionsAndTransform()
        {
            var parameters = new List<IPackageParameter> { new PackageParameter("SAFEINSTALLDIR", "/opt/safekit") };

            // Install adds its entries to the list passed in, so they are read back from that same
            // list.
            new SafeKitInstallerTask().Install("SafeKit.msi", parameters);

            var values = parameters.ToDictionary(p => p.Target, p => p.Value);
            Assert.Equal("0", values["DODESKTOP"]);
            Assert.Equal("SafeKitOem.mst", values["TRANSFORMS"]);
            Assert.False(string.IsNullOrEmpty(values["OEMNAME"]));
            Assert.Equal(values["ARPHELPLINK"], values["ARPURLINFOABOUT"]);
        }

        [Theory]
        [InlineData("QUIET-MODE")]
        [InlineData("HARDWARE-MANUFACTURER-MODE")]
        [InlineData("FINALIZE-MODE")]
        public void RunIsSkippedInUnattendedModes(string mode)
        {
            GlobalData.SetValue(mode, "true");
            var task = new SafeKitInstallerTask();
            task.Install("SafeKit.msi", new List<IPackageParameter>());

            // Each of the three modes makes Run return NotRun.
            Assert.Equal(TaskResult.NotRun, task.Run("SafeKit.msi"));
        }

        [Fact]
        public void UninstallKeepsDataInHardwareManufacturerModeOnce()
        {
            GlobalData.SetValue("HARDWARE-MANUFACTURER-MODE", "true");
            var given = new List<IPackageParameter>();
            var task = new SafeKitUninstallerTask();
            task.Uninstall("SafeKit.msi", given);
            task.Run("SafeKit.msi");
            var explicitValue = new SafeKitUninstallerTask();
            explicitValue.Uninstall("SafeKit.msi", new List<IPackageParameter> { new PackageParameter(HardwareConstants.CustomOption, "OTHER") });
            explicitValue.Run("SafeKit.msi");

            string log = File.ReadAllText(LogManager.GetLogFilename());
            // The caller's empty list stays empty, yet the log shows KEEPDATA, so the default is
            // not written into the caller's list.
            Assert.Empty(given);
            Assert.Contains("/x \"SafeKit.msi\" /qn CUSTOMOPTION=\"KEEPDATA\"", log);
            // An explicit CUSTOMOPTION of OTHER ends the command line, so no second KEEPDATA value
            // is appended after it.
            Assert.Contains("/x \"SafeKit.msi\" /qn CUSTOMOPTION=\"OTHER\"" + System.Environment.NewLine, log);
        }
    }
}
