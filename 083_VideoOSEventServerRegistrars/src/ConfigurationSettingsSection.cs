/*
 * Wraps four element navigators from the Event Server endpoint settings XML and exposes them as
 * typed values: a client registration GUID, an encryption flag and two certificate hashes. Getters
 * tolerate a missing node by returning Guid.Empty, false or an empty string. Setters write the
 * node's inner XML directly and raise Modified, which ServiceConfigSettings checks before it saves
 * the document.
 */
using System;
using System.Globalization;
using System.Xml.XPath;

namespace VideoOS.EventServer.Registrars
{
    internal sealed class ConfigurationSettingsSection
    {
        /// <summary>
        /// Set by every setter even when the new value equals the old one, and never cleared, so
        /// one instance covers one load, edit and save cycle.
        /// </summary>
        private bool _modified;
        private readonly XPathNavigator _clientRegistrationIdNode;
        private readonly XPathNavigator _encryptionEnabledNode;
        private readonly XPathNavigator _certificateHash;
        private readonly XPathNavigator _serverCertificateHash;

        public bool Modified => _modified;

        public Guid ClientRegistrationId
        {
            get
            {
                // Blank or unparsable text yields Guid.Empty instead of throwing, so callers treat
                // Empty as "no id stored".
                if (_clientRegistrationIdNode != null && Guid.TryParse(_clientRegistrationIdNode.InnerXml, out Guid savedId))
                {
                    return savedId;
                }

                return Guid.Empty;
            }

            set
            {
                _clientRegistrationIdNode.InnerXml = value.ToString();
                _modified = true;
            }
        }

        public bool EncryptionEnabled
        {
            get => _encryptionEnabledNode != null && Convert.ToBoolean(_encryptionEnabledNode.InnerXml, CultureInfo.InvariantCulture);

            set
            {
                // bool.ToString gives "True" or "False"; lowercasing stores "true" or "false",
                // which Convert.ToBoolean in the getter also accepts.
                _encryptionEnabledNode.InnerXml = value.ToString(CultureInfo.InvariantCulture).ToLowerInvariant();
                _modified = true;
            }
        }

        public string CertificateHash
        {
            get => _certificateHash != null && !string.IsNullOrEmpty(_certificateHash.InnerXml)
                ? _certificateHash.InnerXml
                : string.Empty;

            set
            {
                // Whitespace-only input such as "  " is stored as an empty element, so the getter
                // then returns string.Empty.
                if (string.IsNullOrWhiteSpace(value))
                {
                    value = string.Empty;
                }

                _certificateHash.InnerXml = value;
                _modified = true;
            }
        }

        /// <summary>
        /// Derived rather than stored: true exactly when the server endpoints hash element exists
        /// and holds any text.
        /// </summary>
        public bool WebSocketEncryptionEnabled => _serverCertificateHash != null && !string.IsNullOrEmpty(_serverCertificateHash.InnerXml);

        public string ServerEndpointsCertificateHash
        {
            get => _serverCertificateHash?.InnerXml ?? String.Empty;
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    value = string.Empty;
                }

                _serverCertificateHash.InnerXml = value;
                _modified = true;
            }
        }

        /// <summary>
        /// Parameter order differs from field order, with certificateHash before
        /// encryptionEnabledNode, so callers pass named arguments.
        /// </summary>
        public ConfigurationSettingsSection(XPathNavigator clientRegistrationIdNode,
            XPathNavigator certificateHash,
            XPathNavigator encryptionEnabledNode,
            XPathNavigator serverCertificateHash)
        {
            _clientRegistrationIdNode = clientRegistrationIdNode;
            _encryptionEnabledNode = encryptionEnabledNode;
            _certificateHash = certificateHash;
            _serverCertificateHash = serverCertificateHash;
        }
    }
}
