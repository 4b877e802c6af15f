/*
 * Tests the share-service installer and uninstaller tasks against a per-test IIS configuration
 * file and log folder. Each test instance creates a random temp folder and points the log there.
 * It clears the static global data and sets finalize mode, keeps the current IIS configuration
 * text, and adds a "ShareTest" site. Dispose writes the kept text back, or deletes the file when
 * none existed before. A task receives its package and parameters through Install or Uninstall and
 * acts only on Run, which returns a TaskResult and leaves any failure in LastError.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VideoOS.Installer.Common;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using VideoOS.Server.Admin.Utilities;
using VideoOS.SoftwareManager.Core.Task;
using Xunit;

namespace VideoOS.ShareService.InstallerPlugin.Tests
{
    public class ShareServiceTaskTests : IDisposable
    {
        /// <summary>
        /// Serves as both the log folder and the install folder, so an install pointed at it finds
        /// an existing directory.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// Null means the IIS configuration file did not exist before the test, so Dispose deletes
        /// the file instead of restoring text.
        /// </summary>
        private readonly string _savedIis;

        public ShareServiceTaskTests()
        {
            Directory.CreateDirectory(_folder);
            LogManager.LogFolder = _folder;
            // GlobalData is static, so clearing it drops values left by an earlier test, such as
            // the hardware manufacturer flag set in the last test.
            GlobalData.Clear();
            GlobalData.SetValue("FINALIZE-MODE", "true");
            _savedIis = File.Exists(IisConfiguration.FilePath) ? File.ReadAllText(IisConfiguration.FilePath) : null;
            IisConfiguration.Update(c =>
            {
                // Removing any "ShareTest" site before adding one keeps a single site with that Id
                // when a previous run left one behind.
                c.Sites.RemoveAll(s => s.Id == "ShareTest");
                c.Sites.Add(new IisWebsite { Id = "ShareTest", Name = "Share test site" });
                return true;
            });
        }

        public void Dispose()
        {
            if (_savedIis == null)
                File.Delete(IisConfiguration.FilePath);
            else
                File.WriteAllText(IisConfiguration.FilePath, _savedIis);
        }

        /// <summary>
        /// The password reaches the task only in encrypted form; the install test checks that the
        /// plain text never appears in the log.
        /// </summary>
        private List<IPackageParameter> Parameters(string folder) => new List<IPackageParameter>
        {
            new PackageParameter("INSTALLFOLDER", folder),
            new PackageParameter("WebSiteId", "ShareTest"),
            new PackageParameter("WebSiteName", "localhost"),
            new PackageParameter("ACCOUNTNAME", "svc-share"),
            new PackageParameter("ENCRYPTEDPASSWORD", EncryptHelper.EncryptPassword("Secret1!", true)),
        };

        /// <summary>
        /// Reads the current configuration by passing Update a callback that hands the
        /// configuration straight back, so each assertion sees what the tasks wrote.
        /// </summary>
        private static IisConfiguration Iis() => IisConfiguration.Update(c => c);

        [Fact]
        public void InstallCreatesThePoolAndTheShareDirectoryAndUninstallRemovesThem()
        {
            var install = new ShareServiceInstallerTask();
            install.Install("Share.msi", Parameters(_folder));
            Assert.Equal(TaskResult.Success, install.Run("Share.msi"));

            // Single requires exactly one application under the site: "/Share", mapped to the
            // install folder and requiring SSL.
            var share = Iis().Site("ShareTest").Applications.Single();
            Assert.Equal("/Share", share.Path);
            Assert.Equal(_folder, share.PhysicalPath);
            Assert.True(share.RequireSsl);
            Assert.Contains(Iis().AppPools, p => p.Name == SetupIIS.ShareServiceAppPoolName);
            Assert.DoesNotContain("Secret1!", File.ReadAllText(LogManager.GetLogFilename()));

            var uninstall = new ShareServiceUninstallTask();
            // Uninstall is given only the site Id; the application and the share app pool must
            // both be gone afterwards.
            uninstall.Uninstall("Share.msi", new List<IPackageParameter> { new PackageParameter("WebSiteId", "ShareTest") });
            uninstall.Run("Share.msi");

            Assert.Empty(Iis().Site("ShareTest").Applications);
            Assert.DoesNotContain(Iis().AppPools, p => p.Name == SetupIIS.ShareServiceAppPoolName);
        }

        [Fact]
        public void InstallFailsForAMissingFolderOrAMissingWebsite()
        {
            var missingFolder = new ShareServiceInstallerTask();
            // The install folder is a path under the temp folder that was never created, and the
            // uninstall below gets no parameters at all, so WebSiteId is missing.
            missingFolder.Install("Share.msi", Parameters(Path.Combine(_folder, "none")));
            var noSite = new ShareServiceUninstallTask();
            noSite.Uninstall("Share.msi", new List<IPackageParameter>());

            Assert.Equal(TaskResult.Failed, missingFolder.Run("Share.msi"));
            Assert.IsType<InstallationAdapterException>(missingFolder.LastError);
            // The directory error sits two levels deep, inside an exception that is itself wrapped
            // by the InstallationAdapterException.
            Assert.IsType<DirectoryNotFoundException>(missingFolder.LastError.InnerException.InnerException);
            Assert.Equal(TaskResult.Failed, noSite.Run("Share.msi"));
            // The missing WebSiteId surfaces one level down as a KeyNotFoundException.
            Assert.IsType<KeyNotFoundException>(noSite.LastError.InnerException);
        }

        [Fact]
        public void HardwareManufacturerModeLeavesIisAlone()
        {
            // With this flag the install still reports Success but adds no application to the
            // site.
            GlobalData.SetValue("HARDWARE-MANUFACTURER-MODE", "true");
            var install = new ShareServiceInstallerTask();
            install.Install("Share.msi", Parameters(_folder));

            Assert.Equal(TaskResult.Success, install.Run("Share.msi"));
            Assert.Empty(Iis().Site("ShareTest").Applications);
        }
    }
}
