/*
 * Tests FailoverConfigSettings against an XML config file whose path comes from a stub
 * IFailoverServerResources. One test reads the stored management-server host, checks when a host
 * and port pair needs registration, then writes a changed host and port back. The other test shows
 * that a truncated file makes the constructor throw XmlException. Each test writes its own temp
 * file, named by a new Guid, and deletes it in a finally block, so runs do not share files.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;
using Failover.UACParts;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.Integration.Oem;
using Xunit;

namespace Failover.UACParts.Tests
{
    public class FailoverConfigSettingsTests
    {
        /// <summary>Points the failover server's config file at a test file.</summary>
        private class Resources : IFailoverServerResources
        {
            /// <summary>
            /// Only ConfigFilePath carries test data: both data folders are derived from its
            /// directory, and every icon is null because these tests show no tray.
            /// </summary>
            public Resources(string configFilePath) { ConfigFilePath = configFilePath; }
            public string ApplicationName => "Failover Server";
            public string ServiceName => "VideoOS Failover Server";
            public string CommonApplicationDataFolder => Path.GetDirectoryName(ConfigFilePath);
            public string ConfigFilePath { get; }
            public string SecureDataFolder => CommonApplicationDataFolder;
            public string StartMenuShortcutTrayControllerDisplayName => "Failover Server Manager";
            public Icon FailoverServerIcon => null;
            public Icon TrayIconIndeterminate => null;
            public Icon TrayIconRunning => null;
            public Icon TrayIconRunningDisconnected => null;
            public Icon TrayIconStarting => null;
            public Icon TrayIconStopped => null;
            public Icon TrayIconStopping => null;
        }

        [Fact]
        public void Settings_change_the_management_server_and_are_saved()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            // The document holds the server address and port, the authorization server address,
            // the secure-communication flag, an empty certificate hash and an empty client
            // registration id, so the settings start at old-host and port 80.
            File.WriteAllText(path, "<recorderfailoverconfig><server><address>old-host</address><port>80</port>" +
                "<authorizationserveraddress>http://old-host/IDP</authorizationserveraddress><SecureCommunicationEnabled>false</SecureCommunicationEnabled>" +
                "<CertificateHash /></server><failoverservice><ClientRegistrationId /></failoverservice></recorderfailoverconfig>");
            try
            {
                var settings = new FailoverConfigSettings(new FileService(), new Resources(path));
                Assert.Equal("old-host", settings.ServerHostName);
                // The host comparison ignores surrounding spaces and letter case, so " OLD-HOST "
                // with port 80 matches the stored old-host:80 and needs no registration. Changing
                // the port (8080) or the host (new-host) requires it.
                Assert.False(FailoverConfigSettings.RegistrationRequired(settings, " OLD-HOST ", 80));
                Assert.True(FailoverConfigSettings.RegistrationRequired(settings, "old-host", 8080));
                Assert.True(FailoverConfigSettings.RegistrationRequired(settings, "new-host", 80));

                settings.ServerHostName = "new-host";
                settings.ServerPort = 8080;
                // SaveSettings writes back to the same file, which a separate XmlDocument then
                // reloads to read the address and port nodes under /recorderfailoverconfig/server.
                settings.SaveSettings();

                var saved = new XmlDocument();
                saved.Load(path);
                Assert.Equal("new-host", saved.SelectSingleNode("/recorderfailoverconfig/server/address").InnerText);
                Assert.Equal("8080", saved.SelectSingleNode("/recorderfailoverconfig/server/port").InnerText);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void A_damaged_config_file_is_an_xml_error()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            // The root and server elements are left unclosed, so the parser's XmlException must
            // surface from the constructor.
            File.WriteAllText(path, "<recorderfailoverconfig><server>");
            try
            {
                Assert.Throws<XmlException>(() => new FailoverConfigSettings(new FileService(), new Resources(path)));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
