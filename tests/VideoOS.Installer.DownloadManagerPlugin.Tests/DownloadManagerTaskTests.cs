/*
 * Checks that the parameters given to DownloadManagerTask.Install are kept and appear, quoted and
 * after the /i and /qn options, in the command line that Run writes to the log.
 */
using System.Collections.Generic;
using System.IO;
using VideoOS.Installer.DownloadManagerPlugin;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using Xunit;

namespace VideoOS.Installer.DownloadManagerPlugin.Tests
{
    public class DownloadManagerTaskTests
    {
        [Fact]
        public void PackageStepCarriesTheParametersKeptByInstall()
        {
            // A fresh random log folder, so the log file read back is not one left by an earlier
            // run.
            LogManager.LogFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var task = new DownloadManagerTask();
            task.Install("DownloadManager.msi", new List<IPackageParameter> { new PackageParameter("INSTALLLOCATION", "/opt/dm") });

            task.Run("DownloadManager.msi");

            Assert.Contains("/i \"DownloadManager.msi\" /qn INSTALLLOCATION=\"/opt/dm\"", File.ReadAllText(LogManager.GetLogFilename()));
        }
    }
}
