using System;
using System.IO;
using System.ServiceModel;
using System.Xml;
using VideoOS.Installer.Logging;
using Xunit;

namespace VideoOS.Installer.Common.Utilities.Tests
{
    public class CommonUtilitiesTests
    {
        /// <summary>
        /// Random folder name per instance; xUnit builds a new instance for every test, so each
        /// test gets a fresh folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public CommonUtilitiesTests()
        {
            Directory.CreateDirectory(_folder);
            // Logging goes into the same per-test folder, so log output from different tests does
            // not mix.
            LogManager.LogFolder = _folder;
            // GlobalData is static, so clearing it here is what lets the licence theory's null
            // case start without a LicenseInformation value.
            GlobalData.Clear();
        }

        /// <summary>
        /// Rules step that registers two nodes whose values come from the new file instead of the
        /// old one during a merge; in the first test the port and the version therefore come from
        /// new.xml.
        /// </summary>
        private class KeepNewPort : Rules
        {
            public KeepNewPort()
            {
                RegisterNodeToOverwrite("/config/server/@port");
                RegisterNodeToOverwrite("/config/version");
            }

            public override Version ConfigurationFileVersion => new Version(2, 0);
        }

        /// <summary>
        /// Writes the XML into the test folder under the given name, replacing any earlier file of
        /// that name, and returns the full path.
        /// </summary>
        private string Write(string name, string xml)
        {
            string path = Path.Combine(_folder, name);
            File.WriteAllText(path, xml);
            return path;
        }

        [Fact]
        public void UpdateXmlFilesKeepsOldValuesExceptTheRegisteredOnes()
        {
            string oldFile = Write("old.xml", "<config><version>1.0</version><server port='80' host='old'><name>mine</name></server></config>");
            string newFile = Write("new.xml", "<config><version>2.0</version><server port='8080' host='new'><name/><timeout>30</timeout></server></config>");
            string output = Path.Combine(_folder, "out.xml");
            // KeepNewPort is linked as the successor of an EmptyRules head, and the assertions
            // below show its two registered nodes taking effect through that chain.
            var rules = new EmptyRules();
            rules.SetSuccessor(new KeepNewPort());

            XmlUpdater.UpdateXmlFiles(oldFile, newFile, output, rules);

            var result = new XmlDocument();
            result.Load(output);
            // Version and port come from new.xml because they are registered; host and name keep
            // the old values; timeout exists only in new.xml and is added to the result.
            Assert.Equal("2.0", ConfigXmlUtilities.GetVersionOfConfigFile(result));
            Assert.Equal("8080", result.SelectSingleNode("/config/server/@port").Value);
            Assert.Equal("old", result.SelectSingleNode("/config/server/@host").Value);
            Assert.Equal("mine", result.SelectSingleNode("/config/server/name").InnerText);
            Assert.Equal("30", result.SelectSingleNode("/config/server/timeout").InnerText);
            Assert.Throws<ArgumentNullException>(() => XmlUpdater.UpdateXmlFiles(oldFile, newFile, output, null));
        }

        [Fact]
        public void UpdateXmlFilesCarriesTheOldValuesOfTheFirstElementUnderTheRoot()
        {
            // Here server is the first child of config, and with no registered nodes its
            // attributes and text keep the old values 80, old and mine.
            string oldFile = Write("old.xml", "<config><server port='80' host='old'>mine</server><version>1.0</version></config>");
            string newFile = Write("new.xml", "<config><server port='8080' host='new'>default</server><version>2.0</version></config>");
            string output = Path.Combine(_folder, "out.xml");

            XmlUpdater.UpdateXmlFiles(oldFile, newFile, output, new EmptyRules());

            var result = new XmlDocument();
            result.Load(output);
            Assert.Equal("80", result.SelectSingleNode("/config/server/@port").Value);
            Assert.Equal("old", result.SelectSingleNode("/config/server/@host").Value);
            Assert.Equal("mine", result.SelectSingleNode("/config/server").InnerText);
        }

        [Fact]
        public void ConfigFileVersionIsMajorMinorAndRevisionLetter()
        {
            string file = Write("config.xml", "<config><version>1.0</version></config>");

            ConfigXmlUtilities.UpdateConfigFileVersion(file, "23.2b");
            Assert.Equal("23.2.0.2", ConfigXmlUtilities.GetVersionOfConfigFile(file));

            Assert.Throws<ConfigXmlParseVersionFailedException>(() => ConfigXmlUtilities.UpdateConfigFileVersion(file, "23.2.1"));
            Assert.Equal("23.2.0.2", ConfigXmlUtilities.GetVersionOfConfigFile(file));
        }

        [Fact]
        public void ConfigValuesFallBackToDefaults()
        {
            string file = Write("config.xml", "<config><server><registration>abc</registration></server></config>");

            // The file has no token timeout node, so the default "240" is returned.
            Assert.Equal("240", ConfigXmlUtilities.GetClientTokenTimeout(file));
            Assert.Equal("abc", ConfigXmlUtilities.GetClientRegistrationId(file, "//server/registration"));
            // A missing registration node yields a newly generated GUID string rather than null.
            Assert.True(Guid.TryParse(ConfigXmlUtilities.GetClientRegistrationId(file, "//server/none"), out _));
            // The setter writes the address into the node at the given path, and the getter reads
            // it back from the same file.
            ConfigXmlUtilities.SetAuthorizationServerAddress(file, "//server/registration", "http://127.0.0.1/idp");
            Assert.Equal("http://127.0.0.1/idp", ConfigXmlUtilities.GetClientRegistrationId(file, "//server/registration"));
        }

        [Theory]
        [InlineData("<LicenseInfo><Features><Feature name='EvidenceLock'/></Features></LicenseInfo>", true)]
        [InlineData("<LicenseInfo><Features><Feature name='Other'/></Features></LicenseInfo>", false)]
        [InlineData("<LicenseInfo>", false)]
        [InlineData(null, true)]
        public void EvidenceLockFeatureIsReadFromTheLicenceInformation(string xml, bool expected)
        {
            // The null case stores no licence XML and passes true to HasEvidenceLockFeature, which
            // the test expects to answer true; the unterminated "<LicenseInfo>" case answers false
            // rather than throwing.
            if (xml != null)
            {
                GlobalData.SetValue("LicenseInformation", xml);
            }

            Assert.Equal(expected, new LicenseUtility(new GlobalDataWrapper()).HasEvidenceLockFeature(xml == null));
        }

        [Fact]
        public void PersistedPropertiesOutliveTheSession()
        {
            // The GUID suffix in "N" form keeps the name unique, so values left by earlier runs
            // cannot affect the result.
            string name = "TasksTest" + Guid.NewGuid().ToString("N");
            // Stored by one session and read by a second instance, so the value is kept outside
            // the session object.
            new InstallerSession(null).SetPersistedProperty(name, "value");

            var next = new InstallerSession(null);
            Assert.Equal("value", next.GetPersistedProperty(name));
            next.RemovePersistedProperty(name);
            Assert.Null(next.GetPersistedProperty(name));
        }

        [Fact]
        public void DatabaseChecksReportAnUnreachableServer()
        {
            // Port 1 on the loopback address with a two-second connect timeout makes the
            // connection fail quickly; both queries are expected to report it as
            // ConfigurationDataException.
            using (var component = new ComponentFactory().CreateConfigurationComponent("Server=127.0.0.1,1;Database=Surveillance;Integrated Security=true;Connect Timeout=2"))
            {
                Assert.Throws<ConfigurationDataException>(() => component.QueryRecordingServerCountPre2020R1());
                Assert.Throws<ConfigurationDataException>(() => component.QueryDuplicateDevicesInfo());
            }
        }

        [Fact]
        public void ConfigurationApiCallFailsWithoutAManagementServer()
        {
            using (var manager = new ConfigurationApiServiceManager(1))
            {
                // Record.Exception returns null when nothing is thrown; passing error?.ToString()
                // as the message shows the actual exception if it is not a CommunicationException.
                var error = Record.Exception(() => manager.CallWithRetry(client => client.GetItem("/")));
                Assert.True(error is CommunicationException, error?.ToString());
            }
        }

        [Fact]
        public void AccessControlNeedsAnAccountAndReportsFailures()
        {
            string file = Write("secure.xml", "<config/>");
            var updater = new AccessControlUpdater(file);

            Assert.Throws<ArgumentNullException>(() => updater.SetFileAccessControl(true, ""));
            // The access control failures are asserted only when running on Mono, where both calls
            // are expected to raise FileAccessControlException.
            if (Type.GetType("Mono.Runtime") != null)
            {
                Assert.Throws<FileAccessControlException>(() => updater.SetFileAccessControl(false, "LocalSystem"));
                Assert.Throws<FileAccessControlException>(() => updater.SetDirectoryAccessControl(false, "LocalSystem", new[] { System.Security.AccessControl.FileSystemRights.Read }, new System.Security.AccessControl.FileSystemRights[0]));
            }
        }
    }
}
