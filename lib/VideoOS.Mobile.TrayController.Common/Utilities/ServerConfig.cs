using System;
using System.Xml;

namespace VideoOS.Mobile.TrayController.Common.Utilities
{
    public enum ConnectionType
    {
        HTTP,
        HTTPS
    }

    /// <summary>
    /// The mobile server's settings file (VideoOS.MobileServer.Service.exe.config): attributes of elements named by XPath.
    /// </summary>
    public interface IServerConfig
    {
        string ConfigFilePath { get; }

        /// <summary> The attribute's value, null when the element or attribute is absent. </summary>
        string GetValueFromConfigFile(string xmlNodeName, string attributeName);

        /// <summary> Writes the attribute and saves the file; false when the element is absent. </summary>
        bool SetValueInConfigFile(string xmlNodeName, string attributeName, string value);

        /// <summary> scheme://ip:port of the management server, and the element it is kept in. </summary>
        string GetManagementServerAddressFromConfig(out string configXmlNodeName);

        string GetServiceId();
    }

    public class ServerConfig : IServerConfig
    {
        public const string ManagementServerAddressNode = "configuration/ManagementServer/Address";
        public const string IdentificationNode = "configuration/ServerSettings/Identification";

        public static IServerConfig Instance { get; private set; }

        /// <summary> Points Instance at a settings file. </summary>
        public static void Init(string configFilePath)
        {
            Instance = new ServerConfig(configFilePath);
        }

        public ServerConfig(string configFilePath)
        {
            ConfigFilePath = configFilePath;
        }

        public string ConfigFilePath { get; }

        public string GetValueFromConfigFile(string xmlNodeName, string attributeName)
        {
            var element = Load().SelectSingleNode(xmlNodeName) as XmlElement;
            return element != null && element.HasAttribute(attributeName) ? element.GetAttribute(attributeName) : null;
        }

        public bool SetValueInConfigFile(string xmlNodeName, string attributeName, string value)
        {
            var document = Load();
            var element = document.SelectSingleNode(xmlNodeName) as XmlElement;
            if (element == null)
                return false;
            element.SetAttribute(attributeName, value);
            document.Save(ConfigFilePath);
            return true;
        }

        public string GetManagementServerAddressFromConfig(out string configXmlNodeName)
        {
            configXmlNodeName = ManagementServerAddressNode;
            return new UriBuilder(GetValueFromConfigFile(ManagementServerAddressNode, "Scheme"), GetValueFromConfigFile(ManagementServerAddressNode, "Ip"),
                Convert.ToInt32(GetValueFromConfigFile(ManagementServerAddressNode, "Port"))).Uri.ToString();
        }

        public string GetServiceId()
        {
            return GetValueFromConfigFile(IdentificationNode, "ServiceId");
        }

        private XmlDocument Load()
        {
            var document = new XmlDocument { PreserveWhitespace = true };
            document.Load(ConfigFilePath);
            return document;
        }
    }

    /// <summary> One attribute of the settings file to change, with the value to restore on rollback. </summary>
    public class MetaChannelSetting<T>
    {
        public ConnectionType ConnectionType { get; set; }
        public string ConfigXmlNodeName { get; set; }
        public string ConfigXmlAttributeKey { get; set; }
        public T OldValue { get; set; }
        public T NewValue { get; set; }
    }

    /// <summary> The certificates of an http.sys rebinding. </summary>
    public class EditCertificateTransactionData
    {
        public string OldCertificateThumbprint { get; set; }
        public string NewCertificateThumbprint { get; set; }
    }
}
