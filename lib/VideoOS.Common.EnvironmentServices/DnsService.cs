/*
 * Forwards host-name lookups to System.Net.Dns behind IDnsService so code can be given another
 * resolver, with nothing added in between.
 */
using System.Net;

namespace VideoOS.Common.EnvironmentServices
{
    /// <summary>Name resolution behind an interface.</summary>
    public interface IDnsService
    {
        string GetHostName();
        IPHostEntry GetHostEntry(string hostNameOrAddress);
    }

    public class DnsService : IDnsService
    {
        public string GetHostName() => Dns.GetHostName();
        public IPHostEntry GetHostEntry(string hostNameOrAddress) => Dns.GetHostEntry(hostNameOrAddress);
    }
}
