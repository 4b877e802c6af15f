/*
 * Connects the platform's item-manager callbacks to a helper of type TK, which builds the main
 * user control T and supplies the server definitions, plugin id and naming keys for one kind of
 * item. Init first describes the current site to SurveillanceServer. It then renames older items
 * and creates one item for each registered service that has none yet, and finally calls the
 * virtual Init hook. GenerateDetailUserControl creates the detail control and keeps it in
 * UserControl; the fill, clear, save and name calls reuse it until ReleaseUserControl drops it.
 * Items are read and saved through Configuration.Instance, filtered by the helper's plugin id and
 * the kind passed to the constructor. Most members log and swallow exceptions, then return null,
 * an empty value or a default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VideoOS.Mobile.Administrator.Common.Interfaces;
using VideoOS.Mobile.LoginThread;
using VideoOS.Mobile.Management;
using VideoOS.Mobile.Portable.Log;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using FolderType = VideoOS.Platform.FolderType;

namespace VideoOS.Mobile.Administrator.Common
{
    /// <typeparam name="T">T is the Main User Control</typeparam>
    /// <typeparam name="TK">TK is the Item Manager helper (ie: Single server or Multiple Server or User Group User Control)</typeparam>
    public class BaseItemManager<T, TK> : ItemManager
        where TK : IItemManagerHelepr<T> where T : UserControl, IMainUserControl
    {
        /// <summary>
        /// Logger passed to the constructor; every catch block in this class writes the exception
        /// here instead of rethrowing it.
        /// </summary>
        protected SimpleLogger Log { get; }

        /// <summary>
        /// Set by GenerateDetailUserControl and set back to null by ReleaseUserControl; every
        /// member that uses it checks for null first, so those calls do nothing between a release
        /// and the next generate.
        /// </summary>
        protected T UserControl { get; private set; }

        protected TK ItemManagerHelper { get; }
        /// <summary>
        /// Kind id from the constructor, passed to every configuration refresh and query so that
        /// only items of this kind are returned.
        /// </summary>
        private readonly Guid _kind;

        /// <summary>
        /// Builds an item for the current site whose properties hold the environment's product name
        /// and the license product code as text, and hands it to SurveillanceServer before any
        /// items are loaded.
        /// </summary>
        private void InitializeSurveillanceType()
        {
            try
            {
                Log.Debug(nameof(BaseItemManager<T, TK>) + " ", "Test");
                var currentSite = EnvironmentManager.Instance.CurrentSite;
                var si = new Item(currentSite, "CurrentSite");
                si.Properties.Add("ProductName", EnvironmentManager.Instance.EnvironmentProduct);
                si.Properties.Add("ServerSubType", EnvironmentManager.Instance.SystemLicense.ProductCode.ToString());

                SurveillanceServer.Initialize(si);
            }
            catch (Exception e)
            {
                Log.Exception(e);
            }
            // Runs whether or not initialization threw, so the log shows the code base
            // SurveillanceServer ended up with.
            Log.Debug(nameof(BaseItemManager<T, TK>) + " ",
                $"{SurveillanceServer.Instance.CodeBase}");
        }

        /// <summary>
        /// Hook for derived classes, called last by Init with the list fetched at its start.
        /// </summary>
        public virtual void Init(List<Item> loadedItems)
        {
            //Do nothing by default
        }

        /// <summary>
        /// Adds an item for each registered service of the helper's service type that
        /// ServiceScanner does not match to an already loaded item.
        /// </summary>
        private void AutoPopulateItems(List<Item> loadedItems)
        {
            var filteredServers = ServiceScanner.RemoveItems(ServiceScanner.GetRegisteredServices(ItemManagerHelper.ServerDefinitions.ServiceType), loadedItems);
            if (filteredServers.Count > 0)
            {
                foreach (var server in filteredServers)
                {
                    // Each service gets its own add wizard holding only that server, filled with
                    // defaults. It is then saved through the three-argument CreateItem, which
                    // takes the item name and server id from the wizard.
                    var wizard =
                        ItemManagerHelper.Create(Mode.Add, new List<Configuration.ServiceURIInfo> { server });
                    wizard.InitDefaultValues();
                    // Uses a new object id under this management server, with no parent and the
                    // helper's kind, so every auto-created item is distinct.
                    var suggestedFQID = new FQID(Configuration.Instance.ServerFQID.ServerId, Guid.Empty, Guid.NewGuid(), FolderType.No, ItemManagerHelper.ServerDefinitions.Kind);
                    CreateItem(null, suggestedFQID, wizard);
                }
            }
        }

        /// <summary>
        /// Renames items that lack the helper's server name key and still carry the default server
        /// name. The new name is the ServerIdName property, which the three-argument CreateItem
        /// stores, and each renamed item is saved at once.
        /// </summary>
        private void UpdateLoadedItems(IEnumerable<Item> loadedItems)
        {
            foreach (Item item in loadedItems)
            {
                // Items without properties cannot be checked and are left as they are.
                if (item.Properties == null)
                {
                    continue;
                }

                if (!item.Properties.ContainsKey(ItemManagerHelper.ServerNameKey))
                {
                    if (ItemManagerHelper.ServerDefaultName.Equals(item.Name))
                    {
                        PropertyChecker pc = new PropertyChecker(item.Properties);
                        // Stays empty unless the checker passes a ServerIdName value to the
                        // callback, and the item is renamed to whatever it holds.
                        string serverName = string.Empty;
                        pc.Check("ServerIdName", value => { serverName = value; }, null);
                        item.Name = serverName;
                        DrarivelSdkWrapperExt.SaveUpdatedItemConfiguration(ItemManagerHelper.ServerDefinitions.PluginId, item, true);
                    }
                }
            }
        }
        public BaseItemManager(Guid kind, TK itemManagerHelper, SimpleLogger logger)
        {
            _kind = kind;
            ItemManagerHelper = itemManagerHelper;
            Log = logger;
        }

        /// <summary>
        /// UpdateLoadedItems runs before AutoPopulateItems, and both work on the one list fetched
        /// here.
        /// </summary>
        public override void Init()
        {
            InitializeSurveillanceType();

            var loadedItems = GetItems();
            UpdateLoadedItems(loadedItems);
            AutoPopulateItems(loadedItems);
            Init(loadedItems);
        }

        public override void Close()
        {
        }

        /// <summary>
        /// Creates an edit-mode control through the helper and subscribes the change handler; if
        /// that throws, the error is logged and null is returned.
        /// </summary>
        public override UserControl GenerateDetailUserControl()
        {
            try
            {
                UserControl = ItemManagerHelper.Create(Mode.Edit, null);
                UserControl.ConfigurationChangedByUser += ConfigurationChangedByUserHandler;
                return this.UserControl;
            }
            catch (Exception x)
            {
                Log.Exception(x);
            }
            return null;
        }

        public override void ReleaseUserControl()
        {
            try
            {
                // The handler is removed before Deinit and the reference is dropped, so the
                // released control no longer calls into this manager.
                if (UserControl != null)
                {
                    UserControl.ConfigurationChangedByUser -= ConfigurationChangedByUserHandler;
                    UserControl.Deinit();
                    UserControl = null;
                }
            }
            catch (Exception x)
            {
                Log.Exception(x);
            }
        }

        public override void ClearUserControl()
        {
            try
            {
                // CurrentItem is cleared even when no control exists, so a later
                // ValidateAndSaveUserControl saves nothing and returns true.
                CurrentItem = null;
                if (UserControl != null)
                {
                    UserControl.Deinit();
                    UserControl.ClearContent();
                }
            }
            catch (Exception x)
            {
                Log.Exception(x);
            }
        }

        public override void FillUserControl(Item item)
        {
            try
            {
                // The passed item stays as CurrentItem if refreshing fails or no stored item has
                // the same object id, because First then throws into the inner catch.
                CurrentItem = item;
                try
                {
                    // Refreshing first makes the control show the stored configuration rather than
                    // the copy the caller passed in.
                    Configuration.Instance.RefreshConfiguration(_kind);
                    CurrentItem = Configuration.Instance.GetItemConfigurations(ItemManagerHelper.ServerDefinitions.PluginId, null, _kind).First(i => i.FQID.ObjectId == item.FQID.ObjectId);
                }
                catch (Exception x)
                {
                    Log.Error(nameof(BaseItemManager<T, TK>) + "." + nameof(FillUserControl), "Not able to refresh configuration");
                    Log.Exception(x);
                }
                if (UserControl != null)
                {
                    UserControl.Deinit();
                    UserControl.FillContent(CurrentItem);
                }
            }
            catch (Exception x)
            {
                Log.Exception(x);
            }
        }

        /// <summary>
        /// Offers one add wizard that lists every registered service without an item. When none are
        /// left, it throws with the helper's already-exists message instead.
        /// </summary>
        public override UserControl GenerateAddUserControl(Item parentItem, FQID suggestedFQID)
        {
            var filteredServers = ServiceScanner.RemoveItems(ServiceScanner.GetRegisteredServices(ItemManagerHelper.ServerDefinitions.ServiceType), GetItems());
            if (filteredServers.Count > 0)
            {
                var wizard = ItemManagerHelper.Create(Mode.Add, filteredServers);
                wizard.InitDefaultValues();
                return wizard;
            }
            throw new Exception(ItemManagerHelper.ItemAlreadyExistsErrorMessage);
        }

        /// <summary>
        /// Add input is not checked here; the three-argument CreateItem takes the control's values
        /// as they are.
        /// </summary>
        public override bool ValidateAddUserControl(UserControl addUserControl) => true;

        /// <summary>
        /// Returns the control's display name, or an empty string when no control exists or reading
        /// the name fails.
        /// </summary>
        public override string GetItemName()
        {
            try
            {
                if(UserControl != null)
                {
                    return UserControl.DisplayName;
                }
            }
            catch (Exception x)
            {
                Log.Exception(x);
            }
            return string.Empty;
        }

        public override void SetItemName(string name)
        {
            try
            {
                if(UserControl != null)
                {
                    UserControl.DisplayName = name;
                }
            }
            catch (Exception x)
            {
                Log.Exception(x);
            }
        }

        /// <summary>
        /// Returns false only when the control's validation fails, and in that case nothing is
        /// saved or audited. With no current item it returns true without saving.
        /// </summary>
        public override bool ValidateAndSaveUserControl()
        {
            if (CurrentItem != null)
            {
                // Copied before the refresh and UpdateItem, so the audit compares the earlier
                // settings with the saved ones even if the properties dictionary is changed in
                // place.
                var oldSettings = new Dictionary<string, string>(CurrentItem.Properties);
                try
                {
                    // If the refresh or lookup fails, the current item stays as it was and is
                    // still updated and saved below.
                    Configuration.Instance.RefreshConfiguration(_kind);
                    CurrentItem = Configuration.Instance
                        .GetItemConfigurations(ItemManagerHelper.ServerDefinitions.PluginId, null, _kind).First(item => item.FQID.ObjectId == CurrentItem.FQID.ObjectId);
                }
                catch (Exception x)
                {
                    Log.Error(nameof(BaseItemManager<T, TK>) + "." + nameof(ValidateAndSaveUserControl), "Not able to refresh configuration");
                    Log.Exception(x);
                }
                if (UserControl != null)
                {
                    if (!UserControl.ValidateChildren())
                    {
                        return false;
                    }
                    // Without a control the refreshed item is saved unchanged.
                    UserControl.UpdateItem(CurrentItem);
                }
                DrarivelSdkWrapperExt.SaveUpdatedItemConfiguration(ItemManagerHelper.ServerDefinitions.PluginId, CurrentItem, true);

                    // The old settings are the copy taken at the start, so every difference since
                    // then is reported under the item's current name.
                    ItemManagerHelper.AuditLog(oldSettings, CurrentItem.Properties, CurrentItem.Name);
                //Fill content again as the name will be changed after calling UpdateItem(). 
                UserControl?.FillContent(CurrentItem);
            }

            return true;
        }

        /// <summary>
        /// Creates an item with a placeholder name for the suggested FQID and saves it at once.
        /// Errors are logged, and CurrentItem is returned either way.
        /// </summary>
        public override Item CreateItem(Item parentItem, FQID suggestedFQID)
        {
            try
            {
                CurrentItem = new Item(suggestedFQID, "Enter a name");
                UserControl?.FillContent(CurrentItem);
                DrarivelSdkWrapperExt.SaveUpdatedItemConfiguration(ItemManagerHelper.ServerDefinitions.PluginId, CurrentItem, true);
            }
            catch (Exception x)
            {
                Log.Exception(x);
            }
            return CurrentItem;
        }
        /// <summary>
        /// The add control must be of type T or the cast throws and is logged. Its display name
        /// becomes both the item name and ServerIdName, and its ServerId is stored as text. The
        /// control then writes its own values into the item before the save.
        /// </summary>
        public override Item CreateItem(Item parentItem, FQID suggestedFQID, UserControl addUserControl)
        {
            try
            {
                CurrentItem = new Item(suggestedFQID, ((T)addUserControl).DisplayName);
                //Encrypt the password
                DrarivelSdkWrapperExt.SetEncrypt(CurrentItem, true);
                CurrentItem.Properties["ServerId"] = ((T)addUserControl).ServerId.ToString();
                CurrentItem.Properties["ServerIdName"] = ((T)addUserControl).DisplayName;
                ((T)addUserControl).UpdateItem(CurrentItem);
                DrarivelSdkWrapperExt.SaveUpdatedItemConfiguration(ItemManagerHelper.ServerDefinitions.PluginId, CurrentItem, true);
            }
            catch (Exception x)
            {
                Log.Exception(x);
            }
            return CurrentItem;
        }
        /// <summary>
        /// A null item is ignored; otherwise its stored configuration under the helper's plugin id
        /// is deleted.
        /// </summary>
        public override void DeleteItem(Item item)
        {
            try
            {
                if (item != null)
                {
                    Configuration.Instance.DeleteItemConfiguration(ItemManagerHelper.ServerDefinitions.PluginId, item);
                }
            }
            catch (Exception x)
            {
                Log.Exception(x);
            }
        }

        /// <summary>
        /// Returns null rather than an empty list when the configuration query throws.
        /// </summary>
        public override List<Item> GetItems()
        {
            try
            {
                return Configuration.Instance.GetItemConfigurations(ItemManagerHelper.ServerDefinitions.PluginId, null, _kind);
            }
            catch (Exception x)
            {
                Log.Exception(x);
            }
            return null;
        }

        public override List<Item> GetItems(Item parentItem)
        {
            try
            {
                return Configuration.Instance.GetItemConfigurations(ItemManagerHelper.ServerDefinitions.PluginId, parentItem, _kind);
            }
            catch (Exception x)
            {
                Log.Exception(x);
            }
            return null;
        }

        /// <summary>
        /// Looks the item up by object id only, within this plugin and kind; a null fqid or any
        /// failure yields null.
        /// </summary>
        public override Item GetItem(FQID fqid)
        {
            try
            {
                return Configuration.Instance.GetItemConfiguration(ItemManagerHelper.ServerDefinitions.PluginId, _kind, fqid.ObjectId);
            }
            catch (Exception x)
            {
                Log.Exception(x);
            }
            return null;
        }

        public override Dictionary<string, string> GetConfigurationReportProperties(Item item)
        {
            try
            {
                // Reads ExcludePersonalDataFromConfigReport through reflection on ItemManager. If
                // the property is not found or its value is not a bool, false is used and personal
                // data is included.
                var excludePersonalData = typeof(ItemManager).GetProperty("ExcludePersonalDataFromConfigReport")?.GetValue(this) as bool? ?? false;
                return ItemManagerHelper.GetConfigurationReportProperties(item.Properties, item.Name, excludePersonalData);
            }
            catch (Exception x)
            {
                Log.Exception(x);
            }
            return null;
        }

        /// <summary>
        /// No event types are reported; the returned collection is always empty.
        /// </summary>
        [Obsolete]
        public override System.Collections.ObjectModel.Collection<string> GetKnownEventTypes()
        {
            return new System.Collections.ObjectModel.Collection<string>();
        }

        /// <summary>
        /// Reports every item as OK without checking it.
        /// </summary>
        public override OperationalState GetOperationalState(Item item)
        {
            return OperationalState.OK;
        }

        /// <summary>
        /// ADD is disabled when every registered service already has an item. DELETE is disabled
        /// when no detail control is open or ServiceScanner does not allow deleting its server.
        /// Other commands, and any check that throws, leave the command enabled.
        /// </summary>
        public override bool IsContextMenuValid(string command)
        {
            var valid = true;
            try
            {
                if (string.Equals(command, "ADD", StringComparison.OrdinalIgnoreCase))
                {
                    var filteredServers = ServiceScanner.RemoveItems(ServiceScanner.GetRegisteredServices(ItemManagerHelper.ServerDefinitions.ServiceType), GetItems());
                    if (filteredServers.Count <= 0)
                    {
                        valid = false;
                    }
                }
                else if (string.Equals(command, "DELETE", StringComparison.OrdinalIgnoreCase))
                {
                    if (UserControl == null || !ServiceScanner.CheckItemForDelete(ServiceScanner.GetRegisteredServices(ItemManagerHelper.ServerDefinitions.ServiceType), UserControl.ServerId))
                    {
                        valid = false;
                    }
                }
            }
            catch (Exception x)
            {
                Log.Exception(x);
            }
            return valid;
        }
    }
}
