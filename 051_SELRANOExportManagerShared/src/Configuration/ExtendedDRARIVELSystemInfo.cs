/*
 * Connects the process to a video management system site and searches its item tree. The
 * constructor initialises the platform SDK environments. Connect must run before any lookup so the
 * site and its child sites are registered and logged in; it stores the credentials that
 * AddUriToCache later adds for each server. Lookups walk the items that the platform configuration
 * returns for a kind, descending through server and folder nodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using VideoOS.Platform;
using VideoOS.Platform.Login;

namespace SELRANO.ExportManager.Shared.Configuration
{

    /// <summary>
    /// Detailed XProtect item class, which also keeps internal items for accessing various XProtect objects
    /// in the item hierarchy.
    /// </summary>
    public class ExtendedDRARIVELSystemInfo
    {
        private bool isConnected = false;
        private string serverAddress = "";
        private string authentificationType = "Negotiate";
        private string username = "";
        private string password = "";

        private CredentialCache _credentialCache;

        public ExtendedDRARIVELSystemInfo()
        {
            VideoOS.Platform.SDK.Environment.Initialize();
            VideoOS.Platform.SDK.UI.Environment.Initialize();
            VideoOS.Platform.SDK.Export.Environment.Initialize();
        }

        /// <summary>
        /// Stores the address and credentials, which LoginToMultiSiteCalbeviaServer and
        /// AddUriToCache read, then returns whether login succeeded and also keeps that result in
        /// isConnected.
        /// </summary>
        public bool Connect(string serverAddress, string userName, string password, string authenticationType)
        {
            this.username = userName;
            this.password = password;
            this.serverAddress = serverAddress;
            this.authentificationType = authenticationType;

            isConnected = LoginToMultiSiteCalbeviaServer();

            return isConnected;
        }

        /// <summary>
        /// Returns the credential cache for the server connection.
        /// Example of use: MyDRARIVELSystemInfo.CredentialCache.  
        /// </summary>
        public CredentialCache CredentialCache
        {
            get { return _credentialCache; }
            set { _credentialCache = value; }
        }

        private bool LoginToMultiSiteCalbeviaServer()
        {
            try
            {
                if (!serverAddress.StartsWith("http://") && !serverAddress.StartsWith("https://"))
                {
                    serverAddress = "http://" + serverAddress;
                }

                Uri serverUri = new Uri(serverAddress);

                _credentialCache = Util.BuildCredentialCache(serverUri, username, password, authentificationType);

                var siteItem = VideoOS.Platform.SDK.Environment.LoadSiteItem(false, serverUri, _credentialCache);

                if (siteItem == null)
                {
                    return false;
                }

                AddSite(siteItem, _credentialCache);

                if (siteItem.HasChildren == HasChildren.No)
                {
                    foreach (Item fedSite in siteItem.GetChildren())
                    {
                        AddSite(fedSite, _credentialCache);
                    }
                }

                VideoOS.Platform.SDK.Environment.Login(serverUri, false);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Add the site to the known list (used in other how we search for items etc)
        /// </summary>
        /// <param name="parent">site to be added</param>
        /// <param name="credentialCache">cache that is used when communicating with the servers to verify identity (if external), default as windows</param>
        private void AddSite(Item parent, CredentialCache credentialCache)
        {
            // Credentials for every server in this subtree are added before AddServer, and the
            // recursion below then registers each child site the same way.
            AddUriToCache(credentialCache, parent);
            VideoOS.Platform.SDK.Environment.AddServer(parent, credentialCache, false);

            foreach (Item fedSite in parent.GetChildren())
            {
                AddSite(fedSite, credentialCache);
            }
        }
        /// <summary>
        /// Adds one credential for each server URI in the whole subtree. Because AddSite calls this
        /// again for each child, the same URI is reached more than once. CredentialCache.Add throws
        /// ArgumentException for a URI and scheme pair already present, and swallowing it here
        /// makes those repeats harmless.
        /// </summary>
        private void AddUriToCache(CredentialCache cc, Item item)
        {
            try
            {
                cc.Add(item.FQID.ServerId.Uri, authentificationType, new NetworkCredential(username, password));
            }
            catch (Exception)
            {
            }
            foreach (Item subItem in item.GetChildren())
            {
                AddUriToCache(cc, subItem);
            }
        }


        public Item GetItemById(Guid itemid, Guid kind)
        {
            return VideoOS.Platform.Configuration.Instance.GetItem(itemid, kind);
        }
        /// <summary>
        /// Compares names case-insensitively with both sides trimmed and returns the first match in
        /// walk order, or null. It uses the same walk as GetAllItemsOfKind but without removing
        /// duplicates.
        /// </summary>
        public Item GetItemByName(string itemname, Guid kind)
        {
            foreach (Item item in FindAllItemsOfKind(VideoOS.Platform.Configuration.Instance.GetItemsByKind(kind), kind))
            {
                if (item.Name.ToLower().Trim().Equals(itemname.ToLower().Trim()))
                { return item; }
            }
            return null;
        }


        /// <summary>
        /// An item reachable through several folders appears only once, in first-seen order.
        /// </summary>
        public List<Item> GetAllItemsOfKind(Guid kind)
        {
            return RemoveDuplicates(FindAllItemsOfKind(VideoOS.Platform.Configuration.Instance.GetItemsByKind(kind), kind));
        }

        /// <summary>
        /// A leaf item is kept when its kind matches. A folder item is descended only when it is a
        /// server, a generic folder or of the searched kind, so other folder kinds and everything
        /// below them are skipped.
        /// </summary>
        private static List<Item> FindAllItemsOfKind(List<Item> folders, Guid kind)
        {
            List<Item> allCameras = new List<Item>();
            foreach (Item folder in folders)
            {
                if (folder.FQID.FolderType == FolderType.No)
                {
                    if (folder.FQID.Kind == kind)
                        allCameras.Add(folder);
                }
                else
                {
                    if (folder.FQID.Kind == Kind.Server || folder.FQID.Kind == kind || folder.FQID.Kind == Kind.Folder)
                        allCameras.AddRange(FindAllItemsOfKind(folder.GetChildren(), kind));
                }
            }
            return allCameras;
        }

        /// <summary>
        /// Looks up each id with the speaker kind and drops ids that return null; the order follows
        /// the input list.
        /// </summary>
        internal List<Item> getItemsByIdList(List<Guid> ids)
        {
            List<Item> lItems = new List<Item>();
            foreach (Guid id in ids)
            {
                Item item = VideoOS.Platform.Configuration.Instance.GetItem(id, Kind.Speaker);
                if (item != null)
                {
                    lItems.Add(item);
                }
            }
            return lItems;
        }

        /// <summary>
        /// Uses the same walk as FindAllItemsOfKind with the kind fixed to cameras.
        /// </summary>
        private static List<Item> FindAllCameras(List<Item> folders)
        {
            List<Item> allCameras = new List<Item>();
            foreach (Item folder in folders)
            {
                if (folder.FQID.FolderType == FolderType.No)
                {
                    if (folder.FQID.Kind == Kind.Camera)
                        allCameras.Add(folder);
                }
                else
                {
                    if (folder.FQID.Kind == Kind.Server || folder.FQID.Kind == Kind.Camera || folder.FQID.Kind == Kind.Folder)
                        allCameras.AddRange(FindAllCameras(folder.GetChildren()));
                }
            }
            return allCameras;
        }

        /// <summary>
        /// Keeps the first item for each FQID.ObjectId; the hashtable value only marks an id as
        /// seen.
        /// </summary>
        private static List<Item> RemoveDuplicates(List<Item> list)
        {
            Hashtable idHash = new Hashtable();
            List<Item> result = new List<Item>();

            foreach (Item item in list)
            {
                if (idHash[item.FQID.ObjectId] == null)
                {
                    idHash[item.FQID.ObjectId] = "AllReadyAdded";
                    result.Add(item);
                }
            }
            return result;
        }
    }
}
