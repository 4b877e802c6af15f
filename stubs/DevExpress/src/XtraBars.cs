// Stands in for DevExpress.XtraBars (bars, items, popup menus, alerts, navigation): bars are WinForms
// ToolStrips inside the BarDockControls, items are ToolStrip items that raise ItemClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }
    public enum BarItemLinkAlignment { Default, Left, Right }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum BarAutoPopupMode { Default, All, OnlyMenu, None, Hidden }
    public enum CheckBoxVisibility { None, BeforeText, AfterText }
    public enum PopupShowMode { Default, Classic, Inplace }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItemImageOptions : ImageOptions { }

    /// <summary>A command; each link to it becomes a ToolStrip item that follows its caption, image, state.</summary>
    public class BarItem : Component
    {
        string _caption = "";
        bool _enabled = true;
        BarItemVisibility _visibility;
        internal readonly List<ToolStripItem> Views = new List<ToolStripItem>();

        public BarItem() { ImageOptions.Changed += (s, e) => Update(); }
        public BarManager Manager { get; set; }
        public string Name { get; set; } = "";
        public int Id { get; set; }
        public string Caption { get => _caption; set { _caption = value ?? ""; Update(); } }
        public string Hint { get; set; }
        public object Tag { get; set; }
        public bool Enabled { get => _enabled; set { _enabled = value; Update(); } }
        public BarItemVisibility Visibility { get => _visibility; set { _visibility = value; Update(); } }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public Image Glyph { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public Image LargeGlyph { get => ImageOptions.LargeImage; set => ImageOptions.LargeImage = value; }
        /// <summary>
        /// ImageIndex is only stored. UpdateView shows ImageOptions.Image or LargeImage, and
        /// BarManager.Images is never read, so an index alone gives no picture. DevExpress takes
        /// that image from the manager's image list.
        /// </summary>
        public int ImageIndex { get => ImageOptions.ImageIndex; set => ImageOptions.ImageIndex = value; }
        public SuperToolTip SuperTip { get; set; }
        /// <summary>
        /// The shortcut is stored, but no key handling reads it, so pressing it raises no ItemClick
        /// as it would in DevExpress.
        /// </summary>
        public BarShortcut ItemShortcut { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public DevExpress.XtraBars.Ribbon.RibbonItemStyles RibbonStyle { get; set; }
        public AppearanceObject ItemAppearance { get; } = new AppearanceObject();
        public BarItemAppearances ItemAppearances2 { get; } = new BarItemAppearances();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public BarItemLinkAlignment Alignment { get; set; }
        public string Description { get; set; }
        public bool AllowRightClickInMenu { get; set; } = true;
        public bool CausesValidation { get; set; }
        public List<BarItemLink> Links { get; } = new List<BarItemLink>();

        public event ItemClickEventHandler ItemClick;
        public event ItemClickEventHandler ItemPress;

        /// <summary>Raises ItemClick on the item, then on its manager or ribbon.</summary>
        public virtual void PerformClick() => PerformClick(Links.FirstOrDefault());
        internal virtual void PerformClick(BarItemLink link)
        {
            var e = new ItemClickEventArgs(this, link);
            ItemPress?.Invoke(this, e);
            ItemClick?.Invoke(this, e);
            Manager?.RaiseItemClick(e);
            Ribbon?.RaiseItemClick(e);
        }
        internal DevExpress.XtraBars.Ribbon.RibbonControl Ribbon { get; set; }

        internal ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            var v = CreateToolStripItem(link, inMenu);
            v.Tag = link;
            Views.Add(v);
            v.Disposed += (s, e) => Views.Remove(v);
            UpdateView(v);
            return v;
        }
        protected virtual ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            ToolStripItem v = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            v.Click += (s, e) => PerformClick(link);
            return v;
        }
        protected void Update() { foreach (var v in Views.ToArray()) UpdateView(v); }
        protected virtual void UpdateView(ToolStripItem v)
        {
            var link = v.Tag as BarItemLink;
            v.Text = link?.Caption ?? Caption;
            v.Enabled = Enabled;
            v.Visible = Visibility != BarItemVisibility.Never && (link?.Visible ?? true);
            v.Image = ImageOptions.Image ?? ImageOptions.LargeImage;
            v.ToolTipText = Hint;
            v.DisplayStyle = v.Image != null && (RibbonStyle == DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText || string.IsNullOrEmpty(v.Text))
                ? ToolStripItemDisplayStyle.Image : v.Image != null ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Text;
            if (Alignment == BarItemLinkAlignment.Right) v.Alignment = ToolStripItemAlignment.Right;
        }
        public void Refresh() => Update();
    }

    public class BarItemAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Hovered { get; } = new AppearanceObject();
        public AppearanceObject Pressed { get; } = new AppearanceObject();
        public AppearanceObject Disabled { get; } = new AppearanceObject();
    }

    public class BarShortcut
    {
        public BarShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
    }

    public class BarButtonItem : BarItem
    {
        bool _down;
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) { Manager = manager; Caption = caption; manager?.Items.Add(this); }
        public BarButtonItem(BarManager manager, string caption, int imageIndex) : this(manager, caption) { ImageIndex = imageIndex; }
        public BarButtonStyle ButtonStyle { get; set; }
        public bool Down { get => _down; set { _down = value; Update(); DownChanged?.Invoke(this, new ItemClickEventArgs(this, null)); } }
        public bool AllowAllUp { get; set; }
        public int GroupIndex { get; set; }
        public bool ActAsDropDown { get; set; }
        /// <summary>
        /// DropDownControl is only stored and nothing here opens it. DevExpress shows this
        /// PopupMenu from a DropDown-style button.
        /// </summary>
        public PopupMenu DropDownControl { get; set; }
        public bool DropDownEnabled { get; set; } = true;
        public event ItemClickEventHandler DownChanged;
        internal override void PerformClick(BarItemLink link)
        {
            // Take GroupIndex 2, AllowAllUp false and a button that is already down: a click gives
            // !true || true = true, so the button stays down. Other buttons with the same
            // GroupIndex are not released, unlike DevExpress, where pressing one raises the rest
            // of its group.
            if (ButtonStyle == BarButtonStyle.Check) Down = !Down || (GroupIndex != 0 && !AllowAllUp);
            base.PerformClick(link);
        }
        protected override void UpdateView(ToolStripItem v)
        {
            base.UpdateView(v);
            if (v is ToolStripButton b) b.Checked = Down;
            if (v is ToolStripMenuItem m) m.Checked = Down;
        }
    }

    public class BarLargeButtonItem : BarButtonItem { }

    public class BarCheckItem : BarItem
    {
        bool _checked;
        public BarCheckItem() { }
        public BarCheckItem(BarManager manager, bool check) { Manager = manager; _checked = check; }
        public bool Checked { get => _checked; set { if (_checked == value) return; _checked = value; Update(); CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null)); } }
        public bool BindableChecked { get => Checked; set => Checked = value; }
        public CheckBoxVisibility CheckBoxVisibility { get; set; }
        public int GroupIndex { get; set; }
        public CheckStyles CheckStyle { get; set; }
        public event ItemClickEventHandler CheckedChanged;
        internal override void PerformClick(BarItemLink link) { Checked = !Checked; base.PerformClick(link); }
        protected override void UpdateView(ToolStripItem v)
        {
            base.UpdateView(v);
            if (v is ToolStripButton b) b.Checked = Checked;
            if (v is ToolStripMenuItem m) m.Checked = Checked;
            var img = Checked ? ImageOptions.ImageChecked : ImageOptions.ImageUnchecked;
            if (img != null) v.Image = img;
        }
    }
    public enum CheckStyles { Standard, Radio }

    public class BarToggleSwitchItem : BarCheckItem { }

    public class BarStaticItem : BarItem
    {
        public bool AutoSize2 { get; set; }
        public BarStaticItemSize AutoSize { get; set; }
        public int Width { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public bool ShowImageInToolbar { get; set; } = true;
        protected override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            var l = new ToolStripLabel();
            l.Click += (s, e) => PerformClick(link);
            return l;
        }
    }
    public enum BarStaticItemSize { None, Content, Spring }

    public class BarHeaderItem : BarStaticItem { }

    /// <summary>A sub-menu: its links become the drop-down items.</summary>
    public class BarSubItem : BarItem, IBarLinksOwner
    {
        public BarSubItem() { ItemLinks = new BarItemLinkCollection(this); LinksPersistInfo = new LinksInfo(this); }
        public BarSubItem(BarManager manager, string caption) : this() { Manager = manager; Caption = caption; manager?.Items.Add(this); }
        public BarItemLinkCollection ItemLinks { get; }
        public LinksInfo LinksPersistInfo { get; }
        public MenuDrawMode MenuDrawMode { get; set; }
        public event EventHandler Popup;
        public event EventHandler CloseUp;
        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public void AddItems(BarItem[] items) { foreach (var i in items) ItemLinks.Add(i); }
        protected override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            var d = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            d.DropDownOpening += (s, e) => { Popup?.Invoke(this, EventArgs.Empty); Fill(d); };
            d.DropDownClosed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            Fill(d);
            return d;
        }
        void Fill(ToolStripDropDownItem d) { d.DropDownItems.Clear(); BarItemLinkCollection.Fill(ItemLinks, d.DropDownItems, true); }
        void IBarLinksOwner.LinksChanged() { foreach (var v in Views.OfType<ToolStripDropDownItem>().ToArray()) Fill(v); }
    }
    public enum MenuDrawMode { Default, LargeImagesText, SmallImagesText }

    /// <summary>An editor inside a bar: the repository item's editor hosted in a ToolStripControlHost.</summary>
    public class BarEditItem : BarItem
    {
        object _value;
        public BarEditItem() { }
        public BarEditItem(BarManager manager, RepositoryItem edit) { Manager = manager; Edit = edit; }
        public RepositoryItem Edit { get; set; }
        public int EditWidth { get; set; } = 100;
        public int EditHeight { get; set; }
        public bool CanOpenEdit { get; set; } = true;
        public bool UseEditorPadding { get; set; } = true;
        public event EventHandler EditValueChanged;
        public object EditValue
        {
            get => _value;
            set
            {
                if (Equals(_value, value)) return;
                _value = value;
                foreach (var h in Views.OfType<ToolStripControlHost>()) if (h.Control is BaseEdit be) be.EditValue = value;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        protected override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            var editor = (Edit ?? new RepositoryItemTextEdit()).CreateEditorWithSettings();
            editor.Width = EditWidth;
            editor.EditValue = _value;
            editor.EditValueChanged += (s, e) => EditValue = editor.EditValue;
            return new ToolStripControlHost(editor);
        }
        protected override void UpdateView(ToolStripItem v) { v.Enabled = Enabled; v.Visible = Visibility != BarItemVisibility.Never; }
    }

    public class SkinRibbonGalleryBarItem : BarItem
    {
        public object Gallery { get; set; }
        protected override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            var d = new ToolStripDropDownButton();
            foreach (var s in DevExpress.Skins.SkinManager.Default.Skins)
            {
                var name = s.SkinName;
                d.DropDownItems.Add(name, null, (o, e) => { DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(name); PerformClick(link); });
            }
            return d;
        }
    }
    public class SkinDropDownButtonItem : SkinRibbonGalleryBarItem { }

    // ---------------------------------------------------------------- links

    public interface IBarLinksOwner { void LinksChanged(); }

    public class BarItemLink
    {
        string _caption;
        bool _visible = true, _beginGroup;
        internal IBarLinksOwner Owner;
        public BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; }
        public string Caption { get => _caption ?? Item.Caption; set { _caption = value; Item.Refresh(); } }
        public bool BeginGroup { get => _beginGroup; set { _beginGroup = value; Owner?.LinksChanged(); } }
        public bool Visible { get => _visible; set { _visible = value; Item.Refresh(); } }
        public bool Enabled => Item.Enabled;
        public object Data { get; set; }
        public BarItemLinkCollection Links => (Item as BarSubItem)?.ItemLinks;
        public object LinkedObject { get; set; }
        public void Focus() { }
    }
    public class BarCheckItemLink : BarItemLink { public BarCheckItemLink(BarCheckItem item) : base(item) { } }
    public class BarButtonItemLink : BarItemLink { public BarButtonItemLink(BarButtonItem item) : base(item) { } }
    public class BarSubItemLink : BarItemLink { public BarSubItemLink(BarSubItem item) : base(item) { } }

    public class BarItemLinkCollection : CollectionBase, IEnumerable<BarItemLink>
    {
        readonly IBarLinksOwner _owner;
        public BarItemLinkCollection(IBarLinksOwner owner) { _owner = owner; }
        public BarItemLink this[int index] => (BarItemLink)List[index];
        static BarItemLink LinkFor(BarItem item)
            => item is BarCheckItem c ? new BarCheckItemLink(c) : item is BarButtonItem b ? new BarButtonItemLink(b) : item is BarSubItem s ? new BarSubItemLink(s) : new BarItemLink(item);
        public BarItemLink Add(BarItem item) => Insert(Count, item);
        public BarItemLink Add(BarItem item, bool beginGroup) { var l = Add(item); l.BeginGroup = beginGroup; return l; }
        /// <summary>
        /// The key tip is dropped. DevExpress sets it as the new link's KeyTip.
        /// </summary>
        public BarItemLink Add(BarItem item, string keyTip) => Add(item);
        public BarItemLink Insert(int index, BarItem item)
        {
            var link = LinkFor(item);
            link.Owner = _owner;
            item.Links.Add(link);
            List.Insert(Math.Min(index, Count), link);
            _owner?.LinksChanged();
            return link;
        }
        public BarItemLink Insert(BarItemLink before, BarItem item) => Insert(Math.Max(0, List.IndexOf(before)), item);
        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
        public void Remove(BarItemLink link) { List.Remove(link); link.Item.Links.Remove(link); _owner?.LinksChanged(); }
        public void Remove(BarItem item) { foreach (var l in this.Where(l => l.Item == item).ToList()) Remove(l); }
        public int IndexOf(BarItemLink link) => List.IndexOf(link);
        protected override void OnClearComplete() => _owner?.LinksChanged();
        public new IEnumerator<BarItemLink> GetEnumerator() => InnerList.Cast<BarItemLink>().GetEnumerator();

        /// <summary>Adds a ToolStrip item for each link, with a separator where a group begins.</summary>
        internal static void Fill(IEnumerable<BarItemLink> links, ToolStripItemCollection target, bool inMenu)
        {
            foreach (var link in links)
            {
                if (link.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(link.Item.CreateView(link, inMenu));
            }
        }
    }

    /// <summary>The designer's list of links: each entry adds a link to the owner.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; }
        public bool BeginGroup { get; }
    }
    [Flags] public enum BarLinkUserDefines { None = 0, Caption = 1, Width = 2, PaintStyle = 4 }

    public class LinksInfo : List<LinkPersistInfo>
    {
        readonly IBarLinksOwner _owner;
        internal LinksInfo(IBarLinksOwner owner) { _owner = owner; }
        BarItemLinkCollection Links => (_owner as Bar)?.ItemLinks ?? (_owner as BarSubItem)?.ItemLinks ?? (_owner as PopupMenu)?.ItemLinks;
        public new void AddRange(IEnumerable<LinkPersistInfo> items)
        {
            foreach (var i in items) { Add(i); Links?.Add(i.Item, i.BeginGroup); }
        }
    }

    // ---------------------------------------------------------------- bars and their manager

    public class OptionsBar
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; } = true;
        public bool UseWholeRow { get; set; }
        public bool MultiLine { get; set; }
        public bool DrawBorder { get; set; } = true;
        public int MinHeight { get; set; }
        public BarAutoPopupMode AutoPopupMode { get; set; }
    }

    public class Bar : IBarLinksOwner
    {
        ToolStrip _strip;
        bool _visible = true;
        public Bar() { ItemLinks = new BarItemLinkCollection(this); LinksPersistInfo = new LinksInfo(this); }
        public Bar(BarManager manager) : this() { Manager = manager; manager?.Bars.Add(this); }
        public Bar(BarManager manager, string name) : this(manager) { BarName = name; Text = name; }
        public BarManager Manager { get; set; }
        public string BarName { get; set; } = "";
        public string Text { get; set; } = "";
        public BarDockStyle DockStyle { get; set; } = BarDockStyle.Top;
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
        public Point FloatLocation { get; set; }
        public OptionsBar OptionsBar { get; } = new OptionsBar();
        public BarItemLinkCollection ItemLinks { get; }
        public LinksInfo LinksPersistInfo { get; }
        public Control StandaloneBarDockControl { get; set; }
        public bool Visible { get => _visible; set { _visible = value; if (_strip != null) _strip.Visible = value; } }
        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public void AddItems(BarItem[] items) { foreach (var i in items) ItemLinks.Add(i); }
        public void BeginUpdate() { }
        public void EndUpdate() { }

        internal ToolStrip Strip
        {
            get
            {
                if (_strip == null)
                {
                    _strip = new ToolStrip { Dock = System.Windows.Forms.DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, Visible = _visible, Text = Text, Stretch = true };
                    if (DockStyle == BarDockStyle.Left || DockStyle == BarDockStyle.Right) _strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
                    BarItemLinkCollection.Fill(ItemLinks, _strip.Items, false);
                }
                return _strip;
            }
        }
        void IBarLinksOwner.LinksChanged()
        {
            if (_strip == null) return;
            foreach (ToolStripItem i in _strip.Items.Cast<ToolStripItem>().ToList()) i.Dispose();
            _strip.Items.Clear();
            BarItemLinkCollection.Fill(ItemLinks, _strip.Items, false);
        }
    }

    public class BarItems : List<BarItem>
    {
        readonly BarManager _manager;
        internal BarItems(BarManager manager) { _manager = manager; }
        public new void Add(BarItem item) { item.Manager = _manager; if (!Contains(item)) base.Add(item); }
        public new void AddRange(IEnumerable<BarItem> items) { foreach (var i in items) Add(i); }
        public BarItem this[string name] => this.FirstOrDefault(i => i.Name == name);
        public BarItem FindById(int id) => this.FirstOrDefault(i => i.Id == id);
    }

    public class BarCollection : List<Bar>
    {
        public Bar this[string name] => this.FirstOrDefault(b => b.BarName == name);
    }

    public class BarDockControls : List<BarDockControl> { }

    /// <summary>Keeps the bars and items of a form and puts each bar's ToolStrip into the dock control of its side.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        public BarManager() { Items = new BarItems(this); }
        public BarManager(IContainer container) : this() { container?.Add(this); }
        public Control Form { get; set; }
        public BarCollection Bars { get; } = new BarCollection();
        public BarItems Items { get; }
        public BarDockControls DockControls { get; } = new BarDockControls();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public int MaxItemId { get; set; }
        public Bar StatusBar { get; set; }
        public Bar MainMenu { get; set; }
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public bool ShowScreenTipsInMenus { get; set; }
        public bool AllowCustomization { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowShowToolbarsPopup { get; set; } = true;
        public bool ShowFullMenus { get; set; }
        public PopupShowMode PopupShowMode { get; set; }
        public object DockManager { get; set; }
        public object Controller { get; set; }
        public event ItemClickEventHandler ItemClick;
        internal void RaiseItemClick(ItemClickEventArgs e) => ItemClick?.Invoke(this, e);
        public void BeginInit() { }
        public void EndInit() => Build();
        public void BeginUpdate() { }
        public void EndUpdate() => Build();
        public void ForceInitialize() => Build();

        /// <summary>Puts every bar into the dock control of its side, rows in DockRow order.</summary>
        public void Build()
        {
            foreach (var dock in DockControls)
            {
                var side = dock.DockSide;
                // Only bars whose DockStyle matches a dock control's side are placed. DockSide
                // never returns None, so a bar with DockStyle None is shown nowhere, where
                // DevExpress would float it at FloatLocation. OptionsBar settings such as
                // MultiLine and UseWholeRow take no part in this layout.
                var bars = Bars.Where(b => b.DockStyle == side && !(b.StandaloneBarDockControl != null)).OrderByDescending(b => b.DockRow).ThenByDescending(b => b.DockCol).ToList();
                dock.SetBars(bars);
            }
            foreach (var b in Bars.Where(b => b.StandaloneBarDockControl is BarDockControl))
                ((BarDockControl)b.StandaloneBarDockControl).SetBars(new List<Bar> { b });
        }
    }

    /// <summary>One side of the form that holds bars; its size follows the bars inside.</summary>
    public class BarDockControl : Control
    {
        public BarManager Manager { get; set; }
        public BarDockStyle DockSide
        {
            get
            {
                switch (Dock)
                {
                    case DockStyle.Top: return BarDockStyle.Top;
                    case DockStyle.Bottom: return BarDockStyle.Bottom;
                    case DockStyle.Left: return BarDockStyle.Left;
                    case DockStyle.Right: return BarDockStyle.Right;
                    default: return BarDockStyle.Standalone;
                }
            }
        }
        internal void SetBars(List<Bar> bars)
        {
            SuspendLayout();
            Controls.Clear();
            int extent = 0;
            foreach (var b in bars)
            {
                var s = b.Strip;
                var vertical = Dock == DockStyle.Left || Dock == DockStyle.Right;
                s.Dock = vertical ? (Dock == DockStyle.Left ? DockStyle.Left : DockStyle.Right) : DockStyle.Top;
                Controls.Add(s);
                if (b.Visible) extent += vertical ? s.PreferredSize.Width : s.PreferredSize.Height;
            }
            if (Dock == DockStyle.Left || Dock == DockStyle.Right) Width = extent; else Height = extent;
            ResumeLayout(true);
        }
    }

    public class StandaloneBarDockControl : BarDockControl
    {
        public bool AutoSize2 { get; set; }
        public bool IsVertical { get; set; }
    }

    /// <summary>A context menu of bar links, shown as a ContextMenuStrip.</summary>
    public class PopupMenu : Component, IBarLinksOwner, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        ContextMenuStrip _strip;
        public PopupMenu() { ItemLinks = new BarItemLinkCollection(this); LinksPersistInfo = new LinksInfo(this); }
        public PopupMenu(IContainer container) : this() { container?.Add(this); }
        public PopupMenu(BarManager manager) : this() { Manager = manager; }
        public string Name { get; set; } = "";
        public BarManager Manager { get; set; }
        public DevExpress.XtraBars.Ribbon.RibbonControl Ribbon { get; set; }
        public BarItemLinkCollection ItemLinks { get; }
        public LinksInfo LinksPersistInfo { get; }
        public MenuDrawMode MenuDrawMode { get; set; }
        public bool Visible => _strip?.Visible ?? false;
        public event CancelEventHandler BeforePopup;
        public event EventHandler Popup;
        public event EventHandler CloseUp;
        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public void AddItems(BarItem[] items) { foreach (var i in items) ItemLinks.Add(i); }
        public void ClearLinks() => ItemLinks.Clear();
        public void ShowPopup(Point screenPoint) => ShowPopup(Manager, screenPoint);
        /// <summary>
        /// The manager argument is ignored. Each call builds a new ContextMenuStrip from the
        /// current links and shows it at the point, whereas DevExpress shows the menu through the
        /// given manager.
        /// </summary>
        public void ShowPopup(BarManager manager, Point screenPoint)
        {
            var c = new CancelEventArgs();
            BeforePopup?.Invoke(this, c);
            if (c.Cancel) return;
            _strip?.Dispose();
            _strip = new ContextMenuStrip();
            BarItemLinkCollection.Fill(ItemLinks, _strip.Items, true);
            _strip.Closed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            Popup?.Invoke(this, EventArgs.Empty);
            _strip.Show(screenPoint);
        }
        public void HidePopup() => _strip?.Close();
        void IBarLinksOwner.LinksChanged() { }
    }
}

namespace DevExpress.XtraBars.Alerter
{
    public class AlertInfo
    {
        public AlertInfo(string caption, string text) { Caption = caption; Text = text; }
        public AlertInfo(string caption, string text, Image image) : this(caption, text) { Image = image; }
        public string Caption { get; set; }
        public string Text { get; set; }
        public Image Image { get; set; }
    }

    public class AlertClickEventArgs : EventArgs
    {
        public AlertClickEventArgs(AlertInfo info) { Info = info; }
        public AlertInfo Info { get; }
    }
    public delegate void AlertClickEventHandler(object sender, AlertClickEventArgs e);
    public class AlertFormClosingEventArgs : FormClosingEventArgs
    {
        public AlertFormClosingEventArgs(CloseReason reason, AlertInfo info) : base(reason, false) { Info = info; }
        public AlertInfo Info { get; }
    }
    public delegate void AlertFormClosingEventHandler(object sender, AlertFormClosingEventArgs e);

    /// <summary>Pop-up notes in the corner of the screen, as a small borderless window that closes by itself.</summary>
    public class AlertControl : Component
    {
        public AlertControl() { }
        public AlertControl(IContainer container) { container?.Add(this); }
        public int AutoFormDelay { get; set; } = 5000;
        public event AlertClickEventHandler AlertClick;
        public event AlertFormClosingEventHandler FormClosing;
        public void Show(Form owner, string caption, string text) => Show(owner, new AlertInfo(caption, text));
        public void Show(Form owner, string caption, string text, Image image) => Show(owner, new AlertInfo(caption, text, image));
        public void Show(Form owner, AlertInfo info)
        {
            var f = new Form { FormBorderStyle = FormBorderStyle.FixedToolWindow, Text = info.Caption, ShowInTaskbar = false, TopMost = true, StartPosition = FormStartPosition.Manual, Size = new Size(300, 100) };
            var label = new Label { Text = info.Text, Dock = DockStyle.Fill, Image = info.Image, ImageAlign = ContentAlignment.MiddleLeft, TextAlign = ContentAlignment.MiddleRight, Cursor = Cursors.Hand };
            label.Click += (s, e) => { AlertClick?.Invoke(this, new AlertClickEventArgs(info)); f.Close(); };
            f.Controls.Add(label);
            f.FormClosing += (s, e) => FormClosing?.Invoke(this, new AlertFormClosingEventArgs(e.CloseReason, info));
            var wa = Screen.PrimaryScreen.WorkingArea;
            // The owner is not used. Every alert goes to the same spot, 8 pixels in from the right
            // and bottom of the primary screen's working area, so alerts shown together lie on top
            // of one another; DevExpress stacks them. For example, with a 1920×1040 working area
            // at the origin, the 300×100 window lands at (1612, 932).
            f.Location = new Point(wa.Right - f.Width - 8, wa.Bottom - f.Height - 8);
            var t = new Timer { Interval = Math.Max(1, AutoFormDelay) };
            t.Tick += (s, e) => { t.Dispose(); f.Close(); };
            f.Show();
            t.Start();
        }
    }
}

namespace DevExpress.XtraBars.Navigation
{
    /// <summary>
    /// Both are empty controls that draw nothing and do nothing, unlike the DevExpress navigation
    /// controls of the same names.
    /// </summary>
    public class OfficeNavigationBar : Control { }
    public class TileNavPane : Control { }
}

namespace DevExpress.XtraBars.Helpers
{
    public static class SkinHelper
    {
        /// <summary>Fills a sub-menu with one item per registered skin; picking one sets the default skin.</summary>
        public static void InitSkinPopupMenu(BarSubItem menu)
        {
            foreach (var s in DevExpress.Skins.SkinManager.Default.Skins)
            {
                var name = s.SkinName;
                var item = new BarCheckItem { Caption = name, Checked = DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName == name };
                item.ItemClick += (o, e) => DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(name);
                menu.ItemLinks.Add(item);
            }
        }
        /// <summary>
        /// Both overloads do nothing, so the gallery stays empty. DevExpress fills it with the
        /// registered skins.
        /// </summary>
        public static void InitSkinGallery(object gallery) { }
        public static void InitSkinGallery(object gallery, bool useDefaultCustomization) { }
    }
}

namespace DevExpress.XtraBars.Localization
{
    public enum BarString { None }
    public class BarLocalizer
    {
        public static BarLocalizer Active { get; set; } = new BarLocalizer();
        /// <summary>
        /// Returns the enum member's name, such as None, instead of the display text DevExpress
        /// gives for each string id.
        /// </summary>
        public virtual string GetLocalizedString(BarString id) => id.ToString();
    }
}
