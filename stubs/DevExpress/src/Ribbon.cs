// Stands in for DevExpress.XtraBars.Ribbon and DevExpress.XtraBars.Docking / Docking2010: the ribbon is a
// TabControl with one ToolStrip per page (its groups split by separators); dock panels are docked Panels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars.Ribbon
{
    [Flags] public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }
    public enum RibbonQuickAccessToolbarLocation { Default, Above, Below, Hidden }
    public enum RibbonControlStyle { Default, Office2007, Office2010, Office2013, Office2019, TabletOffice, OfficeUniversal }
    public enum ShowPageHeadersMode { Default, Show, Hide, ShowOnMultiplePages }
    public enum RibbonPageGroupState { Auto, Expanded, Collapsed }

    public class RibbonPageGroupEventArgs : EventArgs
    {
        public RibbonPageGroupEventArgs(RibbonPageGroup group) { PageGroup = group; }
        public RibbonPageGroup PageGroup { get; }
    }
    public delegate void RibbonPageGroupEventHandler(object sender, RibbonPageGroupEventArgs e);

    public class RibbonPageGroup : Component, IBarLinksOwner
    {
        string _text = "";
        bool _visible = true;
        public RibbonPageGroup() { ItemLinks = new BarItemLinkCollection(this); }
        public RibbonPageGroup(string text) : this() { _text = text; }
        public RibbonPage Page { get; internal set; }
        public string Name { get; set; } = "";
        public string Text { get => _text; set { _text = value; Page?.Rebuild(); } }
        public bool Visible { get => _visible; set { _visible = value; Page?.Rebuild(); } }
        public bool AllowTextClipping { get; set; } = true;
        public DefaultBoolean CaptionButtonVisible { get; set; }
        public bool ShowCaptionButton { get; set; } = true;
        public RibbonPageGroupState State { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public object Tag { get; set; }
        public BarItemLinkCollection ItemLinks { get; }
        public event RibbonPageGroupEventHandler CaptionButtonClick;
        internal void RaiseCaptionButtonClick() => CaptionButtonClick?.Invoke(this, new RibbonPageGroupEventArgs(this));
        void IBarLinksOwner.LinksChanged() => Page?.Rebuild();
    }

    public class RibbonPageGroupCollection : CollectionBase, IEnumerable<RibbonPageGroup>
    {
        readonly RibbonPage _page;
        internal RibbonPageGroupCollection(RibbonPage page) { _page = page; }
        public RibbonPageGroup this[int index] => (RibbonPageGroup)List[index];
        public RibbonPageGroup this[string text] => this.FirstOrDefault(g => g.Text == text);
        public int Add(RibbonPageGroup group) { Insert(Count, group); return Count - 1; }
        public void Insert(int index, RibbonPageGroup group) { group.Page = _page; List.Insert(index, group); _page.Rebuild(); }
        public void AddRange(RibbonPageGroup[] groups) { foreach (var g in groups) { g.Page = _page; List.Add(g); } _page.Rebuild(); }
        public void Remove(RibbonPageGroup group) { List.Remove(group); _page.Rebuild(); }
        public bool Contains(RibbonPageGroup group) => List.Contains(group);
        public new IEnumerator<RibbonPageGroup> GetEnumerator() => InnerList.Cast<RibbonPageGroup>().GetEnumerator();
    }

    /// <summary>One tab of the ribbon: a ToolStrip with the links of its groups.</summary>
    public class RibbonPage : Component
    {
        string _text = "";
        bool _visible = true;
        internal readonly TabPage Tab = new TabPage();
        readonly ToolStrip _strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, ImageScalingSize = new Size(24, 24) };
        public RibbonPage() { Groups = new RibbonPageGroupCollection(this); Tab.Controls.Add(_strip); Tab.Tag = this; }
        public RibbonPage(string text) : this() { Text = text; }
        public RibbonControl Ribbon { get; internal set; }
        public string Name { get; set; } = "";
        public string Text { get => _text; set { _text = value; Tab.Text = value; } }
        public bool Visible { get => _visible; set { _visible = value; Ribbon?.RebuildTabs(); } }
        public object Tag { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public RibbonPageGroupCollection Groups { get; }

        internal void Rebuild()
        {
            foreach (ToolStripItem i in _strip.Items.Cast<ToolStripItem>().ToList()) i.Dispose();
            _strip.Items.Clear();
            foreach (var g in Groups.Where(g => g.Visible))
            {
                if (_strip.Items.Count > 0) _strip.Items.Add(new ToolStripSeparator());
                BarItemLinkCollection.Fill(g.ItemLinks, _strip.Items, false);
                foreach (BarItemLink l in g.ItemLinks) l.Item.Ribbon = Ribbon;
                // Group Text is not drawn: groups are only split by separators, and the text
                // appears as this button's tooltip. DevExpress draws each group's caption under
                // its items.
                if (g.CaptionButtonVisible != DefaultBoolean.False && g.ShowCaptionButton)
                {
                    var b = new ToolStripButton("\u2198") { ToolTipText = g.Text };
                    b.Click += (s, e) => g.RaiseCaptionButtonClick();
                    _strip.Items.Add(b);
                }
            }
        }
    }

    public class RibbonPageCollection : CollectionBase, IEnumerable<RibbonPage>
    {
        readonly RibbonControl _ribbon;
        internal RibbonPageCollection(RibbonControl ribbon) { _ribbon = ribbon; }
        public RibbonPage this[int index] => (RibbonPage)List[index];
        public RibbonPage this[string text] => this.FirstOrDefault(p => p.Text == text);
        public int Add(RibbonPage page) { Insert(Count, page); return Count - 1; }
        public void Insert(int index, RibbonPage page) { page.Ribbon = _ribbon; List.Insert(index, page); page.Rebuild(); _ribbon.RebuildTabs(); }
        public void AddRange(RibbonPage[] pages) { foreach (var p in pages) { p.Ribbon = _ribbon; List.Add(p); p.Rebuild(); } _ribbon.RebuildTabs(); }
        public void Remove(RibbonPage page) { List.Remove(page); _ribbon.RebuildTabs(); }
        public bool Contains(RibbonPage page) => List.Contains(page);
        public int IndexOf(RibbonPage page) => List.IndexOf(page);
        public new IEnumerator<RibbonPage> GetEnumerator() => InnerList.Cast<RibbonPage>().GetEnumerator();
    }

    public class RibbonQuickAccessToolbar
    {
        /// <summary>
        /// The toolbar's links get no owner here, so nothing in this file shows them, whereas
        /// DevExpress displays them in the quick access toolbar.
        /// </summary>
        public RibbonQuickAccessToolbar() { ItemLinks = new BarItemLinkCollection(null); }
        public BarItemLinkCollection ItemLinks { get; }
        public bool ShowCustomizeItem { get; set; } = true;
    }

    public class RibbonItems : List<BarItem>
    {
        readonly RibbonControl _ribbon;
        internal RibbonItems(RibbonControl ribbon) { _ribbon = ribbon; }
        public new void Add(BarItem item) { item.Ribbon = _ribbon; if (!Contains(item)) base.Add(item); }
        public new void AddRange(IEnumerable<BarItem> items) { foreach (var i in items) Add(i); }
        public BarItem this[string name] => this.FirstOrDefault(i => i.Name == name);
    }

    /// <summary>The ribbon, docked at the top: a page header strip (PageHeaderItemLinks) over a TabControl of pages.</summary>
    public partial class RibbonControl : Control, ISupportInitialize, IBarLinksOwner
    {
        readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };
        readonly ToolStrip _header = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, Visible = false };
        bool _minimized;

        public RibbonControl()
        {
            Pages = new RibbonPageCollection(this);
            Items = new RibbonItems(this);
            PageHeaderItemLinks = new BarItemLinkCollection(this);
            Dock = DockStyle.Top;
            Height = 120;
            Controls.Add(_tabs);
            Controls.Add(_header);
            _tabs.SelectedIndexChanged += (s, e) => SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            // Toggles Minimized even when AllowMinimizeRibbon is false, a setting DevExpress
            // honours.
            _tabs.DoubleClick += (s, e) => Minimized = !Minimized;
        }
        public RibbonPageCollection Pages { get; }
        public RibbonItems Items { get; }
        public BarItemLinkCollection PageHeaderItemLinks { get; }
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
        public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }
        public DefaultBoolean ShowApplicationButton { get; set; }
        public ShowPageHeadersMode ShowPageHeadersMode { get; set; }
        public RibbonControlStyle RibbonStyle { get; set; }
        public BarButtonItem ExpandCollapseItem { get; } = new BarButtonItem();
        public BarEditItem SearchEditItem { get; } = new BarEditItem();
        public int MaxItemId { get; set; }
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();
        public VertAlignment ItemsVertAlign { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; } = true;
        public bool ShowExpandCollapseButton2 { get; set; } = true;
        public DefaultBoolean ShowExpandCollapseButton { get; set; }
        public DefaultBoolean ShowDisplayOptionsMenuButton { get; set; }
        public bool AllowMinimizeRibbon { get; set; } = true;
        public RibbonStatusBar StatusBar { get; set; }
        public object ApplicationButtonDropDownControl { get; set; }
        public object Images { get; set; }
        public object LargeImages { get; set; }
        /// <summary>
        /// Always null here, while a DevExpress ribbon returns its own bar manager.
        /// </summary>
        public BarManager Manager => null;
        public event ItemClickEventHandler ItemClick;
        public event EventHandler SelectedPageChanged;
        public event EventHandler MinimizedChanged;
        internal void RaiseItemClick(ItemClickEventArgs e) => ItemClick?.Invoke(this, e);

        public RibbonPage SelectedPage
        {
            get => _tabs.SelectedTab?.Tag as RibbonPage;
            set { if (value != null && _tabs.TabPages.Contains(value.Tab)) _tabs.SelectedTab = value.Tab; }
        }
        /// <summary>A minimized ribbon shows only its page headers.</summary>
        public bool Minimized
        {
            get => _minimized;
            set { if (_minimized == value) return; _minimized = value; Height = value ? _tabs.ItemSize.Height + 6 + (_header.Visible ? _header.Height : 0) : 120; MinimizedChanged?.Invoke(this, EventArgs.Empty); }
        }

        internal void RebuildTabs()
        {
            var sel = SelectedPage;
            _tabs.TabPages.Clear();
            foreach (var p in Pages.Where(p => p.Visible)) _tabs.TabPages.Add(p.Tab);
            if (sel != null) SelectedPage = sel;
        }
        void IBarLinksOwner.LinksChanged()
        {
            _header.Items.Clear();
            BarItemLinkCollection.Fill(PageHeaderItemLinks, _header.Items, false);
            foreach (BarItemLink l in PageHeaderItemLinks) l.Item.Ribbon = this;
            _header.Visible = _header.Items.Count > 0;
        }
        public void BeginInit() { }
        public void EndInit() { foreach (var p in Pages) p.Rebuild(); RebuildTabs(); }
        public void ForceInitialize() => EndInit();
        public void BeginUpdate() { }
        public void EndUpdate() => EndInit();
        /// <summary>
        /// Ignores the point and always reports no item and no page, unlike DevExpress, which finds
        /// what lies under it.
        /// </summary>
        public RibbonHitInfo CalcHitInfo(Point pt) => new RibbonHitInfo();
    }

    public class RibbonHitInfo
    {
        public BarItemLink Item { get; set; }
        public RibbonPage Page { get; set; }
        public bool InItem => Item != null;
    }

    /// <summary>The status bar at the bottom of a ribbon form: a ToolStrip of its links.</summary>
    public class RibbonStatusBar : Control, IBarLinksOwner
    {
        readonly StatusStrip _strip = new StatusStrip { Dock = DockStyle.Fill, SizingGrip = false };
        public RibbonStatusBar() { ItemLinks = new BarItemLinkCollection(this); Dock = DockStyle.Bottom; Height = 24; Controls.Add(_strip); }
        public RibbonControl Ribbon { get; set; }
        public BarItemLinkCollection ItemLinks { get; }
        void IBarLinksOwner.LinksChanged()
        {
            _strip.Items.Clear();
            BarItemLinkCollection.Fill(ItemLinks, _strip.Items, false);
            foreach (BarItemLink l in ItemLinks) l.Item.Ribbon = Ribbon;
        }
    }

    public class RibbonForm : XtraForm
    {
        public RibbonControl Ribbon { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
    }
}

namespace DevExpress.XtraBars.Ribbon.ViewInfo { public static class NamespaceMarker { } }

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
    public enum DockVisibility { Visible, Hidden, AutoHide }

    public class SizingEventArgs : EventArgs
    {
        public SizingEventArgs(DockPanel panel, Size newSize) { Panel = panel; NewSize = newSize; }
        public DockPanel Panel { get; }
        public Size NewSize { get; set; }
        public bool Cancel { get; set; }
    }
    public delegate void SizingEventHandler(object sender, SizingEventArgs e);
    public class EndSizingEventArgs : EventArgs
    {
        public EndSizingEventArgs(DockPanel panel) { Panel = panel; }
        public DockPanel Panel { get; }
    }
    public delegate void EndSizingEventHandler(object sender, EndSizingEventArgs e);
    public class VisibilityChangedEventArgs : EventArgs
    {
        public VisibilityChangedEventArgs(DockPanel panel, DockVisibility visibility, DockVisibility oldVisibility) { Panel = panel; Visibility = visibility; OldVisibility = oldVisibility; }
        public DockPanel Panel { get; }
        public DockVisibility Visibility { get; }
        public DockVisibility OldVisibility { get; }
    }
    public delegate void VisibilityChangedEventHandler(object sender, VisibilityChangedEventArgs e);
    public class DockPanelCancelEventArgs : CancelEventArgs
    {
        public DockPanelCancelEventArgs(DockPanel panel) { Panel = panel; }
        public DockPanel Panel { get; }
    }
    public delegate void DockPanelCancelEventHandler(object sender, DockPanelCancelEventArgs e);
    public class DockPanelEventArgs : EventArgs
    {
        public DockPanelEventArgs(DockPanel panel) { Panel = panel; }
        public DockPanel Panel { get; }
    }
    public delegate void DockPanelEventHandler(object sender, DockPanelEventArgs e);

    public class ControlContainer : Panel { }

    public class DockPanelOptions
    {
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowAutoHideButton { get; set; } = true;
        public bool ShowMaximizeButton { get; set; } = true;
        public bool AllowFloating { get; set; } = true;
        public bool AllowDockFill { get; set; } = true;
        public bool FloatOnDblClick { get; set; } = true;
    }

    /// <summary>A docked panel with a caption bar (its Text and a close button) over its ControlContainer.</summary>
    public partial class DockPanel : Panel
    {
        readonly Panel _caption = new Panel { Dock = DockStyle.Top, Height = 20, BackColor = SystemColors.ActiveCaption };
        readonly Label _title = new Label { Dock = DockStyle.Fill, ForeColor = SystemColors.ActiveCaptionText, TextAlign = ContentAlignment.MiddleLeft };
        DockingStyle _dock = DockingStyle.Left;
        DockVisibility _visibility = DockVisibility.Visible;
        Form _floatForm;

        public DockPanel()
        {
            // The close button is always added, and neither Options.ShowCloseButton nor the
            // manager's DockingOptions.ShowCloseButton is read. DevExpress hides the button when
            // they are false.
            var close = new Button { Text = "x", Dock = DockStyle.Right, Width = 20, FlatStyle = FlatStyle.Flat };
            close.Click += (s, e) => Close();
            _caption.Controls.Add(_title);
            _caption.Controls.Add(close);
            base.Controls.Add(_caption);
        }
        public DockManager DockManager { get; internal set; }
        public Guid ID { get; set; } = Guid.NewGuid();
        public override string Text { get => base.Text; set { base.Text = value; _title.Text = value; } }
        public DockPanelOptions Options { get; } = new DockPanelOptions();
        public Point FloatLocation { get; set; }
        public Size FloatSize { get; set; } = new Size(250, 300);
        public bool FloatVertical { get; set; }
        public Size OriginalSize { get; set; }
        public DockingStyle SavedDock { get; set; }
        public int SavedIndex { get; set; }
        public DockPanel SavedParent { get; set; }
        public int TabsPosition { get; set; }
        public bool Tabbed { get; set; }
        public ControlContainer ControlContainer => Controls.OfType<ControlContainer>().FirstOrDefault();
        public event VisibilityChangedEventHandler VisibilityChanged;
        public event DockPanelCancelEventHandler ClosingPanel;
        public event DockPanelEventHandler ClosedPanel;

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is ControlContainer c) { c.Dock = DockStyle.Fill; c.BringToFront(); }
            // A control added to the panel itself goes into its container, which would cover it.
            else if (e.Control != _caption && ControlContainer != null) ControlContainer.Controls.Add(e.Control);
        }

        public new DockingStyle Dock
        {
            get => _dock;
            set { _dock = value; ApplyDock(); }
        }
        internal void ApplyDock()
        {
            if (_dock == DockingStyle.Float) { base.Dock = DockStyle.None; if (_visibility == DockVisibility.Visible && DockManager?.Form != null && Parent == DockManager.Form) ShowFloating(); return; }
            base.Dock = _dock == DockingStyle.Top ? DockStyle.Top : _dock == DockingStyle.Bottom ? DockStyle.Bottom : _dock == DockingStyle.Left ? DockStyle.Left
                : _dock == DockingStyle.Right ? DockStyle.Right : DockStyle.Fill;
            if (!OriginalSize.IsEmpty) { if (_dock == DockingStyle.Left || _dock == DockingStyle.Right) Width = OriginalSize.Width; else Height = OriginalSize.Height; }
        }
        void ShowFloating()
        {
            if (_floatForm != null) return;
            _floatForm = new Form { FormBorderStyle = FormBorderStyle.SizableToolWindow, Text = Text, StartPosition = FormStartPosition.Manual, Location = FloatLocation, Size = FloatSize, ShowInTaskbar = false };
            _floatForm.FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Close(); } };
            Parent?.Controls.Remove(this);
            base.Dock = DockStyle.Fill;
            _floatForm.Controls.Add(this);
            _floatForm.Show(DockManager?.Form as Form);
        }

        public DockVisibility Visibility
        {
            get => _visibility;
            set
            {
                if (_visibility == value) return;
                var old = _visibility;
                _visibility = value;
                if (_floatForm != null) _floatForm.Visible = value != DockVisibility.Hidden;
                else if (value == DockVisibility.Visible && _dock == DockingStyle.Float) ShowFloating();
                // AutoHide counts as visible, and the panel stays docked at full size, whereas
                // DevExpress collapses an auto-hidden panel to a tab at the form's edge.
                base.Visible = value != DockVisibility.Hidden;
                VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs(this, value, old));
            }
        }
        public new bool Visible { get => _visibility != DockVisibility.Hidden; set => Visibility = value ? DockVisibility.Visible : DockVisibility.Hidden; }
        public new void Show() => Visibility = DockVisibility.Visible;
        public new void Hide() => Visibility = DockVisibility.Hidden;
        public void Close()
        {
            var c = new DockPanelCancelEventArgs(this);
            ClosingPanel?.Invoke(this, c);
            if (c.Cancel) return;
            Visibility = DockVisibility.Hidden;
            ClosedPanel?.Invoke(this, new DockPanelEventArgs(this));
        }
        public void DockTo(DockingStyle style) => Dock = style;
        /// <summary>
        /// Does nothing here, while DevExpress joins the given panel with this one as tabs.
        /// </summary>
        public void DockAsTab(DockPanel panel) { }
        public void MakeFloat() => Dock = DockingStyle.Float;
        /// <summary>
        /// SavedDock is a plain property that nothing here sets, and it defaults to Float, the
        /// enum's first value. So Restore after MakeFloat leaves the panel floating, while
        /// DevExpress returns it to where it was docked.
        /// </summary>
        public void Restore() => Dock = SavedDock;
    }

    public class DockPanelCollection : List<DockPanel>
    {
        readonly DockManager _manager;
        internal DockPanelCollection(DockManager manager) { _manager = manager; }
        public new void AddRange(IEnumerable<DockPanel> panels) { foreach (var p in panels) { p.DockManager = _manager; Add(p); } }
        public DockPanel this[string name] => this.FirstOrDefault(p => p.Name == name);
        public DockPanel this[Guid id] => this.FirstOrDefault(p => p.ID == id);
    }

    public class DockingOptions
    {
        public bool ShowCloseButton { get; set; } = true;
        public bool FloatOnDblClick { get; set; } = true;
        public bool HideImmediatelyOnAutoHide { get; set; }
    }

    /// <summary>Places its panels on the form; the layout saved is each panel's dock side, size and visibility.</summary>
    public class DockManager : Component, ISupportInitialize
    {
        Control _form;
        public DockManager() { RootPanels = new DockPanelCollection(this); HiddenPanels = new DockPanelCollection(this); }
        public DockManager(IContainer container) : this() { container?.Add(this); }
        public Control Form { get => _form; set => _form = value; }
        public DockPanelCollection RootPanels { get; }
        /// <summary>
        /// Panels are never moved between RootPanels and HiddenPanels when shown or hidden, unlike
        /// DevExpress, which keeps hidden panels in HiddenPanels.
        /// </summary>
        public DockPanelCollection HiddenPanels { get; }
        public IEnumerable<DockPanel> Panels => RootPanels.Concat(HiddenPanels).Distinct();
        public List<string> TopZIndexControls { get; } = new List<string>();
        public string LayoutVersion { get; set; }
        public object MenuManager { get; set; }
        public DockingOptions DockingOptions { get; } = new DockingOptions();
        /// <summary>
        /// A plain property: setting it raises no ActivePanelChanged, and nothing in this class
        /// raises that event, while DevExpress raises it as the active panel changes.
        /// </summary>
        public DockPanel ActivePanel { get; set; }
        public event LayoutUpgradeEventHandler LayoutUpgrade;
        public event SizingEventHandler Sizing;
        public event EndSizingEventHandler EndSizing;
        public event DockPanelEventHandler ActivePanelChanged;
        public event VisibilityChangedEventHandler VisibilityChanged;
        public void BeginInit() { }
        /// <summary>Adds the panels to the form behind the bars and ribbons, so those keep the outer edges.</summary>
        public void EndInit()
        {
            if (_form == null) return;
            foreach (var p in Panels)
            {
                if (p.Parent != null) continue;
                p.DockManager = this;
                _form.Controls.Add(p);
                p.ApplyDock();
                p.BringToFront();
                p.VisibilityChanged += (s, e) => VisibilityChanged?.Invoke(this, e);
                // Raised on every size change, including those made in code, and NewSize or Cancel
                // set by a handler are not applied. DevExpress raises Sizing as the user drags a
                // panel's edge.
                p.SizeChanged += (s, e) => Sizing?.Invoke(this, new SizingEventArgs(p, p.Size));
            }
            // An MDI client stays at the back, as WinForms keeps it, so a filled control covers it.
            foreach (Control c in _form.Controls.Cast<Control>().ToList())
                if (c.Dock == DockStyle.Fill && !(c is MdiClient)) c.BringToFront();
        }
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public DockPanel AddPanel(DockingStyle dock)
        {
            var p = new DockPanel { DockManager = this };
            p.Controls.Add(new ControlContainer());
            RootPanels.Add(p);
            _form?.Controls.Add(p);
            p.Dock = dock;
            return p;
        }

        public void SaveLayoutToXml(string path) { using (var s = File.Create(path)) SaveLayoutToStream(s); }
        /// <summary>
        /// Writes its own small XML, a DockLayout root with one Panel element per panel, rather
        /// than the library's layout format. So a layout saved by DevExpress has no Panel elements
        /// to restore here.
        /// </summary>
        public void SaveLayoutToStream(Stream stream)
        {
            var doc = new XElement("DockLayout", new XAttribute("Version", LayoutVersion ?? ""),
                Panels.Select(p => new XElement("Panel", new XAttribute("Name", p.Name), new XAttribute("ID", p.ID), new XAttribute("Dock", p.Dock),
                    new XAttribute("Visibility", p.Visibility), new XAttribute("Width", p.Width), new XAttribute("Height", p.Height))));
            doc.Save(stream);
        }
        public void RestoreLayoutFromXml(string path) { using (var s = File.OpenRead(path)) RestoreLayoutFromStream(s); }
        public void RestoreFromXml(string path) => RestoreLayoutFromXml(path);
        /// <summary>Puts back what SaveLayoutToStream wrote; a layout of another version raises LayoutUpgrade first.</summary>
        public void RestoreLayoutFromStream(Stream stream)
        {
            var doc = XElement.Load(stream);
            var version = (string)doc.Attribute("Version") ?? "";
            if (version != (LayoutVersion ?? "")) LayoutUpgrade?.Invoke(this, new LayoutUpgradeEventArgs(version));
            foreach (var e in doc.Elements("Panel"))
            {
                var p = Panels.FirstOrDefault(x => x.ID.ToString() == (string)e.Attribute("ID")) ?? Panels.FirstOrDefault(x => x.Name == (string)e.Attribute("Name"));
                if (p == null) continue;
                p.Dock = (DockingStyle)Enum.Parse(typeof(DockingStyle), (string)e.Attribute("Dock"));
                p.Size = new Size((int)e.Attribute("Width"), (int)e.Attribute("Height"));
                p.Visibility = (DockVisibility)Enum.Parse(typeof(DockVisibility), (string)e.Attribute("Visibility"));
            }
            // EndSizing is raised once with a null panel after a restore, while DevExpress raises
            // it when the user finishes resizing a panel and passes that panel.
            EndSizing?.Invoke(this, new EndSizingEventArgs(null));
        }
    }
}

namespace DevExpress.XtraBars.Docking2010
{
    public enum ButtonStyle { PushButton, CheckButton }

    public class BaseButtonEventArgs : EventArgs
    {
        public BaseButtonEventArgs(DevExpress.XtraEditors.ButtonPanel.IBaseButton button) { Button = button; }
        public DevExpress.XtraEditors.ButtonPanel.IBaseButton Button { get; }
    }
    public delegate void BaseButtonEventHandler(object sender, BaseButtonEventArgs e);
}

namespace DevExpress.XtraEditors.ButtonPanel
{
    public interface IButtonProperties
    {
        string Caption { get; set; }
        object Tag { get; set; }
        bool Checked { get; set; }
        bool Visible { get; set; }
        bool Enabled { get; set; }
        Image Image { get; set; }
        string ToolTip { get; set; }
    }
    public interface IBaseButton
    {
        IButtonProperties Properties { get; }
    }
}

namespace DevExpress.XtraEditors.ButtonsPanelControl
{
    public class GroupBoxButton : DevExpress.XtraEditors.ButtonPanel.IBaseButton, DevExpress.XtraEditors.ButtonPanel.IButtonProperties
    {
        public GroupBoxButton() { }
        /// <summary>
        /// imageIndex, useCaption and groupIndex are not kept here, nor are width and superTip in
        /// the second constructor, while DevExpress applies each of them to the button.
        /// </summary>
        public GroupBoxButton(string caption, Image image, int imageIndex, DevExpress.XtraBars.Docking2010.ButtonStyle style, string toolTip, bool useCaption, bool visible, bool enabled, object tag, int groupIndex)
        { Caption = caption; Image = image; Style = style; ToolTip = toolTip; Visible = visible; Enabled = enabled; Tag = tag; }
        public GroupBoxButton(string caption, bool isCheck, DevExpress.XtraEditors.ButtonImageOptions imageOptions, DevExpress.XtraBars.Docking2010.ButtonStyle style, string toolTip, int width, bool enabled, DevExpress.Utils.SuperToolTip superTip, bool useCaption, bool isChecked, bool visible, object tag, int groupIndex)
            : this(caption, imageOptions?.Image, -1, style, toolTip, useCaption, visible, enabled, tag, groupIndex) { Checked = isChecked; }
        public string Caption { get; set; }
        public Image Image { get; set; }
        public DevExpress.XtraBars.Docking2010.ButtonStyle Style { get; set; }
        public string ToolTip { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public bool Checked { get; set; }
        public object Tag { get; set; }
        public DevExpress.XtraEditors.ButtonPanel.IButtonProperties Properties => this;
    }
}
