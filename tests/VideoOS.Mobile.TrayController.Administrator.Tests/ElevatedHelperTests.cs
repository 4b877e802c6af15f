/*
 * Runs the administrator helper executable under mono with a command verb and reads the resulting
 * settings back through ServerConfig. The helper's standard error is treated as the result: empty
 * means success, otherwise it holds the message. Before each run the settings file is overwritten
 * from a template, so a refused command leaves the template's defaults visible.
 */
using System;
using System.Diagnostics;
using System.IO;
using VideoOS.Mobile.TrayController.Common.Utilities;
using Xunit;

namespace VideoOS.Mobile.TrayController.Administrator.Tests
{
    /// <summary> Runs the elevated helper as the tray controller does, on a fresh settings file beside it. </summary>
    public class ElevatedHelperTests
    {
        /// <summary>
        /// The test output folder, which holds the executable, the template and the settings file.
        /// </summary>
        private static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
        private static readonly string ConfigPath = Path.Combine(Folder, TrayUtil.ServerConfigFileName);

        private static string Run(params string[] args)
        {
            // Resetting from the template on every run lets later asserts expect default values
            // such as port 8082 and port 80.
            File.Copy(Path.Combine(Folder, "server.config.template"), ConfigPath, true);
            // The verb comes first, then a culture name, then the values, with noui last.
            var start = new ProcessStartInfo("mono", "VideoOS.Mobile.TrayController.Administrator.exe " + string.Join(" ", args))
            {
                WorkingDirectory = Folder,
                UseShellExecute = false,
                RedirectStandardError = true
            };
            using (var process = Process.Start(start))
            {
                // Standard error is read to the end before waiting for exit and is returned as the
                // command's outcome.
                var error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                return error;
            }
        }

        /// <summary>
        /// A new ServerConfig on each call sees the file exactly as the helper left it.
        /// </summary>
        private static string Read(string node, string attribute) => new ServerConfig(ConfigPath).GetValueFromConfigFile(node, attribute);

        [Fact]
        public void ChangePorts_WritesBothPorts_AndRefusesAnInvalidPort()
        {
            // Valid ports produce no error output, and each port lands in its own Address node.
            Assert.Equal(string.Empty, Run("ChangePorts", "en-US", "8091", "8092", "noui"));
            Assert.Equal("8091", Read("configuration/HttpMetaChannel/Address", "Port"));
            Assert.Equal("8092", Read("configuration/HttpSecureMetaChannel/Address", "Port"));

            // 70000 is out of range, so the message names it. Since this run started from the
            // template, the secure port reads back as 8082, not the 8092 written earlier.
            Assert.Contains("70000", Run("ChangePorts", "en-US", "8091", "70000", "noui"));
            Assert.Equal("8082", Read("configuration/HttpSecureMetaChannel/Address", "Port"));
        }

        [Fact]
        public void UnsafeChangeAddress_WritesTheManagementServer_SafeChangeNeedsItToAnswer()
        {
            Assert.Equal(string.Empty, Run("UnsafeChangeAddress", "en-US", "https://127.0.0.1:8443", "noui"));
            // The address is stored and read back with a trailing slash.
            Assert.Equal("https://127.0.0.1:8443/", new ServerConfig(ConfigPath).GetManagementServerAddressFromConfig(out _));

            // The checked change fails when nothing answers at the address, and the template's
            // port 80 stays.
            Assert.NotEqual(string.Empty, Run("ChangeSCAddress", "en-US", "http://127.0.0.1:1", "noui"));
            Assert.Equal("80", Read(ServerConfig.ManagementServerAddressNode, "Port"));
        }

        [Fact]
        public void ChangeExportFolderAndPassword_WriteTheirSettings()
        {
            var folder = Path.Combine(Path.GetTempPath(), "mobile-exports-" + Guid.NewGuid());
            Assert.Equal(string.Empty, Run("ChangeExportFolder", "en-US", folder, "noui"));
            Assert.True(Directory.Exists(folder));
            Assert.Equal(folder, Read("configuration/ServerSettings/Export", "Path"));
            // A relative path is refused with a message.
            Assert.Contains("not a full folder path", Run("ChangeExportFolder", "en-US", "relative", "noui"));
            Assert.Equal(string.Empty, Run("ChangePassword", "en-US", "s3cret", "noui"));
            Assert.Equal("s3cret", Read("configuration/ManagementServer/Credentials", "Password"));
            // The helper creates the export folder, so the test removes it.
            Directory.Delete(folder);
        }

        [Fact]
        public void ServiceActions_ReportWhereNoServiceCanBeControlled()
        {
            // Where no service can be controlled, the restart verb reports that the state could
            // not be changed.
            Assert.Contains("could not be changed", Run("RestartService", "en-US", "noui"));
        }
    }
}
