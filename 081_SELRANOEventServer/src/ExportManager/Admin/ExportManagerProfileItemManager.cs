using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Data;
using VideoOS.Platform.Messaging;
using VideoOS.Platform.Util;
using Message = VideoOS.Platform.Messaging.Message;

namespace SELRANO.EventServer.ExportManager.Admin
{
    /// <summary>
    /// Add hoc Item Manager
    /// </summary>
    public class ExportManagerProfileItemManager : VideoOS.Platform.Admin.ItemManager
    {
        private readonly Guid _kind;
        private SELRANO.EventServer.ExportManager.Background.ExportManagerBackgroundPlugin _BackGroundPlugin;

        /// <summary>
        /// Default item manager
        /// </summary>
        /// <param name="kind"></param>
        public ExportManagerProfileItemManager(Guid kind, SELRANO.EventServer.ExportManager.Background.ExportManagerBackgroundPlugin backGroundPlugin)
        {
            _kind = kind;
            _BackGroundPlugin = backGroundPlugin;
        }

        /// <summary>
        /// Init method
        /// </summary>
        public override void Init()
        {
        }

        /// <summary>
        /// check if content menu is available
        /// </summary>
        /// <param name="command">string</param>
        /// <returns>bool</returns>
        public override bool IsContextMenuValid(string command)
        {
            // No context menu command is offered for profile items.
            return false;
        }

        /// <summary>
        /// Close ad hoc item manager
        /// </summary>
        public override void Close()
        {
        }

        /// <summary>
        /// Always false
        /// </summary>
        public override bool DisableUserControlWhenNoItemIsSelected
        {
            get { return false; }
        }

        /// <summary>
        /// We do not need a detail page!
        /// </summary>
        /// <returns>Dummy =null</returns>
        public override UserControl GenerateDetailUserControl()
        {
            return null;
        }

        /// <summary>
        /// Create an item xml node overview
        /// </summary>
        /// <returns>ConfigruationItemNodeUserControl</returns>
        public override ItemNodeUserControl GenerateOverviewUserControl()
        {
            // One overview control serves all profiles. It gets this manager so it can create,
            // update and delete items.
            return new ConfigruationItemNodeUserControl(this._BackGroundPlugin, this);
        }

        /// <summary>
        /// Update the ad hoc item
        /// </summary>
        /// <param name="item">Item</param>
        /// <param name="name">string</param>
        /// <returns>Item</returns>
        public Item UpdateItem(Item item, string name)
        {
            // Save, register, then refresh. The tree view must be refreshed after saving so it
            // shows the new name.
            item.Name = name;
            // Stored under the plugin id. GetItems reads back by the same id and the kind passed
            // to the constructor.
            Configuration.Instance.SaveItemConfiguration(ExportManagerDefinition.ExportManagerPluginId, item);
            SecurityAccess.RegisterItem(item);
            EnvironmentManager.Instance.SendMessage(new Message(MessageId.System.ApplicationRefreshTreeViewCommand, ExportManagerDefinition.ExportManagerProfileKind));
            return item;
        }

        /// <summary>
        /// Get detail as a list of items
        /// </summary>
        /// <param name="parentItem"></param>
        /// <param name="suggestedFQID"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public Item CreateItem(Item parentItem, FQID suggestedFQID, string name)
        {
            // CurrentItem is replaced by the new item, which ends up selected. parentItem is not
            // used, so the item is stored without a parent.
            CurrentItem = new Item(suggestedFQID, name);
            // Saved before it is registered with security and before the tree refresh that would
            // list it.
            Configuration.Instance.SaveItemConfiguration(ExportManagerDefinition.ExportManagerPluginId, CurrentItem);
            SecurityAccess.RegisterItem(CurrentItem);
            EnvironmentManager.Instance.SendMessage(new Message(MessageId.System.ApplicationRefreshTreeViewCommand, ExportManagerDefinition.ExportManagerProfileKind));
            return CurrentItem;
        }

        /// <summary>
        /// Delete given item
        /// </summary>
        /// <param name="item"></param>
        public override void DeleteItem(Item item)
        {
            // A null item is ignored. No configuration change and no refresh.
            if (item != null)
            {
                // Configuration is deleted first, then security registration, then the tree is
                // refreshed so it no longer shows the item.
                Configuration.Instance.DeleteItemConfiguration(ExportManagerDefinition.ExportManagerPluginId, item);
                SecurityAccess.UnregisterItem(item);
                EnvironmentManager.Instance.SendMessage(new Message(MessageId.System.ApplicationRefreshTreeViewCommand, ExportManagerDefinition.ExportManagerProfileKind));
            }
        }

        /// <summary>
        /// Get a list of items
        /// </summary>
        /// <returns>List of items</returns>
        public override List<Item> GetItems()
        {
            // A null parent asks for all configured items of this kind under the plugin.
            List<Item> tmp = Configuration.Instance.GetItemConfigurations(ExportManagerDefinition.ExportManagerPluginId, null, _kind);
            List<Item> tmpBetter = new List<Item>();
            // Each item is wrapped in ExportProfile_Item so callers get the plugin type with
            // copied properties. An empty configuration gives an empty list.
            foreach (Item item in tmp)
            {
                tmpBetter.Add(new ExportProfile_Item(item));
            }
            return tmpBetter;
        }

        /// <summary>
        /// Get a filtered / sub list of items
        /// </summary>
        /// <param name="parentItem">Item</param>
        /// <returns>List of items</returns>
        public override List<Item> GetItems(Item parentItem)
        {
            List<Item> tmp = Configuration.Instance.GetItemConfigurations(ExportManagerDefinition.ExportManagerPluginId, parentItem, _kind);
            List<Item> tmpBetter = new List<Item>();
            foreach (Item item in tmp)
            {
                tmpBetter.Add(new ExportProfile_Item(item));
            }
            return tmpBetter;
        }

        /// <summary>
        /// Get item by identifier
        /// </summary>
        /// <param name="fqid">FQID</param>
        /// <returns>Item</returns>
        public override Item GetItem(FQID fqid)
        {
            Item item = null;
            try
            {
                // Lookup uses only the ObjectId. A null fqid throws and is swallowed below, giving
                // null.
                item = Configuration.Instance.GetItemConfiguration(ExportManagerDefinition.ExportManagerPluginId, _kind, fqid.ObjectId);
                // Lookup errors are swallowed. An item not found, or any failure, returns null,
                // never an exception.
                if (item != null)
                    return new ExportProfile_Item(item);
            }
            catch (Exception)
            {
            }
            return item;
        }
    }
}
