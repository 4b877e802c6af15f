// Stands in for the host SDK (VideoOS.Platform.Admin): item nodes and item managers that the admin client
// shows in its tree, plus the WinForms base controls the plug-ins derive their screens from.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace VideoOS.Platform.Admin
{
    public enum Category { None, ServerConfig, HardwareGroup, Rules, Security, Client, Advanced, Alarms, Devices, Server, AdminTask }
    public enum ItemsAllowed { None, One, Many }
    public enum PlacementHint { Default, BeforeSecurityAllowedFor, UserDefinedRoot, AfterSecurityAllowedFor, Bottom }
    public enum OperationalState { Ok, OK = Ok, OkActive, Warning, Error, Disabled }

    public class SecurityAction
    {
        public SecurityAction() { }
        public SecurityAction(string key, string name) { Key = key; Name = name; }
        public string Key { get; set; }
        public string Name { get; set; }
    }

    public class EventGroup
    {
        public Guid ID { get; set; }
        public string Name { get; set; }
    }

    public class EventType
    {
        public Guid ID { get; set; }
        public string Message { get; set; }
        public Guid GroupID { get; set; }
        public Collection<Guid> StateGroupId { get; set; }
        public Collection<Guid> SourceKinds { get; set; } = new Collection<Guid>();
    }

    public class ContextMenuItem
    {
        public string DisplayName { get; set; }
        public bool Enabled { get; set; } = true;
        public event EventHandler OnClickEvent;
        public void Click() => OnClickEvent?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>A detail tab of an item: a WinForms user control with a tab name.</summary>
    public class DetailedUserControl : UserControl
    {
        public virtual string Title { get; set; }
        public string TabDisplayName { get; set; }
        public string TabHelpId { get; set; }
        public Image Image { get; set; }
        public virtual void Selected() { }
        public virtual void Deselected(bool saveDetails) { }
        public virtual bool ValidateDetails() => true;
    }

    /// <summary>Overview panel shown when the node itself (not an item) is selected.</summary>
    public class ItemNodeUserControl : UserControl
    {
        public virtual void Init(Item item) { }
        public virtual void Close() { }
    }

    /// <summary>A first-level node in the admin tree, with the item manager that serves its items.</summary>
    public class ItemNode
    {
        public ItemNode(Guid kind, Guid parentKind, string nodeName, Image nodeImage, string nodesName, Image nodesImage,
            Category category, bool includeInExport, ItemsAllowed itemsAllowed, ItemManager itemManager, List<ItemNode> childItemNodes)
        {
            Kind = kind; ParentKind = parentKind; NodeName = nodeName; NodeImage = nodeImage; NodesName = nodesName;
            NodesImage = nodesImage; Category = category; IncludeInExport = includeInExport; ItemsAllowed = itemsAllowed;
            ItemManager = itemManager; ChildItemNodes = childItemNodes ?? new List<ItemNode>();
        }
        public ItemNode(Guid kind, Guid parentKind, string nodeName, Image nodeImage, string nodesName, Image nodesImage,
            Category category, bool includeInExport, ItemsAllowed itemsAllowed, ItemManager itemManager, List<ItemNode> childItemNodes, List<SecurityAction> securityActions)
            : this(kind, parentKind, nodeName, nodeImage, nodesName, nodesImage, category, includeInExport, itemsAllowed, itemManager, childItemNodes)
        { SecurityActions = securityActions ?? new List<SecurityAction>(); }
        public Guid Kind { get; }
        public Guid ParentKind { get; }
        public string NodeName { get; set; }
        public Image NodeImage { get; set; }
        public string NodesName { get; set; }
        public Image NodesImage { get; set; }
        public Category Category { get; set; }
        public bool IncludeInExport { get; set; }
        public ItemsAllowed ItemsAllowed { get; set; }
        public ItemManager ItemManager { get; }
        public List<ItemNode> ChildItemNodes { get; }
        public int SortKey { get; set; }
        public PlacementHint PlacementHint { get; set; }
        public List<SecurityAction> SecurityActions { get; set; } = new List<SecurityAction>();
    }

    /// <summary>Serves the items of one kind: lists, creates, edits and deletes them through its user controls.</summary>
    public class ItemManager
    {
        public class ItemSummaryHeader
        {
            public string Name { get; set; }
            public bool ReadOnly { get; set; }
            public Type Type { get; set; }
        }

        public Item CurrentItem { get; set; }
        public AdminTabBehaviour TabBehaviour { get; set; }
        /// <summary>Raised when the plug-in reports a user edit; the admin client then enables Save.</summary>
        public event EventHandler ConfigurationChangedByUser;
        protected void ConfigurationChangedByUserHandler(object sender, EventArgs e) => ConfigurationChangedByUser?.Invoke(sender, e);
        public virtual void Init() { }
        public virtual void Close() { }
        public virtual UserControl GenerateDetailUserControl() => null;
        public virtual List<DetailedUserControl> GenerateDetailUserControlList() => new List<DetailedUserControl>();
        public virtual ItemNodeUserControl GenerateOverviewUserControl() => null;
        public virtual UserControl GenerateAddUserControl(Item parentItem, FQID suggestedFQID) => null;
        public virtual bool ValidateAddUserControl(UserControl addUserControl) => true;
        public virtual void ReleaseUserControl() { }
        public virtual void ClearUserControl() { }
        public virtual void FillUserControl(Item item) { CurrentItem = item; }
        public virtual string GetItemName() => CurrentItem?.Name;
        public virtual void SetItemName(string name) { if (CurrentItem != null) CurrentItem.Name = name; }
        public virtual bool ValidateAndSaveUserControl() => true;
        public virtual Item CreateItem(Item parentItem, FQID suggestedFQID) => null;
        public virtual Item CreateItem(Item parentItem, FQID suggestedFQID, UserControl addUserControl) => CreateItem(parentItem, suggestedFQID);
        public virtual void DeleteItem(Item item) { }
        public virtual List<Item> GetItems() => new List<Item>();
        public virtual List<Item> GetItems(Item parentItem) => new List<Item>();
        public virtual Item GetItem(FQID fqid) => null;
        public virtual Dictionary<string, string> GetConfigurationReportProperties(Item item) => new Dictionary<string, string>();
        public virtual Collection<EventGroup> GetKnownEventGroups(CultureInfo culture) => new Collection<EventGroup>();
        public virtual Collection<EventType> GetKnownEventTypes(CultureInfo culture) => new Collection<EventType>();
        public virtual Collection<string> GetKnownEventTypes() => new Collection<string>();
        public virtual OperationalState GetOperationalState(Item item) => OperationalState.Ok;
        public virtual bool IsContextMenuValid(string command) => true;
        public virtual Collection<ContextMenuItem> GetContextMenu(Item item = null) => new Collection<ContextMenuItem>();
        public virtual List<ItemSummaryHeader> GetItemSummaryHeaders() => new List<ItemSummaryHeader>();
        public virtual List<object> GetItemSummary(Item item) => new List<object>();
        public virtual bool ValidateAndSaveItemSummary(Item item, List<object> values) => true;
        public virtual bool ValidateAndSaveItemSummary(Item item, List<object> allValues, List<int> changedIndices, out int errIndex) { errIndex = -1; return true; }
        public virtual bool DisableUserControlWhenNoItemIsSelected => false;
    }
}
