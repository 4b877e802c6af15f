using System;

namespace VideoOS.Installer.Common.Utilities
{
    /// <summary>The Kerberos service principal name of the server behind a service address.</summary>
    public static class SpnFactory
    {
        /// <summary>"HOST/&lt;host&gt;", the local machine's name standing for localhost.</summary>
        public static string GetSpn(Uri serviceAddress)
        {
            string host = serviceAddress.IsLoopback ? Environment.MachineName : serviceAddress.Host;
            return "HOST/" + host;
        }
    }
}
