/*
 * Loads the failover XML configuration once, when the object is built, and keeps navigators on six
 * fixed element paths. Each path is exposed as a typed property that reads from and writes to the
 * in-memory document. The file location comes from GetFailoverConfigFilePath, which prefers a copy
 * found under a development folder layout and otherwise uses the resource-supplied path. Setters
 * mark the instance dirty only when the value really changes, and SaveSettings rewrites the whole
 * file only when it is dirty. RegistrationRequired compares an instance with candidate values, so
 * it must run before the setters overwrite them.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.Integration.Oem;
using System.Xml;
using System.Xml.XPath;

namespace Failover.UACParts
{
    public class FailoverConfigSettings
    {
        /// <summary>
        /// Set by any setter that changes a node and cleared only after a successful write in
        /// SaveSettings; this is what lets SaveSettings skip writing when nothing changed.
        /// </summary>
        private bool _modified;
        private readonly IFailoverServerResources _oemFailoverResources;
        private readonly IFileService _fileService;

        private XmlDocument _doc;
        /// <summary>
        /// Each navigator is null when its element is absent from the file. The matching getter
        /// then returns a default (empty string, 0 or false) and the setter does nothing, so a
        /// missing element is never created.
        /// </summary>
        private XPathNavigator _serverAddressNode;
        private XPathNavigator _serverPortNode;
        private XPathNavigator _authorizationServerAddressNode;
        private XPathNavigator _clientRegistrationIdNode;
        private XPathNavigator _encryptionEnabledNode;
        private XPathNavigator _secureEncryptionNode;

        /// <remarks>
        ///  Value is calculated by the constructor.
        /// </remarks>
        public string FailoverConfigPath { get; private set; }

        public string ServerHostName
        {
            get
            {
                if (_serverAddressNode == null)
                {
                    return "";
                }

                return _serverAddressNode.InnerXml;
            }

            // The comparison ignores case, so changing only the letter case (stored "rec01", new
            // "REC01") leaves both the document and the dirty flag untouched. Setting InnerXml
            // parses the value as markup rather than storing it as literal text.
            set
            {
                if (_serverAddressNode == null ||
                    String.Equals(ServerHostName, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                _serverAddressNode.InnerXml = value;
                _modified = true;
            }
        }

        public int ServerPort
        {
            get
            {
                if (_serverPortNode == null)
                {
                    return 0;
                }

                // The element text must be a plain integer. Text such as "" or "abc" makes Convert
                // throw FormatException, which callers of this getter have to handle.
                return Convert.ToInt32(_serverPortNode.InnerXml, CultureInfo.InvariantCulture);
            }

            set
            {
                if (_serverPortNode == null || ServerPort == value)
                {
                    return;
                }

                _serverPortNode.InnerXml = value.ToString(CultureInfo.InvariantCulture);
                _modified = true;
            }
        }

        public bool EncryptionEnabled
        {
            get
            {
                // Convert.ToBoolean accepts "true" or "false" in any letter case and throws
                // FormatException on any other text.
                return _encryptionEnabledNode != null &&
                       Convert.ToBoolean(_encryptionEnabledNode.InnerXml, CultureInfo.InvariantCulture);
            }

            set
            {
                if (_encryptionEnabledNode == null || EncryptionEnabled == value)
                {
                    return;
                }

                // Boolean.ToString yields "True" or "False", so the result is lowered to store
                // "true" or "false".
                _encryptionEnabledNode.InnerXml = value.ToString(CultureInfo.InvariantCulture).ToLowerInvariant();
                _modified = true;
            }
        }

        public string ServerCertificateHash
        {
            get
            {
                if (_secureEncryptionNode == null)
                {
                    return string.Empty;
                }

                return _secureEncryptionNode.InnerXml;
            }

            set
            {
                // Unlike the host and address setters, this comparison is ordinal, so a change in
                // letter case alone is written.
                if (_secureEncryptionNode == null ||
                    string.Equals(_secureEncryptionNode.InnerXml, value, StringComparison.Ordinal))
                {
                    return;
                }

                // A null value is stored as an empty element.
                var trimmed = value ?? string.Empty;
                _secureEncryptionNode.InnerXml = trimmed;
                _modified = true;
            }
        }

        public string ClientRegistrationId
        {
            get
            {
                if (_clientRegistrationIdNode == null)
                {
                    return "";
                }

                return _clientRegistrationIdNode.InnerXml;
            }

            set
            {
                if (_clientRegistrationIdNode == null ||
                    String.Equals(ClientRegistrationId, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                _clientRegistrationIdNode.InnerXml = value;
                _modified = true;
            }
        }

        public string AuthorizationServerAddress
        {
            get
            {
                if (_authorizationServerAddressNode == null)
                {
                    return "";
                }

                return _authorizationServerAddressNode.InnerXml;
            }

            set
            {
                if (_authorizationServerAddressNode == null ||
                    String.Equals(AuthorizationServerAddress, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                _authorizationServerAddressNode.InnerXml = value;
                _modified = true;
            }
        }

        /// <summary>
        /// Open and parse errors are not caught here. Whatever the file service throws, and
        /// XmlException for malformed content, reach the caller; UpdateSettings handles only the
        /// XmlException.
        /// </summary>
        public FailoverConfigSettings(IFileService fileService, IFailoverServerResources oemFailoverResources)
        {
            _modified = false;
            _oemFailoverResources = oemFailoverResources;
            _fileService = fileService;
            FailoverConfigPath = GetFailoverConfigFilePath();
            _doc = new XmlDocument();
            using (Stream stream = _fileService.Open(FailoverConfigPath, FileMode.Open, FileAccess.Read))
            {
                _doc.Load(stream);
            }

            // All paths are absolute from the root element, so a file whose root is not
            // recorderfailoverconfig yields only null navigators.
            var root = _doc.CreateNavigator().CreateNavigator();
            _clientRegistrationIdNode = root.SelectSingleNode("/recorderfailoverconfig/failoverservice/ClientRegistrationId");
            _serverAddressNode = root.SelectSingleNode("/recorderfailoverconfig/server/address");
            _serverPortNode = root.SelectSingleNode("/recorderfailoverconfig/server/port");
            _authorizationServerAddressNode = root.SelectSingleNode("/recorderfailoverconfig/server/authorizationserveraddress");
            _encryptionEnabledNode = root.SelectSingleNode("/recorderfailoverconfig/server/SecureCommunicationEnabled");
            _secureEncryptionNode = root.SelectSingleNode("/recorderfailoverconfig/server/CertificateHash");
        }

        private string GetFailoverConfigFilePath()
        {
            var configPath = _oemFailoverResources.ConfigFilePath;

            // Looks for failover.config in the same folder structure relative to another solution folder.
            // This is so one could 'Install' into a development folder instead of the default 'Program Files'
            // and have the settings that the user selects, point to the same file used when debugging in Visual Studio
            try
            {
                var configFileName = Path.GetFileName(configPath);

                var assemblyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (assemblyLocation != null)
                {
                    // Example: an assembly in C:\src\Corporate\Tray\bin\Release gives the solution
                    // directory C:\src\Corporate and the relative part Tray\bin\Release. The
                    // candidate is then C:\src\Corporate, the service folder, Tray\bin\Release and
                    // the config file name, used only if that file exists.
                    var solutionDirectory = new DirectoryInfo(Path.GetFullPath(Path.Combine(assemblyLocation, @"..\..\..")));
                    var relativePathUnderSolution = assemblyLocation.Remove(0, solutionDirectory.FullName.Length + 1);

                    var indexComponents = assemblyLocation.IndexOf(@"\Corporate\", StringComparison.OrdinalIgnoreCase);
                    if (indexComponents > 0)
                    {
                        var componentsParent = assemblyLocation.Substring(0, indexComponents + @"\Corporate".Length);
                        if (configFileName != null)
                        {
                            string failoverConfigFile = Path.Combine(componentsParent, @"VideoOS.Recorder.Failover.Service", relativePathUnderSolution, configFileName);
                            if (_fileService.Exists(failoverConfigFile))
                            {
                                return failoverConfigFile;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Ignore exceptions
            }

            // Reached when the assembly path has no \Corporate\ segment after its first character,
            // when the candidate file does not exist, or when any step above threw and the
            // exception was swallowed.
            return configPath;
        }

        /// <summary>
        /// Determine whether the settings will require the Management Server to
        /// re-register this Failover Re0cording Server.
        /// </summary>
        /// <param name="oldSettings"></param>
        /// <param name="newHostName"></param>
        /// <param name="portNumber"></param>
        /// <returns>True if the new settings will require the recording to be re-registered</returns>
        public static bool RegistrationRequired(FailoverConfigSettings oldSettings, string newHostName, int portNumber)
        {
            if (oldSettings == null)
            {
                throw new ArgumentNullException(nameof(oldSettings));
            }

            if (newHostName == null)
            {
                throw new ArgumentNullException(nameof(newHostName));
            }

            // The new host name is trimmed but the stored one is not, and letters compare without
            // case. Stored "rec01" with port 7563 against " REC01 " with 7563 gives false; the
            // same host with port 7564 gives true.
            return !oldSettings.ServerHostName.Equals(newHostName.Trim(),
                StringComparison.OrdinalIgnoreCase) ||
                   !(oldSettings.ServerPort == portNumber);
        }

        public bool SaveSettings()
        {
            // Write only if we have some unsaved changes
            if (_modified)
            {
                // FileMode.Create truncates the existing file before the document is written. An
                // exception from opening or saving propagates and leaves _modified set, so a later
                // call writes again.
                using (Stream stream = _fileService.Open(FailoverConfigPath, FileMode.Create, FileAccess.Write))
                {
                    _doc.Save(stream);
                    _modified = false;
                }
            }

            // The result is always true; failures show up only as exceptions.
            return true;
        }
    }
}
