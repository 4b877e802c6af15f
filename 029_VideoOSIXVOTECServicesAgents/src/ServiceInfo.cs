/*
 * A data contract for one registered service as returned by GetServices. Its members set no Order,
 * so the serializer writes them alphabetically. The lowercase property names are the element names
 * and must not be renamed.
 */
using System.Runtime.Serialization;

// ReSharper disable InconsistentNaming
namespace VideoOS.IXVOTEC.Services.Agents
{
    [DataContract(Name = "ServiceInfo", Namespace = "http://videoos.net/2/XProtectCSServiceRegistration")]
    public class ServiceInfo
    {
        [DataMember]
        public string description { get; set; }

        [DataMember]
        public bool enabled { get; set; }

        [DataMember]
        public string endpointdefinition { get; set; }

        /// <summary>
        /// The structured endpoints are kept separate from the plain uri strings. Those strings
        /// correspond to the uri array passed to RegisterServiceWithEndpoints.
        /// </summary>
        [DataMember]
        public ServiceEndpoint[] endpoints { get; set; }

        [DataMember]
        public System.Guid instance { get; set; }

        [DataMember]
        public string name { get; set; }

        [DataMember]
        public bool trusted { get; set; }

        [DataMember]
        public System.Guid type { get; set; }

        [DataMember]
        public string[] uri { get; set; }
    }
}
