using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using WelveDex.Forms;

namespace WelveDex.UserControls
{
    /// <summary>
    /// The drawing view of the main window: the engine's graphics device draws the open database in
    /// this control, and the mouse and keyboard drive zoom, pan, orbit, picking and the overlays.
    /// </summary>
    public partial class DwgPreviewControl : XtraUserControl
    {
        public MainViewerForm MainForm { get; set; }
    }

    /// <summary>The "find part" panel: searches the parts of the open drawing by name and attribute values.</summary>
    public partial class SearchPartsControl : XtraUserControl
    {
    }

    /// <summary>Keeps the expanded and selected nodes of a tree list so they can be restored after it is rebuilt.</summary>
    public partial class TreeListViewState
    {
        private readonly TreeList _treeList;

        public TreeListViewState(TreeList treeList)
        {
            _treeList = treeList;
        }
    }
}
