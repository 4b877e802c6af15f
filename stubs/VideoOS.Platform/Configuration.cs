// Stands in for the host SDK (VideoOS.Platform.Configuration): the host's configuration, kept in memory.
// Holds system items (cameras, servers, folders) added by the host, and each plug-in's own item
// configurations by plug-in id, kind and object id, with their parent/child links. Plug-in item configurations
// are stored and handed out as copies, so an edit counts only once it is saved.
using System;
using System.Collections.Generic;
using System.Linq;

namespace VideoOS.Platform
{
    public enum ItemHierarchy { SystemDefined, UserDefined, Both }

    public class Configuration
    {
        private static Configuration _instance;
        private readonly List<Item> _systemItems = new List<Item>();
        private readonly Dictionary<Guid, List<Item>> _pluginItems = new Dictionary<Guid, List<Item>>();
        private readonly Dictionary<Guid, List<ServiceURIInfo>> _services = new Dictionary<Guid, List<ServiceURIInfo>>();
        private readonly object _lock = new object();

        public static Configuration Instance
        {
            get => _instance ?? (_instance = new Configuration());
            set => _instance = value;
        }

        /// <summary>A service registered with the management server: its type and where it answers.</summary>
        [Serializable]
        public struct ServiceURIInfo
        {
            public Guid Type { get; set; }
            public Guid Instance { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public string[] UriArray { get; set; }
            public bool Enabled { get; set; }
        }

        public FQID ServerFQID => EnvironmentManager.Instance.MasterSite;

        public int MassUpdateDepth { get; private set; }
        public void BeginMassUpdate() { MassUpdateDepth++; }
        public void EndMassUpdate() { if (MassUpdateDepth > 0) MassUpdateDepth--; }

        /// <summary>Called by the host to fill its own (system) items.</summary>
        public void AddSystemItem(Item item) { lock (_lock) _systemItems.Add(item); }

        public void RegisterServiceUriInfo(ServerId serverId, ServiceURIInfo info)
        {
            lock (_lock)
            {
                if (!_services.TryGetValue(serverId.Id, out var list)) _services[serverId.Id] = list = new List<ServiceURIInfo>();
                list.Add(info);
            }
        }

        public List<ServiceURIInfo> GetRegisteredServiceUriInfo(ServerId serverId)
        {
            lock (_lock) return _services.TryGetValue(serverId.Id, out var list) ? list.ToList() : new List<ServiceURIInfo>();
        }

        public List<Item> GetItems() { lock (_lock) return _systemItems.Where(i => i.FQID.ParentId == Guid.Empty).ToList(); }
        public List<Item> GetItems(ItemHierarchy hierarchy) => GetItems();

        public List<Item> GetItemsByKind(Guid kind) => GetItemsByKind(kind, ItemHierarchy.SystemDefined);
        public List<Item> GetItemsByKind(Guid kind, ItemHierarchy hierarchy)
        {
            lock (_lock) return _systemItems.Where(i => i.FQID.Kind == kind).ToList();
        }

        public Item GetItem(FQID fqid) => fqid == null ? null : GetItem(fqid.ServerId, fqid.ObjectId, fqid.Kind);
        public Item GetItem(Guid id, Guid kind) { lock (_lock) return AllItems().FirstOrDefault(i => i.FQID.ObjectId == id && i.FQID.Kind == kind); }
        public Item GetItem(ServerId serverId, Guid id, Guid kind) => GetItem(id, kind);
        internal Item FindItem(Guid id) { lock (_lock) return id == Guid.Empty ? null : AllItems().FirstOrDefault(i => i.FQID.ObjectId == id); }

        internal List<Item> GetChildItems(Item parent)
        {
            lock (_lock) return AllItems().Where(i => i.FQID.ParentId == parent.FQID.ObjectId && parent.FQID.ObjectId != Guid.Empty).ToList();
        }

        private IEnumerable<Item> AllItems() => _systemItems.Concat(_pluginItems.Values.SelectMany(l => l));

        public List<Item> GetItemConfigurations(Guid pluginId, Item parentItem, Guid kind)
        {
            lock (_lock)
            {
                if (!_pluginItems.TryGetValue(pluginId, out var list)) return new List<Item>();
                return list.Where(i => i.FQID.Kind == kind &&
                                       (parentItem == null || i.FQID.ParentId == parentItem.FQID.ObjectId)).Select(i => i.Copy()).ToList();
            }
        }

        public Item GetItemConfiguration(Guid pluginId, Guid kind, Guid id)
        {
            lock (_lock)
                return _pluginItems.TryGetValue(pluginId, out var list)
                    ? list.FirstOrDefault(i => i.FQID.Kind == kind && i.FQID.ObjectId == id)?.Copy()
                    : null;
        }

        /// <summary>Adds the item, or replaces the stored item with the same kind and object id.</summary>
        public void SaveItemConfiguration(Guid pluginId, Item item)
        {
            lock (_lock)
            {
                if (!_pluginItems.TryGetValue(pluginId, out var list)) _pluginItems[pluginId] = list = new List<Item>();
                list.RemoveAll(i => i.FQID.Kind == item.FQID.Kind && i.FQID.ObjectId == item.FQID.ObjectId);
                item.LastUpdated = DateTime.UtcNow;
                list.Add(item.Copy());
            }
        }

        public void DeleteItemConfiguration(Guid pluginId, Item item)
        {
            lock (_lock)
                if (_pluginItems.TryGetValue(pluginId, out var list))
                    list.RemoveAll(i => i.FQID.Kind == item.FQID.Kind && i.FQID.ObjectId == item.FQID.ObjectId);
        }

        /// <summary>Asks the host to reload items of a kind; the in-memory store is always current.</summary>
        public void RefreshConfiguration(Guid kind) { }
    }
}
