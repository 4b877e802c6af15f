/*
 * Data contracts for the Login reply. Order fixes the element sequence on the wire, so Token,
 * RegistrationTime and TimeToLive must keep the server's order.
 */
using System.Runtime.Serialization;

// ReSharper disable InconsistentNaming
namespace VideoOS.IXVOTEC.Services.Agents
{
    [DataContract(Namespace = "http://videoos.net/2/XProtectCSServerCommand")]
    internal class LoginInfo
    {
        [DataMember(Order = 0)] public string Token { get; set; }

        [DataMember(Order = 1)] public System.DateTime RegistrationTime { get; set; }

        [DataMember(Order = 2)] public TimeDuration TimeToLive { get; set; }
    }

    /// <summary>
    /// Holds the time to live as a single long wrapped in its own contract type. Converting it to a
    /// TimeSpan is left to callers.
    /// </summary>
    [DataContract(Namespace = "http://videoos.net/2/XProtectCSServerCommand")]
    internal class TimeDuration
    {
        [DataMember(Order = 0)] public long MicroSeconds { get; set; }
    }
}
