/*
 * Settable holder for registration inputs: the loaded server config XML, the elements holding the
 * authorization address, client id and server address, the file name and the parsed values.
 */
using System;
using System.Xml;

namespace VideoOS.Server.CertificateRegistration
{
    public class RegistrationParameters
    {
        public XmlDocument ServerConfigXml { get; set; }
        public XmlElement AuthorizationServerAddressElement { get; set; }
        public XmlElement ClientIdElement { get; set; }
        public XmlElement ServerAddressElement { get; set; }
        public string ServerConfigFileName { get; set; }
        public Uri AuthorizationServerAddress { get; set; }
        public Guid ClientId { get; set; }
    }
}
