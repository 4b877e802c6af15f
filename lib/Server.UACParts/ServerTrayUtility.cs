using System.IO;
using VideoOS.Server.Admin.Utilities;

namespace Server.UACParts
{
    /// <summary>Where the management server's IIS applications keep their configuration.</summary>
    public static class ServerTrayUtility
    {
        /// <summary>web.config of the /ManagementServer application of the configured website.</summary>
        public static string ResolveManagementServerWebConfig(IisHelper iisHelper) =>
            Path.Combine(iisHelper.GetPhysicalPath(IisHelper.ConfiguredWebSiteId, "/ManagementServer"), "web.config");

        /// <summary>web.config of the /ReportServer application of the configured website.</summary>
        public static string ResolveReportServerWebConfig(IisHelper iisHelper) =>
            Path.Combine(iisHelper.GetPhysicalPath(IisHelper.ConfiguredWebSiteId, "/ReportServer"), "web.config");
    }

    /// <summary>The accounts IIS runs the management server's application pools as.</summary>
    public class IisAccountUtility
    {
        /// <summary>The virtual account of a pool running as ApplicationPoolIdentity: "IIS AppPool\&lt;pool name&gt;".</summary>
        public string GetAccountUser(string appPoolName) => @"IIS AppPool\" + appPoolName;
    }
}
