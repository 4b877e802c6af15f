/*
 * Loads the recorder XML configuration into memory, exposes selected element and attribute values
 * as typed properties, and writes the whole document back on request. The constructor first picks
 * the file path, loads the document and caches a reference to each node it maps; each property
 * then reads or writes that cached node's text directly, so reads see pending edits. Setters mark
 * the object dirty only when the value changes, and SaveSettings overwrites the file only when
 * something is dirty. Values are parsed on each read, so malformed text surfaces as an exception
 * from a getter, not from the constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Xml;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.Helper;
using VideoOS.Common.Integration;
using VideoOS.Common.Integration.Communication;

namespace Recorder.UACParts
{

    public class RecorderConfigSettings
    {
        /// <summary>
        /// Dirty flag: set by any setter that changes a value, cleared only by a successful save.
        /// </summary>
        private bool _modified;
        private readonly IRecorderResources _oemRecorderResources;
        private IFileService _fileService;

        /// <summary>
        /// The loaded document; the cached nodes below are live parts of it, so editing their text
        /// edits what SaveSettings writes.
        /// </summary>
        private XmlDocument _doc;
        private XmlElement _serverAddressNode;
        private XmlElement _serverPortNode;
        private XmlElement _webServerPortNode;
        private XmlElement _driverServiceAlertEnabledNode;
        private XmlElement _driverServiceAlertPortNode;
        private XmlElement _driverServiceSMTPEnabledNode;
        private XmlElement _driverServiceSMTPPortNode;
        private XmlAttribute _encryptionEnabledAttribute;
        private XmlAttribute _certificateHashAttribute;
        private XmlElement _authorizationServerAddressNode;
        private XmlElement _clientRegistrationIdNode;
        private XmlElement _webApiPortNode;
        private XmlElement _webApiPublicUriNode;
        private XmlAttribute _serverEncryptionEnabledAttribute;
        private XmlAttribute _serverCertificateHashAttribute;
        private XmlElement _installedAsAFailoverServerNode;

        /// <summary>
        /// This is path to the recorder config file. If the app is being run from teh development environment it will look for the file in the Server Service configuration folder
        /// </summary>
        public string RecorderConfigFileName { get; private set; }

        /// <summary>
        /// Read-only; Convert.ToUInt16 throws for text that is not a whole number from 0 to 65535.
        /// </summary>
        public ushort WebApiPort => Convert.ToUInt16(_webApiPortNode.InnerText, CultureInfo.InvariantCulture);

        /// <summary>
        /// Exposes the publicUri text as host and port, parsed on every get and rebuilt from an
        /// endpoint on set.
        /// </summary>
        public DnsEndPoint WebApiPublicUriDnsEndpoint
        {
            get => StringToDnsEndpoint(_webApiPublicUriNode.InnerText);
            set
            {
                // Compares against the endpoint parsed from the current text, so an equal endpoint
                // neither rewrites the node nor marks the settings modified.
                if (WebApiPublicUriDnsEndpoint.Equals(value))
                    return;
                _webApiPublicUriNode.InnerText = DnsEndpointToString(value);
                _modified = true;
            }
        }

        /// <summary>
        /// Lets UriHandler build an HTTP URI from the stored text, then keeps only its host and
        /// port.
        /// </summary>
        private static DnsEndPoint StringToDnsEndpoint(string innerText)
        {
            var uri = UriHandler.CreateHttpUri(innerText, false);
            return new DnsEndPoint(uri.Host, uri.Port);
        }

        private static string DnsEndpointToString(DnsEndPoint dnsEndPoint)
        {
            // Stores the URI Authority, the host and port part, rather than a full URI, which is
            // the form StringToDnsEndpoint reads back.
            return UriHandler.CreateHttpUri(dnsEndPoint.Host, dnsEndPoint.Port).Authority;
        }

        public string ServerHostName
        {
            get => _serverAddressNode.InnerText;
            set
            {
                // string.Equals here is ordinal and case-sensitive, so changing only the letter
                // case still counts as a change and marks the settings modified.
                if (string.Equals(ServerHostName, value)) return;
                _serverAddressNode.InnerText = value;
                _modified = true;
            }
        }

        /// <summary>
        /// Backed by the webapiport child of the server element; like the other ports it is parsed
        /// and written with the invariant culture.
        /// </summary>
        public int ServerPort
        {
            get => Convert.ToInt32(_serverPortNode.InnerText, CultureInfo.InvariantCulture);
            set
            {
                if (ServerPort == value) return;
                _serverPortNode.InnerText = value.ToString(CultureInfo.InvariantCulture);
                _modified = true;
            }
        }

        public int WebServerPort
        {
            get => Convert.ToInt32(_webServerPortNode.InnerText, CultureInfo.InvariantCulture);
            set
            {
                if (WebServerPort == value) return;
                _webServerPortNode.InnerText = value.ToString(CultureInfo.InvariantCulture);
                _modified = true;
            }
        }

        public int AlertServerPort
        {
            get => Convert.ToInt32(_driverServiceAlertPortNode.InnerText, CultureInfo.InvariantCulture);
            set
            {
                if (AlertServerPort == value) return;
                _driverServiceAlertPortNode.InnerText = value.ToString(CultureInfo.InvariantCulture);
                _modified = true;
            }
        }

        /// <summary>
        /// Booleans are written lowercase because bool.ToString gives True or False;
        /// Convert.ToBoolean reads either case back.
        /// </summary>
        public bool AlertServerEnabled
        {
            get => Convert.ToBoolean(_driverServiceAlertEnabledNode.InnerText, CultureInfo.InvariantCulture);
            set
            {
                if (AlertServerEnabled == value) return;
                _driverServiceAlertEnabledNode.InnerText = value.ToString(CultureInfo.InvariantCulture).ToLowerInvariant();
                _modified = true;
            }
        }

        public int SmtpServerPort
        {
            get => Convert.ToInt32(_driverServiceSMTPPortNode.InnerText, CultureInfo.InvariantCulture);
            set
            {
                if (SmtpServerPort == value) return;
                _driverServiceSMTPPortNode.InnerText = value.ToString(CultureInfo.InvariantCulture);
                _modified = true;
            }
        }

        public bool SmtpServerEnabled
        {
            get => Convert.ToBoolean(_driverServiceSMTPEnabledNode.InnerText, CultureInfo.InvariantCulture);
            set
            {
                if (SmtpServerEnabled == value) return;
                _driverServiceSMTPEnabledNode.InnerText = value.ToString(CultureInfo.InvariantCulture).ToLowerInvariant();
                _modified = true;
            }
        }

        /// <summary>
        /// Maps to the enabled attribute of webserver/encryption, separate from
        /// ServerEncryptionEnabled, which reads recorder/serverEncryption.
        /// </summary>
        public bool EncryptionEnabled
        {
            get => Convert.ToBoolean(_encryptionEnabledAttribute.InnerText, CultureInfo.InvariantCulture);
            set
            {
                if (EncryptionEnabled == value) return;
                _encryptionEnabledAttribute.InnerText = value.ToString(CultureInfo.InvariantCulture).ToLowerInvariant();
                _modified = true;
            }
        }

        public string CertificateHash
        {
            get => _certificateHashAttribute.InnerText;
            set
            {
                if (string.Equals(CertificateHash, value)) return;
                _certificateHashAttribute.InnerText = value;
                _modified = true;
            }
        }

        public bool ServerEncryptionEnabled
        {
            get => Convert.ToBoolean(_serverEncryptionEnabledAttribute.InnerText, CultureInfo.InvariantCulture);
            set
            {
                if (ServerEncryptionEnabled == value) return;
                _serverEncryptionEnabledAttribute.InnerText = value.ToString(CultureInfo.InvariantCulture).ToLowerInvariant();
                _modified = true;
            }
        }

        public string ServerCertificateHash
        {
            get => _serverCertificateHashAttribute.InnerText;
            set
            {
                if (string.Equals(ServerCertificateHash, value)) return;
                _serverCertificateHashAttribute.InnerText = value;
                _modified = true;
            }
        }

        public string AuthorizationServerAddress
        {
            get => _authorizationServerAddressNode.InnerText;
            set
            {
                if (string.Equals(AuthorizationServerAddress, value)) return;
                _authorizationServerAddressNode.InnerText = value;
                _modified = true;
            }
        }

        public string ClientRegistrationId
        {
            get => _clientRegistrationIdNode.InnerText;
            set
            {
                if (string.Equals(ClientRegistrationId, value)) return;
                _clientRegistrationIdNode.InnerText = value;
                _modified = true;
            }
        }

        /// <summary>
        /// Read-only; Convert.ToBoolean throws if the text is not true or false in some letter
        /// case.
        /// </summary>
        public bool InstalledAsAFailoverServer => Convert.ToBoolean(_installedAsAFailoverServerNode.InnerText, CultureInfo.InvariantCulture);

        /// <summary>
        /// Order matters: the path must be resolved before opening, and the document loaded before
        /// nodes are cached. A missing element along any mapped path makes the chained indexers hit
        /// null and throw, so such a file cannot be opened; a missing attribute only leaves its
        /// field null until its property is used.
        /// </summary>
        public RecorderConfigSettings(IFileService fileService, IRecorderResources oemRecorderResources)
        {
            _modified = false;
            _oemRecorderResources = oemRecorderResources;
            _fileService = fileService;
            RecorderConfigFileName = ResolveConfigFilePath();

            _doc = new XmlDocument();
            // Opened read-only and closed right after loading, so the file is not held open while
            // the settings object lives.
            using (var fs = _fileService.Open(RecorderConfigFileName, FileMode.Open, FileAccess.Read))
                _doc.Load(fs);

            _serverAddressNode = _doc["recorderconfig"]["server"]["address"];
            _serverPortNode = _doc["recorderconfig"]["server"]["webapiport"];
            _webServerPortNode = _doc["recorderconfig"]["webserver"]["port"];
            _driverServiceAlertEnabledNode = _doc["recorderconfig"]["driverservices"]["alert"]["enabled"];
            _driverServiceAlertPortNode = _doc["recorderconfig"]["driverservices"]["alert"]["port"];
            _driverServiceSMTPEnabledNode = _doc["recorderconfig"]["driverservices"]["smtp"]["enabled"];
            _driverServiceSMTPPortNode = _doc["recorderconfig"]["driverservices"]["smtp"]["port"];
            _encryptionEnabledAttribute = _doc["recorderconfig"]["webserver"]["encryption"].Attributes["enabled"];
            _certificateHashAttribute = _doc["recorderconfig"]["webserver"]["encryption"].Attributes["certificateHash"];
            _authorizationServerAddressNode = _doc["recorderconfig"]["server"]["authorizationserveraddress"];
            _clientRegistrationIdNode = _doc["recorderconfig"]["recorder"]["ClientRegistrationId"];
            _webApiPortNode = _doc["recorderconfig"]["webapi"]["port"];
            _webApiPublicUriNode = _doc["recorderconfig"]["webapi"]["publicUri"];
            _serverEncryptionEnabledAttribute = _doc["recorderconfig"]["recorder"]["serverEncryption"].Attributes["enabled"];
            _serverCertificateHashAttribute = _doc["recorderconfig"]["recorder"]["serverEncryption"].Attributes["certificateHash"];
            _installedAsAFailoverServerNode = _doc["recorderconfig"]["failoverserver"]["installedasfailoverserver"];
        }

        /// <summary>
        /// Does nothing when no setter changed a value; otherwise truncates and rewrites the file
        /// with the whole in-memory document, including parts not mapped to properties.
        /// </summary>
        public void SaveSettings()
        {
            if (!_modified) return;
            using (var fs = _fileService.Open(RecorderConfigFileName, FileMode.Create, FileAccess.Write))
            {
                _doc.Save(fs);
                // Cleared only after Save returns, so a failed write leaves the settings marked
                // modified.
                _modified = false;
            }
        }

        /// <summary>
        /// Prefers a copy of the config file inside a sibling VideoOS.Recorder.Service tree when
        /// the assembly runs from under a Corporate folder, and otherwise uses the path from the
        /// OEM resources.
        /// </summary>
        private string ResolveConfigFilePath()
        {
            var configFilePath = _oemRecorderResources.ConfigFilePath;
            try
            {
                var configFileName = Path.GetFileName(configFilePath);
                var executingDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // Strips the ancestor three levels up, plus its separator, leaving the last three
                // folder names; for C:\src\Corporate\Recorder\UAC\bin\Debug that ancestor is
                // C:\src\Corporate\Recorder and relativePath becomes UAC\bin\Debug.
                var relativePath = executingDirectory.Remove(0, Path.GetFullPath(Path.Combine(executingDirectory, @"..\..\..")).Length + 1);

                var runIndex = executingDirectory.IndexOf("\\Corporate\\", StringComparison.OrdinalIgnoreCase);
                // The folder must appear after the start of the path; in the example runIndex is 6
                // and the kept prefix is C:\src\Corporate, giving
                // C:\src\Corporate\VideoOS.Recorder.Service\UAC\bin\Debug plus the config file
                // name.
                if (runIndex > 0)
                {
                    var fullPath = Path.Combine(executingDirectory.Substring(0, runIndex + "\\Corporate".Length), "VideoOS.Recorder.Service", relativePath, configFileName);
                    if (_fileService.Exists(fullPath))
                    {
                        return fullPath;
                    }
                }
            }
            catch { }
            // Reached when no Corporate folder is found, the candidate file does not exist, or any
            // step above throws.
            return configFilePath;
        }
    }
}
