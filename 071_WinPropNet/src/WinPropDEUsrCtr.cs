/*
 * A Lua-driven property grid. addEdit, addCombo and addToggle each append a name/value row to a
 * three-column DataTable bound to gridView1, and store a matching tag dictionary in _tags; every
 * grid handler indexes _tags by the row's data-source index. The grid events read those tags to
 * choose each value cell's editor, colours and read-only state, to check edits through an optional
 * checkval Lua function, and to build right-click menus from a rightClick function saved with
 * SaveMethod. Rows edited but not yet applied are tracked in lRowEdited, outlined in red inside a
 * palette host, and cleared by the Apply and Reset buttons. Window-level properties and actions
 * are forwarded to the IWinPropDE found as the WinForms Parent or, failing that, IParent, with
 * fixed defaults when neither exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using TorteLor;
using GalriZa;
using WinPropNet.Properties;
using DataTable = System.Data.DataTable;
using DataColumn = System.Data.DataColumn;
using FontStyle = System.Drawing.FontStyle;


namespace WinPropNet
{

    public partial class WinPropDEUsrCtr : XtraUserControl, IWinPropDE, IWinPropDlg
    {
        /// <summary>
        /// Backing table bound to gridControl1 with name, value and category columns, built by
        /// InitializeGrid; rows reach it through gridView1.AddNewRow.
        /// </summary>
        private DataTable _tbl;
        /// <summary>
        /// Field names by column position, so getColN(1) yields "value"; a column number coming
        /// from a script is turned into a field name through this list.
        /// </summary>
        private List<string> _colN;
        /// <summary>
        /// One tag dictionary per row, read by data-source row index. The keys used are control
        /// (the Lua table passed to addEdit/addCombo/addToggle), type, readonly, class, checkval,
        /// preVal and ispwd.
        /// </summary>
        private List<Dictionary<string, object>> _tags;
        /// <summary>The editor item last built for each row, taken out of the repository when the next is built.</summary>
        private Dictionary<int, RepositoryItem> _rowItems = new Dictionary<int, RepositoryItem>();

        enum ColorFormat
        {
            RGB,
            RGBA,
            ARGB
        }

        /// <summary>
        /// Editor kind stored under a tag's "type" key. gridView1_CustomRowCellEdit builds a combo
        /// box or check edit from it, or adjusts the text editor for Edit; None is what
        /// GetDECellType reports for a row with no usable type.
        /// </summary>
        enum DECellType
        {
            Combo,
            Edit,
            Toggle,
            None
        }

        #region Properties: private
        /// <summary>
        /// Set by activateCell so that start() keeps the cell chosen by the script instead of
        /// moving focus to the first row.
        /// </summary>
        bool _activatedCell;

        private bool _enableCateg;

        private bool _useIcon;
        /// <summary>
        /// True while the buttons carry the icon-mode offset; InitializeButton checks it so the
        /// position shift is applied or undone once per switch, not on every call.
        /// </summary>
        private bool _iconOfsApl;

        /// <summary>
        /// Window handle passed to start(), 0 when none was given; GetAcadWnd returns it unchanged.
        /// </summary>
        nint _mainWindow;
        #endregion
         
        #region Public Methods
        /// <summary>
        /// Changed by setEditButtonEnabled together with gridView1.OptionsBehavior.Editable and the
        /// edit button's caption or image.
        /// </summary>
        public bool EditButtonEnabled { get; set; } = true;
        public bool PostApplyDisableEditButton { get; set; } = true;
        /// <summary>
        /// When set through setUpperizePostEdit(1), committed Edit and Combo values are rewritten
        /// in upper case and also stored as preVal.
        /// </summary>
        bool _upperizePostEdit;
        /// <summary>
        /// Guards gridView1_CellValueChanged against itself: the handler's own SetRowCellValue
        /// calls raise the event again, and those nested calls must return at once.
        /// </summary>
        bool _onValueChanged;


        /// <summary>
        /// Editor shown for the current cell, kept so that gridView1_HiddenEditor can unhook the
        /// DoubleClick handler attached in gridView1_ShownEditor.
        /// </summary>
        private BaseEdit inplaceEditor;
        public bool IsHideNoDoc { get; set; }
        #endregion
        /// <summary>
        /// Resolves the host: the WinForms Parent when it implements IWinPropDE, otherwise IParent
        /// when that does, else null. Most forwarding members below treat null as "do nothing" or
        /// return a fixed default.
        /// </summary>
        private IWinPropDE GetParent()
        {
            IWinPropDE o = null;
            if (Parent is IWinPropDE)
            {
                o = Parent as IWinPropDE;
            }
            else
            {
                if ((IParent as IWinPropDE) is IWinPropDE parent)
                {
                    o = parent;
                }
            }
            return o;
        }

        #region supporto ripristino stato
        /// <summary>
        /// Snapshots of group expanded flags keyed by document name; each value maps a group row
        /// caption to whether that group was expanded.
        /// </summary>
        readonly Dictionary<string, Dictionary<string, bool>> _docExpandedInfo = new Dictionary<string, Dictionary<string, bool>>();
        /// <summary>
        /// Working set of caption-to-expanded flags that SaveGroupState fills and RestoreGroupState
        /// applies.
        /// </summary>
        Dictionary<string, bool> _groupExpandedInfo = new Dictionary<string, bool>();

        public bool ExpandedInfoFind(string name)
        {
            return _docExpandedInfo.ContainsKey(name);
        }
        public void ExpandedInfoReplace(string name)
        {

            // Stores a copy, so later SaveGroupState calls leave the snapshot kept under name
            // unchanged until it is replaced again.
            _docExpandedInfo[name] = new Dictionary<string, bool>(_groupExpandedInfo);
        }
        public void ExpandedInfoAdd(string name)
        {
            // Throws ArgumentException when name is already present, as Dictionary.Add does;
            // ExpandedInfoReplace is the overwriting path.
            _docExpandedInfo.Add(name, new Dictionary<string, bool>(_groupExpandedInfo));
        }
        public void SetGroupExpandedInfo(string name)
        {
            // Shares the stored dictionary instead of copying it, so SaveGroupState and
            // ClearGroupExpandedInfo called afterwards modify the snapshot kept under name. Throws
            // KeyNotFoundException for an unknown name, which ExpandedInfoFind can check first.
            _groupExpandedInfo = _docExpandedInfo[name];
        }

        public void ClearGroupExpandedInfo()
        {
            // An empty working set makes the next RestoreGroupState expand every group.
            _groupExpandedInfo.Clear();

        }
        #endregion

        #region ISuhar
        public bool IsEnableCategory => _enableCateg;
        public object IParent { get; set; }
        /// <summary>
        /// The host-backed properties here read through GetParent on every access, so they follow
        /// whichever host is current; with no host the boolean getters return false and the setters
        /// do nothing.
        /// </summary>
        public bool IsShown
        {
            get
            {
                IWinPropDE obj = GetParent();
                return obj != null && obj.IsShown;
            }
        }
        public bool IsClosedByUser => GetParent()?.IsClosedByUser ?? false;
        public bool UseIconInButton
        {
            get { return _useIcon; }
            // Setting the current value is a no-op. A palette host gets the buttons re-laid out
            // through InitializeButton, a WinPropDEDlgUc host is told through SetIconButton, and
            // with no host only the field changes.
            set
            {
                if (value == _useIcon)
                {
                    return;
                }
                _useIcon = value;

                IWinPropDE parent = GetParent();
                if (parent == null)
                {
                    return;
                }

                // DlgType == DlgType::KPalette
                if (DlgType.KPalette == parent.DlgType)
                {
                    InitializeButton();
                    return;
                }

                if (parent is WinPropDEDlgUc u)
                {
                    u.SetIconButton(value);
                }
            }
        }

        public bool ShowMsgBoxCloseDwg
        {
            get
            {
                return GetParent()?.ShowMsgBoxCloseDwg ?? false;
            }
            set
            {
                IWinPropDE parent = GetParent();
                if (parent != null)
                {
                    parent.ShowMsgBoxCloseDwg = value;
                }

            }
        }
        /// <summary>
        /// Fixed for this control; palette-only behaviour such as dirty-cell outlines and
        /// ApplyButton forwarding depends on the host's DlgType, not this one.
        /// </summary>
        public DlgType DlgType => DlgType.KXtraUsrCtr;

        public bool AcadKeepFocus
        {
            get
            {
                IWinPropDE obj = GetParent();
                return obj != null && obj.AcadKeepFocus;
            }
            set
            {
                IWinPropDE parent = GetParent();
                if (parent != null)
                {
                    parent.AcadKeepFocus = value;
                }
            }
        }
        public bool IsAcadKeepFocus
        {
            get
            {
                IWinPropDE obj = GetParent();
                return obj != null && obj.IsAcadKeepFocus;
            }
        }
        public bool DisableStateEvent
        {
            get
            {
                IWinPropDE obj = GetParent();
                return obj != null && obj.DisableStateEvent;
            }

            set
            {
                IWinPropDE parent = GetParent();
                if (parent != null)
                {
                    parent.DisableStateEvent = value;
                }
            }
        }
        public DlgType Type { get; set; }

        public Point DefaultPosition
        {
            get
            {
                // Only a WinPropDEDlgUc host holds a position; any other host, or none, yields
                // (150, 150) and ignores sets.
                if (!(GetParent() is WinPropDEDlgUc ctr))
                {
                    return new Point(150, 150);
                }
                return ctr.DefaultPosition;
            }
            set
            {
                if (!(GetParent() is WinPropDEDlgUc ctr))
                {
                    return;
                }
                ctr.DefaultPosition = value;
            }
        }
        public Size FormSize
        {
            get
            {
                // Falls back to 300 x 300 outside a WinPropDEDlgUc host.
                if (!(GetParent() is WinPropDEDlgUc ctr))
                {
                    return new Size(300, 300);
                }
                return ctr.FormSize;
            }
        }
        /// <summary>
        /// Button captions, replaced in the constructor by QsXmx.Xmx.IMSG of each. The locked
        /// caption is shown while editing is off and the unlocked one while it is on.
        /// </summary>
        string _txtLockedButton = "Sblocca";
        string _txtUnlockedButton = "Blocca";
        string _txtResetButton = "Reset";
        string _txtApplyButton = "Applica";

        #endregion
        /// <summary>
        /// Lua functions registered through SaveMethod, keyed by name; the grid handlers look up
        /// "rightClick" and "onDoubleClick" here.
        /// </summary>
        LuaTable _propListNew = new LuaTable();
        public WinPropDEUsrCtr()
        {

            try
            {
                // Must run before the captions below are passed through QsXmx.Xmx.IMSG.
                QsXmx.Initialize();

                _txtLockedButton = QsXmx.Xmx.IMSG(_txtLockedButton);
                _txtUnlockedButton = QsXmx.Xmx.IMSG(_txtUnlockedButton);
                _txtResetButton = QsXmx.Xmx.IMSG(_txtResetButton);
                _txtApplyButton = QsXmx.Xmx.IMSG(_txtApplyButton);

                // Creates the grid and the buttons, so the caption assignments and InitializeGrid
                // have to come after it.
                InitializeComponent();

                editButton.Text = _txtUnlockedButton;
                editButton.ToolTip = _txtUnlockedButton;
                resetButton.Text = _txtResetButton;
                resetButton.ToolTip = _txtResetButton;
                applyButton.Text = _txtApplyButton;
                applyButton.ToolTip = _txtApplyButton;

                InitializeGrid();

                comboLookFeel.SelectedIndexChanged += comboLookFeel_SelectedIndexChanged;

                // Fills the hidden comboLookFeel with each registered skin name; its selection
                // handler does nothing.
                foreach (var skin in SkinManager.Default.Skins)
                    comboLookFeel.Properties.Items.Add(((SkinContainer)skin).SkinName);

                // The check state mirrors EditButtonEnabled, which starts true.
                editButton.Checked = EditButtonEnabled;
                if (_useIcon)
                {
                    InitializeButton();
                }
                // Multi-selection feeds the Ctrl+C handler, which copies the value of each
                // selected row.
                gridView1.OptionsSelection.MultiSelect = true;
            }
            catch (Exception ex)
            {
                // Construction errors are shown in a message box and are not rethrown.
                XtraMessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Both visible and ShowHidePalette(bool) forward to the host's visible method.
        /// </summary>
        public void visible(bool vis)
        {
            GetParent()?.visible(vis);
        }
        public void ShowHidePalette(bool vis)
        {
            GetParent()?.visible(vis);
        }

        #region Method LUA

        public void SaveMethod(string mName, LuaFunction method)
        {
            // Overwrites any function already saved under mName.
            _propListNew[mName] = method;
        }
        public void CallLuaMethod(string methodName)
        {
            // Calls the function with this control as its only argument; names with nothing saved
            // are ignored.
            if (_propListNew[methodName] != null)
                ((_propListNew[methodName]) as LuaFunction).Call(this);
        }
        #endregion
        public void setTitle(string title)
        {
            GetParent()?.setTitle(title);
        }

        public void setUpperizePostEdit(int up)
        {
            // Only 1 turns the option on; any other number turns it off.
            _upperizePostEdit = (up == 1);
        }
        public void clear()
        {
            // Deletes every row in up to 50 select-and-delete passes, stopping as soon as RowCount
            // reaches zero.
            for (int i = 50; gridView1.RowCount != 0 && i > 0; i--)
            {
                gridView1.SelectAll();
                gridView1.DeleteSelectedRows();
            }

            // Tags and per-row editors are dropped together with the rows, so the index-aligned
            // lookups start over from row 0.
            _tags.Clear();
            _rowItems.Clear();
            // Walks backwards and skips items already disposed; each item still in the repository
            // is disposed before the collection is emptied.
            for (int i = gridControl1.RepositoryItems.Count - 1; i >= 0; i--)
            {
                var it = gridControl1.RepositoryItems[i];
                if (it.IsDisposed)
                    continue;
                it.Dispose();
            }
            gridControl1.RepositoryItems.Clear();
            // Leaves no dirty rows, so RowEditing is false after clear().
            ResetRowEditing();
        }
        public void ColWidth(int col, int width)
        {
            // col is a 0-based position in gridView1.Columns.
            gridView1.Columns[col].Width = width;
        }

        public int GetColWidth(int col)
        {
            return gridView1.Columns[col].Width;
        }

        public void FormWidth(int w)
        {
            // Only a WinPropDEDlgUc host can be resized; with any other host the call does
            // nothing.
            if (!(GetParent() is WinPropDEDlgUc ctr))
            {
                return;
            }
            ctr.FormWidth(w);
        }

        public void FormHeight(int h)
        {
            if (!(GetParent() is WinPropDEDlgUc ctr))
            {
                return;
            }
            ctr.FormHeight(h);
        }


        #region Inizializzazione
        /// <summary>
        /// Builds the name/value/category table and binds it. _colN is filled in the same order, so
        /// column position and field name agree.
        /// </summary>
        void InitializeGrid()
        {
            _colN = new List<string>();
            _tags = new List<Dictionary<string, object>>();
            _tbl = new DataTable();

            DataColumn column1 = new DataColumn("name", typeof(string));
            column1.Caption = QsXmx.Xmx.IMSG("Nome");
            _colN.Add("name");

            DataColumn column2 = new DataColumn("value", typeof(object));
            column2.Caption = QsXmx.Xmx.IMSG("Valore");
            _colN.Add("value");

            DataColumn column3 = new DataColumn("category", typeof(object));
            column3.Caption = QsXmx.Xmx.IMSG("Categoria");
            // The category column ends up typed as string. Rows added without a category take the
            // default caption from QsXmx.Xmx.IMSG("Anagrafica"), which becomes their group once
            // enableCategory(true) groups by this column.
            column3.DataType = System.Type.GetType("System.String");
            column3.DefaultValue = QsXmx.Xmx.IMSG("Anagrafica");
            _colN.Add("category");


            _tbl.Columns.Add(column1);
            _tbl.Columns.Add(column2);
            _tbl.Columns.Add(column3);
            gridControl1.DataSource = _tbl;
            gridView1.OptionsCustomization.AllowFilter = false;
            gridView1.OptionsCustomization.AllowColumnMoving = false;
            gridView1.OptionsCustomization.AllowRowSizing = false;
            gridView1.OptionsCustomization.AllowSort = false;
            gridView1.Appearance.HeaderPanel.TextOptions.HAlignment = HorzAlignment.Center;
            gridView1.OptionsView.ShowIndicator = false;
            // Editor buttons, such as the combo arrow, are drawn in value cells even while no
            // editor is open.
            gridView1.Columns[1].ShowButtonMode = ShowButtonModeEnum.ShowAlways;

            // Hide category column
            gridView1.Columns[2].Visible = false;

        }

        /// <summary>
        /// Switches the three buttons between text mode (75 x 23 with captions) and icon mode (57 x
        /// 20 with images and no text). With a 330-wide grid, text mode puts Edit, Apply and Reset
        /// at x = 90, 171 and 252 (330 - 240, then +81 each), and icon mode at 148, 209 and 270
        /// (330 - 182, then +61 each), 4 pixels lower.
        /// </summary>
        private void InitializeButton()
        {
            if (!_useIcon)
            {
                editButton.Size = new Size(75, 23);
                applyButton.Size = new Size(75, 23);
                resetButton.Size = new Size(75, 23);

                if (editButton.Checked)
                {
                    editButton.Text = _txtUnlockedButton;
                    editButton.ToolTip = _txtUnlockedButton;
                }
                else
                {
                    editButton.Text = _txtLockedButton;
                    editButton.ToolTip = _txtLockedButton;
                }

                applyButton.Text = _txtApplyButton;
                resetButton.Text = _txtResetButton;

                // Leaving icon mode undoes its 4-pixel drop; _iconOfsApl prevents the shift from
                // being applied twice.
                if (_iconOfsApl)
                {
                    editButton.Location = new Point(gridControl1.Size.Width - 240, editButton.Location.Y - 4);
                    applyButton.Location = new Point(editButton.Location.X + 81, applyButton.Location.Y - 4);
                    resetButton.Location = new Point(applyButton.Location.X + 81, resetButton.Location.Y - 4);
                    _iconOfsApl = false;
                }

                editButton.Image = null;
                applyButton.Image = null;
                resetButton.Image = null;

                return;
            }

            editButton.Size = new Size(57, 20);
            applyButton.Size = new Size(57, 20);
            resetButton.Size = new Size(57, 20);

            // Applied once per switch to icon mode; repeated calls leave the positions alone.
            if (!_iconOfsApl)
            {
                editButton.Location = new Point(gridControl1.Size.Width - 182, editButton.Location.Y + 4);
                applyButton.Location = new Point(editButton.Location.X + 61, applyButton.Location.Y + 4);
                resetButton.Location = new Point(applyButton.Location.X + 61, resetButton.Location.Y + 4);
                _iconOfsApl = true;
            }

            // The unlocked image shows while editing is allowed and the locked image otherwise,
            // matching the captions used in text mode.
            if (editButton.Checked)
            {
                editButton.Image = Resources.unlocked;
            }
            else
            {
                editButton.Image = Resources.locked;
            }

            applyButton.Image = Resources.Ok;
            resetButton.Image = Resources.cancel;

            editButton.ImageLocation = ImageLocation.TopLeft;
            applyButton.ImageLocation = ImageLocation.TopLeft;
            resetButton.ImageLocation = ImageLocation.TopLeft;


            editButton.Text = "";
            applyButton.Text = "";
            resetButton.Text = "";
        }


        #endregion
        /// <summary>
        /// Reads prop from the Lua table the row was added with (tag "control"). Returns null when
        /// the tag has no such table or the key is absent, so callers test for null.
        /// </summary>
        object GetPropertyFromTagControl(Dictionary<string, object> tag, string prop)
        {
            object o = null;
            if (tag.ContainsKey("control") && tag["control"] is LuaTable)
            {
                LuaTable ctr = (LuaTable)tag["control"];
                if (ctr[prop] != null)
                {
                    o = ctr[prop];
                }
            }
            return o;
        }
        #region CellStyle
        private DECellType GetDECellType(int row)
        {
            // Out-of-range rows, a missing tag, or a type that isn't a DECellType all map to None,
            // so the IsDE* checks return false for any such index.
            if (row >= 0 && _tags != null && _tags.Count > 0 && _tags.Count > row && _tags[row] != null && _tags[row] != null)
            {
                Dictionary<string, object> tag = _tags[row];
                if (tag.ContainsKey("type") && tag["type"] is DECellType)
                {
                    return (DECellType)tag["type"];
                }
            }
            return DECellType.None;
        }

        private bool IsDECombo(int row)
        {
            return GetDECellType(row) == DECellType.Combo;
        }
        private bool IsDEEdit(int row)
        {
            return (DECellType.Edit == GetDECellType(row));
        }
        private bool IsDEToggle(int row)
        {
            return (DECellType.Toggle == GetDECellType(row));
        }

        /// <summary>
        /// Reads dec as a Win32 COLORREF with red in the low byte, so 0x0000FF gives red and
        /// 0xFF0000 gives blue.
        /// </summary>
        static Color DecimalToColor(int dec)
        {
            return System.Drawing.ColorTranslator.FromWin32(dec);
        }
        #endregion

        /// <summary>
        /// row is a grid row handle counted from 0, unlike the 1-based script getters; the table
        /// uses the keys Prompt, Value and Category.
        /// </summary>
        public LuaTable getFullRowData(int row)
        {

            return new LuaTable()
            {
                ["Prompt"] = gridView1.GetRowCellValue(row, getColN(0)),
                ["Value"] = gridView1.GetRowCellValue(row, getColN(1)),
                ["Category"] = gridView1.GetRowCellValue(row, getColN(2)),
            };
        }
        /// <summary>
        /// Out-of-range rows get a fresh empty dictionary, so anything written to it is lost.
        /// </summary>
        Dictionary<string, object> getTag(int row)
        {
            if (row < 0 || row > _tags.Count - 1)
            {
                return new Dictionary<string, object>();
            }
            return _tags[row];
        }
        private string getColN(int col)
        {
            // Unknown column numbers map to an empty field name.
            if (col < 0 || col > _colN.Count - 1)
            {
                return "";
            }
            return _colN[col];
        }
        /// <summary>
        /// r is a 0-based row handle and c a column position; an index at or past the row or column
        /// count yields null.
        /// </summary>
        object getValue(int r, int c)
        {
            if (gridView1.RowCount <= r || _colN.Count <= c)
                return null;
            return gridView1.GetRowCellValue(r, getColN(c));
        }

        #region Method on WinPropDE         

        private void comboLookFeel_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region Method on gridview

        /// <summary>
        /// Decides editability per cell: the name column never opens an editor, and the value
        /// column is blocked when the palette is read-only or the row's tag has readonly = true.
        /// </summary>
        private void gridView1_ShowingEditor(object sender, CancelEventArgs e)
        {
            var fName = gridView1.FocusedColumn.FieldName;
            var col = gridView1.FocusedColumn.AbsoluteIndex;
            var row = gridView1.GetFocusedDataSourceRowIndex();

            if (col == 0)
            {
                e.Cancel = true;
                return;
            }
            else if (col == 1)
            {
                if (ReadOnlyPalette)
                {
                    e.Cancel = true;
                    return;
                }
                else if (_tags[row] != null && _tags[row] != null)
                {
                    Dictionary<string, object> tag = _tags[row];
                    if (tag.ContainsKey("readonly") && (tag["readonly"] is bool) && (bool)tag["readonly"])
                    {
                        e.Cancel = true;
                    }
                }
            }
        }


        /// <summary>
        /// Colours cells from the row tag. In the value column, readonly rows turn grey; rows with
        /// no readonly key follow the skin, using the window colour while editing is on or the
        /// palette is read-only and the read-only colour otherwise; rows whose readonly is false
        /// keep the default.
        /// </summary>
        private void gridView1_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {

            var col = e.Column.AbsoluteIndex;
            var row = gridView1.GetDataSourceRowIndex(e.RowHandle);

            if (row < 0 && gridView1.IsNewItemRow(row))
            {
                row = gridView1.GetDataSourceRowIndex(row);
            }

            if (row >= 0 && _tags != null && _tags.Count > row && _tags[row] != null && _tags[row] != null)
            {
                Dictionary<string, object> tag = _tags[row];

                if (col == 1)
                {
                    if (tag.ContainsKey("readonly") && (tag["readonly"] is bool))
                    {
                        if ((bool)tag["readonly"])
                        {
                            e.Appearance.BackColor = DecimalToColor(0xC0C0C0);
                        }
                    }
                    else
                    {
                        Skin skin = CommonSkins.GetSkin(gridControl1.LookAndFeel);
                        if (EditButtonEnabled || ReadOnlyPalette)
                        {
                            e.Appearance.BackColor = skin.Colors[CommonColors.Window];
                        }
                        else
                        {
                            e.Appearance.BackColor = skin.Colors[CommonColors.ReadOnly];
                        }
                    }
                }

                else if (col == 0)
                {
                    // Name cells take colorpf (text) and colorpb (background) from the row's Lua
                    // table, either as a Color or as a decimal COLORREF in text; for example "255"
                    // gives red through DecimalToColor.
                    object o = GetPropertyFromTagControl(tag, "colorpf");
                    if (o != null)
                    {
                        if (o is Color)
                        {
                            e.Appearance.ForeColor = (Color)o;
                        }
                        else if (!string.IsNullOrEmpty(o.ToString()))
                        {
                            e.Appearance.ForeColor = DecimalToColor(Convert.ToInt32(o.ToString()));
                        }  
                    }
                    o = GetPropertyFromTagControl(tag, "colorpb");

                    if (o != null)
                    {
                        if (o is Color)
                        {
                            e.Appearance.BackColor = (Color)o;
                        }
                        else if (!string.IsNullOrEmpty(o.ToString()))
                        {
                            e.Appearance.BackColor = DecimalToColor(Convert.ToInt32(o.ToString()));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the in-place editor per row of the value column. The item handed out is
        /// registered in gridControl1.RepositoryItems in place of the one built for the row before,
        /// so clear() can dispose it. Rows with no tag type keep the column's default editor.
        /// </summary>
        private void gridView1_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            var col = e.Column.AbsoluteIndex;

            // Header and group rows have negative handles and are skipped; the new-item row still
            // gets an editor.
            if (e.RowHandle < 0 && !gridView1.IsNewItemRow(e.RowHandle))
                return;
            var row = gridView1.GetDataSourceRowIndex(e.RowHandle);
            // Kept to tell whether this call replaced the editor, which decides the _rowItems
            // bookkeeping below.
            var given = e.RepositoryItem;

            if (col == 1)
            {
                if (IsDEEdit(row))
                {
                    Dictionary<string, object> tag = _tags[row];
                    // maxlen must be a boxed int. Each clone starts from the current item, so with
                    // both maxlen 10 and ispwd "yes" the password clone also keeps MaxLength 10.
                    object o = GetPropertyFromTagControl(tag, "maxlen");
                    if (o != null)
                    {
                        var re = (RepositoryItemTextEdit)e.RepositoryItem.Clone();
                        re.MaxLength = (int)o;
                        e.RepositoryItem = re;
                    }

                    o = GetPropertyFromTagControl(tag, "ispwd");
                    // Any ispwd value except "0" masks the text, so addEdit's "yes" turns masking
                    // on. The check reads the Lua table, not the tag's own ispwd entry.
                    if (o != null && !o.ToString().Equals("0"))
                    {
                        RepositoryItemTextEdit re = (RepositoryItemTextEdit)e.RepositoryItem.Clone();
                        re.PasswordChar = Convert.ToChar('●'); // yes, its utf-8 https://en.wikipedia.org/wiki/Bullet_(typography)
                        e.RepositoryItem = re;
                    }
                }

                // A new combo item is built each time the cell editor is requested, so list
                // changes made through setComboList appear the next time the editor opens. Each
                // build takes the row's previous item out of the repository.
                if (IsDECombo(row))
                {
                    Dictionary<string, object> tag = _tags[row];
                    RepositoryItemComboBox ri = new RepositoryItemComboBox();
                    object o = GetPropertyFromTagControl(tag, "list");
                    if (o != null && o is LuaTable)
                    {
                        object[] objs = (o as LuaTable).AsArray();
                        ri.Items.AddRange(objs);
                    }

                    o = GetPropertyFromTagControl(tag, "edit");
                    if (o != null)
                    {
                        // An edit value of "0" or 0 makes the list pick-only; other values leave
                        // text entry on.
                        if (o is string || o is int)
                        {
                            if (o.ToString().Equals("0"))
                            {
                                ri.TextEditStyle = TextEditStyles.DisableTextEditor;
                            }
                        }
                    }

                    o = GetPropertyFromTagControl(tag, "maxlen");
                    if (o != null)
                    {
                        ri.MaxLength = (int)o;
                    }

                    // The name carries the data-source row and the column, for example
                    // ComboBox_3_1 for row 3 of the value column.
                    ri.Name = "ComboBox_" + row.ToString() + "_" + col.ToString();
                    // Popup and CloseUp manage the host's AcadKeepFocus while the list is open.
                    ri.Popup += Combo_Popup;
                    ri.CloseUp += Combo_CloseUp;


                    gridControl1.RepositoryItems.Add(ri);
                    e.RepositoryItem = ri;
                }

                if (IsDEToggle(row))
                {
                    Dictionary<string, object> tag = _tags[row];
                    // The toggle stores "1" or "0" as text, matching the values addToggle writes.
                    RepositoryItemCheckEdit ri = new RepositoryItemCheckEdit();
                    ri.ValueChecked = "1";
                    ri.ValueUnchecked = "0";
                    e.RepositoryItem = ri;
                }
                // Clones and check edits join the repository here, so clear() reaches them too.
                if (e.RepositoryItem != null)
                {
                    if (!gridControl1.RepositoryItems.Contains(e.RepositoryItem))
                        gridControl1.RepositoryItems.Add(e.RepositoryItem);
                }
                // Trace for row 3 as a combo: the first request builds A and records it; the next
                // builds B, removes A from the repository and records B. A text row that keeps the
                // column's own item never enters _rowItems.
                if (e.RepositoryItem != given)
                {
                    if (_rowItems.TryGetValue(row, out var last))
                        gridControl1.RepositoryItems.Remove(last);
                    _rowItems[row] = e.RepositoryItem;
                }
            }
        }

        /// <summary>
        /// Opening a combo list inside a palette host asks the host to keep focus; other hosts are
        /// left untouched.
        /// </summary>
        void Combo_Popup(object sender, EventArgs e)
        {
            IWinPropDE obj = GetParent();
            if (obj != null && DlgType.KPalette == obj.DlgType)
            {
                obj.AcadKeepFocus = true;
            }
        }
        void Combo_CloseUp(object sender, CloseUpEventArgs e)
        {
            IWinPropDE parent = GetParent();
            if (parent != null && DlgType.KPalette == parent.DlgType)
            {
                // Clears the host's AcadKeepFocus, retrying while it still reads true, at most six
                // times.
                int max = 0;
                while (parent.AcadKeepFocus)
                {
                    parent.AcadKeepFocus = false;

                    max++;
                    if (max > 5)
                    {
                        break;
                    }
                }
            }
        }

        private void gridView1_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (_onValueChanged) return;

            // Header and group handles are negative and are ignored; only changes in the value
            // column go on.
            if (e.RowHandle < 0)
                return;

            var row = gridView1.GetDataSourceRowIndex(e.RowHandle);
            var col = e.Column.AbsoluteIndex;
            if (col != 1)
                return;

            // Removes the dirty mark when the value is back to what the row held before its first
            // change; for example, recorded "10", typed "12", then "10" again.
            if (RowEditing && e.Value != null && !CheckIsRowEditing(row, e.Value.ToString()))
            {
                RemoveRowEditing(row);
            }

            if (IsDECombo(row) || IsDEEdit(row)) //combo or edit
            {
                Dictionary<string, object> tag = _tags[row];
                // checkval is called as checkval(gridControl1, newValue). A nil first result
                // rejects the value; any other result stores the value as the new preVal.
                object o = GetPropertyFromTagControl(tag, "checkval");
                if (o != null && o is LuaFunction)
                {
                    LuaFunction lf = o as LuaFunction;

                    var r = lf.Call(gridControl1, e.Value);

                    if (r[0] == null)
                    {

                        // A rejected value reverts to preVal; for example, with a combo preVal
                        // "A", a rejected "B" shows "A" again. With no preVal, or one whose text
                        // equals the new value, both the cell and preVal are emptied instead.
                        o = GetPropertyFromTagControl(tag, "preVal");
                        if (o != null && !o.ToString().Equals(e.Value))
                        {
                            _onValueChanged = true;
                            gridView1.SetRowCellValue(e.RowHandle, gridView1.Columns[e.Column.FieldName], o);
                            _onValueChanged = false;
                        }
                        else
                        {
                            _onValueChanged = true;
                            gridView1.SetRowCellValue(e.RowHandle, gridView1.Columns[e.Column.FieldName], "");
                            _onValueChanged = false;
                            (_tags[row]["control"] as LuaTable)["preVal"] = "";
                        }
                    }
                    else
                    {
                        (_tags[row]["control"] as LuaTable)["preVal"] = e.Value;
                    }
                }

                // Runs after the check on whatever the cell now holds, so a reverted value is
                // upper-cased too, and the result becomes preVal. Exceptions here, for example
                // from a null cell value, are reported in a message box.
                if (_upperizePostEdit)
                {
                    try
                    {
                        string val = gridView1.GetRowCellValue(e.RowHandle, gridView1.Columns[e.Column.FieldName]).ToString().ToUpper();
                        _onValueChanged = true;
                        gridView1.SetRowCellValue(e.RowHandle, gridView1.Columns[e.Column.FieldName], val);
                        _onValueChanged = false;
                        (_tags[row]["control"] as LuaTable)["preVal"] = val;
                    }
                    catch (Exception ex)
                    {
                        XtraMessageBox.Show(QsXmx.Xmx.IMSG("Errore Upperize:") + Environment.NewLine + ex.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Calls rightClick(this, row) and uses its first return value when that is a table. With
        /// no saved function, or any other result, there is no script menu.
        /// </summary>
        private LuaTable GetRightClickMenu(int row)
        {
            if (_propListNew["rightClick"] != null)
            {
                var reto = (_propListNew["rightClick"] as LuaFunction).Call(this, row);
                if (reto != null && reto.Count() > 0 && reto[0] is LuaTable)
                {
                    return reto[0] as LuaTable;
                }
            }
            return null;
        }

        /// <summary>
        /// Menu actions receive this control and a 1-based row; entries without an action do
        /// nothing when clicked.
        /// </summary>
        private void RightClickEventHandler(object sender, EventArgs e, int row, LuaFunction lf)
        {
            if (lf != null)
                lf.Call(this, row);
        }

        /// <summary>
        /// Right-click on a data cell outside the editor: the script's rightClick table becomes the
        /// row menu, with the same 1-based rows as the editor's menu.
        /// </summary>
        private void gridView1_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            GridView gv = (GridView)sender;
            if (!e.HitInfo.InRowCell || e.Menu == null)
            {
                return;
            }
            // The script receives the 1-based data-source row, for example 3 for the third table
            // row.
            LuaTable reto = GetRightClickMenu(gv.GetDataSourceRowIndex(e.HitInfo.RowHandle) + 1);
            if (reto == null)
            {
                return;
            }
            for (int indx = 1; indx <= reto.Count(); indx++)
            {
                // Entries 1 to n must each be a table with a prompt; action is optional.
                LuaFunction action = (reto[indx] as LuaTable)["action"] as LuaFunction;
                e.Menu.Items.Add(new DXMenuItem((reto[indx] as LuaTable)["prompt"].ToString(), (sen, ev) => RightClickEventHandler(sen, ev, e.HitInfo.RowHandle + 1, action)));
            }
        }

        /// <summary>
        /// Returns images 1, 2 and 3 of the text editor's ImageList, read by reflection from a
        /// non-public static property, for the ids taglia, copia and incolla in any letter case;
        /// other ids give null.
        /// </summary>
        private Image getPopupmenuIco(string id)
        {
            var popupControlContainerType = typeof(DevExpress.XtraEditors.TextEdit);
            var propertyInfo = popupControlContainerType.GetProperty("ImageList", BindingFlags.NonPublic | BindingFlags.Static);
            var il = propertyInfo.GetValue(null, null) as ImageCollection;


            if (id.ToLower().Equals("taglia"))
            {
                return il.Images[1];
            }
            else if (id.ToLower().Equals("copia"))
            {
                return il.Images[2];
            }
            else if (id.ToLower().Equals("incolla"))
            {
                return il.Images[3];
            }
            else
            {
                return null;
            }
        }
        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Maps a control-relative point to the data-source row under it, or to -1 when the point
        /// isn't on a row.
        /// </summary>
        private static int getRowDoubleClick(GridView view, Point pt)
        {
            GridHitInfo info = view.CalcHitInfo(pt);
            if (info.InRow || info.InRowCell)
            {
                GridColumn clmn = info.Column;
                if (clmn != null)
                {
                    var clmnName = clmn.GetCaption();
                }
                return view.GetDataSourceRowIndex(info.RowHandle);
            }
            return -1;
        }

        /// <summary>
        /// Like getRowDoubleClick but only for data cells. real = false returns the row handle
        /// instead of the data-source index; the two can differ once rows are grouped.
        /// </summary>
        private static int getRowRightClickInCell(GridView view, Point pt, bool real = true)
        {
            GridHitInfo info = view.CalcHitInfo(pt);
            if (info.InRowCell && info.IsValid)
            {
                GridColumn clmn = info.Column;
                if (clmn != null)
                {
                    var clmnName = clmn.GetCaption();
                }
                if (real)
                    return view.GetDataSourceRowIndex(info.RowHandle);
                else
                    return info.RowHandle;
            }
            return -1;
        }

        private static int getRowRightClickInCellVis(GridView view, Point pt)
        {

            return getRowRightClickInCell(view, pt, false);
        }
        #region RawEditor
        /// <summary>
        /// Each opened editor is remembered and hooked for double-click; text editors also get
        /// their context menu rebuilt by Properties_BeforeShowMenu.
        /// </summary>
        private void gridView1_ShownEditor(object sender, EventArgs e)
        {
            GridView v = sender as GridView;

            inplaceEditor = v.ActiveEditor;
            inplaceEditor.DoubleClick += inplaceEditor_DoubleClick;
            if (inplaceEditor is TextEdit textEditor)
                textEditor.Properties.BeforeShowMenu += Properties_BeforeShowMenu;
        }

        /// <summary>
        /// Rebuilds a text editor's context menu from the script's rightClick table. rightClick
        /// receives the 1-based data-source row under the mouse, while the menu actions get the
        /// 1-based row handle; of the standard entries, only Cut, Copy and Paste are kept.
        /// </summary>
        private void Properties_BeforeShowMenu(object sender, BeforeShowMenuEventArgs e)
        {
            GridControl ctr = (GridControl)((BaseEdit)sender).Parent;
            System.Drawing.Point pt;
            GridView gv;
            int row;
            int rowVis;
            pt = ctr.PointToClient(Control.MousePosition);
            gv = (GridView)ctr.FocusedView;
            row = getRowRightClickInCell(gv, pt) + 1;
            // With no cell under the pointer, or no script menu, the standard menu is left as it
            // was.
            if (row < 1)
            {
                return;
            }
            rowVis = getRowRightClickInCellVis(gv, pt) + 1;
            LuaTable reto = GetRightClickMenu(row);
            if (reto == null)
            {
                return;
            }
            DXMenuItem mc1 = null;
            DXMenuItem mc2 = null;
            DXMenuItem mc3 = null;
            List<DXMenuItem> rmv = new List<DXMenuItem>();

            // Built-in entries are recognised by their StringId tag. Untagged and other built-in
            // items are collected and removed after the loop, because the collection can't change
            // while it is being enumerated.
            foreach (DXMenuItem mcmi in (e.Menu as DXSubMenuItem).Items)
            {
                mcmi.BeginGroup = false;
                if (mcmi.Tag == null)
                {
                    rmv.Add(mcmi);
                    continue;
                }
                StringId s = (StringId)mcmi.Tag;
                if (s == StringId.TextEditMenuCopy)
                {
                    mc2 = mcmi;
                }
                else if (s == StringId.TextEditMenuCut)
                {
                    mc1 = mcmi;
                }
                else if (s == StringId.TextEditMenuPaste)
                {
                    mc3 = mcmi;
                }
                else
                {
                    rmv.Add(mcmi);
                }
            }
            if (rmv.Count > 0)
            {
                foreach (DXMenuItem ritem in rmv)
                {
                    (e.Menu as DXSubMenuItem).Items.Remove(ritem);
                }
            }
            // An entry whose id, or whose prompt when id is absent, is taglia, copia or incolla
            // renames Cut, Copy or Paste; any other entry is appended with its action. For
            // example, {prompt="Cut value", id="taglia"} relabels Cut, and {prompt="Info",
            // action=f} adds an Info item.
            for (int indx = 1; indx <= reto.Count(); indx++)
            {
                string prompt = (reto[indx] as LuaTable)["prompt"].ToString();
                string id = prompt;
                if ((reto[indx] as LuaTable)["id"] != null)
                {
                    id = (reto[indx] as LuaTable)["id"].ToString();
                }

                if (id.ToLower().Equals("taglia"))
                {
                    if (mc1 != null)
                        mc1.Caption = prompt;
                }
                else if (id.ToLower().Equals("copia"))
                {
                    if (mc2 != null)
                        mc2.Caption = prompt;
                }
                else if (id.ToLower().Equals("incolla"))
                {
                    if (mc3 != null)
                        mc3.Caption = prompt;
                }
                else
                {
                    LuaFunction action = (reto[indx] as LuaTable)["action"] as LuaFunction;
                    var nitem = new DXMenuItem(prompt, (sen, ev) => {
                        RightClickEventHandler(sen, ev, rowVis, action);
                    });
                    (e.Menu as DXSubMenuItem).Items.Add(nitem);
                }

            }
        }

        private void gridView1_HiddenEditor(object sender, EventArgs e)
        {

            // Only the double-click hook is removed; the editor reference is dropped so the next
            // ShownEditor starts fresh.
            if (inplaceEditor != null)
            {
                inplaceEditor.DoubleClick -= inplaceEditor_DoubleClick;
                this.inplaceEditor = null;
            }
        }

        /// <summary>
        /// Calls onDoubleClick(this, row) with the 1-based data-source row under the pointer, when
        /// such a function is saved and the pointer is on a row.
        /// </summary>
        private void inplaceEditor_DoubleClick(object sender, EventArgs e)
        {
            if (_propListNew["onDoubleClick"] != null)
            {
                GridControl ctr = (GridControl)((BaseEdit)sender).Parent;
                System.Drawing.Point pt;
                GridView gv;
                int row;
                pt = ctr.PointToClient(Control.MousePosition);
                gv = (GridView)ctr.FocusedView;
                row = getRowDoubleClick(gv, pt) + 1;
                if (row > 0)
                {
                    (_propListNew["onDoubleClick"] as LuaFunction).Call(this, row);
                }
            }
        }
        #endregion

        /// <summary>
        /// Only a palette host handles Apply; with any other host, or none, this does nothing.
        /// </summary>
        public void ApplyButton(object sender, EventArgs e)
        {
            IWinPropDE obj = GetParent();
            if (obj != null && DlgType.KPalette == obj.DlgType)
            {
                obj.ApplyButton(sender, e);
            }
        }

        private void applyButton_Click(object sender, EventArgs e)
        {
            // The dirty map is copied first so that a failing host apply restores which rows were
            // marked. On success, the edits count as applied and Apply and Reset are disabled.
            var lRowEditedOld = new Dictionary<int, string>(lRowEdited);
            try
            {
                ResetRowEditing();
                ApplyButton(sender, e);
                setUsrCtrButtonEnabled(false);
            }
            catch (Exception err)
            {
                lRowEdited = lRowEditedOld;
                XtraMessageBox.Show(QsXmx.Xmx.IMSG("Errore in applyButton_Click() : ") + Environment.NewLine + err.ToString());
            }
        }

        private void gridView1_KeyDown(object sender, KeyEventArgs e)
        {
            #region CTRL+C
            // With one selected row, Ctrl+C copies the focused cell's display text. With several,
            // it copies the value column of each selected row, one per line, so the values "a",
            // "", "c" give "a", an empty line, then "c". Negative group handles are skipped, and
            // Ctrl+C is marked handled in every case.
            if (e.Control && e.KeyCode == Keys.C)
            {

                int nSln = gridView1.SelectedRowsCount;
                if (1 == nSln)
                {
                    string val = gridView1.GetFocusedDisplayText();
                    if (!string.IsNullOrEmpty(val))
                    {
                        System.Windows.Forms.Clipboard.SetText(val);
                    }
                }
                else
                {
                    var rows_ = gridView1.GetSelectedRows();
                    string val = "";
                    foreach (var row in rows_)
                    {
                        if (row >= 0)
                        {
                            if (!string.IsNullOrEmpty(val))
                            {
                                val += Environment.NewLine;
                            }
                            var txt_ = gridView1.GetRowCellValue(row, getColN(1)).ToString();
                            if (!string.IsNullOrEmpty(txt_))
                            {
                                val += txt_;
                            }
                            else if (string.IsNullOrEmpty(val))
                            {
                                val = Environment.NewLine;
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(val))
                    {
                        System.Windows.Forms.Clipboard.SetText(val);
                    }
                }
                e.Handled = true;
            }
            #endregion
        }

        /// <summary>
        /// Set when a click on editButton is refused; editButton_MouseUp then toggles the check
        /// back so it keeps matching EditButtonEnabled.
        /// </summary>
        private Boolean _abortEditButtonClick;

        private void editButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (_abortEditButtonClick)
            {
                editButton.Toggle();
            }
            _abortEditButtonClick = false;
        }

        private void editButton_Click(object sender, EventArgs e)
        {
            if (!setEditButtonEnabled(!EditButtonEnabled))
            {
                _abortEditButtonClick = true;
            }
        }

        private void resetButton_Click(object sender, EventArgs e)
        {
            // Runs the Lua global WinPropDEPalUcUpdCur, then clears the dirty marks and disables
            // Apply and Reset.
            ApiLua.lua_dostring(
                        "WinPropDEPalUcUpdCur()"
                        );
            setUsrCtrButtonEnabled(false);
            ResetRowEditing();
        }

        #endregion


        #region Dirty cell color
        /// <summary>
        /// Value text of each edited value cell as first recorded, keyed by data-source row. Later
        /// changes don't overwrite the entry, so they are compared against that first value.
        /// </summary>
        Dictionary<int, string> lRowEdited = new Dictionary<int, string>();
        /// <summary>
        /// True while lRowEdited has entries; it makes setEditButtonEnabled refuse and turns on the
        /// red outlines.
        /// </summary>
        public bool RowEditing { get; private set; }
        /// <summary>
        /// Set by setReadOnlyPalette; it blocks value editing in gridView1_ShowingEditor and
        /// selects the window skin colour for value cells.
        /// </summary>
        public bool ReadOnlyPalette { get; set; }

        /// <summary>
        /// Acts only while editing is enabled: the cell value read here is what SetRowEditing
        /// records for the row, and Apply and Reset are enabled.
        /// </summary>
        private void gridView1_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            if (EditButtonEnabled)
            {
                if (e.RowHandle >= 0)
                {
                    int row = gridView1.GetDataSourceRowIndex(e.RowHandle);
                    string val = gridView1.GetRowCellValue(e.RowHandle, e.Column).ToString();
                    SetRowEditing(row, val);
                    setUsrCtrButtonEnabled(true);
                }
            }
        }

        public bool CheckIsRowEditing(int rowID, String newVal)
        {
            return lRowEdited.ContainsKey(rowID) && !lRowEdited[rowID].Equals(newVal);
        }

        private void SetRowEditing(int rowID, string value)
        {
            if (!lRowEdited.ContainsKey(rowID))
            {
                lRowEdited.Add(rowID, value);
            }
            RowEditing = true;
        }

        private void ResetRowEditing()
        {
            lRowEdited.Clear();
            RowEditing = false;
        }

        private void RemoveRowEditing(int rowID)
        {
            if (lRowEdited.ContainsKey(rowID))
            {
                lRowEdited.Remove(rowID);
            }

            // When the last dirty row is cleared, Apply and Reset are disabled again.
            if (lRowEdited.Where(x => true).Count() < 1)
            {
                RowEditing = false;
                setUsrCtrButtonEnabled(false);
            }
        }
        /// <summary>
        /// Draws dirty value cells only inside a palette host. The focused dirty cell gets a red
        /// fill one pixel larger than the cell, repainted white with its text 3 pixels in when no
        /// editor is open; other dirty cells get a red outline over their normal drawing.
        /// </summary>
        private void gridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (!RowEditing)
            {
                return;
            }
            if (e.RowHandle < 0)
            {
                return;
            }
            IWinPropDE tpl = GetParent();
            if (tpl == null || tpl.DlgType != DlgType.KPalette)
            {
                return;
            }

            int row = gridView1.GetDataSourceRowIndex(e.RowHandle);
            if ((1 == e.Column.AbsoluteIndex) && (lRowEdited.ContainsKey(row)))
            {
                Rectangle Bounds = e.Bounds;
                Rectangle newRect;

                if (gridView1.FocusedColumn == e.Column && gridView1.FocusedRowHandle == e.RowHandle)
                {
                    Bounds.Inflate(new Size(1, 1));
                    e.Graphics.FillRectangle(Brushes.Red, Bounds);
                    if (!gridView1.IsEditing)
                    {
                        e.Graphics.FillRectangle(Brushes.White, e.Bounds);
                        newRect = e.Bounds;
                        newRect.X += 3;
                        e.Appearance.DrawString(e.Cache, e.DisplayText, newRect);
                    }
                    e.Handled = true;
                    return;
                }

                int lineRight = Bounds.X + Bounds.Width;
                int lineLeft = Bounds.X;
                int lineTop = Bounds.Y;
                int lineBottom = Bounds.Y + Bounds.Height;

                e.Graphics.DrawLine(Pens.Red, lineLeft, lineTop, lineRight, lineTop);
                e.Graphics.DrawLine(Pens.Red, lineRight, lineTop, lineRight, lineBottom);
                e.Graphics.DrawLine(Pens.Red, lineLeft, lineBottom, lineRight, lineBottom);
                e.Graphics.DrawLine(Pens.Red, lineLeft, lineBottom, lineLeft, lineTop);
            }
        }
        #endregion


        #region Method on Userctrl to WinPropDE
        /// <summary>
        /// Show Dialog
        /// </summary>
        /// <param name="owner">AutoCAD's hwnd</param>
        /// <returns></returns>
        public int start(nint? owner)
        {
            // Without a parent, the control is wrapped in a new WinPropDEDlgUc; if the parent
            // still isn't a form, 0 is returned without showing anything.
            if (Parent == null)
            {
                this.Parent = new WinPropDEDlgUc(this);
            }

            if (!(Parent is XtraForm) && !(Parent is System.Windows.Forms.Form))
            {
                return 0;
            }

            // Focuses the first row unless activateCell has already chosen a cell.
            if (!_activatedCell)
            {
                gridView1.FocusedRowHandle = 0;
            }

            this._mainWindow = (nint)(owner ?? 0); ;

            var ret = (Parent as System.Windows.Forms.Form).ShowDialog() == DialogResult.OK;

            #region salvataggio impostazioni
            // Form settings are saved whether or not the dialog was accepted; the result is 1 for
            // OK and 0 otherwise.
            WinPropCommand.SaveUsersFormProps(this);
            #endregion

            if (!ret)
            {
                return 0;
            }
            else
            {
                return 1;
            }

        }


        /// <summary>
        /// Can be used to set a cell to readonly (or not).
        /// </summary>
        /// <param name="row">Row, 0 based index.</param>
        /// <param name="col">Colum to modify: "Value", "Category" or "Name" </param>
        /// <param name="isReadOnly">State value: true = readonly. false = editable.</param>          
        private void setCellReadOnly(int row, string col, bool isReadOnly)
        {
            // Only the tag changes; the flag takes effect the next time the row is styled or an
            // editor is requested.
            _tags[row]["readonly"] = isReadOnly;
        }

        public void BeginUpdate()
        {
            gridView1.BeginUpdate();
        }
        public void EndUpdate()
        {
            gridView1.EndUpdate();
        }
        /// <summary>
        /// Appends through the grid's new-item row. The handle for index DataRowCount must be the
        /// new-item row, otherwise no values are written; category is set only when given, so the
        /// column default applies otherwise.
        /// </summary>
        private void AddNewRow(string val1, string val2, string category = null)
        {
            gridView1.AddNewRow();
            int rowHandle = this.gridView1.GetRowHandle(gridView1.DataRowCount);
            if (!gridView1.IsNewItemRow(rowHandle))
            {
                return;
            }
            gridView1.SetRowCellValue(rowHandle, gridView1.Columns[0], val1);
            gridView1.SetRowCellValue(rowHandle, gridView1.Columns[1], val2);
            if (category != null)
                gridView1.SetRowCellValue(rowHandle, gridView1.Columns[2], category);
        }

        /// <summary>
        /// Adds a text row. prompt must be non-empty or nothing is added, and readonly and ispwd
        /// count only when they equal "yes". A DateTime value with a formatstring other than "{0}"
        /// is formatted, for example "{0:HH:mm}" gives the time of day; other values use ToString.
        /// Errors are shown in a message box.
        /// </summary>
        public void addEdit(LuaTable param)
        {
            try
            {
                if (param["prompt"] == null)
                    return;
                if (string.IsNullOrEmpty(param["prompt"].ToString()))
                    return;

                string value = "";
                if (param["value"] != null && !string.IsNullOrEmpty(param["value"].ToString()))
                {
                    bool flag = false;
                    if (param["value"] is DateTime && param["formatstring"] != null && param["formatstring"] is string && !(param["formatstring"] as string).Equals("{0}"))
                    {
                        DateTime time = (DateTime)param["value"];
                        value = string.Format(param["formatstring"] as string, time);
                        flag = true;
                    }
                    if (!flag)
                    {
                        value = param["value"].ToString();
                    }
                }

                if (param["category"] != null && param["category"] is string)
                {
                    AddNewRow(param["prompt"].ToString(), value, param["category"] as string);
                }
                else
                {
                    AddNewRow(param["prompt"].ToString(), value);
                }

                Dictionary<string, object> tag = new Dictionary<string, object>();
                if (param["ispwd"] != null && !string.IsNullOrEmpty(param["ispwd"].ToString()) &&
                    param["ispwd"].ToString().Equals("yes"))
                {
                    tag["ispwd"] = 1;
                }
                // The caller's Lua table is kept by reference, so later changes to it (list,
                // checkval, preVal) are seen by the grid handlers.
                tag["control"] = param;
                if (param["class"] != null)
                {
                    tag["class"] = param["class"];
                }
                if (param["readonly"] != null && !string.IsNullOrEmpty(param["readonly"].ToString())
                    && param["readonly"].ToString().Equals("yes"))
                {
                    tag["readonly"] = true;
                }

                if (param["checkval"] != null && param["checkval"] is LuaFunction)
                {
                    tag.Add("checkval", param["checkval"]);
                }
                tag["type"] = DECellType.Edit;
                // Tags have to line up with the data-source rows, because every handler indexes
                // _tags by data-source row.
                _tags.Insert(gridView1.DataRowCount, tag);
            }
            catch (Exception err)
            {
                System.Windows.Forms.MessageBox.Show("addEdit" + Environment.NewLine + err.ToString());
            }
        }

        /// <summary>
        /// Adds a combo row with the same prompt, category, class, readonly and checkval handling
        /// as addEdit, but without its try/catch. preVal starts as the given value's text, or
        /// empty, and is copied into the Lua table, where gridView1_CellValueChanged reads it to
        /// undo a rejected entry.
        /// </summary>
        public void addCombo(LuaTable param)
        {
            if (param["prompt"] == null)
                return;
            if (string.IsNullOrEmpty(param["prompt"].ToString()))
                return;

            Dictionary<string, object> tag = new Dictionary<string, object>();
            string value = "";
            if (param["value"] != null && !string.IsNullOrEmpty(param["value"].ToString()))
            {
                value = param["value"].ToString();
                tag["preVal"] = param["value"].ToString();
            }
            else
            {
                tag["preVal"] = "";
            }
            if (param["category"] != null && param["category"] is string)
                AddNewRow(param["prompt"].ToString(), value, param["category"] as string);
            else
                AddNewRow(param["prompt"].ToString(), value);
            tag["control"] = param;
            param["preVal"] = tag["preVal"];
            if (param["class"] != null)
            {
                tag["class"] = param["class"];
            }
            if (param["readonly"] != null && !string.IsNullOrEmpty(param["readonly"].ToString())
                && param["readonly"].ToString().Equals("yes"))
            {
                tag["readonly"] = true;
            }
            if (param["checkval"] != null && param["checkval"] is LuaFunction)
            {
                tag.Add("checkval", param["checkval"]);
            }
            tag["type"] = DECellType.Combo;
            _tags.Insert(gridView1.DataRowCount, tag); ;
        }

        /// <summary>
        /// row and col are 1-based; anything out of range focuses row 0 and leaves the column as it
        /// was. For example, activateCell(2, 2) focuses row handle 1 in the value column.
        /// </summary>
        public void activateCell(int row, int col)
        {
            _activatedCell = true;
            if (row - 1 < 0 || col - 1 < 0 || row > gridView1.RowCount || col > gridView1.Columns.Count)
            {
                gridView1.FocusedRowHandle = 0;
            }
            else
            {
                gridView1.FocusedRowHandle = row - 1;
                gridView1.FocusedColumn = gridView1.Columns[getColN(col - 1)];
            }
        }

        /// <summary>
        /// Maps each row's name to its value text, with null values becoming empty strings; for
        /// duplicate names, the later row wins.
        /// </summary>
        public LuaTable getList()
        {
            LuaTable pairs = new LuaTable();
            var ncol = gridView1.Columns[0];
            var vcol = gridView1.Columns["Nome"];
            for (int i = 0; i < gridView1.DataRowCount; i++)
            {
                var r = gridView1.GetRowCellValue(i, getColN(0));
                if (r != null)
                {
                    var r2 = gridView1.GetRowCellValue(i, getColN(1));
                    pairs[r] = ((r2 == null) ? string.Empty : r2.ToString());
                }
            }
            return pairs;
        }
        /// <summary>
        /// Adds a check-box row holding "1" when value is "1" or "yes" in any letter case, else
        /// "0". No readonly or checkval is read, so the value cell follows the skin colour and
        /// stays editable while editing is on.
        /// </summary>
        public void addToggle(LuaTable param)
        {
            if (param["prompt"] == null)
                return;
            if (string.IsNullOrEmpty(param["prompt"].ToString()))
                return;

            string value = "0";

            if (param["value"] != null && !string.IsNullOrEmpty(param["value"].ToString()))
            {
                if (param["value"].ToString().Equals("1") ||
                    param["value"].ToString().ToLower().Equals("yes"))
                {
                    value = "1";
                }
            }

            if (param["category"] != null && param["category"] is string)
                AddNewRow(param["prompt"].ToString(), value, param["category"] as string);
            else
                AddNewRow(param["prompt"].ToString(), value);
            Dictionary<string, object> tag = new Dictionary<string, object>();
            if (param["class"] != null)
            {
                tag["class"] = param["class"];
            }
            tag["control"] = param;
            tag["type"] = DECellType.Toggle;

            _tags.Insert(gridView1.DataRowCount, tag);
        }

        /// <summary>
        /// row is 1-based. Returns the Lua table given to addEdit/addCombo/addToggle, or null when
        /// row is out of range.
        /// </summary>
        public LuaTable getControl(int row)
        {
            if (row - 1 < 0 || row > gridView1.RowCount)
            {
                return null;
            }

            if (_tags[row - 1] == null || _tags[row - 1] == null)
            {
                return null;
            }
            Dictionary<string, object> tag = _tags[row - 1];
            if (tag["control"] is LuaTable)
            {
                return (LuaTable)tag["control"];
            }
            return null;
        }

        /// <summary>
        /// row is 1-based; returns null when it is out of range.
        /// </summary>
        public string getValue(int row)
        {
            if (row - 1 < 0 || row > gridView1.RowCount)
            {
                return null;
            }
            return getValue(row - 1, 1).ToString();
        }

        public string getName(int row)
        {
            if (row - 1 < 0 || row > gridView1.RowCount)
            {
                return null;
            }
            return getValue(row - 1, 0).ToString();
        }

        /// <summary>
        /// An int row is 1-based and used as a row handle. A string row selects the first row whose
        /// name matches it; no match does nothing.
        /// </summary>
        public void setValue(object row, object value)
        {
            if (row is int)
            {
                var nrow = (int)row;
                if (nrow - 1 < 0 || nrow > gridView1.RowCount)
                {
                    return;
                }
                gridView1.SetRowCellValue(nrow - 1, getColN(1), value);
            }
            else if (row is string)
            {
                for (int i = 0; i < gridView1.DataRowCount; i++)
                {
                    var r = gridView1.GetRowCellValue(i, getColN(0));
                    if (r != null && r.Equals(row as string))
                    {
                        gridView1.SetRowCellValue(i, getColN(1), value);
                        return;
                    }
                }
            }

        }

        public void setText(object row, object value)
        {
            setValue(row, value);
        }

        /// <summary>
        /// Only the row's Lua table changes; gridView1_CustomRowCellEdit builds a new combo item
        /// from it the next time the editor is requested. Rows are addressed as in setValue.
        /// </summary>
        public void setComboList(object row, LuaTable list)
        {
            if (row is int)
            {
                var nrow = (int)row;
                if (nrow - 1 < 0 || nrow > gridView1.RowCount)
                {
                    return;
                }
                if (_tags[nrow - 1] == null || _tags[nrow - 1] == null)
                {
                    return;
                }
                (_tags[nrow - 1]["control"] as LuaTable)["list"] = list;
            }
            else if (row is string)
            {
                for (int i = 0; i < gridView1.DataRowCount; i++)
                {
                    var r = gridView1.GetRowCellValue(i, getColN(0));
                    if (r != null && r.Equals(row as string))
                    {
                        if (_tags[i] == null || _tags[i] == null)
                        {
                            return;
                        }
                        (_tags[i]["control"] as LuaTable)["list"] = list;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the checkval that gridView1_CellValueChanged calls; rows are addressed as in
        /// setValue.
        /// </summary>
        public void setCheckValueFunc(object row, LuaFunction func)
        {
            if (row is int)
            {
                var nrow = (int)row;
                if (nrow - 1 < 0 || nrow > gridView1.RowCount)
                {
                    return;
                }
                if (_tags[nrow - 1] == null || _tags[nrow - 1] == null)
                {
                    return;
                }
                (_tags[nrow - 1]["control"] as LuaTable)["checkval"] = func;
            }
            else if (row is string)
            {
                for (int i = 0; i < gridView1.DataRowCount; i++)
                {
                    var r = gridView1.GetRowCellValue(i, getColN(0));
                    if (r != null && r.Equals(row as string))
                    {
                        if (_tags[i] == null || _tags[i] == null)
                        {
                            return;
                        }
                        (_tags[i]["control"] as LuaTable)["checkval"] = func;
                        return;
                    }
                }
            }
        }

        public nint GetAcadWnd()
        {
            return _mainWindow;
        }


        public void hide()
        {
            IWinPropDE parent = GetParent();
            if (parent == null)
            {
                return;
            }
            parent.hide();
        }
        public void show()
        {
            IWinPropDE parent = GetParent();
            if (parent == null)
            {
                return;
            }
            parent.show();
        }

        public LuaTable getItem(int row)
        {
            return getControl(row);
        }
        /// <summary>
        /// Returns names, not controls: a 1-based Lua table of the names of rows whose class text
        /// equals nClass. For example, rows A (x), B (y) and C (x) give {A, C} for "x".
        /// </summary>
        public LuaTable getControlsByClass(string nClass)
        {
            LuaTable list = new LuaTable();
            int cnt = 0;
            for (int i = 0; i < gridView1.DataRowCount; i++)
            {
                var r = gridView1.GetRowCellValue(i, getColN(0));
                if (r != null && _tags[i] != null && _tags[i] != null)
                {
                    Dictionary<string, object> tag = _tags[i];
                    if (tag.ContainsKey("class") && string.Equals(tag["class"]?.ToString(), nClass))
                    {
                        cnt += 1;
                        list[cnt] = r;
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Leaving read-only docks the grid at the top and shortens it so the buttons show; with
        /// grid and control both 356 high and Apply at y 326, the height becomes 356 - 12 - 30 =
        /// 314. Entering read-only makes the grid fill the control, and the buttons' visibility is
        /// set on every call.
        /// </summary>
        public void setReadOnlyPalette(bool flag)
        {
            if (ReadOnlyPalette != flag)
            {
                if (!flag)
                {
                    int y = gridControl1.Size.Height - 12;
                    y = y - (this.Size.Height - applyButton.Location.Y);
                    Size gridSize = new Size(gridControl1.Size.Width, y);
                    gridControl1.Dock = DockStyle.Top;
                    gridControl1.Size = gridSize;
                    gridControl1.Anchor = (AnchorStyles.Top
                         | AnchorStyles.Bottom
                         | AnchorStyles.Left
                         | AnchorStyles.Right);
                }
                else
                {
                    gridControl1.Dock = DockStyle.Fill;
                }
            }
            applyButton.Visible = !flag;
            resetButton.Visible = !flag;
            editButton.Visible = !flag;
            ReadOnlyPalette = flag;
        }

        /// <summary>
        /// Apply and Reset are enabled or disabled together, and each property is written only when
        /// it changes.
        /// </summary>
        public void setUsrCtrButtonEnabled(bool flag)
        {
            if (applyButton.Enabled != flag)
            {
                applyButton.Enabled = flag;
            }
            if (resetButton.Enabled != flag)
            {
                resetButton.Enabled = flag;
            }
        }

        /// <summary>
        /// Returns false and shows a warning while edits are unapplied. Otherwise, a change of
        /// state sets grid editability, disables Apply and Reset, and updates the caption or the
        /// image; asking for the current state returns true with no change.
        /// </summary>
        public bool setEditButtonEnabled(bool flag)
        {
            // but If RowEditing is true, it return cause user is modified and not applied modify
            if (RowEditing)
            {
                XtraMessageBox.Show(QsXmx.Xmx.IMSG("Applicare o resettare le modifiche agli attributi"), QsXmx.Xmx.IMSG("Modifiche non salvate"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (EditButtonEnabled != flag)
            {
                gridView1.OptionsBehavior.Editable = flag;
                setUsrCtrButtonEnabled(false);

                EditButtonEnabled = flag;

                if (!_useIcon)
                {
                    if (flag)
                    {
                        editButton.Text = _txtUnlockedButton;
                        editButton.ToolTip = _txtUnlockedButton;
                    }
                    else
                    {
                        editButton.Text = _txtLockedButton;
                        editButton.ToolTip = _txtLockedButton;
                    }
                    return true;
                }

                if (flag)
                {
                    editButton.Image = Resources.unlocked;
                }
                else
                {
                    editButton.Image = Resources.locked;
                }
            }

            return true;
        }

        public void setEditButton(bool flag)
        {
            editButton.Checked = flag;
            setEditButtonEnabled(flag);
        }

        /// <summary>
        /// Acts only for palette hosts: shows the palette when IsShown is false and hides it when
        /// IsShown is true.
        /// </summary>
        public void ShowHidePalette()
        {
            IWinPropDE obj = GetParent();
            if (obj == null)
            {
                return;
            }
            // DlgType == DlgType::KPalette
            if (DlgType.KPalette == obj.DlgType)
            {
                obj.ShowHidePalette(!IsShown);
            }
        }

        /// <summary>
        /// Start Grouping direct
        /// </summary>
        /// <param name="flg"></param>
        public void enableCategory(bool flg)
        {
            if (flg == IsEnableCategory)
            {
                return;
            }

            gridView1.FocusedRowHandle = 0;
            gridView1.OptionsView.ShowGroupPanel = false;
            gridView1.ClearGrouping();

            if (flg)
            {
                gridView1.Columns[2].GroupIndex = 0;
                gridView1.ExpandAllGroups();
            }
            else
            {
                gridView1.Columns[2].Visible = false;
            }
            _enableCateg = flg;
        }

        public void UpdateLayout()
        {
            gridView1.FocusedRowHandle = 0;
        }

        public void expandAllCategory()
        {
            if (IsEnableCategory)
            {
                gridView1.ExpandAllGroups();
            }
        }

        /// <summary>
        /// Group rows have negative handles starting at -1. The walk stops at the first handle that
        /// isn't a valid group row, or after 1000 groups. Each caption's expanded state is added or
        /// overwritten, so captions no longer present stay in the working set.
        /// </summary>
        public void SaveGroupState()
        {
            int maxRow = 1000;

            int rowHandle = -1;
            for (int i = 0; i < maxRow; ++i)
            {
                if (!gridView1.IsGroupRow(rowHandle) || !gridView1.IsValidRowHandle(rowHandle))
                {
                    break;
                }
                string caption = gridView1.GetGroupRowDisplayText(rowHandle);
                if (_groupExpandedInfo.ContainsKey(caption))
                {
                    _groupExpandedInfo[caption] = gridView1.GetRowExpanded(rowHandle);
                }
                else
                {
                    _groupExpandedInfo.Add(caption, gridView1.GetRowExpanded(rowHandle));
                }
                --rowHandle;
            }
        }

        /// <summary>
        /// Restore Expand Row info
        /// </summary>
        public void RestoreGroupState()
        {
            // An empty working set expands every group. Otherwise each group is restored by its
            // caption, and captions not stored are expanded.
            if (_groupExpandedInfo.Count < 1)
            {
                gridView1.ExpandAllGroups();
                return;
            }

            int maxRow = 1000;

            int rowHandle = -1;
            for (int i = 0; i < maxRow; ++i)
            {
                if (!gridView1.IsGroupRow(rowHandle) || !gridView1.IsValidRowHandle(rowHandle))
                {
                    break;
                }
                string caption = gridView1.GetGroupRowDisplayText(rowHandle);
                bool b = true;
                if (_groupExpandedInfo.ContainsKey(caption))
                {
                    b = _groupExpandedInfo[caption];
                }
                if (b)
                {
                    gridView1.ExpandGroupRow(rowHandle);
                }
                else
                {
                    gridView1.CollapseGroupRow(rowHandle);
                }
                --rowHandle;
            }
        }

        /// <summary>
        /// row is a 0-based row handle, unlike the 1-based script getters.
        /// </summary>
        public void selectRow(int row)
        {
            gridView1.FocusedRowHandle = row;
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only when disposing explicitly.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.applyButton = new DevExpress.XtraEditors.SimpleButton();
            this.comboLookFeel = new DevExpress.XtraEditors.ComboBoxEdit();
            this.resetButton = new DevExpress.XtraEditors.SimpleButton();
            this.editButton = new DevExpress.XtraEditors.CheckButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboLookFeel.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBox1});
            this.gridControl1.Size = new System.Drawing.Size(330, 356);
            this.gridControl1.TabIndex = 4;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.GroupFormat = "[#image]{1} {2}";
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView1_CustomDrawCell);
            this.gridView1.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridView1_RowCellStyle);
            this.gridView1.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridView1_CustomRowCellEdit);
            this.gridView1.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridView1_PopupMenuShowing);
            this.gridView1.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gridView1_ShowingEditor);
            this.gridView1.HiddenEditor += new System.EventHandler(this.gridView1_HiddenEditor);
            this.gridView1.ShownEditor += new System.EventHandler(this.gridView1_ShownEditor);
            this.gridView1.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView1_CellValueChanged);
            this.gridView1.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView1_CellValueChanging);
            this.gridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyDown);
            this.gridView1.DoubleClick += new System.EventHandler(this.gridView1_DoubleClick);
            // 
            // repositoryItemComboBox1
            // 
            this.repositoryItemComboBox1.AutoHeight = false;
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            // 
            // applyButton
            // 
            this.applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.applyButton.Location = new System.Drawing.Point(171, 326);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(75, 23);
            this.applyButton.TabIndex = 5;
            this.applyButton.Text = "Applica";
            this.applyButton.ToolTip = "Applica";
            this.applyButton.Visible = false;
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // comboLookFeel
            // 
            this.comboLookFeel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.comboLookFeel.Location = new System.Drawing.Point(227, 300);
            this.comboLookFeel.Name = "comboLookFeel";
            this.comboLookFeel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboLookFeel.Size = new System.Drawing.Size(100, 20);
            this.comboLookFeel.TabIndex = 6;
            this.comboLookFeel.UseWaitCursor = true;
            this.comboLookFeel.Visible = false;
            // 
            // resetButton
            // 
            this.resetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.resetButton.Location = new System.Drawing.Point(252, 326);
            this.resetButton.Name = "resetButton";
            this.resetButton.Size = new System.Drawing.Size(75, 23);
            this.resetButton.TabIndex = 8;
            this.resetButton.Text = "Reset";
            this.resetButton.ToolTip = "Reset";
            this.resetButton.Visible = false;
            this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
            // 
            // editButton
            // 
            this.editButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.editButton.Location = new System.Drawing.Point(90, 326);
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(75, 23);
            this.editButton.TabIndex = 9;
            this.editButton.Text = "Blocca";
            this.editButton.ToolTip = "Blocca";
            this.editButton.Visible = false;
            this.editButton.Click += new System.EventHandler(this.editButton_Click);
            this.editButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.editButton_MouseUp);
            // 
            // WinPropDEUsrCtr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.editButton);
            this.Controls.Add(this.resetButton);
            this.Controls.Add(this.comboLookFeel);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.gridControl1);
            this.Name = "WinPropDEUsrCtr";
            this.Size = new System.Drawing.Size(330, 356);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboLookFeel.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Hosts gridView1; its repository collects the per-row editors built in
        /// gridView1_CustomRowCellEdit until clear() disposes them.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraEditors.SimpleButton applyButton;
        private DevExpress.XtraEditors.ComboBoxEdit comboLookFeel;
        private DevExpress.XtraEditors.SimpleButton resetButton;
        /// <summary>
        /// CheckButton whose check state follows EditButtonEnabled.
        /// </summary>
        private DevExpress.XtraEditors.CheckButton editButton;

        #endregion
    }

}
