/*
 * Builds ServerConfig over temporary XML files through FileService. It checks values read from the
 * file, defaults for values the file lacks, defaults for a file that does not exist, and that a
 * port above the valid range throws FormatException. Each temporary file is deleted in a finally
 * block, even when an assertion fails.
 */
using System;
using System.IO;
using Server.UACParts;
using VideoOS.Common.EnvironmentServices;
using Xunit;

namespace Server.UACParts.Tests
{
    public class ServerConfigTests
    {
        [Fact]
        public void Reads_the_management_server_settings_and_defaults_what_is_missing()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(path, "<server><VmoServerName>mgmt.local</VmoServerName><VmoServerPort>8080</VmoServerPort><WebApiConfig><Port>9001</Port></WebApiConfig></server>");
            try
            {
                var config = new ServerConfig(new FileService(), path);
                Assert.Equal("mgmt.local", config.VmoServerName);
                Assert.Equal(8080, config.VmoServerPort);
                // The file has no ServerPort, so it defaults to 80. RecorderCommunicationApiPort
                // is read from WebApiConfig/Port.
                Assert.Equal(80, config.ServerPort);
                Assert.Equal(9001, config.RecorderCommunicationApiPort);

                // A path with no file behind it does not throw; every value takes its default.
                var missing = new ServerConfig(new FileService(), path + ".none");
                Assert.Equal("localhost", missing.VmoServerName);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void A_port_out_of_range_is_an_error()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            // 70000 is above 65535, the highest TCP port.
            File.WriteAllText(path, "<server><VmoServerPort>70000</VmoServerPort></server>");
            try
            {
                Assert.Throws<FormatException>(() => new ServerConfig(new FileService(), path));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
