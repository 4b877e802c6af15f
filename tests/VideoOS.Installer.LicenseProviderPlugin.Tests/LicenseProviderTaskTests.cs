/*
 * Covers LicenseProviderTask. Run takes the licence path from the LICENSEPATH entry in GlobalData
 * and renames that file to license13.lic in the same folder. When that name is already taken, Run
 * logs an IOException and leaves both files as they were. Install with no parameters logs that the
 * product SKU could not be read. Each test gets its own temporary folder, which also holds the
 * log, and starts from an empty GlobalData.
 */
using System.Collections.Generic;
using System.IO;
using VideoOS.Installer.Common;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using Xunit;

namespace VideoOS.Installer.LicenseProviderPlugin.Tests
{
    public class LicenseProviderTaskTests
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public LicenseProviderTaskTests()
        {
            Directory.CreateDirectory(_folder);
            LogManager.LogFolder = _folder;
            GlobalData.Clear();
        }

        // The task names the new file as the code does: the licence's folder + "\license13.lic".
        private string Renamed => _folder + "\\license13.lic";

        [Fact]
        public void RunRenamesTheLicenceFile()
        {
            string licence = Path.Combine(_folder, "license.tmp");
            File.WriteAllText(licence, "licence");
            GlobalData.SetValue("LICENSEPATH", licence);

            // The package argument is null here; the file to move is located through LICENSEPATH.
            new LicenseProviderTask().Run(null);

            Assert.False(File.Exists(licence));
            Assert.Equal("licence", File.ReadAllText(Renamed));
        }

        [Fact]
        public void RunLogsAndKeepsTheLicenceWhenTheTargetExists()
        {
            string licence = Path.Combine(_folder, "license.tmp");
            File.WriteAllText(licence, "new");
            File.WriteAllText(Renamed, "old");
            GlobalData.SetValue("LICENSEPATH", licence);

            new LicenseProviderTask().Run(null);

            Assert.True(File.Exists(licence));
            Assert.Equal("old", File.ReadAllText(Renamed));
            // The failure is logged rather than thrown, since Run returns normally and the
            // assertions still run.
            Assert.Contains("IOException", File.ReadAllText(LogManager.GetLogFilename()));
        }

        [Fact]
        public void InstallLogsAMissingProductSku()
        {
            new LicenseProviderTask().Install(null, new List<IPackageParameter>());

            Assert.Contains("Getting ProductSku failed.", File.ReadAllText(LogManager.GetLogFilename()));
        }
    }
}
