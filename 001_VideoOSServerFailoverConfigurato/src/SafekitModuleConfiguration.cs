/*
 * Reads the virtual cluster address from a safekit module's userconfig.xml. Load parses the file,
 * finds the virtual_addr element under a fixed path and wraps its addr attribute. A missing node
 * raises SafeKitVirtualAddressNotFoundException, which is declared here.
 */
using System;
using System.IO;
using System.Xml;
using Newtonsoft.Json;
using VideoOS.Utilities.Validation;

namespace VideoOS.Server.Failover.Configurator
{
    internal class SafekitModuleConfiguration
    {
        public string VirtualAddress { get; }
        
        public static SafekitModuleConfiguration Load(string path)
        {
            path.NullCheck();
            string fileContents = File.ReadAllText(path);
            XmlDocument xml = new XmlDocument();
            // A null resolver stops the document from fetching external DTDs or entities while
            // loading.
            xml.XmlResolver = null;
            xml.LoadXml(fileContents);
            // The path is evaluated from the document and must begin at a root element named safe;
            // any other root finds nothing.
            XmlNode node = xml.SelectSingleNode("safe/service/vip/interface_list/interface/real_interface/virtual_addr");
            if (node == null)
            {
                throw new SafeKitVirtualAddressNotFoundException();
            }
            return new SafekitModuleConfiguration(node.Attributes["addr"].Value);
        }

        private SafekitModuleConfiguration(string address)
        {
            VirtualAddress = address;
        }

        public class IdpSettings
        {
            [JsonProperty]
            public string Authority { get; private set; }
        
            private IdpSettings()
            { }
        }
    }
    
    [Serializable]
    public class SafeKitVirtualAddressNotFoundException : Exception
    {
        public SafeKitVirtualAddressNotFoundException() { }
        public SafeKitVirtualAddressNotFoundException(string message) : base(message) { }
        public SafeKitVirtualAddressNotFoundException(string message, Exception innerException) : base(message, innerException) { }
        protected SafeKitVirtualAddressNotFoundException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
