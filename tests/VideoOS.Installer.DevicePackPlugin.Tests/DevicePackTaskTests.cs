/*
 * Checks that the parameters given to DevicePackTask.Install are kept and appear, quoted and after
 * the /i and /qn options, in the command line that Run writes to the log.
 */
using System.Collections.Generic;
using System.IO;
using VideoOS.Installer.DevicePackPlugin;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using Xunit;

namespace VideoOS.Installer.DevicePackPlugin.Tests
{
    public class DevicePackTaskTests
    {
        [Fact]
        public void PackageStepCarriesTheParametersKeptByInstall()
        {
            // A fresh random log folder, so the log file read back is not one left by an earlier
            // run.
            LogManager.LogFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var task = new DevicePackTask();
            task.Install("DevicePack.msi", new List<IPackageParameter> { new PackageParameter("INSTALLLOCATION", "/opt/devicepack") });

            task.Run("DevicePack.msi");

            Assert.Contains("/i \"DevicePack.msi\" /qn INSTALLLOCATION=\"/opt/devicepack\"", File.ReadAllText(LogManager.GetLogFilename()));
        }
    }
}
