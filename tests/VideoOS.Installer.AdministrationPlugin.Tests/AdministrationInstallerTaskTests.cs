/*
 * Tests the administration installer task. Install records the package and its LANGUAGE parameter.
 * When the global FINALIZE-MODE flag is set, Run only writes the language to a current-user
 * registry key; otherwise it runs the package silently unless RunOnlyPlugin is set. The
 * constructor points logging at a new temporary folder and clears GlobalData, so each test starts
 * without flags left by another.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using VideoOS.Installer.Common;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using VideoOS.SoftwareManager.Core.Task;
using Xunit;

namespace VideoOS.Installer.AdministrationPlugin.Tests
{
    public class AdministrationInstallerTaskTests
    {
        private const string KeyPath = @"SOFTWARE\Calbevia\XProtect Management Client";

        public AdministrationInstallerTaskTests()
        {
            LogManager.LogFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            GlobalData.Clear();
        }

        private static AdministrationInstallerTask Installed(string language)
        {
            var task = new AdministrationInstallerTask();
            task.Install("Admin.msi", new List<IPackageParameter> { new PackageParameter("LANGUAGE", language) });
            return task;
        }

        [Fact]
        public void FinalizeModeWritesTheLanguageAndInstallsNothing()
        {
            GlobalData.SetValue("FINALIZE-MODE", "true");
            try
            {
                var task = Installed("da-DK");
                // In finalize mode Run writes Language and leaves the task NotRun.
                task.Run("Admin.msi");

                using (var key = Registry.CurrentUser.OpenSubKey(KeyPath))
                {
                    Assert.Equal("da-DK", key.GetValue("Language"));
                }
                Assert.Equal(TaskResult.NotRun, task.Result);
            }
            finally
            {
                // Passing false means no exception is thrown if the key was never created.
                Registry.CurrentUser.DeleteSubKeyTree(KeyPath, false);
            }
        }

        [Fact]
        public void NormalModeRunsThePackageUnlessRunOnlyPlugin()
        {
            var task = Installed("da-DK");
            task.Run("Admin.msi");
            var pluginOnly = Installed("da-DK");
            pluginOnly.RunOnlyPlugin = true;
            pluginOnly.Run("Admin.msi");

            // The log must show an install with the quiet switch and the quoted LANGUAGE value,
            // while the plugin-only task stays NotRun.
            Assert.Contains("/i \"Admin.msi\" /qn LANGUAGE=\"da-DK\"", File.ReadAllText(LogManager.GetLogFilename()));
            Assert.NotEqual(TaskResult.NotRun, task.Result);
            Assert.Equal(TaskResult.NotRun, pluginOnly.Result);
        }
    }
}
