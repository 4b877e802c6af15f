/*
 * Lets the management client create, edit, list, report on and delete webhook items of one kind,
 * stored through Configuration.Instance under the plug-in id. The client gets the editor from
 * GenerateDetailUserControl and loads an item into it with FillUserControl. On save,
 * ValidateAndSaveUserControl copies the editor's fields into CurrentItem, validates the name,
 * stores the item and writes an audit entry. The editor's IsNewItem flag, set by CreateItem and
 * cleared after a save or a delete, decides whether that entry is a create or an update. Most
 * methods null-check the editor because it exists only between GenerateDetailUserControl and
 * ReleaseUserControl.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;

using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Data;

using VideoOS.Plugins.WebHooks.Background.AuditLog;
using VideoOS.Plugins.WebHooks.Common;
using VideoOS.Plugins.WebHooks.Localization.Resources;
using VideoOS.Plugins.WebHooks.Utilities;


namespace VideoOS.Plugins.WebHooks.Admin
{
    [SuppressMessage("ReSharper", "ClassNeverInstantiated.Global", Justification = "Instantiated by The XProtect Management Client")]
    internal sealed class WebHooksPluginItemManager : ItemManager, System.IDisposable
    {
        /// <summary>
        /// Set by GenerateDetailUserControl and cleared by ReleaseUserControl; audit logging and
        /// the new-item flag depend on it being present.
        /// </summary>
        private WebHooksPluginUserControl _userControl;
        /// <summary>
        /// Used by GetItems and GetItem to restrict lookups to items of this kind.
        /// </summary>
        private readonly System.Guid _kind;
        private readonly IWebhookAuditLog _webhookAuditLog;

        // ReSharper disable once UnusedMember.Global
        public WebHooksPluginItemManager(System.Guid kind, IWebhookAuditLog webhookAuditLog)
        {
            _kind = kind;
            _webhookAuditLog = webhookAuditLog;
        }

        public override void Init()
        {
        }


        public override void Close()
        {
        }

        public override UserControl GenerateDetailUserControl()
        {
            // The handler is subscribed here and removed again in ReleaseUserControl before the
            // reference is dropped.
            _userControl = new WebHooksPluginUserControl();
            _userControl.ConfigurationChangedByUser += ConfigurationChangedByUserHandler;
            return _userControl;
        }

        public override void ReleaseUserControl()
        {
            if (_userControl != null)
            {
                _userControl.ConfigurationChangedByUser -= ConfigurationChangedByUserHandler;
                _userControl = null;
            }
        }

        public override void ClearUserControl()
        {
            // With CurrentItem null, a later ValidateAndSaveUserControl returns true without
            // saving anything.
            CurrentItem = null;
            _userControl?.ClearContent();
        }

        public override void FillUserControl(Item item)
        {
            CurrentItem = item;
            _userControl?.FillContent(item);
        }

        public override string GetItemName()
        {
            // Returns an empty string when no editor exists.
            return _userControl?.DisplayName ?? string.Empty;
        }

        public override void SetItemName(string name)
        {
            if (_userControl != null)
            {
                _userControl.DisplayName = name;
            }
        }

        public override bool ValidateAndSaveUserControl()
        {
            // With no item selected there is nothing to save, so this counts as success.
            if (CurrentItem == null)
            {
                return true;
            }

            bool? success = _userControl?.UpdateItem(CurrentItem);

            if (success != true)
            {
                return false;
            }

            // This must be called after all updates to CurrentItem are complete
            if (AdminUserControlValidator.Validate(_userControl, CurrentItem, GetItems()) != ValidationResult.Ok)
            {
                // Validation sees a fresh GetItems list, from which the validator removes this
                // item before comparing names.
                return false;
            }

            // The item is stored only after both UpdateItem and validation have succeeded.
            Configuration.Instance.SaveItemConfiguration(Constants.WebHooksPluginPluginId, CurrentItem);

            if (_userControl != null)
            {

                // CreateItem sets IsNewItem, so the first save after a create logs Created, later
                // saves log Updated, and the flag is then reset.
                if (!_userControl.IsNewItem)
                {
                    _webhookAuditLog.UpdatedAsync(CurrentItem);
                }
                else
                {
                    _webhookAuditLog.CreatedAsync(CurrentItem);
                }

                _userControl.IsNewItem = false;
            }


            return true;
        }

        public override Item CreateItem(Item parentItem, FQID suggestedFQID)
        {
            // A new item starts with the default name, a null Address, the latest API version and
            // Encrypt set to true.
            CurrentItem = new Item(suggestedFQID, Strings.MC_WebhookItemDefaultName)
            {
                Properties =
                {
                    ["Address"] = null,
                    ["ApiVersion"] = Constants.LatestApiVersion,
                },
                Encrypt = true
            };

            // With an editor present, the new item is shown, saved at once and marked new so that
            // its next save logs Created.
            if (_userControl != null)
            {
                _userControl.FillContent(CurrentItem);

                Configuration.Instance.SaveItemConfiguration(Constants.WebHooksPluginPluginId, CurrentItem);

                _userControl.IsNewItem = true;
            }

            return CurrentItem;
        }

        public override void DeleteItem(Item item)
        {
            // A null item is ignored.
            if (item == null)
            {
                return;
            }

            Configuration.Instance.DeleteItemConfiguration(Constants.WebHooksPluginPluginId, item);
            
            // A deletion is audited only while an editor exists.
            if (_userControl != null)
            {
                _webhookAuditLog.DeletedAsync(item);

                _userControl.IsNewItem = false;
            }
        }

        public override List<Item> GetItems()
        {
            //This code returns all ItemConfigurations for a known kind.
            return Configuration.Instance.GetItemConfigurations(Constants.WebHooksPluginPluginId, null, _kind);
        }

        public override List<Item> GetItems(Item parentItem)
        {
            //Just to show how to get all ItemConfigurations with a specific parent. Hence this plug-in does not support this.
            return Configuration.Instance.GetItemConfigurations(Constants.WebHooksPluginPluginId, parentItem, _kind);
        }

        public override Item GetItem(FQID fqid)
        {
            //Get the description for a specific configuration item
            return Configuration.Instance.GetItemConfiguration(Constants.WebHooksPluginPluginId, _kind, fqid.ObjectId);
        }

        public override System.Collections.Generic.Dictionary<string, string> GetConfigurationReportProperties(Item item)
        {
            var reportProperties = new Dictionary<string, string>();

            // Address and ApiVersion appear only when their keys exist.
            if (item.Properties.TryGetValue("Address", out string address))
            {
                reportProperties.Add(Strings.ConfigReport_WebhookItemAddressLabel, address);
            }

            if (item.Properties.TryGetValue("ApiVersion", out string apiVersion))
            {
                reportProperties.Add(Strings.ConfigReport_WebhookItemApiVersionLabel, apiVersion);
            }

            // The token value is never reported, only whether it is set; an empty token reports
            // No.
            var isTokenSet = item.Properties.TryGetValue("Token", out string token) && !string.IsNullOrEmpty(token); 
            reportProperties.Add(Strings.ConfigReport_WebhookItemHasTokenLabel, isTokenSet ? Strings.ConfigReport_WebhookItemHasTokenYesLabel : Strings.ConfigReport_WebhookItemHasTokenNoLabel);
            
            return reportProperties;
        }
        
        /// <summary>
        /// An empty collection means this plug-in adds no event groups.
        /// </summary>
        public override Collection<EventGroup> GetKnownEventGroups(CultureInfo culture)
        {
            //return all known event groups. Could be based on culture language
            return new Collection<EventGroup>();
        }

        /// <summary>
        /// An empty collection means this plug-in adds no event types.
        /// </summary>
        public override Collection<EventType> GetKnownEventTypes(CultureInfo culture)
        {
            //return all known event tyoes. Could be based on culture language
            return new Collection<EventType>();
        }

        /// <summary>
        /// Always Ok, whatever the item holds.
        /// </summary>
        public override OperationalState GetOperationalState(Item item)
        {
            //When this DRARIVEL Item is e.g. a Camera (not a HardwareDevice) then this method must be implemented and must return a state based on the Enabled key in Item properties.
            return OperationalState.Ok;
        }

        public override bool IsContextMenuValid(string command)
        {
            //This method can be implemented to validate certain context menu commands based on FQID, category, item kind and type. Not needed so return true for everything
            return true;
        }

        /// <summary>
        /// Disposes the editor only if it is still held.
        /// </summary>
        public void Dispose()
        {
            _userControl?.Dispose();
            System.GC.SuppressFinalize(this);
        }
    }
}
