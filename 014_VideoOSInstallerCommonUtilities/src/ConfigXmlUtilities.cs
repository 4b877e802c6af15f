/*
 * Reads and edits values in an XML configuration file: the version element, the client token
 * timeout, and nodes at XPath locations the caller gives. Most operations come in pairs. A path
 * overload loads the file, delegates to an XmlDocument overload, and saves when something changed,
 * so the document overloads also work on a document that is already loaded. Readers fall back to
 * fixed defaults, or to a new GUID, when a node is missing.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;

namespace VideoOS.Installer.Common.Utilities
{
    public static class ConfigXmlUtilities
    {
        /// <summary>
        /// The save sits in a finally block, so the file is written back even when the version
        /// fails to parse. The parse exception still reaches the caller.
        /// </summary>
        public static void UpdateConfigFileVersion(string configFilePath, string version)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(configFilePath);

            try
            {
                UpdateConfigFileVersion(doc, version);
            }
            finally
            {
                doc.Save(configFilePath);
            }
        }

        /// <summary>
        /// Takes the version from the PRODUCTVERSION session property. A parse failure is logged to
        /// the session instead of thrown, and the file is then saved anyway; other exceptions
        /// propagate with no save.
        /// </summary>
        public static void UpdateConfigFileVersion(string configFilePath, ISession session)
        {
            if (session == null)
                throw new ArgumentNullException(nameof(session));

            XmlDocument doc = new XmlDocument();
            doc.Load(configFilePath);
            string productVersion = session["PRODUCTVERSION"];

            try
            {
                UpdateConfigFileVersion(doc, productVersion);
            }
            catch (ConfigXmlParseVersionFailedException ex)
            {
                session.Log(ex.Message);
            }

            doc.Save(configFilePath);
        }

        public static void UpdateConfigFileVersion(XmlDocument doc, string version)
        {
            Match productVersion = Regex.Match(version, @"^(?<Major>\d+)\.(?<Minor>\d+)(?<Revision>[a-z])?$", RegexOptions.IgnoreCase);
            if (!productVersion.Success)
                throw new ConfigXmlParseVersionFailedException(string.Format(CultureInfo.InvariantCulture, "UpdateConfigFileVersion(): Product version could not be parsed corretly. Product version '{0}'", version));

            string buildNumber = "0";

            string revisionNumber = "0";
            if (productVersion.Groups["Revision"].Success)
                revisionNumber = (char.ToLowerInvariant(productVersion.Groups["Revision"].Value[0]) - 'a' + 1).ToString(CultureInfo.InvariantCulture);

            string configFileVersion = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}", productVersion.Groups["Major"].Value, productVersion.Groups["Minor"].Value, buildNumber, revisionNumber);

            // The version element must be a direct child of the root element.
            XmlNode versionNode = doc.DocumentElement.SelectSingleNode("version");
            versionNode.InnerText = configFileVersion;
        }

        public static string GetVersionOfConfigFile(string configFilePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(configFilePath);
            return GetVersionOfConfigFile(doc);
        }

        /// <summary>
        /// Returns "0.0" when the root has no version child.
        /// </summary>
        public static string GetVersionOfConfigFile(XmlDocument doc)
        {
            string version;
            XmlNode versionNode = doc.DocumentElement.SelectSingleNode("version");
            if (versionNode != null)
                version = versionNode.InnerText;
            else version = "0.0";
            return version;
        }

        public static string GetClientTokenTimeout(string configFilePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(configFilePath);
            return GetClientTokenTimeout(doc);
        }

        /// <summary>
        /// The XPath begins with //, so it searches the whole document even though it is called on
        /// the root element. The string "240" is returned when no such node exists.
        /// </summary>
        internal static string GetClientTokenTimeout(XmlDocument doc)
        {
            string tokenTimeout;
            XmlNode tokenTimeoutNode = doc.DocumentElement.SelectSingleNode("//server/tokentimeout/client");
            if (tokenTimeoutNode != null)
                tokenTimeout = tokenTimeoutNode.InnerText;
            else tokenTimeout = "240";
            return tokenTimeout;
        }

        public static void SetAuthorizationServerAddress(string configFilePath, string nodePath, string authorizationServerAddress)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(configFilePath);
            SetAuthorizationServerAddress(doc, nodePath, authorizationServerAddress).Save(configFilePath);
        }

        /// <summary>
        /// nodePath is evaluated from the document node. The same document is returned so the path
        /// overload can chain Save onto it.
        /// </summary>
        public static XmlDocument SetAuthorizationServerAddress(XmlDocument doc, string nodePath, string authorizationServerAddress)
        {
            doc.SelectSingleNode(nodePath).InnerText = authorizationServerAddress;
            return doc;
        }

        public static void UpdateClientRegistrationId(string configFilePath, string nodePath, string id)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(configFilePath);
            UpdateClientRegistrationId(doc, nodePath, id).Save(configFilePath);
        }

        public static XmlDocument UpdateClientRegistrationId(XmlDocument doc, string nodePath, string id)
        {
            doc.SelectSingleNode(nodePath).InnerText = id;
            return doc;
        }

        public static string GetClientRegistrationId(string configFilePath, string nodePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(configFilePath);
            return GetClientRegistrationId(doc, nodePath);
        }

        /// <summary>
        /// When the node is missing or empty, this returns a fresh GUID without writing it. Each
        /// call then gives a different value until UpdateClientRegistrationId stores one.
        /// </summary>
        public static string GetClientRegistrationId(XmlDocument doc, string nodePath)
        {
            var registrationIdNode = doc.DocumentElement.SelectSingleNode(nodePath);
            if (registrationIdNode != null && !string.IsNullOrEmpty(registrationIdNode.InnerText))
                return registrationIdNode.InnerText;

            return Guid.NewGuid().ToString();
        }
    }
}
