/*
 * Plain holder pairing the loaded recorder config document and its relevant elements with the
 * parsed authorization server URI and client id; it has no logic or validation.
 */
using System;
using System.Xml;
using VideoOS.Common.Helper;

namespace Recorder.UACParts
{
    public class RegistrationParameters
    {
        public XmlDocument RecorderConfigXml { get; set; }
        public XmlElement AuthorizationServerAddressElement { get; set; }
        public XmlElement ClientIdElement { get; set; }
        public XmlElement ServerAddressElement { get; set; }
        public string RecorderConfigFileName { get; set; }

        public Uri AuthorizationServerAddress { get; set; }
        public Guid ClientId { get; set; }

    }
}
