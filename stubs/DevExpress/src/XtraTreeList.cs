// Stands in for DevExpress.XtraTreeList: the tree list is a WinForms TreeView; a node's text is the value of
// its first visible column, its other values are kept alongside.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// Mirrors the DevExpress tree list over a TreeView. Each TreeListNode owns one TreeNode whose
    /// Tag points back to it, and TreeListNodes keeps its own list and the TreeView's collection in
    /// step. TreeList turns TreeView check, select, expand and mouse events into the node events.
    /// Node text is rebuilt by UpdateView through TreeList.DisplayText. Filtering hides nodes by
    /// removing their TreeNodes and putting them back in sibling order.
    /// </summary>
    public enum LineStyle { None, Percent50, Dark, Light, Solid, Wide, Large }
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum HitInfoType { None, Empty, Cell, Button, StateImage, SelectImage, RowIndicator, Column, Row, CheckBox }
    public enum TreeListFilterMode { Default, Standard, Smart, Extended, Matches, ParentBranch, EntireBranch }

    public class TreeListOptionsView
    {
        public bool ShowCheckBoxes { get; set; }
        public bool ShowColumns { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowRoot { get; set; } = true;
        public bool ShowButtons { get; set; } = true;
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public LineStyle TreeLineStyle { get; set; }
        public bool AutoWidth { get; set; } = true;
    }
    public class TreeListOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
    }
    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool AllowExpandOnDblClick { get; set; } = true;
        public bool EnableFiltering { get; set; }
        public bool AllowRecursiveNodeChecking { get; set; }
        public bool ReadOnly { get; set; }
    }
    public partial class TreeListOptionsFind
    {
        public bool AllowFindPanel { get; set; }
        public bool AlwaysVisible { get; set; }
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowClearButton { get; set; } = true;
        public bool ShowFindButton { get; set; } = true;
        public DefaultBoolean HighlightFindResults { get; set; }
        public int FindDelay { get; set; }
        public FindMode FindMode { get; set; }
        public string FindFilterColumns { get; set; } = "*";
        public TreeListFilterMode FilterMode { get; set; }
    }
    public enum FindMode { Default, Always, FindClick }
    public class TreeListOptionsFilter
    {
        public TreeListFilterMode FilterMode { get; set; }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; }
    }
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class GetCustomNodeCellStyleEventArgs : EventArgs
    {
        public GetCustomNodeCellStyleEventArgs(TreeListNode node, TreeListColumn column, AppearanceObject appearance) { Node = node; Column = column; Appearance = appearance; }
        public TreeListNode Node { get; }
        public TreeListColumn Column { get; }
        public AppearanceObject Appearance { get; }
    }
    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

    public class CustomDrawNodeCellEventArgs : EventArgs
    {
        public CustomDrawNodeCellEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListNode node, TreeListColumn column, string text)
        { Cache = cache; Bounds = bounds; Appearance = appearance; Node = node; Column = column; CellText = text; }
        public GraphicsCache Cache { get; }
        public Graphics Graphics => Cache.Graphics;
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; }
        public TreeListNode Node { get; }
        public TreeListColumn Column { get; }
        public string CellText { get; set; }
        public object CellValue => Node?.GetValue(Column);
        public bool Handled { get; set; }
    }
    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

    public class CustomDrawNodeImagesEventArgs : EventArgs
    {
        public CustomDrawNodeImagesEventArgs(GraphicsCache cache, Rectangle bounds, TreeListNode node) { Cache = cache; Bounds = bounds; Node = node; SelectImageBounds = bounds; StateImageBounds = bounds; }
        public GraphicsCache Cache { get; }
        public Graphics Graphics => Cache.Graphics;
        public Rectangle Bounds { get; }
        public Rectangle SelectImageBounds { get; }
        public Rectangle StateImageBounds { get; }
        public TreeListNode Node { get; }
        public int SelectImageIndex { get; set; } = -1;
        public int StateImageIndex { get; set; } = -1;
        public bool Handled { get; set; }
    }
    public delegate void CustomDrawNodeImagesEventHandler(object sender, CustomDrawNodeImagesEventArgs e);

    public class TreeListHitInfo
    {
        public HitInfoType HitInfoType { get; set; }
        public TreeListNode Node { get; set; }
        public TreeListColumn Column { get; set; }
        public Point MousePoint { get; set; }
        public bool InRow => Node != null;
        public bool InRowCell => HitInfoType == HitInfoType.Cell;
    }

    /// <summary>The selected nodes; setting it selects them in the tree (the tree itself shows one).</summary>
    public class TreeListMultiSelection : IEnumerable<TreeListNode>
    {
        readonly TreeList _tree;
        readonly List<TreeListNode> _nodes = new List<TreeListNode>();
        internal TreeListMultiSelection(TreeList tree) { _tree = tree; }
        public int Count => _nodes.Count;
        public TreeListNode this[int index] => _nodes[index];
        public bool Contains(TreeListNode node) => _nodes.Contains(node);
        public void Clear() { if (_nodes.Count == 0) return; _nodes.Clear(); _tree.OnSelectionChanged(); }
        public void Add(TreeListNode node) { if (node != null && !_nodes.Contains(node)) { _nodes.Add(node); _tree.OnSelectionChanged(); } }
        public void Remove(TreeListNode node) { if (_nodes.Remove(node)) _tree.OnSelectionChanged(); }
        public void Set(IEnumerable nodes) { _nodes.Clear(); foreach (TreeListNode n in nodes) if (!_nodes.Contains(n)) _nodes.Add(n); _tree.OnSelectionChanged(); }
        public void Set(TreeListNode[] nodes) => Set((IEnumerable)nodes);
        internal void SetSilently(TreeListNode node) { _nodes.Clear(); if (node != null) _nodes.Add(node); }
        public IEnumerator<TreeListNode> GetEnumerator() => _nodes.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A tree over a WinForms TreeView with checkboxes, state images, selection and the node events.</summary>
    public class TreeList : UserControl, ISupportInitialize
    {
        internal readonly TreeView View = new TreeView { Dock = DockStyle.Fill, HideSelection = false, BorderStyle = BorderStyle.None };
        object _stateImages;
        bool _checking;

        public TreeList()
        {
            Nodes = new TreeListNodes(this, null);
            Columns = new TreeListColumnCollection(this);
            Selection = new TreeListMultiSelection(this);
            Controls.Add(View);
            View.AfterCheck += (s, e) =>
            {
                if (_checking || !(e.Node.Tag is TreeListNode n)) return;
                n.SetCheckedSilently(e.Node.Checked);
                // Raised for the user's check only, not when the code sets a node's Checked.
                if (e.Action != TreeViewAction.Unknown) AfterCheckNode?.Invoke(this, new NodeEventArgs(n));
            };
            View.AfterSelect += (s, e) =>
            {
                var n = e.Node?.Tag as TreeListNode;
                if ((ModifierKeys & Keys.Control) != 0 && OptionsSelection.MultiSelect) Selection.Add(n);
                else { Selection.SetSilently(n); OnSelectionChanged(); }
                FocusedNodeChanged?.Invoke(this, EventArgs.Empty);
            };
            View.AfterExpand += (s, e) => { if (e.Node.Tag is TreeListNode n) AfterExpand?.Invoke(this, new NodeEventArgs(n)); };
            View.AfterCollapse += (s, e) => { if (e.Node.Tag is TreeListNode n) AfterCollapse?.Invoke(this, new NodeEventArgs(n)); };
            View.DoubleClick += (s, e) => OnDoubleClick(e);
            View.Click += (s, e) => OnClick(e);
            View.MouseUp += (s, e) => OnMouseUp(e);
            View.MouseDown += (s, e) => { var n = View.GetNodeAt(e.Location); if (n != null && e.Button == MouseButtons.Right) View.SelectedNode = n; OnMouseDown(e); };
            View.KeyDown += (s, e) => OnKeyDown(e);
            View.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
        }

        public TreeListNodes Nodes { get; }
        public TreeListColumnCollection Columns { get; }
        public TreeListMultiSelection Selection { get; }
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsFind OptionsFind { get; } = new TreeListOptionsFind();
        public TreeListOptionsFilter OptionsFilter { get; } = new TreeListOptionsFilter();
        public AppearanceObject Appearance2 { get; } = new AppearanceObject();
        public object SelectImageList { get; set; }
        public object StateImageList
        {
            get => _stateImages;
            set
            {
                _stateImages = value;
                if (value is ImageCollection ic) { var il = new ImageList { ImageSize = ic.ImageSize, ColorDepth = ColorDepth.Depth32Bit }; foreach (var i in ic.Images) il.Images.Add(i); View.ImageList = il; }
                else View.ImageList = value as ImageList;
            }
        }
        public string KeyFieldName { get; set; } = "ID";
        public string ParentFieldName { get; set; } = "ParentID";
        /// <summary>
        /// Only stored here, and no nodes are built from it, unlike DevExpress, which loads the
        /// tree from the data source using KeyFieldName and ParentFieldName.
        /// </summary>
        public object DataSource { get; set; }
        public TreeListNode FocusedNode { get => View.SelectedNode?.Tag as TreeListNode; set => View.SelectedNode = value?.View; }
        public TreeListColumn FocusedColumn { get; set; }
        public string FindFilterText { get; private set; } = "";
        public bool IsFindPanelVisible { get; private set; }

        public event NodeEventHandler AfterCheckNode;
        public event NodeEventHandler AfterExpand;
        public event NodeEventHandler AfterCollapse;
        public event EventHandler SelectionChanged;
        public event EventHandler FocusedNodeChanged;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
        /// <summary>
        /// Never raised here, since the TreeView draws its own nodes; DevExpress raises this and
        /// CustomDrawNodeImages while painting.
        /// </summary>
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        public event CustomDrawNodeImagesEventHandler CustomDrawNodeImages;

        internal void OnSelectionChanged() { SelectionChanged?.Invoke(this, EventArgs.Empty); }

        public void BeginInit() { }
        public void EndInit() { ApplyOptions(); }
        public void BeginUpdate() => View.BeginUpdate();
        public void EndUpdate() { ApplyOptions(); View.EndUpdate(); }
        public void BeginUnboundLoad() => View.BeginUpdate();
        public void EndUnboundLoad() => EndUpdate();
        /// <summary>
        /// Only these four view options reach the TreeView, and only on EndInit or EndUpdate; the
        /// rest of OptionsView has no effect here, unlike DevExpress.
        /// </summary>
        void ApplyOptions()
        {
            View.CheckBoxes = OptionsView.ShowCheckBoxes;
            View.ShowLines = OptionsView.TreeLineStyle != LineStyle.None;
            View.ShowRootLines = OptionsView.ShowRoot;
            View.ShowPlusMinus = OptionsView.ShowButtons;
        }

        /// <summary>Adds a node with the given column values under parent (null: at the root); tag is kept on the node.</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            var node = new TreeListNode(this) { Tag = tag };
            if (nodeData is object[] values) node.Values = (object[])values.Clone();
            else if (nodeData != null) node.Values = new[] { nodeData };
            (parentNode?.Nodes ?? Nodes).AddNode(node);
            return node;
        }
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode) => AppendNode(nodeData, parentNode, null);
        /// <summary>
        /// parentNodeId is ignored and the node always goes to the root here, unlike DevExpress,
        /// which appends it under the node with that Id.
        /// </summary>
        public TreeListNode AppendNode(object nodeData, int parentNodeId) => AppendNode(nodeData, (TreeListNode)null, null);
        public void DeleteNode(TreeListNode node) { if (node == null) return; (node.ParentNode?.Nodes ?? Nodes).RemoveNode(node); Selection.Remove(node); }
        public void ClearNodes() { Nodes.Clear(); Selection.Clear(); }
        /// <summary>Moves the node, with its children, under destination (null: to the root).</summary>
        public bool MoveNode(TreeListNode node, TreeListNode destination)
        {
            if (node == null) return false;
            (node.ParentNode?.Nodes ?? Nodes).RemoveNode(node);
            (destination?.Nodes ?? Nodes).AddNode(node);
            return true;
        }
        public TreeListNode FindNode(Predicate<TreeListNode> match) => AllNodes(Nodes).FirstOrDefault(n => match(n));
        public TreeListNode FindNodeByFieldValue(string fieldName, object value) => AllNodes(Nodes).FirstOrDefault(n => Equals(n.GetValue(fieldName), value));
        internal static IEnumerable<TreeListNode> AllNodes(TreeListNodes nodes)
        {
            foreach (var n in nodes.ToList())
            {
                yield return n;
                foreach (var c in AllNodes(n.Nodes)) yield return c;
            }
        }
        public void SelectNode(TreeListNode node) { FocusedNode = node; Selection.Set(new[] { node }); }
        public void UnselectNode(TreeListNode node) => Selection.Remove(node);
        public void RefreshNode(TreeListNode node) => node?.UpdateView();
        public void CheckAll() { _checking = true; try { foreach (var n in AllNodes(Nodes)) n.Checked = true; } finally { _checking = false; } }
        public void UncheckAll() { _checking = true; try { foreach (var n in AllNodes(Nodes)) n.Checked = false; } finally { _checking = false; } }
        public void ExpandAll() => View.ExpandAll();
        public void CollapseAll() => View.CollapseAll();
        public void ClearColumnsFilter() { foreach (var c in Columns) c.FilterInfo.AutoFilterRowValue = null; ApplyFilter(); }
        public void ApplyFindFilter(string text) { FindFilterText = text ?? ""; ApplyFilter(); }
        /// <summary>
        /// Only sets the flag, and no find panel appears here, unlike DevExpress.
        /// </summary>
        public void ShowFindPanel() => IsFindPanelVisible = true;
        public void HideFindPanel() { IsFindPanelVisible = false; ApplyFindFilter(""); }
        public object GetDataRecordByNode(TreeListNode node) => node?.Tag;
        public TreeListHitInfo CalcHitInfo(Point pt)
        {
            var h = View.HitTest(View.PointToClient(PointToScreen(pt)));
            var info = new TreeListHitInfo { MousePoint = pt, Node = h.Node?.Tag as TreeListNode, Column = Columns.FirstOrDefault(c => c.Visible) };
            switch (h.Location)
            {
                case TreeViewHitTestLocations.Label: info.HitInfoType = HitInfoType.Cell; break;
                case TreeViewHitTestLocations.Image: info.HitInfoType = HitInfoType.SelectImage; break;
                case TreeViewHitTestLocations.StateImage: info.HitInfoType = HitInfoType.CheckBox; break;
                case TreeViewHitTestLocations.PlusMinus: info.HitInfoType = HitInfoType.Button; break;
                case TreeViewHitTestLocations.None: info.HitInfoType = HitInfoType.Empty; break;
                default: info.HitInfoType = h.Node != null ? HitInfoType.Row : HitInfoType.None; break;
            }
            return info;
        }

        /// <summary>Hides nodes whose text holds neither the find text nor the column filters, keeping their parents.</summary>
        void ApplyFilter()
        {
            // Only the text of the first visible column is matched, by case-insensitive substring,
            // and the filter modes in OptionsFilter and OptionsFind are ignored here, unlike
            // DevExpress.
            var col = Columns.FirstOrDefault(c => c.Visible);
            var filter = col?.FilterInfo.AutoFilterRowValue?.ToString();
            foreach (var n in AllNodes(Nodes).Reverse())
            {
                var text = n.GetDisplayText(col) ?? "";
                var match = (FindFilterText.Length == 0 || text.IndexOf(FindFilterText, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    && (string.IsNullOrEmpty(filter) || text.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) >= 0);
                n.FilterVisible = match || n.Nodes.Any(c => c.FilterVisible);
                n.UpdateView();
            }
        }

        internal string DisplayText(TreeListNode node)
        {
            var col = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).FirstOrDefault() ?? Columns.FirstOrDefault();
            var text = node.GetDisplayText(col);
            if (NodeCellStyle != null && node.View != null)
            {
                // NodeCellStyle is raised here only when a node's text is rebuilt, for one column,
                // and only fore color and font are used; DevExpress raises it for each cell as it
                // paints.
                var ap = new AppearanceObject();
                NodeCellStyle(this, new GetCustomNodeCellStyleEventArgs(node, col, ap));
                if (ap.Options.UseForeColor) node.View.ForeColor = ap.ForeColor;
                if (ap.Options.UseFont) node.View.NodeFont = ap.Font;
            }
            return text;
        }
    }

    public class TreeListColumnCollection : List<TreeListColumn>
    {
        readonly TreeList _tree;
        internal TreeListColumnCollection(TreeList tree) { _tree = tree; }
        public new void Add(TreeListColumn c) { c.TreeList = _tree; c.AbsoluteIndex = Count; base.Add(c); }
        public new void AddRange(IEnumerable<TreeListColumn> columns) { foreach (var c in columns) Add(c); }
        public TreeListColumn AddField(string fieldName) { var c = new TreeListColumn { FieldName = fieldName, Caption = fieldName, Visible = true }; Add(c); return c; }
        public TreeListColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
        public TreeListColumn ColumnByFieldName(string fieldName) => this[fieldName];
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumnFilterInfo
    {
        public object AutoFilterRowValue { get; set; }
    }

    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    public partial class TreeListColumn
    {
        public TreeList TreeList { get; internal set; }
        public string Name { get; set; } = "";
        public string Caption { get; set; } = "";
        public string FieldName { get; set; } = "";
        public int MinWidth { get; set; }
        public int Width { get; set; } = 100;
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int AbsoluteIndex { get; internal set; }
        public UnboundColumnType UnboundType { get; set; }
        public TreeListColumnFilterInfo FilterInfo { get; } = new TreeListColumnFilterInfo();
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public DevExpress.XtraEditors.Repository.RepositoryItem ColumnEdit { get; set; }
        public FormatInfo Format { get; } = new FormatInfo();
        public string GetCaption() => Caption;
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        readonly TreeList _tree;
        readonly TreeListNode _owner;
        readonly List<TreeListNode> _items = new List<TreeListNode>();
        internal TreeListNodes(TreeList tree, TreeListNode owner) { _tree = tree; _owner = owner; }
        public int Count => _items.Count;
        public TreeListNode this[int index] => _items[index];
        public TreeListNode FirstNode => _items.FirstOrDefault();
        public TreeListNode LastNode => _items.LastOrDefault();
        public TreeList TreeList => _tree;
        public TreeListNode ParentNode => _owner;
        internal TreeNodeCollection ViewNodes => _owner == null ? _tree.View.Nodes : _owner.View.Nodes;
        internal void AddNode(TreeListNode node)
        {
            node.ParentNode = _owner;
            _items.Add(node);
            ViewNodes.Add(node.View);
            node.UpdateView();
        }
        internal void RemoveNode(TreeListNode node)
        {
            _items.Remove(node);
            node.View.Remove();
            node.ParentNode = null;
        }
        public TreeListNode Add(object[] nodeData) => _tree.AppendNode(nodeData, _owner);
        public void Remove(TreeListNode node) => RemoveNode(node);
        public void Clear() { _items.Clear(); ViewNodes.Clear(); }
        public int IndexOf(TreeListNode node) => _items.IndexOf(node);
        public IEnumerator<TreeListNode> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class TreeListNode
    {
        bool _checked;
        bool _visible = true;
        internal bool FilterVisible = true;
        internal readonly TreeNode View = new TreeNode();
        public TreeListNode(TreeList tree) { TreeList = tree; Nodes = new TreeListNodes(tree, this); View.Tag = this; }
        public TreeList TreeList { get; }
        public TreeListNodes Nodes { get; }
        public TreeListNode ParentNode { get; internal set; }
        public object Tag { get; set; }
        /// <summary>
        /// Here the Id is the node's position in a depth-first walk, so it changes as nodes are
        /// added, removed or moved, unlike DevExpress, where a node keeps its Id.
        /// </summary>
        public int Id => TreeList == null ? -1 : TreeList.AllNodes(TreeList.Nodes).ToList().IndexOf(this);
        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;
        public bool HasChildren => Nodes.Count > 0;
        internal object[] Values { get; set; } = new object[0];
        public bool Checked
        {
            get => _checked;
            set { _checked = value; if (View.Checked != value) View.Checked = value; }
        }
        internal void SetCheckedSilently(bool value) => _checked = value;
        /// <summary>
        /// Indeterminate is stored as unchecked here, while DevExpress keeps all three states.
        /// </summary>
        public CheckState CheckState { get => _checked ? CheckState.Checked : CheckState.Unchecked; set => Checked = value == CheckState.Checked; }
        public bool Expanded { get => View.IsExpanded; set { if (value) View.Expand(); else View.Collapse(); } }
        public bool Selected { get => TreeList?.Selection.Contains(this) ?? false; set { if (value) TreeList?.Selection.Add(this); else TreeList?.Selection.Remove(this); } }
        public bool Visible { get => _visible; set { _visible = value; UpdateView(); } }
        /// <summary>
        /// Shares the TreeNode's image slots with ImageIndex and SelectImageIndex, so state and
        /// select images overwrite each other here, unlike DevExpress, where they are separate.
        /// </summary>
        public int StateImageIndex { get => View.ImageIndex; set { View.ImageIndex = value; View.SelectedImageIndex = value; } }
        public int ImageIndex { get => View.ImageIndex; set => View.ImageIndex = value; }
        public int SelectImageIndex { get => View.SelectedImageIndex; set => View.SelectedImageIndex = value; }

        public object GetValue(TreeListColumn column) => column == null ? null : GetValue(column.AbsoluteIndex);
        public object GetValue(int columnIndex) => columnIndex >= 0 && columnIndex < Values.Length ? Values[columnIndex] : null;
        public object GetValue(string fieldName) => GetValue(TreeList?.Columns[fieldName]);
        public object this[object column] { get => column is TreeListColumn c ? GetValue(c) : column is int i ? GetValue(i) : GetValue(column as string); set => SetValue(column, value); }
        public string GetDisplayText(TreeListColumn column) => GetValue(column ?? TreeList?.Columns.FirstOrDefault())?.ToString() ?? "";
        public string GetDisplayText(int columnIndex) => GetValue(columnIndex)?.ToString() ?? "";
        public void SetValue(object column, object value)
        {
            var idx = column is TreeListColumn c ? c.AbsoluteIndex : column is int i ? i : TreeList?.Columns[column as string]?.AbsoluteIndex ?? 0;
            if (idx >= Values.Length) { var v = Values; Array.Resize(ref v, idx + 1); Values = v; }
            Values[idx] = value;
            UpdateView();
        }
        public void ExpandAll() => View.ExpandAll();
        public void Collapse() => View.Collapse();
        public void Expand() => View.Expand();

        /// <summary>Shows the node's text, or takes it out of the tree while hidden.</summary>
        internal void UpdateView()
        {
            if (TreeList == null) return;
            View.Text = TreeList.DisplayText(this);
            var show = _visible && FilterVisible;
            var nodes = ParentNode == null ? TreeList.View.Nodes : ParentNode.View.Nodes;
            if (!show && View.TreeView != null) View.Remove();
            else if (show && View.TreeView == null && (ParentNode == null || ParentNode.View != null))
            {
                var siblings = ParentNode?.Nodes ?? TreeList.Nodes;
                var before = siblings.TakeWhile(n => n != this).Count(n => n.View.TreeView != null || n.View.Parent != null);
                nodes.Insert(Math.Min(before, nodes.Count), View);
            }
        }
    }
}

namespace DevExpress.XtraTreeList.Data { public static class NamespaceMarker { } }
