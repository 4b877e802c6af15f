// Stands in for the host SDK (VideoOS.Platform.SDK): the stand-alone environment of a program that logs in to a
// management server itself. No server is contacted: the site of a server address is an item made from that address,
// and logging in records the credentials and makes that site the master site, so the program's own code runs.
using System;
using System.Linq;
using System.Net;
using VideoOS.Platform.Login;
using VideoOS.Platform.Util;

namespace VideoOS.Platform.SDK
{
    public static class Environment
    {
        public static bool Initialized { get; private set; }

        public static void Initialize()
        {
            Initialized = true;
            EnvironmentManager.Instance.EnvironmentType = EnvironmentType.Standalone;
        }

        /// <summary>The site item of the server at the address (a server item with no child sites).</summary>
        public static Item LoadSiteItem(bool secureOnly, Uri uri, CredentialCache credentialCache)
        {
            if (uri == null) throw new ArgumentNullException(nameof(uri));
            if (secureOnly && uri.Scheme != Uri.UriSchemeHttps) return null;
            var existing = Configuration.Instance.GetItemsByKind(Kind.Server).FirstOrDefault(i => i.FQID.ServerId.Uri.Authority == uri.Authority);
            if (existing != null) return existing;
            var serverId = new ServerId("XPCO", uri.Host, uri.Port, Guid.NewGuid());
            return new Item(new FQID(serverId, Guid.Empty, serverId.Id, FolderType.No, Kind.Server), uri.Host);
        }

        /// <summary>Adds the site to the configuration and keeps its credentials for the logins that follow.</summary>
        public static void AddServer(Item siteItem, CredentialCache credentialCache, bool secureOnly)
        {
            if (siteItem == null) throw new ArgumentNullException(nameof(siteItem));
            if (Configuration.Instance.GetItem(siteItem.FQID.ObjectId, siteItem.FQID.Kind) == null)
                Configuration.Instance.AddSystemItem(siteItem);
            var uri = siteItem.FQID.ServerId.Uri;
            var credential = credentialCache?.GetCredential(uri, "Negotiate") ?? credentialCache?.GetCredential(uri, "Basic") ?? CredentialCache.DefaultNetworkCredentials;
            LoginSettingsCache.AddLoginSettings(siteItem.FQID.ServerId, new LoginSettings(uri, credential, credentialCache?.GetCredential(uri, "Basic") != null));
        }

        /// <summary>Logs in to the added server at the address: it becomes the master and current site.</summary>
        public static void Login(Uri uri, bool secureOnly)
        {
            var site = Configuration.Instance.GetItemsByKind(Kind.Server).FirstOrDefault(i => i.FQID.ServerId.Uri.Authority == uri.Authority)
                ?? throw new InvalidOperationException("No server added for " + uri);
            EnvironmentManager.Instance.MasterSite = site.FQID;
            EnvironmentManager.Instance.CurrentSite = site.FQID;
            var settings = LoginSettingsCache.GetLoginSettings(site.FQID);
            if (string.IsNullOrEmpty(settings.Token)) settings.Token = Guid.NewGuid().ToString("N");
        }

        /// <summary>Reads the site's configuration again; the in-memory configuration is already current.</summary>
        public static void ReloadConfiguration(FQID siteFqid)
        {
            if (siteFqid == null) throw new ArgumentNullException(nameof(siteFqid));
            Configuration.Instance.RefreshConfiguration(siteFqid.Kind);
        }
    }
}

namespace VideoOS.Platform.SDK.UI
{
    /// <summary>The stand-alone environment's user interface part.</summary>
    public static class Environment
    {
        public static bool Initialized { get; private set; }
        public static void Initialize() { Initialized = true; }
    }
}

namespace VideoOS.Platform.SDK.Export
{
    /// <summary>The stand-alone environment's export part (the exporters are in VideoOS.Platform.Data).</summary>
    public static class Environment
    {
        public static bool Initialized { get; private set; }
        public static void Initialize() { Initialized = true; }
    }
}
