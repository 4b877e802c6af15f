/*
 * Loads the Event Server endpoint settings XML, first creating a default file when none exists. It
 * exposes four settings through a ConfigurationSettingsSection bound to the loaded document.
 * Callers construct an instance, change values through the Update and Set methods, then call
 * SaveSettings, which rewrites the file only if a setter ran. Missing elements are appended during
 * load so the setters have nodes to write into. Creation and save errors go to the caller's log
 * action, and save errors are also rethrown.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Diagnostics.CodeAnalysis;
using VideoOS.Common.EnvironmentServices;

namespace VideoOS.EventServer.Registrars
{
    internal sealed class ServiceConfigSettings
    {
        private readonly IFileService _fileService;
        private readonly XmlDocument _configurationDocument;
        private readonly string _configurationFileName;
        private readonly ConfigurationSettingsSection _configurationSetting;

        /// <summary>
        /// Receives the message, the reporting member's name and the exception; registrars route it
        /// into their own logging.
        /// </summary>
        private Action<string, string, Exception> _logAction;

        public ServiceConfigSettings(string configurationFileName, IFileService fileService, Action<string, string, Exception> logAction)
        {
            _logAction = logAction;
            _configurationFileName = configurationFileName;
            _fileService = fileService;

            _configurationDocument = new XmlDocument();
            // A failed creation is only logged. The open below may then create an empty file, and
            // Load throws an XmlException on it.
            if (!_fileService.Exists(_configurationFileName))
            {
                CreateConfigurationFile();
            }

            using (var stream = _fileService.Open(_configurationFileName, FileMode.OpenOrCreate, FileAccess.Read))
            {
                _configurationDocument.Load(stream);
            }

            // When the root element exists, the navigator moves onto it, so appended elements go
            // under eventserverconfig. The XPath lookups below are absolute and do not depend on
            // this position.
            var navigatorRoot = _configurationDocument.CreateNavigator().CreateNavigator();
            navigatorRoot.MoveToChild("eventserverconfig", "");

            var clientId = GetPathNavigator(navigatorRoot, "/eventserverconfig/ClientRegistrationId");
            var certificateHash = GetPathNavigator(navigatorRoot, "/eventserverconfig/CertificateHash");
            var certificateEnabled = GetPathNavigator(navigatorRoot, "/eventserverconfig/CertificateEnabled");
            var serverEndpointsHash = GetPathNavigator(navigatorRoot, "/eventserverconfig/ServerEndpointsCertificateHash");

            _configurationSetting = new ConfigurationSettingsSection(
                clientRegistrationIdNode: clientId,
                certificateHash: certificateHash,
                encryptionEnabledNode: certificateEnabled,
                serverCertificateHash: serverEndpointsHash);
        }

        /// <summary> Update the server endpoint with the certificate hash and if the certificate is valid. </summary>
        public void UpdateServerEndpoint(bool enabledCertificate, string certificateHash)
        {
            if (_configurationSetting != null)
            {
                _configurationSetting.CertificateHash = certificateHash;
                _configurationSetting.EncryptionEnabled = enabledCertificate;
            }
        }

        /// <summary> Update the web socket server endpoint with the certificate hash. </summary>
        public void UpdateWebSocketServerEndpoint(string certificateHash)
        {
            if (_configurationSetting != null)
            {
                _configurationSetting.ServerEndpointsCertificateHash = certificateHash;
            }
        }

        /// <summary> Get the client registration Id. </summary>
        public Guid? GetClientRegistrationId()
        {
            // The getter already turns unparsable text into Guid.Empty, and Empty or a missing
            // section both return null. For example, "abc" yields null, while a valid GUID string
            // yields that GUID.
            Guid? clientId = _configurationSetting?.ClientRegistrationId;
            if (clientId == null || clientId == Guid.Empty)
            {
                return null;
            }
            return _configurationSetting!.ClientRegistrationId;
        }

        /// <summary> Set the client registration Id. </summary>
        public void SetClientRegistrationId(Guid id)
        {
            // Rejecting Guid.Empty matters because GetClientRegistrationId treats Empty as no id
            // stored.
            if (id == Guid.Empty)
            {
                throw new ArgumentNullException("id cannot be Empty");
            }

            if (_configurationSetting != null)
            {
                _configurationSetting.ClientRegistrationId = id;
            }
        }

        /// <summary> Save the settings </summary>
        public void SaveSettings()
        {
            // Nothing is written unless a setter ran, so read-only uses leave the file alone.
            if (_configurationSetting.Modified)
            {
                try
                {
                    // FileMode.Create truncates the existing file, so the whole document is
                    // written back.
                    using (var stream = _fileService.Open(_configurationFileName, FileMode.Create, FileAccess.Write))
                    {
                        _configurationDocument.Save(stream);
                    }
                }
                catch (Exception e)
                {
                    // Logged and then rethrown, so callers still receive the original exception.
                    _logAction.Invoke(e.Message, nameof(SaveSettings), e);
                    throw;
                }
            }
        }

        /// <summary> Get the navigation path from the root navigator. </summary>
        private XPathNavigator GetPathNavigator(XPathNavigator navigatorRoot, string xPath)
        {
            XPathNavigator path;
            try
            {
                path = navigatorRoot.SelectSingleNode(xPath);
                if (path == null)
                {
                    // For "/eventserverconfig/CertificateHash" the split gives "",
                    // "eventserverconfig" and "CertificateHash". Index 2 is the element that is
                    // appended empty and then selected again.
                    string nodeName = xPath.Split(new[] { '/' })[2];
                    navigatorRoot.AppendChild("<" + nodeName + "></" + nodeName + ">");
                    path = navigatorRoot.SelectSingleNode(xPath);
                }
            }
            catch (Exception)
            {
                navigatorRoot.AppendChild(xPath);
                path = navigatorRoot.SelectSingleNode(xPath);
            }

            return path;
        }

        /// <summary> Create the configuration file and an empty configuration. </summary>
               [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        private void CreateConfigurationFile()
        {
            try
            {
                // Creates the parent folder first, so the file can be written even when the data
                // folder is new.
                new FileInfo(_configurationFileName)?.Directory?.Create();

                // Default content has every element present, with CertificateEnabled set to false
                // and the other elements holding only line breaks.
                _fileService.WriteAllText(_configurationFileName, String.Concat(
                    "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n",
                    "<eventserverconfig>\r\n",
                    "<ClientRegistrationId>\r\n",
                    "</ClientRegistrationId>\r\n",
                    "<CertificateHash>\r\n",
                    "</CertificateHash>\r\n",
                    "<CertificateEnabled>\r\n",
                    "false\r\n",
                    "</CertificateEnabled>\r\n",
                    "<ServerEndpointsCertificateHash>\r\n",
                    "</ServerEndpointsCertificateHash>\r\n",
                    "</eventserverconfig>"));
            }
            catch (Exception e)
            {
                // The error is swallowed after logging, and the constructor still goes on to open
                // and load the file.
                _logAction.Invoke($"Error creating EndpointSettings file {_configurationFileName}", nameof(CreateConfigurationFile), e);
            }
        }
    }
}
