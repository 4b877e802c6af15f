using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using VideoOS.Platform;

namespace VideoOS.Plugins.Common.Settings
{
    /// <summary>
    /// A plug-in's settings kept as string properties of one configuration item. The plug-in and
    /// bundle ids are stored on the item, so a stored item can be read back as the same settings.
    /// </summary>
    public abstract class PluginConfiguration
    {
        private const string PluginIdKey = "PluginId";
        private const string BundleIdKey = "BundleId";

        public Item Item { get; }
        public Guid PluginId => new Guid(Item.Properties[PluginIdKey]);
        public Guid BundleId => new Guid(Item.Properties[BundleIdKey]);
        public bool HasChanges { get; private set; }
        public string Name => GetName();
        public Dictionary<string, string> ReportProperties => GetReportProperties();

        /// <summary>
        /// A new configuration in a new item of the given kind; it counts as changed until saved.
        /// </summary>
        protected PluginConfiguration(Guid pluginId, Guid bundleId, Guid kind)
        {
            Item = new Item(new FQID(new ServerId(), Guid.Empty, Guid.NewGuid(), FolderType.No, kind), GetName());
            Item.Properties[PluginIdKey] = pluginId.ToString();
            Item.Properties[BundleIdKey] = bundleId.ToString();
            HasChanges = true;
        }

        /// <summary>
        /// The configuration stored in an existing item.
        /// </summary>
        protected PluginConfiguration(Item item)
        {
            Item = item;
        }

        protected abstract string GetName();

        protected abstract Dictionary<string, string> GetReportProperties();

        /// <summary>
        /// Called after the item was stored.
        /// </summary>
        public void ItemSaved()
        {
            HasChanges = false;
        }

        protected string GetProperty(string key, string defaultValue = null)
        {
            return Item.Properties.TryGetValue(key, out var value) ? value : defaultValue;
        }

        protected T GetProperty<T>(string key, T defaultValue)
        {
            return Item.Properties.TryGetValue(key, out var value) && value != null
                ? (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(value)
                : defaultValue;
        }

        /// <summary>
        /// Stores the value as invariant text and marks the configuration changed when it differs.
        /// </summary>
        protected void SetProperty(string key, object value)
        {
            var text = value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
            if (GetProperty(key) == text) return;
            Item.Properties[key] = text;
            HasChanges = true;
        }
    }
}
