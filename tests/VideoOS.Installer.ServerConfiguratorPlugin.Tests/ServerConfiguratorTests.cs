/*
 * Tests the management server configuration plugin. It covers the parameters the install task
 * requires or adds, an upgrade run that meets a leftover working file, the SQL Server
 * compatibility page and the IIS setup task. It also covers identity provider authority
 * formatting, database checks against an unreachable server, and shortcut files. Parameter lists
 * are built from name and value tuples. Several tests write to real locations from OemResources,
 * IisConfiguration or the temporary folder and remove what they added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using VideoOS.Common.Integration;
using VideoOS.Installer.Common;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.ServerConfiguratorPlugin;
using VideoOS.Server.Admin;
using VideoOS.Server.Admin.Tasks;
using VideoOS.Server.Admin.Utilities;
using VideoOS.Utilities.Database;
using Xunit;

namespace VideoOS.Installer.ServerConfiguratorPlugin.Tests
{
    public class ServerConfiguratorTests
    {
        /// <summary>
        /// Wraps each tuple as a PackageParameter, with the first item as target and the second as
        /// value, in the order given.
        /// </summary>
        private static List<IPackageParameter> Parameters(params (string, string)[] values) =>
            values.Select(v => (IPackageParameter)new PackageParameter(v.Item1, v.Item2)).ToList();

        [Fact]
        public void InstallWithoutKeepDataParameterFails()
        {
            var task = new ConfigurationTaskInstall();
            // Leaving out SQL-KEEP-DATA makes Install throw KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => task.Install("Server.msi", Parameters(("INSTALLLOCATION", Path.GetTempPath()))));
        }

        [Fact]
        public void InstallHandsTheWebApiPortOnFromTheShippedConfigFile()
        {
            var parameters = Parameters(("INSTALLLOCATION", Path.GetTempPath()), ("SQL-KEEP-DATA", "yes"));
            new ConfigurationTaskInstall().Install("Server.msi", parameters);
            // Install adds exactly one WEBAPIPORT entry, with value "9000", to the list passed in.
            Assert.Equal("9000", parameters.Single(p => p.Target == "WEBAPIPORT").Value);
        }

        [Fact]
        public void UpgradeGoesOnWhenAnEarlierAttemptLeftItsWorkingFile()
        {
            var dataFolder = OemResources.Instance.Server.CommonApplicationDataFolder;
            Directory.CreateDirectory(dataFolder);
            File.WriteAllText(OemResources.Instance.Server.ConfigFilePath, "<server><version>13.2.0.0</version><ServerPort>8080</ServerPort></server>");
            var workingFile = Path.Combine(dataFolder, "NewServerConfig.xml");
            File.WriteAllText(workingFile, "<server />");
            var cs = "Data Source=127.0.0.1;Initial Catalog=Surveillance;Integrated Security=True";
            var configurator = new ServerConfigurator(Parameters(("INSTALLLOCATION", Path.GetTempPath()), ("SQL-KEEP-DATA", "yes"), ("IS_EXTERNALLY_MANAGED", "true"),
                ("WebSiteId", "1"), ("MANAGEMENTAPPNAME", "http://localhost/"), ("USERACCOUNT", "false"), ("SQL_CONNECTION_STRING_MS", cs), ("SQL_CONNECTION_STRING_IDP", cs),
                ("SQL_CONNECTION_STRING_IM", cs), ("SQL_CONNECTION_STRING_ES", cs), ("SQL_CONNECTION_STRING_LOG", cs)), true);

            // Under Mono the run stops after the upgrade, at the file's access control list.
            Record.Exception(() => typeof(ServerConfigurator).GetMethod("RunInstall", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(configurator, new object[] { false, false }));

            // The upgraded file is read and deleted before asserting, so a failed assertion does
            // not leave it behind.
            string upgraded = File.ReadAllText(OemResources.Instance.Server.ConfigFilePath);
            File.Delete(OemResources.Instance.Server.ConfigFilePath);
            // The leftover working file is gone, and the result carries a WebApiConfig element.
            Assert.False(File.Exists(workingFile));
            Assert.Contains("<WebApiConfig>", upgraded);
        }

        [Fact]
        public void SqlServerCompatibilityWarningIsNotShownOnUpgrade()
        {
            var subscriber = new SqlServerCompatibilitySubscriber();
            // On upgrade the page is not shown, but its content is still built and mentions
            // Windows 8 and a system-requirements link.
            Assert.False(subscriber.BeforeActivate(new Dictionary<string, string> { ["IS_UPGRADE"] = "true" }));
            var content = subscriber.GetContent();
            Assert.Contains("Windows 8", content.Body.Text);
            Assert.Contains("system-requirements", content.ToString());
        }

        [Fact]
        public void SetupIisTaskAddsTheApplicationsAndRegistersTheServer()
        {
            bool registered = false;
            // Update hands the configuration to the function and returns its result; here site 77
            // is replaced by a fresh one on port 8077.
            IisConfiguration.Update(c =>
            {
                c.Sites.RemoveAll(s => s.Id == "77");
                c.Sites.Add(new IisWebsite { Id = "77", HttpPort = 8077 });
                return true;
            });
            var task = new SetupIisTask(new LogComponent(Path.Combine(Path.GetTempPath(), "wizard-b-tests.log")));
            // The last argument is a callback, and the test expects Install to call it, which sets
            // registered.
            task.Install("/srv/IIS", "77", 8077, new AccountInfo("svc", "pw", false), false, string.Empty, () => registered = true);
            var site = IisConfiguration.Update(c => c.Site("77"));
            Assert.True(registered);
            // Exactly these three application paths are expected, compared after sorting.
            Assert.Equal(new[] { "/IncidentManager", "/ManagementServer", "/Reporting" }, site.Applications.Select(a => a.Path).OrderBy(p => p));

            // Uninstall removes the applications but leaves the site, which the test then deletes
            // itself.
            task.Uninstall("77");
            Assert.Empty(IisConfiguration.Update(c => c.Site("77")).Applications);
            IisConfiguration.Update(c => c.Sites.RemoveAll(s => s.Id == "77"));
        }

        [Fact]
        public void IdentityProviderAuthorityFollowsTheServerAddress()
        {
            Assert.Equal("http://ms/IDP", IdpUriParser.FormatAuthority(new Uri("http://ms/")));
            Assert.Equal("https://ms/Auth", IdpUriParser.FormatAuthority(new Uri("https://ms/"), "https://old:8443/Auth/"));
        }

        [Fact]
        public void DatabaseChecksAnswerWhenTheServerCannotBeReached()
        {
            // Connect Timeout=1 keeps the failing connection short, and the check answers
            // CannotConnect rather than throwing.
            var manager = new SqlConnectionManager(new SqlConnectionInMemoryStorage("Server=127.0.0.1;Database=Surveillance;User Id=sa;Password=x;Connect Timeout=1"));
            Assert.Equal(DataBaseErrorString.CannotConnect, DatabaseErrorCheckHelper.CheckSelectedDB(manager));
            // ClrEnable reports false for a server on port 1 that cannot be reached.
            Assert.False(DatabaseCommon.ClrEnable("127.0.0.1,1"));
        }

        [Fact]
        public void ShortcutIsWrittenAndRemoved()
        {
            string path = Path.Combine(Path.GetTempPath(), "wizard-b-tests", "Tray.lnk");
            var shortcut = new VideoOS.Installer.Common.Utilities.ShortcutManager(path);
            shortcut.Create(@"C:\Program Files\Tray.exe", string.Empty, @"C:\Program Files\Tray.ico");
            byte[] bytes = File.ReadAllBytes(path);
            // The first byte and the UTF-16 text of the target name are checked in the written
            // file; Remove then deletes it.
            Assert.Equal(0x4C, bytes[0]);
            Assert.Contains("Tray.exe", System.Text.Encoding.Unicode.GetString(bytes));
            shortcut.Remove();
            Assert.False(File.Exists(path));
        }
    }
}
