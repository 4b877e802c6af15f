// Stand-in for the server administration library's IIS set-up helpers (VideoOS.Server.Admin.Utilities: AccountInfo,
// AppPoolHelper, VirtualDirectory, AuthorizationTypes, SslFlags), as part 106 calls them. IIS can't be had here: the
// application pools and virtual directories are kept in the IIS stand-in's configuration file (IisConfiguration of
// VideoOS.Server.Admin.Iis); a virtual directory needs its website there. Pool identity and start mode are logged only.
using System;
using System.Linq;
using Microsoft.Web.Administration;

namespace VideoOS.Server.Admin.Utilities
{
    /// <summary>An account a service or application pool runs as.</summary>
    public class AccountInfo
    {
        public AccountInfo(string name, string password, bool isBuiltIn)
        {
            Name = name;
            Password = password;
            IsBuiltIn = isBuiltIn;
        }

        public string Name { get; }

        public string Password { get; }

        public bool IsBuiltIn { get; }
    }

    [Flags]
    public enum AuthorizationTypes
    {
        None = 0,
        Anonymous = 1,
        Basic = 2,
        Windows = 4,
        AnonymousOnly = 8
    }

    [Flags]
    public enum SslFlags
    {
        None = 0,
        Ssl = 8,
        SslNegotiateCert = 32,
        SslRequireCert = 64,
        Ssl128 = 256
    }

    public sealed class AppPoolHelper : IDisposable
    {
        private readonly ILog _log;

        public enum StartMode
        {
            OnDemand,
            AlwaysRunning
        }

        public AppPoolHelper(ILog log)
        {
            _log = log;
        }

        public void CreateApplicationPool(string name, AccountInfo account, bool enable32BitAppOnWin64, StartMode startupMode)
        {
            _log?.WriteDebugLog($"Creating application pool {name} as {account?.Name}, 32-bit: {enable32BitAppOnWin64}, start: {startupMode}");
            IisConfiguration.Update(c =>
            {
                if (!c.AppPools.Any(p => p.Name == name))
                {
                    c.AppPools.Add(new IisAppPool { Name = name });
                }
                return true;
            });
        }

        /// <summary>The pool, or null when IIS has none of that name.</summary>
        public ApplicationPool GetAppPool(string name) =>
            IisConfiguration.Update(c => c.AppPools.Any(p => p.Name == name) ? new ApplicationPool { Name = name } : null);

        public void DeleteApplicationPool(ApplicationPool appPool)
        {
            _log?.WriteDebugLog("Deleting application pool " + appPool.Name);
            IisConfiguration.Update(c => c.AppPools.RemoveAll(p => p.Name == appPool.Name));
        }

        public void Dispose()
        {
        }
    }

    /// <summary>An application (virtual directory) of a website.</summary>
    public class VirtualDirectory
    {
        private readonly string _websiteId;
        private readonly string _physicalPath;

        public VirtualDirectory(string websiteId, string appPoolName, string virtualPath, string physicalPath)
        {
            _websiteId = websiteId;
            _physicalPath = physicalPath;
            VirtualLocation = "/" + virtualPath.Trim('/');
        }

        public AuthorizationTypes Authorization { get; set; }

        public SslFlags SslSettings { get; set; }

        public string VirtualLocation { get; }

        /// <summary>Writes the directory to its website (replacing one of the same path).</summary>
        public void CommitChanges()
        {
            IisConfiguration.Update(c =>
            {
                var site = c.Site(_websiteId);
                site.Applications.RemoveAll(a => string.Equals(a.Path, VirtualLocation, StringComparison.OrdinalIgnoreCase));
                site.Applications.Add(new IisApplication { Path = VirtualLocation, PhysicalPath = _physicalPath, RequireSsl = (SslSettings & SslFlags.Ssl) != 0 });
                return true;
            });
        }

        public static void DeleteVirtualDirectory(string websiteId, string virtualPath)
        {
            string path = "/" + virtualPath.Trim('/');
            IisConfiguration.Update(c => c.Site(websiteId).Applications.RemoveAll(a => string.Equals(a.Path, path, StringComparison.OrdinalIgnoreCase)));
        }
    }
}
