/*
 * Data contracts for the service registration records returned over SOAP, each describing one
 * registered service with its type and instance GUIDs, URIs and endpoints. Contract namespaces and
 * member names are the wire names, so they must match exactly for deserialization to fill the
 * properties.
 */
using System;
using System.Runtime.Serialization;

namespace VideoOS.GatewayService.WebSocketProxy;

[DataContract(Name = "ServiceInfo", Namespace = "http://videoos.net/2/XProtectCSServiceRegistration")]
public class ServiceInfo
{
    [DataMember(Name = "description")]
    public string Description { get; set; }

    [DataMember(Name = "enabled")]
    public bool Enabled { get; set; }

    [DataMember(Name = "endpointdefinition")]
    public string Endpointdefinition { get; set; }

    [DataMember(Name = "endpoints")]
    public ServiceEndpoint[] Endpoints { get; set; }

    [DataMember(Name = "instance")]
    public Guid Instance { get; set; }

    [DataMember(Name = "name")]
    public string Name { get; set; }

    [DataMember(Name = "trusted")]
    public bool Trusted { get; set; }

    /// <summary>
    /// VmsAddressResolver compares this with a fixed GUID to pick the event server record.
    /// </summary>
    [DataMember(Name = "type")]
    public Guid Type { get; set; }

    /// <summary>
    /// VmsAddressResolver uses only the first entry; a null or empty array counts as no address.
    /// </summary>
    [DataMember(Name = "uri")]
    public string[] Uri { get; set; }
}

[DataContract(Name = "ServiceEndpoint", Namespace = "http://videoos.net/2/XProtectCSServiceRegistration")]
public class ServiceEndpoint
{
    [DataMember(Name = "authentication")]
    public string Authentication { get; set; }

    [DataMember(Name = "description")]
    public string Description { get; set; }

    [DataMember(Name = "name")]
    public string Name { get; set; }

    [DataMember(Name = "uri")]
    public string Uri { get; set; }
}
