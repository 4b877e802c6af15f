/*
 * Tests the client installer task in its two run modes. With FINALIZE-MODE set in the shared
 * global data, Run stores the package's DEFAULT_LANGUAGE parameter in the machine registry.
 * Otherwise it runs the package and then creates performance counter categories, which the test
 * reads back from the log in that order.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using VideoOS.Installer.Common;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using Xunit;

namespace ClientInstallerPlugin.Tests
{
    public class ClientInstallerTaskTests
    {
        private const string KeyPath = @"SOFTWARE\VideoOS\SmartClient\Installation";

        /// <summary>
        /// xUnit builds a new instance for each test, so every test logs to its own random temp
        /// folder and starts with empty global data.
        /// </summary>
        public ClientInstallerTaskTests()
        {
            LogManager.LogFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            GlobalData.Clear();
        }

        private static ClientInstallerTask Installed()
        {
            var task = new ClientInstallerTask();
            task.Install("Client.msi", new List<IPackageParameter> { new PackageParameter("DEFAULT_LANGUAGE", "de-DE") });
            return task;
        }

        [Fact]
        public void FinalizeModeStoresTheDefaultLanguage()
        {
            GlobalData.SetValue("FINALIZE-MODE", "true");
            try
            {
                Installed().Run("Client.msi");

                using (var key = Registry.LocalMachine.OpenSubKey(KeyPath))
                {
                    Assert.Equal("de-DE", key.GetValue("DefaultLanguage"));
                }
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(KeyPath, false);
            }
        }

        [Fact]
        public void NormalModeRunsThePackageThenRecreatesTheCounterCategories()
        {
            Installed().Run("Client.msi");

            string log = File.ReadAllText(LogManager.GetLogFilename());
            // The package line must be found first so that its index can order the counter line
            // after it; IndexOf returns -1 when the text is absent.
            int package = log.IndexOf("Running msiexec /i \"Client.msi\"");
            Assert.True(package >= 0);
            Assert.True(log.IndexOf("Creating performance counter category: VideoOS Smart Client") > package);
            Assert.Contains("Creating performance counter category: VideoOS Video Image", log);
        }
    }
}
