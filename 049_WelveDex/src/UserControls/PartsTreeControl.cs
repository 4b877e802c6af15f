/*
 * Shows a hierarchy of Part objects from a PartManager as a checkable tree, one node per part,
 * with the Part kept in the node Tag and the check box mirroring Part.Visible. InitPartStructure
 * must run first: it stores the manager and builds every node, and the PartCreated, PartDeleted,
 * PartExploded and other notification methods then keep the nodes in step with the part model.
 * User actions update the Part and report back. Checking a node, double-clicking or choosing
 * isolate goes through MainViewerForm, selection changes raise SelectedPartsChanged, and
 * context-menu commands added at runtime run through LuaService. Drawing handlers read part
 * attributes to pick icons, label colour and font style, and they highlight auto-filter matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using WelveDex.Forms;
using WelveDex.Helpers;
using WelveDex.Parts;
using DwgParts;
using TopNet;
using WelveDex.Services;

namespace WelveDex.UserControls
{
  public class PartsTreeControl : XtraUserControl
  {
    /// <summary>
    /// Values are used as indices into FamilyIcons, so their order must match the six image keys
    /// set in InitializeComponent: pOn, pCur, pOff, pcOn, pcCur, pcOff.
    /// </summary>
    private enum PartIcon
    {
      On,
      Active,
      Off,
      CommercialOn,
      CommercialActive,
      CommercialOff
    }

    /// <summary>
    /// Assigned through MainForm and used for PartStatusChanged, ShowPanel and FastMode, so those
    /// paths need it set first.
    /// </summary>
    private MainViewerForm _mainForm;
    /// <summary>
    /// Set only by InitPartStructure; ActivePart and TopPart read through it.
    /// </summary>
    private PartManager _prtManager;
    /// <summary>
    /// Created in the constructor after InitializeComponent because it needs ctrTree to exist.
    /// </summary>
    private readonly TreeListViewState _treeListViewState;

    private TreeList ctrTree;
    private TreeListColumn columnParts;
    private ImageCollection FamilyIcons;
    private DevExpress.XtraBars.BarManager BarManager;
    private BarDockControl barDockControlTop;
    private BarDockControl barDockControlBottom;
    private BarDockControl barDockControlLeft;
    private BarDockControl barDockControlRight;
    private DevExpress.XtraBars.PopupMenu PopupMenu;
    private BarButtonItem barButtonItem1;
    private BarButtonItem barButtonItem2;
    private BarButtonItem barButtonItem3;
    private BarButtonItem barButtonItem4;
    private BarButtonItem barButtonItem5;
    private BarButtonItem barButtonItem6;
    private IContainer components = null;

    public delegate void PartsChangedHandler(PartsTreeControl partsTree, SelectedPartsChangedEventArgs e);

    public event PartsChangedHandler SelectedPartsChanged;

    public PartsTreeControl()
    {
      InitializeComponent();
      _treeListViewState = new TreeListViewState(ctrTree);
    }

    /// <summary>
    /// The active part lives in the manager, not in the control; the icon drawing compares each
    /// node's part against it.
    /// </summary>
    public Part ActivePart
    {
      get { return _prtManager.ActivePart; }
      private set { _prtManager.ActivePart = value; }
    }

    private Part TopPart
    {
      get { return _prtManager.TopPrt; }
    }

    /// <summary>
    /// Showing makes the find panel permanent, with no close or clear button. Hiding first applies
    /// an empty find text so nodes stay visible after the panel is gone.
    /// </summary>
    public void ShowFindPanel(bool show)
    {
      var options = ctrTree.OptionsFind;

      if (show)
      {
        options.ShowCloseButton = false;
        options.ShowClearButton = false;
      }
      else
      {
        ctrTree.ApplyFindFilter("");
      }

      options.AllowFindPanel = show;
      options.AlwaysVisible = show;
      options.ClearFindOnClose = show;
    }

    public void ShowFilterPanel(bool show)
    {
      ctrTree.OptionsView.ShowAutoFilterRow = show;
      if (!show)
        ctrTree.ClearColumnsFilter();
    }

    /// <summary>
    /// The find panel is switched off whatever the argument; only the auto-filter row follows show,
    /// so Ctrl+F gives the filter row.
    /// </summary>
    public void ShowFindPanels(bool show)
    {
      ShowFindPanel(false);
      ShowFilterPanel(show);
    }

    /// <summary>
    /// Reads AlwaysVisible, which ShowFindPanel sets together with AllowFindPanel.
    /// </summary>
    public bool IsFindPanelVisible()
    {
      var options = ctrTree.OptionsFind;
      return options.AlwaysVisible;
    }

    [Description("Parti selezionate")]
    [Category("TorteLor")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IEnumerable<Part> SelectedParts
    {
      // Builds a new List<Part> on each read and skips nodes whose Tag is not a Part. An empty
      // selection gives an empty list; callers cast the result back to List<Part>.
      get
      {
        var selection = ctrTree.Selection;
        if (selection == null)
          return null;
        var selectedPrts = new List<Part>();
        foreach (TreeListNode sn in selection)
        {
          var prt = GetPartFromNode(sn);
          if (prt != null)
            selectedPrts.Add(prt);
        }
        return selectedPrts;
      }
      // Replaces the whole selection; parts that have no node are dropped.
      set
      {
        var nodes = new List<TreeListNode>();
        foreach (var prt in value)
        {
          var node = GetNodeFromPart(prt);
          if (node != null)
            nodes.Add(node);
        }

        ctrTree.Selection.Set(nodes.ToArray());
      }
    }

    public IEnumerable<TreeListNode> Selection
    {
      get { return ctrTree.Selection; }
    }
     public MainViewerForm MainForm
    {
      get { return _mainForm; }
      set { _mainForm = value; }
    }

    internal LuaService LuaService { get; set; }

    /// <summary>
    /// Linear search over all nodes using Part.Equals. It relies on every node's Tag holding a
    /// Part, as PartCreatedInternal arranges, and gives null when no node matches.
    /// </summary>
    private TreeListNode GetNodeFromPart(Part prt)
    {
      return ctrTree.FindNode(node => ((Part)node.Tag).Equals(prt));
    }

    private static Part GetPartFromNode(TreeListNode node)
    {
      return node.Tag as Part;
    }

    /// <summary>
    /// True only for an exact, case-sensitive ".COMMERC" value of "s" or "1"; "S", "true" or a
    /// missing attribute give false.
    /// </summary>
    private static bool IsCommercial(Part prt)
    {
      var attr = prt.GetAttr(".COMMERC");
      if (string.IsNullOrEmpty(attr))
        return false;
      return (string.CompareOrdinal(attr, "s") == 0) || (string.CompareOrdinal(attr, "1") == 0);
    }

    /// <summary>
    /// Same rule as IsCommercial, applied to the ".lck" attribute.
    /// </summary>
    private static bool IsLocked(Part prt)
    {
      var attr = prt.GetAttr(".lck");
      if (string.IsNullOrEmpty(attr))
        return false;
      return (string.CompareOrdinal(attr, "s") == 0) || (string.CompareOrdinal(attr, "1") == 0);
    }

    private static bool IsLockedParent(Part prt)
    {
      var isLocked = false;
      var tmpPrt = prt;
      while (tmpPrt.Equals(Part.TopPart))
      {
          if (prt.Parent == null)
              break;
        tmpPrt = prt.Parent;
        isLocked = IsLocked(tmpPrt);
        if (isLocked)
          break;
      }
      return isLocked;
    }

    /// <summary>
    /// Parses the 12-character ".TOP_TREE_LBLPRP" attribute. For example, "255000000100" gives RGB
    /// (255,0,0) plus Bold. When the attribute is absent or has the wrong length, it returns false
    /// and leaves both refs untouched. Style flags are ORed into the incoming fntStl, so flags the
    /// caller already set are kept.
    /// </summary>
    private static bool GetLabelProps(Part prt, ref Color textColor, ref FontStyle fntStl)
    {
      var labelProps = prt.GetAttr(".TOP_TREE_LBLPRP");
      if (string.IsNullOrEmpty(labelProps))
        return false;
      if (labelProps.Length != 12) // RRRGGGBBBBIU colore RGB (9 cifre) + grassetto/corsivo/sottolineato (3 cifre)
        return false;
      var colR = int.Parse(labelProps.Substring(0, 3));
      var colG = int.Parse(labelProps.Substring(3, 3));
      var colB = int.Parse(labelProps.Substring(6, 3));
      // The colour is built from plain RGB values, so it never equals the named Color.Black and
      // the caller always assigns it as ForeColor.
      textColor = Color.FromArgb(colR, colG, colB);
      // Each flag is on only when its digit is exactly 1; "0" or any other digit leaves it off.
      var isBold = int.Parse(labelProps.Substring(9, 1)) == 1;
      var isItalic = int.Parse(labelProps.Substring(10, 1)) == 1;
      var isUnderline = int.Parse(labelProps.Substring(11, 1)) == 1;
      if (isBold)
        fntStl |= FontStyle.Bold;
      if (isItalic)
        fntStl |= FontStyle.Italic;
      if (isUnderline)
        fntStl |= FontStyle.Underline;
      return true;
    }

    /// <summary>
    /// Stops at the first link whose Caption equals name exactly. It returns null when none
    /// matches, or when that first match is not a BarSubItem.
    /// </summary>
    private DevExpress.XtraBars.BarSubItem FindMenuItemByName(DevExpress.XtraBars.BarItemLinkCollection menuCollection, string name)
    {
      DevExpress.XtraBars.BarSubItem itemReturned = null;
      foreach (DevExpress.XtraBars.BarItemLink link in menuCollection)
      {
        var item = link.Item;
        if (name == item.Caption)
        {
          itemReturned = item as DevExpress.XtraBars.BarSubItem;
          break;
        }
      }
      return itemReturned;
    }

    /// <summary>
    /// A position of -1 appends the item; any other value inserts it at that index.
    /// </summary>
    private void AddItemToMenu(int pos, BarButtonItem item)
    {
      if (pos == -1)
        PopupMenu.AddItem(item);
      else
        PopupMenu.ItemLinks.Insert(pos, item);
    }

    private void AddItemToMenu(int pos, BarSubItem submenu)
    {
      if (pos == -1)
        PopupMenu.AddItem(submenu);
      else
        PopupMenu.ItemLinks.Insert(pos, submenu);
    }

    private void AddItemToSubMenu(int pos, BarButtonItem item, BarSubItem submenu)
    {
      if (pos == -1)
        submenu.AddItem(item);
      else
        submenu.ItemLinks.Insert(pos, item);
    }

    /// <summary>
    /// When the parent part has no node, parentNode is null and the new node goes to the root
    /// level.
    /// </summary>
    internal TreeListNode PartCreatedInternal(Part prt)
    {
      var parentPrt = prt.Parent;
      var parentNode = GetNodeFromPart(parentPrt);

      return PartCreatedInternal(prt, parentNode);
    }

    internal TreeListNode PartCreatedInternal(Part prt, TreeListNode parentNode)
    {
      // The single value fills the Name column, and the Part becomes the node Tag that every
      // lookup depends on.
      var node = ctrTree.AppendNode(new[] { prt.Name }, parentNode, prt);
      node.Checked = prt.Visible;
      return node;
    }

    /// <summary>
    /// Depth-first recursion in prt.Children order, so the tree mirrors the part hierarchy.
    /// </summary>
    private void BuildNodeChildren(Part prt, TreeListNode nodePrt)
    {
      foreach (Part childPrt in prt.Children)
      {
        var childNode = PartCreatedInternal(childPrt, nodePrt);
        BuildNodeChildren(childPrt, childNode);
      }
    }

    private void CreateNodes()
    {
      // The load is bracketed so the rebuild happens in one batch; the early return still calls
      // EndUnboundLoad to keep the pair balanced.
      ctrTree.BeginUnboundLoad();
      ctrTree.Nodes.Clear();
      if (TopPart == null)
      {
        ctrTree.EndUnboundLoad();
        return;
      }

      var node = PartCreatedInternal(TopPart, null);
      BuildNodeChildren(TopPart, node);
      ctrTree.EndUnboundLoad();
    }

    #region PartManager

    /// <summary>
    /// ExpandAll followed by CollapseAll leaves every node collapsed; expanding the first root node
    /// then shows only the top part's direct children.
    /// </summary>
    public void InitPartStructure(PartManager prtManager)
    {
      _prtManager = prtManager;
      CreateNodes();
      ctrTree.ExpandAll();
      ctrTree.CollapseAll();
      if (ctrTree.Nodes.Count > 0)
        ctrTree.Nodes[0].Expanded = true;
    }

    /// <summary>
    /// Adds only the given part's node; its children get no nodes here.
    /// </summary>
    public void PartCreated(Part prt)
    {
        var parentPrt = prt.Parent;
        var parentNode = GetNodeFromPart(parentPrt);

        PartCreatedInternal(prt, parentNode);
    }

    /// <summary>
    /// Unknown parts are ignored.
    /// </summary>
    public void PartDeleted(Part prt)
    {
        TreeListNode nodePart = GetNodeFromPart(prt);
      if (nodePart != null)
        ctrTree.DeleteNode(nodePart);
    }

    /// <summary>
    /// Moves the exploded part's children up one level and then removes its node. A top-level node
    /// has a null parent, so its children move to the root.
    /// </summary>
    public void PartExploded(Part prt)
    {
      var nodePart = GetNodeFromPart(prt);
      var nodeParent = nodePart.ParentNode;

      ctrTree.BeginUpdate();

      // Children are copied first because MoveNode changes nodePart.Nodes, which the loop would
      // otherwise still be enumerating.
      var nodesChild = new List<TreeListNode>();
      foreach (TreeListNode node in nodePart.Nodes)
        nodesChild.Add(node);
      foreach (var node in nodesChild)
        ctrTree.MoveNode(node, nodeParent);

      ctrTree.DeleteNode(nodePart);

      ctrTree.EndUpdate();
    }

    /// <summary>
    /// Re-parents the node under the node of the part's new Parent, or at the root when that parent
    /// has no node.
    /// </summary>
    public void PartParentSetted(Part prt)
    {
      var nodePart = GetNodeFromPart(prt);
      var nodeParent = GetNodeFromPart(prt.Parent);

      var nodeOldParent = nodePart.ParentNode;

      ctrTree.BeginUpdate();
      ctrTree.MoveNode(nodePart, nodeParent);
      ctrTree.EndUpdate();
    }

    /// <summary>
    /// Only stores the new active part; icons pick it up on the next repaint.
    /// </summary>
    public void PartActivated(Part prt, Part oldPrt)
    {
        ActivePart = prt;
    }

    public void PartRenamed(Part prt, string oldName)
    {
      var node = GetNodeFromPart(prt);
      if (node == null)
        return;

      // The "Name" key matches columnParts.FieldName.
      node.SetValue("Name", prt.Name);
    }

    public void PartFocused(Part prt, bool reset)
    {
        TreeListNode node = GetNodeFromPart(prt);
      if (node == null)
        return;

      ctrTree.BeginUpdate();

      // With reset set, the selection becomes just this node; otherwise SelectNode is used.
      if (!reset)
        ctrTree.SelectNode(node);
      else
        ctrTree.Selection.Set(new ArrayList { node });

      ctrTree.EndUpdate();
    }

    /// <summary>
    /// Only sets the node check; the part must already have a node.
    /// </summary>
    public void SetPartVisibility(Part prt, bool visible)
    {
      // Se null imposto per tutte le parti selezionate nell'albero
      if (prt != null)
      {
        var node = GetNodeFromPart(prt);
        node.Checked = visible;
      }
      else
      {
        foreach (var sprt in SelectedParts)
        {
          var node = GetNodeFromPart(sprt);
          node.Checked = visible;
        }
      }
    }

    /// <summary>
    /// The update bracket makes a whole batch repaint once. A null entry in prts applies the change
    /// to every selected part.
    /// </summary>
    public void SetPartsVisibility(IEnumerable<Part> prts, bool visible)
    {
      ctrTree.BeginUpdate();
      foreach (var prt in prts)
        SetPartVisibility(prt, visible);
      ctrTree.EndUpdate();
    }

    /// <summary>
    /// Toggles the first column between ascending and unsorted; a descending order also switches to
    /// ascending.
    /// </summary>
    public void SetPartsSortOrder()
    {
      ctrTree.BeginUpdate();
      if (ctrTree.Columns[0].SortOrder != SortOrder.Ascending)
        ctrTree.Columns[0].SortOrder = SortOrder.Ascending;
      else
        ctrTree.Columns[0].SortOrder = SortOrder.None;
      ctrTree.EndUpdate();
    }

    /// <summary>
    /// Focuses the node and expands only its immediate parent.
    /// </summary>
    public void EnsurePartVisibleInTree(Part prt)
    {
      if (prt == null) return;
      var node = GetNodeFromPart(prt);
      if (node == null)
        return;
      node.Visible = true;
      ctrTree.FocusedNode = node;
      var nodeParent = node.ParentNode;
      if (nodeParent != null)
        nodeParent.Expanded = true;
    }

    public void PartAttributeChanged(Part prt, Object attrName, Object oldValue)
    {
    }

    /// <summary>
    /// A part without a node is reported as not collapsed.
    /// </summary>
    public bool IsPartNodeCollapsed(Part prt)
    {
      var node = GetNodeFromPart(prt);
      if (node == null)
        return false;

      return !node.Expanded;
    }
    /// <summary>
    /// Calls to BeginUpdate and EndUpdate stack, so each freeze needs a matching ThawPartsTree
    /// before the tree repaints.
    /// </summary>
    public void FreezePartsTree()
    {
      ctrTree.BeginUpdate();
    }

    public void ThawPartsTree()
    {
      ctrTree.EndUpdate();
    }

    public void HidePartsTree()
    {
      _mainForm.ShowPanel("dpStruttPart", false);
    }

    public void ShowPartsTree()
    {
      _mainForm.ShowPanel("dpStruttPart", true);
    }

    public void RefreshPartsTree()
    {
      ctrTree.Refresh();
    }
    #endregion

    #region UI
    /// <summary>
    /// Image lookup order: imagePath as a file on disk, then as a resource name. With no path, it
    /// looks for a resource named after the command, so cmdName "Foo" looks for "Foo.png". The
    /// submenu is matched by caption, or created at indexMenu; indexItem places the button, and -1
    /// appends it.
    /// </summary>
    public void AddMenuCommand(string cmdName, string cmdPrompt, string hint, string imagePath, string subMenuName, int indexItem, int indexMenu)
    {
      var button = new DevExpress.XtraBars.BarButtonItem(BarManager, cmdPrompt)
      {
        Name = cmdName,
        Hint = hint
      };
      Image img = null;
      if (!string.IsNullOrEmpty(imagePath))
      {
        if (System.IO.File.Exists(imagePath))
          img = Image.FromFile(imagePath);
        else
        {
          if (MainForm.ResService.HasResource(imagePath))
            img = MainForm.ResService.GetImage(imagePath);
        }
      }
      else
      {
        //verifica se exist un'immagine con il nome del comando (Caso AcadFinestra.png)
        var imgNameCmd = string.Format("{0}.png", cmdName);
        if (MainForm.ResService.HasResource(imgNameCmd))
          img = MainForm.ResService.GetImage(imgNameCmd);
      }

      if (img != null)
        button.Glyph = img;
      // The selection is read at click time, not when the command is added, and LuaService must be
      // set by then.
      button.ItemClick += (sender, args) =>
      {
        LuaService.ExecuteCommandParts(cmdName, SelectedParts);   
      };

      if (subMenuName != null)
      {
        var submenu = FindMenuItemByName(PopupMenu.ItemLinks, subMenuName);
        if (submenu == null)
        {
          submenu = new DevExpress.XtraBars.BarSubItem(BarManager, subMenuName);
          AddItemToMenu(indexMenu, submenu);
        }
        AddItemToSubMenu(indexItem, button, submenu);
      }
      else
        AddItemToMenu(indexItem, button);
    }
    #endregion

    #region Events

    /// <summary>
    /// Applies colour and style only when GetLabelProps accepts the attribute; any style other than
    /// Regular allocates a new Font for each cell.
    /// </summary>
    private void ctrTree_CustomNodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
    {
      var part = e.Node.Tag as Part;
      if (part == null)
        return;

      var textColor = Color.Black;
      var fntStl = FontStyle.Regular;
      if (!GetLabelProps(part, ref textColor, ref fntStl))
        return;

      if (textColor != Color.Black) e.Appearance.ForeColor = textColor;
      if (fntStl != FontStyle.Regular) e.Appearance.Font = new Font(e.Appearance.Font, fntStl);
    }

    /// <summary>
    /// Draws one of six 16x16 icons at the node's image bounds and marks the event handled so the
    /// default image is not drawn. Being the active part takes precedence over visibility, and the
    /// commercial flag picks the second set of icons.
    /// </summary>
    private void ctrTree_CustomDrawNodeImages(object sender, CustomDrawNodeImagesEventArgs e)
    {
      Image img;
      var prt = GetPartFromNode(e.Node);

      if (IsCommercial(prt))
      {
        if (prt.Equals(ActivePart))
          img = FamilyIcons.Images[(int)PartIcon.CommercialActive];
        else
          img = prt.Visible ? FamilyIcons.Images[(int)PartIcon.CommercialOn] : FamilyIcons.Images[(int)PartIcon.CommercialOff];
      }
      else
      {
        if (prt.Equals(ActivePart))
          img = FamilyIcons.Images[(int)PartIcon.Active];
        else
          img = prt.Visible ? FamilyIcons.Images[(int)PartIcon.On] : FamilyIcons.Images[(int)PartIcon.Off];
      }
      e.Cache.Graphics.DrawImage(img, new Rectangle(e.Bounds.X, e.Bounds.Y, 16, 16));
      e.Handled = true;
    }

    /// <summary>
    /// Writes the check into Part.Visible, redraws the node and reports the change. WithChildren is
    /// true when the node is collapsed, so a collapsed branch is switched as a whole.
    /// </summary>
    private void ctrTree_AfterCheckNode(object sender, NodeEventArgs e)
    {
      var node = e.Node;
      var isChecked = node.Checked;
      var partVisible = GetPartFromNode(node);
      partVisible.Visible = isChecked;

      ctrTree.RefreshNode(node);

      var Action = isChecked ? PartAction.SetVisible : PartAction.SetInvisible;
      var eventArgs = new ActionPartEventArgs(partVisible, Action, PartEventSource.TreeControl);
      eventArgs.ActionData["WithChildren"] = !node.Expanded;
      _mainForm.PartStatusChanged(eventArgs);
    }

    /// <summary>
    /// The cast works because the SelectedParts getter returns a List&lt;Part&gt;.
    /// </summary>
    private void ctrTree_SelectionChanged(object sender, EventArgs e)
    {
      var selectedPrts = SelectedParts as List<Part>;
      var evt = new SelectedPartsChangedEventArgs(selectedPrts);
      if (SelectedPartsChanged != null)
        SelectedPartsChanged(this, evt);
    }

    /// <summary>
    /// Hit-testing makes sure the double-click landed on a node, but the part activated is the
    /// first selected one. A hidden part is made visible and a Show action is sent before Activate,
    /// which carries the previous active part.
    /// </summary>
    private void ctrTree_DoubleClick(object sender, EventArgs e)
    {
      var ctrTreeParts = sender as TreeList;
      if (ctrTreeParts == null) return;

      var hi = ctrTreeParts.CalcHitInfo(ctrTreeParts.PointToClient(MousePosition));
      if (hi.Node == null)
        return;

      var selectedNodes = SelectedParts as List<Part>;
      if (selectedNodes == null)
        return;

      var prt = selectedNodes[0];
      var oldPrt = ActivePart;

      ActivePart = prt;

      if (!ActivePart.Visible)
      {
        ActivePart.Visible = true;
        hi.Node.Checked = true;
        ctrTree.RefreshNode(hi.Node);

        var eventArgs = new ActionPartEventArgs(prt, PartAction.Show, PartEventSource.TreeControl);
        eventArgs.ActionData["WithChildren"] = false;
        _mainForm.PartStatusChanged(eventArgs);
      }

      ctrTreeParts.Refresh();

      var eventActionArgs = new ActionPartEventArgs(prt, PartAction.Activate, PartEventSource.TreeControl);
      eventActionArgs.ActionData["ActivePart"] = oldPrt;
      _mainForm.PartStatusChanged(eventActionArgs);
    }

    /// <summary>
    /// Right-clicking a node outside the current selection makes it the only selected node, so menu
    /// commands act on it; clicking inside a multi-selection keeps that selection. The menu opens
    /// even when no node is hit.
    /// </summary>
    private void ctrTree_MouseUp(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        var info = ctrTree.CalcHitInfo(e.Location);
        if (info.HitInfoType == HitInfoType.Cell || info.HitInfoType == HitInfoType.RowIndicator || info.HitInfoType == HitInfoType.Empty || info.HitInfoType == HitInfoType.SelectImage)
        {
          var nodeHit = info.Node;
          if (nodeHit != null)
          {
            if (!ctrTree.Selection.Contains(nodeHit))
            {
              ctrTree.Focus();
              ctrTree.Selection.Clear();
              nodeHit.Selected = true;
            }
          }
        }

        PopupMenu.ShowPopup(MousePosition);
      } 
    }

    private void ctrTree_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      // CTRL + F
      if (e.KeyCode == Keys.F && e.Modifiers == Keys.Control)
      {
        //Rendo visibile la tabella per la ricerca attribtui
        ShowFindPanels(true);

        // Keeps the main form's find check box in step with the filter row being shown.
        var f = SystemHelper.MainForm();
        if (f != null)
          f.CheckCkStrutPartFind(true);

        var option = ctrTree.OptionsView;
        option.ShowAutoFilterRow = true;
      }
    }

    

    /// <summary>
    /// In FastMode no menu opens. Otherwise the selection is replaced by the single part, so menu
    /// commands act on it.
    /// </summary>
    public void ShowPopupMenu(Part p)
    {
      if (_mainForm.FastMode)
        return;
      var lp = new List<Part> {p};
      SelectedParts = lp;
      PopupMenu.ShowPopup(MousePosition);
    }

    private void isolaToolStripMenuItem_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      // After isolating in the drawing, the checks are reset so that only the selected nodes
      // remain checked, matching what is now shown.
      DwgParts.PartDwgService.IsolateParts(SelectedParts, MainForm.CadService.Database);
      MainForm.ActiveDwgForm.Regen();
      ctrTree.UncheckAll();
      foreach (TreeListNode n in ctrTree.Selection)
        n.Checked = true;
    }

    private void accendiTutteToolStripMenuItem_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      // The drawing is updated and regenerated before the tree checks are changed.
      DwgParts.PartDwgService.ShowAllPartsLayer(MainForm.CadService.Database);
      MainForm.ActiveDwgForm.Regen();
      ctrTree.CheckAll(); // Aggiorna anche check strutture nascoste
    }
    #endregion

    /// <summary>
    /// Highlights the auto-filter text inside cell text, case-insensitively in the current culture,
    /// but only while the filter row is shown. For example, cell "Motor Base" with filter "base"
    /// gives idx 6, and "Base" is drawn on gold. The event is marked handled only when a match is
    /// drawn.
    /// </summary>
    private void ctrTree_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
    {
      if (!ctrTree.OptionsView.ShowAutoFilterRow)
        return;

      var dtCell = ctrTree.GetDataRecordByNode(e.Node);
      if (dtCell == null)
        return;

      bool bCheckHighlight = e.Column.FilterInfo.AutoFilterRowValue != null;
      if (bCheckHighlight)
      {
        var val = e.Column.FilterInfo.AutoFilterRowValue.ToString();
        if (string.IsNullOrEmpty(val))
          return;

        var idx = e.CellText.IndexOf(val, StringComparison.CurrentCultureIgnoreCase);
        if (idx == -1)
          return; // Non evidenzia se non lo trova

        DevExpress.Utils.Paint.XPaint.Graphics.DrawMultiColorString(
            e.Cache, e.Bounds, e.CellText, val, e.Appearance, Color.Black, Color.Gold, false, idx);
        e.Handled = true;
      }
    }

    #region Designer

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Sets up a non-editable, multi-select tree with check boxes and no column header, and with
    /// expand-on-double-click turned off, so double-click only activates. It wires the tree events
    /// to the handlers above and loads the six icons whose index order PartIcon depends on.
    /// </summary>
    private void InitializeComponent()
    {
      components = new Container();
      var resources = new ComponentResourceManager(typeof(PartsTreeControl));
      ctrTree = new TreeList();
      columnParts = new TreeListColumn();
      FamilyIcons = new ImageCollection(components);
      BarManager = new DevExpress.XtraBars.BarManager(components);
      barDockControlTop = new BarDockControl();
      barDockControlBottom = new BarDockControl();
      barDockControlLeft = new BarDockControl();
      barDockControlRight = new BarDockControl();
      barButtonItem1 = new BarButtonItem();
      barButtonItem2 = new BarButtonItem();
      barButtonItem3 = new BarButtonItem();
      barButtonItem4 = new BarButtonItem();
      barButtonItem5 = new BarButtonItem();
      barButtonItem6 = new BarButtonItem();
      PopupMenu = new DevExpress.XtraBars.PopupMenu(components);
      ((ISupportInitialize)ctrTree).BeginInit();
      ((ISupportInitialize)FamilyIcons).BeginInit();
      ((ISupportInitialize)BarManager).BeginInit();
      ((ISupportInitialize)PopupMenu).BeginInit();
      SuspendLayout();
      // 
      // ctrTree
      // 
      ctrTree.Columns.AddRange(new TreeListColumn[] { columnParts });
      ctrTree.Cursor = Cursors.Default;
      ctrTree.Dock = DockStyle.Fill;
      ctrTree.Location = new Point(0, 0);
      ctrTree.Name = "ctrTree";
      ctrTree.OptionsBehavior.AllowExpandOnDblClick = false;
      ctrTree.OptionsBehavior.Editable = false;
      ctrTree.OptionsSelection.EnableAppearanceFocusedCell = false;
      ctrTree.OptionsSelection.MultiSelect = true;
      ctrTree.OptionsView.FocusRectStyle = DrawFocusRectStyle.None;
      ctrTree.OptionsView.ShowCheckBoxes = true;
      ctrTree.OptionsView.ShowColumns = false;
      ctrTree.OptionsView.ShowHorzLines = false;
      ctrTree.OptionsView.ShowIndicator = false;
      ctrTree.OptionsView.ShowVertLines = false;
      ctrTree.OptionsView.TreeLineStyle = LineStyle.Percent50;
      ctrTree.Size = new Size(238, 346);
      ctrTree.StateImageList = FamilyIcons;
      ctrTree.TabIndex = 1;
      ctrTree.NodeCellStyle += ctrTree_CustomNodeCellStyle;
      ctrTree.AfterCheckNode += ctrTree_AfterCheckNode;
      ctrTree.SelectionChanged += ctrTree_SelectionChanged;
      ctrTree.CustomDrawNodeCell += ctrTree_CustomDrawNodeCell;
      ctrTree.CustomDrawNodeImages += ctrTree_CustomDrawNodeImages;
      ctrTree.DoubleClick += ctrTree_DoubleClick;
      ctrTree.MouseUp += ctrTree_MouseUp;
      ctrTree.PreviewKeyDown += ctrTree_PreviewKeyDown;
      // 
      // columnParts
      // 
      columnParts.Caption = "Parti";
      columnParts.FieldName = "Name";
      columnParts.MinWidth = 70;
      columnParts.Name = "columnParts";
      columnParts.UnboundType = UnboundColumnType.String;
      columnParts.Visible = true;
      columnParts.VisibleIndex = 0;
      // 
      // FamilyIcons
      // 
      FamilyIcons.ImageStream = (ImageCollectionStreamer)resources.GetObject("FamilyIcons.ImageStream");
      FamilyIcons.Images.SetKeyName(0, "pOn.png");
      FamilyIcons.Images.SetKeyName(1, "pCur.png");
      FamilyIcons.Images.SetKeyName(2, "pOff.png");
      FamilyIcons.Images.SetKeyName(3, "pcOn.png");
      FamilyIcons.Images.SetKeyName(4, "pcCur.png");
      FamilyIcons.Images.SetKeyName(5, "pcOff.png");
      // 
      // BarManager
      // 
      BarManager.DockControls.Add(barDockControlTop);
      BarManager.DockControls.Add(barDockControlBottom);
      BarManager.DockControls.Add(barDockControlLeft);
      BarManager.DockControls.Add(barDockControlRight);
      BarManager.Form = this;
      BarManager.Items.AddRange(new BarItem[] { barButtonItem1, barButtonItem2, barButtonItem3, barButtonItem4, barButtonItem5, barButtonItem6 });
      BarManager.MaxItemId = 6;
      BarManager.PopupShowMode = PopupShowMode.Classic;
      // 
      // barDockControlTop
      // 
      barDockControlTop.CausesValidation = false;
      barDockControlTop.Dock = DockStyle.Top;
      barDockControlTop.Location = new Point(0, 0);
      barDockControlTop.Manager = BarManager;
      barDockControlTop.Size = new Size(238, 0);
      // 
      // barDockControlBottom
      // 
      barDockControlBottom.CausesValidation = false;
      barDockControlBottom.Dock = DockStyle.Bottom;
      barDockControlBottom.Location = new Point(0, 346);
      barDockControlBottom.Manager = BarManager;
      barDockControlBottom.Size = new Size(238, 0);
      // 
      // barDockControlLeft
      // 
      barDockControlLeft.CausesValidation = false;
      barDockControlLeft.Dock = DockStyle.Left;
      barDockControlLeft.Location = new Point(0, 0);
      barDockControlLeft.Manager = BarManager;
      barDockControlLeft.Size = new Size(0, 346);
      // 
      // barDockControlRight
      // 
      barDockControlRight.CausesValidation = false;
      barDockControlRight.Dock = DockStyle.Right;
      barDockControlRight.Location = new Point(238, 0);
      barDockControlRight.Manager = BarManager;
      barDockControlRight.Size = new Size(0, 346);
      // 
      // barButtonItem1
      // 
      barButtonItem1.Caption = "Accendi";
      barButtonItem1.Id = 0;
      barButtonItem1.Name = "barButtonItem1";
      // 
      // barButtonItem2
      // 
      barButtonItem2.Caption = "Spegni";
      barButtonItem2.Id = 1;
      barButtonItem2.Name = "barButtonItem2";
      // 
      // barButtonItem3
      // 
      barButtonItem3.Caption = "Isola";
      barButtonItem3.Id = 2;
      barButtonItem3.Name = "barButtonItem3";
      barButtonItem3.ItemClick += isolaToolStripMenuItem_Click;
      // 
      // barButtonItem4
      // 
      barButtonItem4.Caption = "Accendi Tutto";
      barButtonItem4.Id = 3;
      barButtonItem4.Name = "barButtonItem4";
      barButtonItem4.ItemClick += accendiTutteToolStripMenuItem_Click;
      // 
      // barButtonItem5
      // 
      barButtonItem5.Caption = "barButtonItem5";
      barButtonItem5.Id = 4;
      barButtonItem5.Name = "barButtonItem5";
      // 
      // barButtonItem6
      // 
      barButtonItem6.Caption = "test";
      barButtonItem6.Hint = "prova";
      barButtonItem6.Id = 5;
      barButtonItem6.Name = "barButtonItem6";
      // 
      // PopupMenu
      // 
      PopupMenu.Manager = BarManager;
      PopupMenu.Name = "PopupMenu";
      // 
      // PartsTreeControl
      // 
      Appearance.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      Appearance.Options.UseFont = true;
      AutoScaleDimensions = new SizeF(6f, 13f);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(ctrTree);
      Controls.Add(barDockControlLeft);
      Controls.Add(barDockControlRight);
      Controls.Add(barDockControlBottom);
      Controls.Add(barDockControlTop);
      Name = "PartsTreeControl";
      Size = new Size(238, 346);
      ((ISupportInitialize)ctrTree).EndInit();
      ((ISupportInitialize)FamilyIcons).EndInit();
      ((ISupportInitialize)BarManager).EndInit();
      ((ISupportInitialize)PopupMenu).EndInit();
      ResumeLayout(false);
      PerformLayout();
    }

    #endregion
  }
}
