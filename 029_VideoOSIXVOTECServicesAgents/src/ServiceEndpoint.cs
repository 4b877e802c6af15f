/*
 * A data contract for one endpoint of a registered service, carried in ServiceInfo.endpoints. No
 * Name is set on the members, so the lowercase property names are the element names and renaming
 * one changes the wire format.
 */
using System.Runtime.Serialization;

// ReSharper disable InconsistentNaming
namespace VideoOS.IXVOTEC.Services.Agents
{
    [DataContract(Name = "ServiceEndpoint", Namespace = "http://videoos.net/2/XProtectCSServiceRegistration")]
    public class ServiceEndpoint
    {
        [DataMember]
        public string authentication { get; set; }

        [DataMember]
        public string description { get; set; }

        [DataMember]
        public string name { get; set; }

        [DataMember]
        public string uri { get; set; }
    }
}
