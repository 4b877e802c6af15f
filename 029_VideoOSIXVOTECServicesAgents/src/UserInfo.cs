/*
 * A data contract for the GetUserInfo reply. Order puts name before sid on the wire, and the
 * lowercase property names are the element names.
 */
using System.Runtime.Serialization;

// ReSharper disable InconsistentNaming
namespace VideoOS.IXVOTEC.Services.Agents
{
    [DataContract(Namespace = "http://videoos.net/2/XProtectCSServerCommand")]
    internal class UserInfo
    {
        [DataMember(Order = 0)] public string name { get; set; }

        [DataMember(Order = 1)] public string sid { get; set; }
    }
}
