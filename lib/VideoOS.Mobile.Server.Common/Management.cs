using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Platform;
using ServiceURIInfo = VideoOS.Platform.Configuration.ServiceURIInfo;

namespace VideoOS.Mobile.Management
{
    /// <summary> The management server the admin plug-in runs against (the admin client's current site). </summary>
    public class SurveillanceServer
    {
        public static SurveillanceServer Instance { get; private set; } = new SurveillanceServer(null, null);

        private SurveillanceServer(string productName, string serverSubType)
        {
            ProductName = productName;
            ServerSubType = serverSubType;
        }

        public string ProductName { get; }
        public string ServerSubType { get; }

        /// <summary> Product and product code of the management server ("unknown" before Initialize). </summary>
        public string CodeBase => ProductName == null ? "unknown" : $"{ProductName} ({ServerSubType})";

        /// <summary> Takes ProductName and ServerSubType from the site item's properties. </summary>
        public static void Initialize(Item siteItem)
        {
            siteItem.Properties.TryGetValue("ProductName", out var productName);
            siteItem.Properties.TryGetValue("ServerSubType", out var serverSubType);
            Instance = new SurveillanceServer(productName, serverSubType);
        }
    }

    /// <summary> The services registered with the management server, matched against the plug-in's items. </summary>
    public static class ServiceScanner
    {
        /// <summary> The enabled registered services of that type. </summary>
        public static List<ServiceURIInfo> GetRegisteredServices(Guid serviceType)
        {
            return Platform.Configuration.Instance.GetRegisteredServiceUriInfo(EnvironmentManager.Instance.MasterSite.ServerId)
                .Where(s => s.Type == serviceType && s.Enabled).ToList();
        }

        /// <summary> The services that no item stands for (an item's ServerId property holds its service's instance id). </summary>
        public static List<ServiceURIInfo> RemoveItems(List<ServiceURIInfo> services, IEnumerable<Item> items)
        {
            var known = new HashSet<string>((items ?? Enumerable.Empty<Item>()).Select(ServerIdOf), StringComparer.OrdinalIgnoreCase);
            return services.Where(s => !known.Contains(s.Instance.ToString())).ToList();
        }

        /// <summary> An item may be deleted once its service is no longer registered. </summary>
        public static bool CheckItemForDelete(List<ServiceURIInfo> services, Guid serverId)
        {
            return services.All(s => s.Instance != serverId);
        }

        private static string ServerIdOf(Item item)
        {
            return item.Properties != null && item.Properties.TryGetValue("ServerId", out var id) ? id : item.FQID.ObjectId.ToString();
        }
    }

    /// <summary> Reads item properties that may be absent. </summary>
    public class PropertyChecker
    {
        private readonly Dictionary<string, string> _properties;

        public PropertyChecker(Dictionary<string, string> properties)
        {
            _properties = properties;
        }

        /// <summary> Calls found with the value of key, or missing when it is absent. </summary>
        public void Check(string key, Action<string> found, Action missing)
        {
            if (_properties != null && _properties.TryGetValue(key, out var value))
                found?.Invoke(value);
            else
                missing?.Invoke();
        }
    }

    /// <summary> Item storage on the management server, through the host's configuration. </summary>
    public static class DrarivelSdkWrapperExt
    {
        /// <summary> Property that marks an item whose secrets (passwords) are kept encrypted by the server. </summary>
        public const string EncryptKey = "Encrypt";

        public static void SaveUpdatedItemConfiguration(Guid pluginId, Item item, bool refresh)
        {
            Platform.Configuration.Instance.SaveItemConfiguration(pluginId, item);
            if (refresh)
                Platform.Configuration.Instance.RefreshConfiguration(item.FQID.Kind);
        }

        public static void SetEncrypt(Item item, bool encrypt)
        {
            item.Properties[EncryptKey] = encrypt.ToString();
        }
    }
}
