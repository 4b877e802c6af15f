using System;
using System.Globalization;
using System.IO;
using System.Xml;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.Integration;

namespace Server.UACParts
{
    /// <summary>
    /// The management server's settings from its ServerConfig.xml (root element "server"), read
    /// once when created. A missing file or element gives the default: host "localhost", ports 80
    /// and, for the recording servers' API, 9000.
    /// </summary>
    public class ServerConfig
    {
        public ServerConfig(IFileService fileService)
            : this(fileService, OemResources.Instance.Server.ConfigFilePath)
        {
        }

        public ServerConfig(IFileService fileService, string configFilePath)
        {
            if (fileService == null)
                throw new ArgumentNullException(nameof(fileService));

            var document = new XmlDocument();
            if (configFilePath != null && fileService.Exists(configFilePath))
            {
                using (Stream stream = fileService.Open(configFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    document.Load(stream);
            }

            VmoServerName = Read(document, "/server/VmoServerName") ?? "localhost";
            VmoServerPort = ReadPort(document, "/server/VmoServerPort", 80);
            ServerPort = (ushort)ReadPort(document, "/server/ServerPort", 80);
            RecorderCommunicationApiPort = (ushort)ReadPort(document, "/server/WebApiConfig/Port", 9000);
        }

        /// <summary>Host name of the management server that clients use.</summary>
        public string VmoServerName { get; }
        public int VmoServerPort { get; }
        public ushort ServerPort { get; }
        public ushort RecorderCommunicationApiPort { get; }

        private static string Read(XmlDocument document, string xpath)
        {
            string value = document.SelectSingleNode(xpath)?.InnerText.Trim();
            return string.IsNullOrEmpty(value) ? null : value;
        }

        /// <summary>A value that is not a port (1-65535) is an error in the file, not a default.</summary>
        private static int ReadPort(XmlDocument document, string xpath, int defaultPort)
        {
            string value = Read(document, xpath);
            if (value == null)
                return defaultPort;
            int port;
            if (!int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out port) || port < 1 || port > 65535)
                throw new FormatException(string.Format(CultureInfo.InvariantCulture, "{0} is not a valid port: {1}", xpath, value));
            return port;
        }
    }
}
