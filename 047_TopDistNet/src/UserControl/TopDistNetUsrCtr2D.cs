/*
 * Shows a two-grid list whose columns, rows, filters and menus are driven by a Lua state through
 * ApiLua, mostly through fields of the global TOPDIST table. Callers set up columns with
 * ClearColumns and InsertColumn and fill the combos with AddType and AddFilter. OnInitDialog then
 * runs TOPDIST.onInitDialog, shows or hides the subtotal grid and calls FillLista. FillLista
 * copies TOPDIST.lol into the main DataTable and, when needed, TOPDIST.lolSubTot into the lower
 * one. Combo changes, buttons, header clicks, context menus and clicks call back into TOPDIST
 * functions or LuaStartEvent and usually refill the list. Most Lua calls save lua_gettop first and
 * restore it with lua_settop, so the shared stack is left as it was found.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TopDistNet.Source;
using GalriZa;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Localization;
using System.Collections.Generic;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Menu;
using TopDistNet.Form;
using DevExpress.XtraEditors.Repository;
using System.Linq;

namespace TopDistNet.UserControl
{
    public partial class TopDistNetUsrCtr2D : XtraUserControl, TopDistNet.Interface.ITopDistNetUsrCtr
    {
        /// <summary>
        /// Values of a menu entry's numeric "mode" field as read by GetModeAction.
        /// RightClickEventHandler uses them to run the action only, to run it and then refresh the
        /// list, or to close the dialog first and then run it. Any other number matches none of its
        /// branches, so nothing runs.
        /// </summary>
        private enum ModeAction
        {
            modeContinue = 0,
            modeRestart = 1,
            modeClosed = 2,
        }

        /// <summary>
        /// Position of the preview column in listaView, or -1 while there is none. AddPreviewCol
        /// uses it as a guard so the column is added only once. ClearColumns resets it, so the next
        /// FillLista adds the column again after the columns are rebuilt.
        /// </summary>
        public int PreviewIdx
        {
            get;
            private set;
        } = -1;

        /// <summary>
        /// Field name of the unbound preview column. It is also the key under which Lua returns the
        /// preview path in the row table, the argument passed to the preview event and the title of
        /// the preview window.
        /// </summary>
        public string PreviewColName
        {
            get;
            private set;
        } = "Anteprima";

        /// <summary>
        /// True shows preview images inside the rows through repoItemPictureEdit; false shows a
        /// button that opens a preview window. The check box added by AddSwitchPreviewCtr flips it.
        /// </summary>
        public bool PreviewInRow
        {
            get; set;
        } = false;

        /// <summary>
        /// Set only by the constructor. When false, AddPreviewCol returns at once and no toggle
        /// check box is created.
        /// </summary>
        public bool ShowPreviewCol
        {
            get;
            private set;
        } = false;

        public int SplitterPosition
        {
            get => splitContainerControl1.SplitterPosition;
            set => splitContainerControl1.SplitterPosition = value;
        }

        /// <summary>
        /// Shared instance read for SubTot (show the subtotal grid and read TOPDIST.lolSubTot) and
        /// NumElements (how many entries FillLista reads from TOPDIST.lol). OnTipoChange compares
        /// SubTot before and after its Lua callback, so SubTot can change during Lua calls.
        /// </summary>
        private static DlgDistInfo dinfo = DlgDistInfo.Instance;

        /// <summary>
        /// True only while OnInitDialog runs. Combo selections changed in that time, for example
        /// through DlgSetType or SetFiltroCurSel, still notify Lua but skip FillLista, so the list
        /// is filled once at the end of OnInitDialog.
        /// </summary>
        private bool _onInit;
        /// <summary>
        /// From the constructor's acad argument. False hides the Draw and Close buttons, turns off
        /// row context menus and double-click actions, and makes the preview window modeless.
        /// </summary>
        private bool _inCAD;
        /// <summary>
        /// Bound to listaCtr. Its columns are named by the ids passed to InsertColumn, and
        /// FillLista writes each row's "rowid" into column 0.
        /// </summary>
        private DataTable _tblList;
        /// <summary>
        /// Bound to listasubtotCtr and filled by FillListaSubTot; column 0 of each row is left
        /// empty.
        /// </summary>
        private DataTable _tblListSubTot;
        public Dictionary<string, string> Rows;
        /// <summary>
        /// Cache from preview path to the loaded image. A null entry means the file was missing or
        /// could not be loaded, so that path is not tried again.
        /// </summary>
        private Dictionary<string, Image> lImages = new Dictionary< string, Image>();


        /// <summary>
        /// Outside CAD the Draw and Close buttons are hidden. Activate moves into Draw's place and
        /// Export into Close's place, and Export takes tab index 1 and focus. With showPreview, the
        /// layout is shifted to make room for the preview toggle.
        /// </summary>
        public TopDistNetUsrCtr2D( bool acad = true, bool showPreview = false)
        {
            InitializeComponent();
            _tblList = new DataTable();
            _tblListSubTot = new DataTable();
            Rows = new Dictionary<string, string>();
            _inCAD = acad;
            if (!_inCAD)
            {
                btnDis.Visible = false;
                btnAtt.Location = btnDis.Location;
                btnChi.Visible = false;
                btnEsp.Location = btnChi.Location;
                btnEsp.TabIndex = 1;
                btnEsp.Focus();
            }
            ShowPreviewCol = showPreview;
            if( ShowPreviewCol )
            {
                AddSwitchPreviewCtr();
            }
        }

        /// <summary>
        /// Runs the "action" function of entry menuChoice in pMenuTab. Its first argument is the
        /// TOPDIST.lol item of the first selected row. When more than one row is selected, a second
        /// argument holds an array of every selected item. Selection holds zero-based data source
        /// indices, so each is raised by 1 for Lua. For example, selection {2,5} leads to
        /// action(lol[3], {lol[3], lol[6]}). Selection must not be empty, because selection[0] is
        /// read.
        /// </summary>
        private static void DoAction( LuaTable pMenuTab, int menuChoice, List<int> selection)
        {
            int top = ApiLua.lua_gettop();
            int idx = pMenuTab.Push();
            ApiLua.lua_pushnumber( menuChoice );
            ApiLua.lua_gettable( idx );
            // actionTabIdx is the stack slot of the menu entry table; the next gettable replaces
            // the key with the entry's "action" value.
            int actionTabIdx = ApiLua.lua_gettop();
            ApiLua.lua_pushstring( "action" );
            ApiLua.lua_gettable( actionTabIdx );
            
            // The function stays on the stack below the arguments pushed next, which is where
            // lua_call expects it.
            if ( ApiLua.lua_isfunction( -1 ) )
            {
                LuaPush_TopLolItem( selection[0] + 1);

                int count = 1;
                if( selection.Count > 1 )
                {
                    // Each pushed key and item pair is stored into the new table, which sits at -3
                    // below them.
                    ApiLua.lua_newtable();
                    for( int ii = 0; ii < selection.Count; ++ii)
                    {
                        ApiLua.lua_pushnumber( ii + 1 );
                        LuaPush_TopLolItem( selection[ii] + 1 );
                        ApiLua.lua_settable( -3 );
                    }
                    ++count;
                }
                // count is 1 with a single selected row and 2 when the array argument was added.
                ApiLua.lua_call( count, 0 );
            }

            // Drops the menu table, the entry and any value left over, including an "action" value
            // that was not a function.
            ApiLua.lua_settop( top );
        }

        /// <summary>
        /// Returns true when the TOPDIST global is a table whose funcName field is not nil. Only
        /// nil is tested, so a non-function value also counts as defined.
        /// </summary>
        private static bool IsDistFunctionDefined( string funcName )
        {
            bool found = false;
            int top = ApiLua.lua_gettop();

            ApiLua.lua_getglobal( "TOPDIST" );
            if( ApiLua.lua_istable( -1 ) )
            {
                ApiLua.lua_pushstring( funcName );
                ApiLua.lua_gettable( -2 );
                found = !ApiLua.lua_isnil( -1 );
            }
            ApiLua.lua_settop( top );
            return found;
        }

        /// <summary>
        /// Passes the zero-based cbxTipo index to TOPDIST.onBomSelect. If the callback changed
        /// dinfo.SubTot and initialisation is not running, the subtotal grid and the split panel
        /// are shown or hidden to match. During initialisation OnInitDialog sets this visibility
        /// itself after its own Lua call.
        /// </summary>
        private void OnTipoChange()
        {
            var totSubPre = dinfo.SubTot;

            var id = cbxTipo.SelectedIndex;
            int top = ApiLua.lua_gettop();
            if( ApiLua.lua_getglobalmulti( "TOPDIST.onBomSelect" ) )
            {
                ApiLua.lua_pushnumber( id );
                ApiLua.lua_call( 1, 0 );
            }
            ApiLua.lua_settop( top );
            
            if (!_onInit && totSubPre != dinfo.SubTot )
            {
                if (dinfo.SubTot )
                {
                    listasubtotCtr.Visible = true;
                    splitContainerControl1.PanelVisibility = SplitPanelVisibility.Both;
                }
                else
                {
                    listasubtotCtr.Visible = false;
                    splitContainerControl1.PanelVisibility = SplitPanelVisibility.Panel1;
                }
            }
                
        }

        /// <summary>
        /// The order matters. The flag is set first, the buttons are enabled from the TOPDIST
        /// functions, the views are set up, TOPDIST.onInitDialog runs, the SubTot visibility is
        /// applied, and the flag is cleared before the single FillLista.
        /// </summary>
        public void OnInitDialog()
        {
            _onInit = true;

            // Draw and Activate start enabled only when Lua defines onDraw and onActivate; the
            // EnableXxxButton methods can change this later.
            btnDis.Enabled = IsDistFunctionDefined( "onDraw" );
            btnAtt.Enabled = IsDistFunctionDefined( "onActivate" );

            listaView.OptionsSelection.EnableAppearanceFocusedRow = true;
            listasubtotView.OptionsSelection.EnableAppearanceFocusedRow = true;
            listasubtotView.OptionsBehavior.Editable = false;
            listaView.OptionsView.ShowIndicator = false;
            listasubtotView.OptionsView.ShowIndicator = false;

            int top = ApiLua.lua_gettop();
            if ( ApiLua.lua_getglobalmulti( "TOPDIST.onInitDialog" ) )
            {
                ApiLua.lua_call( 0, 0 );
            }
            ApiLua.lua_settop( top );
            // Same visibility rule as OnTipoChange, applied here because changes made by Lua
            // during initialisation are ignored there.
            if (dinfo.SubTot)
            {
                listasubtotCtr.Visible = true;
                splitContainerControl1.PanelVisibility = SplitPanelVisibility.Both;
            }
            else
            {
                listasubtotCtr.Visible = false;
                splitContainerControl1.PanelVisibility = SplitPanelVisibility.Panel1;
            }
            _onInit = false;
            FillLista();
        }

        /// <summary>
        /// The preview column must already exist, since the column found under PreviewColName is
        /// used without a null check. Picture mode also turns on automatic row height so the images
        /// get room; button mode turns it off.
        /// </summary>
        public void SetPreviewColRepoItem()
        {
            var col = listaView.Columns[PreviewColName];
            if ( PreviewInRow )
            {
                col.ColumnEdit = repoItemPictureEdit;
                listaView.OptionsView.RowAutoHeight = true;
            }
            else
            {
                listaView.OptionsView.RowAutoHeight = false;
                col.ColumnEdit = repoItemButtonEdit;
            }
        }

        /// <summary>
        /// Copies widths from the main grid to the subtotal grid by position, and only when both
        /// have the same number of columns; otherwise it leaves the widths alone.
        /// </summary>
        public void FitAllColumns()
        {
            if( listaView.Columns.Count != listasubtotView.Columns.Count )
            {
                return;
            }
            for( int ii = 0; ii < listaView.Columns.Count; ++ii )
            {
                var col = listaView.Columns[ii];
                listasubtotView.Columns[ii].Width = col.Width;
            }
        }

        /// <summary>
        /// Flips PreviewInRow on every check state change rather than reading the state. The flag
        /// starts false and the box starts unchecked, so the two stay in step.
        /// </summary>
        private void chePreT_CheckStateChanged( object sender, EventArgs e )
        {
            PreviewInRow = !PreviewInRow;
            SetPreviewColRepoItem();
        }

        /// <summary>
        /// Shrinks the split container by 26 pixels and moves the labels and combos, plus the
        /// buttons in CAD, up by 26 to free a strip at the bottom. The check box then takes
        /// lblSlFl's old Y. For example, lblSlFl at Y 400 moves to 374, and the box goes to 374 -
        /// (-26) = 400. Outside CAD the buttons are not moved.
        /// </summary>
        private void AddSwitchPreviewCtr()
        {
            int off = -26;
            splitContainerControl1.Size = new Size( splitContainerControl1.Size.Width, splitContainerControl1.Size.Height + off );
            lblSlFl.Location = new Point( lblSlFl.Location.X, lblSlFl.Location.Y + off );
            lblTpDist.Location = new Point( lblTpDist.Location.X, lblTpDist.Location.Y + off );
            cbxFiltro.Location = new Point( cbxFiltro.Location.X, cbxFiltro.Location.Y + off );
            cbxTipo.Location = new Point( cbxTipo.Location.X, cbxTipo.Location.Y + off );
            if ( _inCAD )
            {
                btnAtt.Location = new Point(btnAtt.Location.X, btnAtt.Location.Y + off );
                btnChi.Location = new Point(btnChi.Location.X, btnChi.Location.Y + off);
                btnDis.Location = new Point(btnDis.Location.X, btnDis.Location.Y + off);
                btnEsp.Location = new Point(btnEsp.Location.X, btnEsp.Location.Y + off);
            }

            chePreT = new CheckEdit();
            chePreT.Anchor = ( ( AnchorStyles.Bottom | AnchorStyles.Left ) );
            chePreT.Location = new Point( lblSlFl.Location.X, lblSlFl.Location.Y - off );
            chePreT.Name = "chePreT";
            chePreT.Text = "Visualizza l'anteprima all'interno della griglia";
            chePreT.Size = new Size( Size.Width - 10, chePreT.Size.Height );
            chePreT.CheckStateChanged += new EventHandler( chePreT_CheckStateChanged );

            this.Controls.Add(chePreT);
        }

        /// <summary>
        /// Appends the preview column once per column set. Its index is the column count before the
        /// add, so with 4 columns PreviewIdx becomes 4. The column is unbound and of type Object,
        /// so its cells come from listaView_CustomUnboundColumnData. A blank, read-only column of
        /// the same width is added to the subtotal grid, so both grids keep matching columns for
        /// FitAllColumns and the width handlers.
        /// </summary>
        public void AddPreviewCol()
        {
            if( !ShowPreviewCol || PreviewIdx >= 0 )
            {
                return;
            }
            PreviewIdx = listaView.Columns.Count;
            var col = listaView.Columns.AddField( PreviewColName );
            col.SortIndex = PreviewIdx;
            col.VisibleIndex = PreviewIdx;
            col.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.None;
            col.DisplayFormat.FormatString = "";
            col.Width = 200;
            col.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            SetPreviewColRepoItem();
            var col2 = listasubtotView.Columns.AddField( PreviewColName );
            col2.Caption = "";
            col2.SortIndex = PreviewIdx;
            col2.VisibleIndex = PreviewIdx;
            col2.OptionsColumn.AllowEdit = false;
            col2.Width = col.Width;
            FitAllColumns();
        }

        /// <summary>
        /// The grid is detached before the table columns are cleared and then bound again, all
        /// inside Begin/EndUpdate. PreviewIdx is reset even when the subtotal grid is cleared, so
        /// the next AddPreviewCol adds the preview column to both grids again.
        /// </summary>
        public void ClearColumns( bool subTot = false )
        {
            GridControl grd = subTot ? listasubtotCtr : listaCtr;
            GridView gv = subTot ? listasubtotView : listaView;
            DataTable dt = subTot ? _tblListSubTot : _tblList;
            grd.BeginUpdate();
            grd.DataSource = null;
            dt.Columns.Clear();
            gv.Columns.Clear();
            grd.DataSource = dt;
            PreviewIdx = -1;
            grd.EndUpdate();
        }

        /// <summary>
        /// The data column and the grid column share the field name id.ToString(). An id already
        /// present is not added to the DataTable again, but a second grid column is still added.
        /// Every data column is of type String, so numbers written by the fill methods are stored
        /// as text. Sorting, grouping, moving and hiding are turned off, so the order changes only
        /// through the Lua onSortCol path in listaView_MouseDown.
        /// </summary>
        public void InsertColumn( int id, string caption, int align = 0, int width = -1, bool subTot = false, bool hidden = false)
        {
            GridControl grd = subTot ? listasubtotCtr : listaCtr;
            GridView gv = subTot ? listasubtotView : listaView;
            DataTable dt = subTot ? _tblListSubTot : _tblList;
            grd.BeginUpdate();
            string name = id.ToString();
            DataColumn column = new DataColumn(name, System.Type.GetType("System.String"));
            // The data column gets its caption through xmx.IMSG, while the grid column below uses
            // caption as given.
            column.Caption = TopDistNet.Source.QsXmx.xmx.IMSG(caption);
            grd.DataSource = null;
            if (dt.Columns.Contains(column.ColumnName) == false)
            {
                dt.Columns.Add(column);
            }
            GridColumn col = new GridColumn();
            col.Caption = caption;
            col.Width = width;
            col.Name = name;
            col.Visible = true;
            col.FieldName = id.ToString();
            col.Visible = !hidden;

            col.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            col.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            col.OptionsColumn.AllowMove = false;
            col.OptionsColumn.AllowShowHide = false;
            gv.Columns.Add(col);
            grd.DataSource = dt;
            grd.Update();
            grd.EndUpdate();
        }

        /// <summary>
        /// Appends one row per entry of TOPDIST.lolSubTot, counted with lua_getn. Column 0 is set
        /// to empty, and columns 1 to Count-1 come from the entry's array slots with the same
        /// numbers. An entry that is not a table is still added, as an empty row. The rows of
        /// earlier fills are removed by FillLista through the view's DataView before this runs.
        /// </summary>
        private void FillListaSubTot()
        {
            int top = ApiLua.lua_gettop();
            try
            {
                GridView gv = listasubtotView;
                if ( ApiLua.lua_getglobalmulti( "TOPDIST.lolSubTot" ) )
                {
                    int row = ApiLua.lua_gettop();
                    if ( ApiLua.lua_istable( -1 ) )
                    {
                        int n = ApiLua.lua_getn( row );
                        for ( int i = 0; i < n; i++ )
                        {
                            DataRow dr = _tblListSubTot.NewRow();
                            ApiLua.lua_pushnumber( i + 1 );
                            ApiLua.lua_gettable( row );

                            if ( ApiLua.lua_istable( -1 ) )
                            {
                                int tb = ApiLua.lua_gettop();
                                dr[0] = string.Empty;
                                for ( int j = 1; j < gv.Columns.Count; j++ )
                                {
                                    int top1 = ApiLua.lua_gettop();

                                    ApiLua.lua_pushnumber( j );
                                    ApiLua.lua_gettable( tb );
                                    string type = ApiLua.lua_gettype( -1 );
                                    // Exact string and number type names are checked first. The
                                    // lua_isstring and lua_isnumber branches only matter when
                                    // lua_gettype gives no type name. Other values such as nil or
                                    // booleans leave the cell empty.
                                    if ( !string.IsNullOrEmpty( type ) && "string" == type )
                                    {
                                        string val = ApiLua.lua_tostring( -1 );
                                        dr[j] = val;
                                    }
                                    else if ( !string.IsNullOrEmpty( type ) && "number" == type )
                                    {
                                        double val = ApiLua.lua_tonumber( -1 );
                                        dr[j] = val;
                                    }
                                    else if ( ApiLua.lua_isstring( -1 ) )
                                    {
                                        string val = ApiLua.lua_tostring( -1 );
                                        dr[j] = val;
                                    }
                                    else if ( ApiLua.lua_isnumber( -1 ) )
                                    {
                                        double val = ApiLua.lua_tonumber( -1 );
                                        dr[j] = val;
                                    }
                                    else if ( ApiLua.lua_isnetobj( -1 ) )
                                    {
                                        object obj = ApiLua.lua_tonetobj( -1 );
                                        // A .NET object stored in Lua is shown through its
                                        // ToString text.
                                        dr[j] = obj.ToString();
                                    }

                                    ApiLua.lua_settop( top1 );
                                }
                            }

                            _tblListSubTot.Rows.Add( dr );
                        }
                    }
                }

                ApiLua.lua_settop( top );

                listasubtotCtr.DataSource = null;
                listasubtotCtr.DataSource = _tblListSubTot;
                listasubtotCtr.Update();
            }
            catch ( Exception ex )
            {
                ApiLua.lua_settop(top);
                throw ex;
            }
        }

        /// <summary>
        /// Runs inside listaView.BeginUpdate. It makes sure the preview column exists, empties both
        /// tables, then reads dinfo.NumElements entries from TOPDIST.lol rather than the table's
        /// own length. For each entry, column 0 gets its "rowid" field and columns 1 to Count-1 get
        /// its array slots. Once any cell receives a value while dinfo.SubTot is set and
        /// TOPDIST.lolSubTot can be found, the subtotal fill is scheduled. It runs after the main
        /// grid's update has ended.
        /// </summary>
        private void FillLista()
        {
            int top = ApiLua.lua_gettop();
            try
            {
                bool bsubtot = false;
                listaView.BeginUpdate();
                AddPreviewCol();
                // The rows are cleared through the DataView the view exposes. On the first fill
                // there is none, and the tables are still empty.
                DataView dv = listaView.DataSource as DataView;
                if( dv != null )
                {
                    dv.Table.Rows.Clear();
                }
                DataView dvSubTot = listasubtotView.DataSource as DataView;
                if( dvSubTot != null )
                {
                    dvSubTot.Table.Rows.Clear();
                }
                // With no elements or no columns the list stays empty. EndUpdate is still called
                // so the BeginUpdate above is balanced.
                if ( ( dinfo.NumElements < 1 ) || ( listaView.Columns.Count < 1 ) )
                {
                    listaView.EndUpdate();
                    return;
                }
                if ( ApiLua.lua_getglobalmulti( "TOPDIST.lol" ) )
                {
                    int row = ApiLua.lua_gettop();
                    if ( ApiLua.lua_istable( -1 ) )
                    {
                        for ( int i = 0; i < dinfo.NumElements; i++ )
                        {
                            DataRow dr = _tblList.NewRow();
                            ApiLua.lua_pushnumber( i + 1 );
                            ApiLua.lua_gettable( row );
                            if ( ApiLua.lua_istable( -1 ) )
                            {
                                // row and tb are absolute stack indices, so they still point at
                                // the right slots when the stack grows inside the loop;
                                // settop(top) after the loop clears whatever remains.
                                int tb = ApiLua.lua_gettop();

                                
                                // The "rowid" field fills column 0. GetAllLolRowIds and
                                // GetFilteredLolRowIds later read that column to tell Lua which
                                // TOPDIST.lol rows the grid filter hid.
                                ApiLua.lua_pushstring( "rowid" );
                                ApiLua.lua_gettable( tb );
                                var rid = ApiLua.lua_tointeger( -1 );
                                dr[0] = rid;
                                ApiLua.lua_pop( 1 );

                                for ( int j = 1; j < listaView.Columns.Count; j++ )
                                {
                                    int top1 = ApiLua.lua_gettop();

                                    ApiLua.lua_pushnumber( j );
                                    ApiLua.lua_gettable( tb );
                                    // Becomes false only when the slot held no value that could be
                                    // converted, so only cells that received data can trigger the
                                    // subtotal fill.
                                    bool isSubT = true;
                                    string type = ApiLua.lua_gettype( -1 );
                                    if ( !string.IsNullOrEmpty( type ) && "string" == type )
                                    {
                                        string val = ApiLua.lua_tostring( -1 );
                                        dr[j] = val;
                                    }
                                    else if ( !string.IsNullOrEmpty( type ) && "number" == type )
                                    {
                                        double val = ApiLua.lua_tonumber( -1 );
                                        dr[j] = val;
                                    }
                                    else if ( ApiLua.lua_isstring( -1 ) )
                                    {
                                        string val = ApiLua.lua_tostring( -1 );
                                        dr[j] = val;
                                    }
                                    else if ( ApiLua.lua_isnumber( -1 ) )
                                    {
                                        double val = ApiLua.lua_tonumber( -1 );
                                        dr[j] = val;
                                    }
                                    else if ( ApiLua.lua_isnetobj( -1 ) )
                                    {
                                        object obj = ApiLua.lua_tonetobj( -1 );
                                        dr[j] = obj.ToString();
                                    }
                                    else
                                    {
                                        isSubT = false;
                                    }

                                    ApiLua.lua_settop( top1 );
                                    // The lookup runs only until it succeeds once; after that
                                    // bsubtot stays true for the rest of the fill.
                                    if ( isSubT && dinfo.SubTot && !bsubtot )
                                    {
                                        if ( ApiLua.lua_getglobalmulti( "TOPDIST.lolSubTot" ) )
                                        {
                                            bsubtot = true;
                                        }
                                    }
                                }
                            }

                            // Removes the value fetched for lol[i + 1], whether it was a table or
                            // not; a non-table entry still adds an empty row below.
                            ApiLua.lua_pop( 1 );
                            _tblList.Rows.Add( dr );
                        }
                    }
                }
                ApiLua.lua_settop( top );

                // Binding null first and then the table again makes the grid take up the rebuilt
                // rows.
                listaCtr.DataSource = null;
                listaCtr.DataSource = _tblList;
                listaCtr.Update();
                listaView.EndUpdate();
                
                if ( bsubtot )
                {
                    FillListaSubTot();
                }
            }
            catch ( Exception ex )
            {
                ApiLua.lua_settop(top);
                listaView.EndUpdate();
                throw ex;
            }
        }

        /// <summary>
        /// The position of the new entry is the index OnTipoChange later passes to
        /// TOPDIST.onBomSelect.
        /// </summary>
        public void AddType( string name)
        {
            try
            {
                ComboBoxItemCollection cbitems = cbxTipo.Properties.Items;
                cbitems.BeginUpdate();
                cbitems.Add( name );
                cbitems.EndUpdate();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void ClearTypes()
        {
            cbxTipo.Properties.Items.Clear();
        }

        /// <summary>
        /// Runs a Lua statement that sets the field to nil, so GetFilterExpression then returns an
        /// empty string.
        /// </summary>
        public void ClearFilterExpression()
        {
            ApiLua.lua_dostring( "TOPDIST.CurrentFilterExpression=nil" );
        }

        /// <summary>
        /// Escapes the text so it can sit inside a single-quoted Lua literal. Backslash is replaced
        /// first: doing it later would double the backslashes added for quotes. For example, x'y
        /// becomes x\'y; had backslashes been doubled afterwards, it would become x\\'y, and the
        /// quote would end the literal early. A null expression is stored as an empty string.
        /// </summary>
        public void SetFilterExpression(string expr)
        {
            string escaped = ( expr ?? string.Empty ).Replace( "\\", "\\\\" ).Replace( "'", "\\'" ).Replace( "\r", "\\r" ).Replace( "\n", "\\n" );
            ApiLua.lua_dostring( string.Format( "TOPDIST.CurrentFilterExpression='{0}'", escaped) );
        }

        /// <summary>
        /// Returns an empty string when the field cannot be found or is not a string or number.
        /// </summary>
        public string GetFilterExpression()
        {
            int top = ApiLua.lua_gettop();

            string expr = string.Empty;
            if(ApiLua.lua_getglobalmulti( "TOPDIST.CurrentFilterExpression" ) )
            {
                if(ApiLua.lua_isstring( -1))
                {
                    expr = ApiLua.lua_tostring( -1 );
                }
            }

            ApiLua.lua_settop( top );
            return expr;
        }

        /// <summary>
        /// A plain combo selection drops any advanced expression and restores the combo's normal
        /// color. The advanced filter passes true so its expression survives. In both cases
        /// TOPDIST.onFilterSelect receives the zero-based combo index.
        /// </summary>
        private void OnFiltroChange(bool isCustomFilter = false)
        {
            if(!isCustomFilter)
            {
                cbxFiltro.BackColor = System.Drawing.Color.Empty;
                ClearFilterExpression();
            }
            var id = cbxFiltro.SelectedIndex;
            int top = ApiLua.lua_gettop();
            if ( ApiLua.lua_getglobalmulti( "TOPDIST.onFilterSelect" ) )
            {
                ApiLua.lua_pushnumber( id );
                ApiLua.lua_call( 1, 0 );
            }
            ApiLua.lua_settop( top );
        }

        /// <summary>
        /// Changing the index raises cbxFiltro_SelectedIndexChanged, which clears any advanced
        /// expression and refills the list unless initialisation is running.
        /// </summary>
        public void SetFiltroCurSel(int id)
        {
            cbxFiltro.SelectedIndex = id;
        }

        /// <summary>
        /// These Enable methods treat only the value 1 as enable; 0 or any other number disables
        /// the control.
        /// </summary>
        public void EnableCloseButton(int enable)
        {
            btnChi.Enabled = ( enable == 1 );
        }

        public void EnableActiveButton(int enable)
        {
            btnAtt.Enabled = ( enable == 1 );
        }
        public void EnableExportButton(int enable)
        {
            btnEsp.Enabled = ( enable == 1 );
        }
        public void EnableDrawButton(int enable)
        {
            btnDis.Enabled = ( enable == 1 );
        }
        public void EnableSubTotalList(int enable)
        {
            listasubtotCtr.Enabled = ( enable == 1 );
        }
        public void EnableFilterList(int enable)
        {
            cbxFiltro.Enabled = ( enable == 1 );

        }
        /// <summary>
        /// Changing the index raises cbxTipo_SelectedIndexChanged, which notifies Lua and refills
        /// the list outside initialisation.
        /// </summary>
        public void  DlgSetType( int id )
        {
            cbxTipo.SelectedIndex = id;
        }

        public void AddFilter( string add)
        {
            try
            {
                ComboBoxItemCollection cbitems = cbxFiltro.Properties.Items;
                cbitems.BeginUpdate();
                cbitems.Add( add );
                cbitems.EndUpdate();
            }
            catch ( Exception ex )
            {
                throw ex;
            }
        }

        public void ClearFilters()
        {
            cbxFiltro.Properties.Items.Clear();
        }

        /// <summary>
        /// Lua is told about the new type even during initialisation; only the refill waits for the
        /// end of OnInitDialog.
        /// </summary>
        private void cbxTipo_SelectedIndexChanged( object sender, EventArgs e )
        {
            OnTipoChange();
            if ( _onInit )
            {
                return;
            }
            FillLista();
        }

        private void cbxFiltro_SelectedIndexChanged( object sender, EventArgs e )
        {
            OnFiltroChange( false );
            if ( _onInit )
            {
                return;
            }
            FillLista();
        }

        private void btnEsp_Click( object sender, EventArgs e )
        {
            OnExportButton();
        }

        /// <summary>
        /// Calls TOPDIST.onExport with no arguments. When it cannot be found, a message box names
        /// it, with the lookup path as the caption.
        /// </summary>
        public void OnExportButton()
        {
            int top = ApiLua.lua_gettop();
            string ExportFunc = "TOPDIST.onExport";
            if ( ApiLua.lua_getglobalmulti( ExportFunc ) )
            {
                ApiLua.lua_call( 0, 0 );
            }
            else
            {
                System.Windows.Forms.MessageBox.Show( "Undefined function 'TOPDIST.onExport'", ExportFunc );
            }
            ApiLua.lua_settop( top );
        }

        private void listaCtr_Click( object sender, EventArgs e )
        {
        }

        /// <summary>
        /// Passes the clicked column's absolute index to TOPDIST.onSortCol and refills from
        /// TOPDIST.lol afterwards. Nothing happens when the function cannot be found.
        /// </summary>
        public void OnColonnaClick( int col )
        {
            int top = ApiLua.lua_gettop();
            if ( ApiLua.lua_getglobalmulti( "TOPDIST.onSortCol" ) )
            {
                ApiLua.lua_pushnumber( col );
                ApiLua.lua_call( 1, 0 );
                FillLista();
            }
            ApiLua.lua_settop( top );
        }

        /// <summary>
        /// Items are matched by caption against the active grid localization. Every item whose
        /// caption equals one of the six sort or group captions is hidden, which fits the columns'
        /// disabled sorting and grouping.
        /// </summary>
        private void RemoveInvalidMenuEntries( GridViewColumnMenu gridViewMenu )
        {
            string quickSortMenuText = GridLocalizer.Active.GetLocalizedString( GridStringId.MenuColumnSortAscending );
            string sortColumnMenuText = GridLocalizer.Active.GetLocalizedString( GridStringId.MenuColumnSortColumn );
            string clearSortMenuText = GridLocalizer.Active.GetLocalizedString( GridStringId.MenuColumnClearSorting );
            string quickGroupMenuText = GridLocalizer.Active.GetLocalizedString( GridStringId.MenuColumnGroup );
            string groupByThisColMenuText = GridLocalizer.Active.GetLocalizedString( GridStringId.MenuColumnGroupColumn );
            string ungroupByTextMenuText = GridLocalizer.Active.GetLocalizedString( GridStringId.MenuColumnUnGroupColumn );

            foreach ( DevExpress.Utils.Menu.DXMenuItem itm in gridViewMenu.Items )
            {
                string text = itm.Caption;
                if ( text.Equals( quickSortMenuText ) || text.Equals( sortColumnMenuText ) ||
                     text.Equals( clearSortMenuText ) || text.Equals( quickGroupMenuText ) ||
                     text.Equals( groupByThisColMenuText ) || text.Equals( ungroupByTextMenuText ) )
                {
                    itm.Visible = false;
                }
            }
        }

        /// <summary>
        /// A right-click on a row in CAD adds the menu entries built by Lua. A right-click on a
        /// column header hides the sort and group items. Other right-clicks keep the grid's own
        /// menu.
        /// </summary>
        private void listaView_PopupMenuShowing( object sender, PopupMenuShowingEventArgs e )
        {
            if( e.HitInfo.InRow && _inCAD )
            {
                BuildMenuFromEvent( e.Menu );
            }
            else if( e.HitInfo.InColumn && ( e.MenuType == GridMenuType.Column ) )
            {
                GridViewColumnMenu gridViewMenu = e.Menu as GridViewColumnMenu;
                if ( gridViewMenu != null )
                {
                    RemoveInvalidMenuEntries( gridViewMenu );
                }
            }
        }

        private void listasubtotView_PopupMenuShowing( object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e )
        {
            if ( e.HitInfo.InColumn && ( e.MenuType == GridMenuType.Column ) )
            {
                GridViewColumnMenu gridViewMenu = e.Menu as GridViewColumnMenu;
                if ( gridViewMenu != null )
                {
                    RemoveInvalidMenuEntries( gridViewMenu );
                }
            }
        }

        /// <summary>
        /// Reads the numeric "mode" field of entry idxSceltaMenu. A missing entry or field gives 0,
        /// which is modeContinue. The cast truncates, so 1.7 gives modeRestart. For example,
        /// {prompt = "...", mode = 2} gives modeClosed.
        /// </summary>
        private static ModeAction GetModeAction( LuaTable tab, int idxSceltaMenu)
        {
            ModeAction rv = 0;
            int top = ApiLua.lua_gettop();

            int idx = tab.Push();
            ApiLua.lua_pushnumber( idxSceltaMenu );
            ApiLua.lua_gettable( idx );
            if ( ApiLua.lua_istable( -1 ) )
            {
                ApiLua.lua_pushstring( "mode" );
                ApiLua.lua_gettable( -2 );
                if ( ApiLua.lua_isnumber( -1 ) )
                {
                    rv = (ModeAction)ApiLua.lua_tonumber( -1 );
                }
            }
            ApiLua.lua_settop( top );
            return rv;
        }

        /// <summary>
        /// Turns the selected row handles into zero-based data source indices, kept in the order
        /// GetSelectedRows returns them.
        /// </summary>
        private static void InitListSelSet( GridView list, out List<int> sels)
        {
            var tmp = list.GetSelectedRows();
            sels = tmp.Select( h => list.GetDataSourceRowIndex( h ) ).ToList<int>();
        }

        /// <summary>
        /// The selection is read before the action runs. modeRestart then reruns the filter
        /// callback with false, which also drops any advanced filter expression, and refills the
        /// list. modeClosed hides and closes the parent form before the action runs.
        /// </summary>
        static void RightClickEventHandler(TopDistNetUsrCtr2D ctr, int menuChoice, LuaTable pMenuTab, GridView list)
        {
            var mode = GetModeAction( pMenuTab, menuChoice );
            List<int> selection;
            InitListSelSet( list, out selection );

            if ( mode == ModeAction.modeContinue )
            {
                DoAction( pMenuTab, menuChoice, selection );
            }
            else if ( mode == ModeAction.modeRestart )
            {
                DoAction( pMenuTab, menuChoice, selection );
                ctr.OnFiltroChange( false );
                ctr.FillLista();
            }
            else if ( mode == ModeAction.modeClosed )
            {
                CloseDialog( ctr );
                DoAction( pMenuTab, menuChoice, selection );
            }
        }

        /// <summary>
        /// Scans entries 1 to n and returns the last one whose "isdefault" is not nil, or 1 when
        /// none is. For example, if entries 2 and 4 are flagged, 4 is returned. Every pass leaves
        /// two values on the stack, and settop clears them at the end.
        /// </summary>
        private static int FindDefaultAction( LuaTable menu)
        {
            int rv = 1;
            int n = menu.GetN();
            int top = ApiLua.lua_gettop();
            int idx = menu.Push();

            for ( int i = 1; i <= n; i++ )
            {
                ApiLua.lua_pushnumber( i );
                ApiLua.lua_gettable( idx );
                ApiLua.lua_pushstring( "isdefault" );
                ApiLua.lua_gettable( -2 );
                if ( !ApiLua.lua_isnil( -1 ) )
                {
                    rv = i;
                }
            }
            ApiLua.lua_settop( top );
            return rv;
        }

        /// <summary>
        /// Calls LuaStartEvent("TopDistPrepareContextMenu", tmpMenu) so Lua can fill the empty
        /// table with entries. On a double click the default entry runs at once. Otherwise a menu
        /// item is added for each entry that has a string "prompt", and clicking it runs that entry
        /// through RightClickEventHandler. The handlers keep tmpMenu, so the entries stay reachable
        /// after this method returns.
        /// </summary>
        private LuaTable BuildMenuFromEvent(GridViewMenu menu, bool doDefault = false)
        {
            var tmpMenu = new LuaTable();
            int baseTop = ApiLua.lua_gettop();
            ApiLua.lua_getglobal( "LuaStartEvent" );
            ApiLua.lua_pushstring( "TopDistPrepareContextMenu" );
            tmpMenu.Push();
            // lua_call pops the function and both arguments, so tmpMenu is pushed again after the
            // call and top indexes that slot for the loop below.

            ApiLua.lua_call( 2, 0 );
            // lua_call removed the function and both arguments, so tmpMenu is pushed again and top
            // becomes its slot for the loop.
            int top = tmpMenu.Push();

            int n = tmpMenu.GetN();

            if ( doDefault )
            {
                if ( n > 0)
                {
                    int menuIdx = FindDefaultAction( tmpMenu );
                    if ( menuIdx > 0 )
                    {
                        RightClickEventHandler( this, menuIdx, tmpMenu, listaView );
                    }
                }
            }
            else if( menu != null)
            {
                for ( int i = 1; i <= n; i++ )
                {
                    ApiLua.lua_pushnumber( i );
                    ApiLua.lua_gettable( top );
                    if ( ApiLua.lua_istable( -1 ) )
                    {
                        // Entries without a readable prompt are skipped, but i still advances, so
                        // each choice stays equal to the entry's position in the Lua table.
                        if ( TopDistNet.Source.LuaCmd.getTableStr( ApiLua.lua_gettop(), "prompt", out string s ) )
                        {
                            // A per-iteration copy is needed because the for variable i is shared
                            // across iterations; capturing it would make every item run entry n +
                            // 1.
                            int choice = i;
                            var item = new DevExpress.Utils.Menu.DXMenuItem( s, new EventHandler( delegate ( object Sender, EventArgs args )
                            {
                                RightClickEventHandler( this, choice, tmpMenu, listaView);
                            } ) );
                            menu.Items.Add( item );
                        }
                    }
                    ApiLua.lua_pop( 1 );
                }
            }
            ApiLua.lua_settop( baseTop );
            return tmpMenu;
        }

        /// <summary>
        /// The dialog is closed before the drawing command is sent through AcadSendMsg.
        /// </summary>
        private void OnDraw()
        {
            CloseDialog();
            ExecuteAcadCommand( "Topl_DistOnDraw");
        }

        private void btnDis_Click( object sender, EventArgs e )
        {
            OnDraw();
        }

        /// <summary>
        /// Pushes TOPDIST.lol[itm], where itm is 1-based, and removes the helper values, leaving
        /// one value on the stack. If lol is not a table, that value is lol itself. Callers count
        /// on that single value as a call argument.
        /// </summary>
        static void LuaPush_TopLolItem( int itm )
        {
            ApiLua.lua_getglobal( "TOPDIST" );
            ApiLua.lua_pushstring( "lol" );
            ApiLua.lua_gettable( -2 );
            ApiLua.lua_remove( -2 );
            if ( ApiLua.lua_istable( -1 ) )
            {
                ApiLua.lua_pushnumber( itm );
                ApiLua.lua_gettable( -2 );
                ApiLua.lua_remove( -2 );
            }
        }

        /// <summary>
        /// Needs exactly one selected row and shows a message otherwise. The row handle becomes a
        /// data source index (0 for a row that is not a data row). The dialog is closed, and then
        /// TOPDIST.onActivate receives lol[index + 1].
        /// </summary>
        private void OnAttiva()
        {
            if( listaView.SelectedRowsCount != 1 )
            {
                if (listaView.SelectedRowsCount > 1)
                {
                    MessageBox.Show("La selezione deve essere singola." );
                }
                else
                {
                    MessageBox.Show("Selezionare una parte." );
                }
                return;
            }
            int rIdx = listaView.GetSelectedRows()[0];
            int mIdx = 0;
            if ( listaView.IsDataRow( rIdx) )
            {
                mIdx = listaView.GetDataSourceRowIndex( rIdx );
            }
            CloseDialog();
            int top = ApiLua.lua_gettop();
            if ( ApiLua.lua_getglobalmulti("TOPDIST.onActivate" ) )
            {
                LuaPush_TopLolItem( 1 + mIdx );
                ApiLua.lua_call( 1, 0 );
            }
            ApiLua.lua_settop( top );
        }

        private void btnAtt_Click( object sender, EventArgs e )
        {
            OnAttiva();
        }

        private void btnChi_Click( object sender, EventArgs e )
        {
            CloseDialog();
        }

        /// <summary>
        /// Copies a changed main-grid width to the subtotal column with the same visible index.
        /// Together with the handler below, this keeps both grids' columns lined up.
        /// </summary>
        private void listaView_ColumnWidthChanged( object sender, DevExpress.XtraGrid.Views.Base.ColumnEventArgs e )
        {
            var idx = e.Column.VisibleIndex;
            if( listasubtotView.Columns.Count > idx )
            {
                listasubtotView.Columns[idx].Width = e.Column.Width;
            }
        }
        
        private void listasubtotView_ColumnWidthChanged( object sender, DevExpress.XtraGrid.Views.Base.ColumnEventArgs e )
        {
            var idx = e.Column.VisibleIndex;
            listaView.Columns[idx].Width = e.Column.Width;
        }

        /// <summary>
        /// Static form used by RightClickEventHandler, which is static and gets the control as an
        /// argument.
        /// </summary>
        public static void CloseDialog(TopDistNetUsrCtr2D ctr)
        {
            ctr.CloseDialog();
        }

        /// <summary>
        /// Hides and then closes the parent form. If the control has no parent form, a message box
        /// is shown instead.
        /// </summary>
        public void CloseDialog()
        {
            try
            {
                if ( ParentForm == null )
                {
                    MessageBox.Show("ParentForm non assegnato.");
                }
                else
                {
                    ParentForm.Hide();
                    ParentForm.Close();
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// A left click on a column header is marked handled so the grid's own header handling does
        /// not run. The column's AbsoluteIndex, its position in the Columns collection, goes to
        /// OnColonnaClick.
        /// </summary>
        private void listaView_MouseDown( object sender, MouseEventArgs e )
        {
            GridHitInfo info = listaView.CalcHitInfo( e.Location );
            if( ( info.HitTest == GridHitTest.Column ) && ( e.Button == MouseButtons.Left ) )
            {
                DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                OnColonnaClick( info.Column.AbsoluteIndex );
            }
        }

        /// <summary>
        /// Sends cmd to the global AcadSendMsg, or shows a message box when that global is not a
        /// function.
        /// </summary>
        private void ExecuteAcadCommand(string cmd)
        {
            int top = ApiLua.lua_gettop();

            ApiLua.lua_getglobal( "AcadSendMsg" );
            if ( ApiLua.lua_isfunction( ApiLua.lua_gettop() ) )
            {
                ApiLua.lua_pushstring( cmd );
                ApiLua.lua_call( 1, 0 );
            }
            else
            {
                MessageBox.Show( "Errore Funzione Di Inserimento" );
            }
            ApiLua.lua_settop( top );
        }

        /// <summary>
        /// The process name is compared exactly and case-sensitively. For "bricscad" the command
        /// goes to AcadSendMsg. Otherwise it goes to AcadSendString as a table {cmd = cmd, addcr =
        /// 1}.
        /// </summary>
        private void ExecuteAcadCommandUserLib(string cmd)
        {
            int top = ApiLua.lua_gettop();
            var proc = System.Diagnostics.Process.GetCurrentProcess();
            string proc_name = proc.ProcessName;
            proc.Dispose();
            if ( proc_name.Equals( "bricscad" ) )
            {
                ApiLua.lua_getglobal( "AcadSendMsg" );
                if ( ApiLua.lua_isfunction( ApiLua.lua_gettop() ) )
                {
                    ApiLua.lua_pushstring( cmd );
                    ApiLua.lua_call( 1, 0 );
                }
                else
                {
                    MessageBox.Show( "Errore Funzione Di Inserimento" );
                }
            }
            else
            {
                ApiLua.lua_getglobal( "AcadSendString" );
                if ( ApiLua.lua_isfunction( ApiLua.lua_gettop() ) )
                {
                    ApiLua.lua_newtable();
                    int tb = ApiLua.lua_gettop();
                    ApiLua.lua_pushstring( "cmd" );
                    ApiLua.lua_pushstring( cmd );
                    ApiLua.lua_settable( tb );
                    ApiLua.lua_pushstring( "addcr" );
                    ApiLua.lua_pushnumber( 1 );
                    ApiLua.lua_settable( tb);

                    ApiLua.lua_call( 1, 0 );
                }
                else
                {
                    MessageBox.Show( "Errore Funzione Di Inserimento" );
                }
            }
            ApiLua.lua_settop( top );
        }

        /// <summary>
        /// Passes no menu so BuildMenuFromEvent runs the default entry instead of building items.
        /// </summary>
        private void OnListaDoubleClick()
        {
            BuildMenuFromEvent( null, true );
        }

        /// <summary>
        /// DoubleClick gives no position, so the mouse position is converted to grid coordinates
        /// and hit-tested. Only double clicks on rows in CAD run the default action.
        /// </summary>
        private void listaView_DoubleClick( object sender, EventArgs e )
        {
            if ( !_inCAD)
            {
                return;
            }
            GridView view = (GridView)sender;
            Point pt = view.GridControl.PointToClient(Control.MousePosition);
            GridHitInfo info = view.CalcHitInfo(pt);
            if (info.InRow || info.InRowCell)
            {
                OnListaDoubleClick();
            }
        }

        /// <summary>
        /// For a click on a row: when the parent is a TopDistNetDlg showing its attribute panel,
        /// the selection goes to the Lua function TopEditAttrDistNet together with the dialog. With
        /// no selection, dlg.clear() runs instead. After that, LuaStartEvent("TopDistOnCellClick",
        /// ...) gets the row handle, the column handle (-1 when no column was hit) and the caption,
        /// or the text "nil" when no column was hit.
        /// </summary>
        private void listaView_Click( object sender, EventArgs e )
        {
            GridView view = (GridView)sender;
            Point pt = view.GridControl.PointToClient(Control.MousePosition);
            GridHitInfo info = view.CalcHitInfo(pt);
            if (info.InRow || info.InRowCell)
            {
                if( this.ParentForm != null && this.ParentForm is TopDistNetDlg dlg)
                {
                    if ( dlg.ShowAttribPanel )
                    {
                        var selection = listaView.GetSelectedRows().Select( h => listaView.GetDataSourceRowIndex( h ) ).ToList();
                        if(selection.Count == 0)
                        {
                            dlg.clear();
                        }
                        else
                        {
                            int top = ApiLua.lua_gettop();
                            ApiLua.lua_getglobal( "TopEditAttrDistNet" );
                            if ( ApiLua.lua_isfunction( -1) )
                            {
                                ApiLua.lua_pushnetobj( dlg, null );
                                // One selected row passes its TOPDIST.lol item; several pass a
                                // table of items numbered from 1.
                                if(selection.Count == 1)
                                {
                                    LuaPush_TopLolItem( 1 + selection[0] );
                                    ApiLua.lua_call( 2, 0 );
                                }
                                else  if(selection.Count > 1)
                                {
                                    // The table is filled through its stack slot, the stack is
                                    // then cut back to restop, and the same table is pushed again
                                    // as the second argument. For example, selection {0,3} passes
                                    // {lol[1], lol[4]}.
                                    LuaTable tab = new LuaTable();
                                    int restop = ApiLua.lua_gettop(); 
                                    int luaidx = tab.Push();
                                    for ( int ii = 0; ii < selection.Count; ++ii)
                                    {
                                        ApiLua.lua_pushnumber( 1 + ii );
                                        LuaPush_TopLolItem( 1 + selection[ii] );
                                        ApiLua.lua_settable( luaidx );
                                    }
                                    ApiLua.lua_settop( restop );

                                    tab.Push();
                                    ApiLua.lua_call( 2, 0 );
                                }
                            }
                            ApiLua.lua_settop( top );
                        }
                    }
                }

                int colidx = info.Column == null ? -1 : info.Column.ColumnHandle;
                string colname = info.Column == null? "nil" : info.Column.GetCaption();

                int top2 = ApiLua.lua_gettop();
                ApiLua.lua_getglobal( "LuaStartEvent" );
                ApiLua.lua_pushstring( "TopDistOnCellClick" );
                // The row handle is passed here, not the data source index that the preview event
                // uses.
                ApiLua.lua_pushint( info.RowHandle);
                ApiLua.lua_pushint( colidx );
                ApiLua.lua_pushstring( colname );
                ApiLua.lua_call( 4, 0 );
                ApiLua.lua_settop( top2 );
            }
        }

        /// <summary>
        /// For each cell with a column in the row's layout info, stores {caption = value} under the
        /// column handle, with null values stored as "". A null row info leaves rowtab empty.
        /// </summary>
        void FillRowTabLuaTable( GridDataRowInfo ri, ref LuaTable rowtab)
        {
            if(ri != null)
            {
                foreach(GridCellInfo cell in ri.Cells)
                {
                    if( cell.ColumnInfo.Column != null)
                    {
                        int colidx = cell.ColumnInfo.Column.ColumnHandle; 
                        string colname = cell.ColumnInfo.Column.GetCaption();
                        LuaTable valTab = new LuaTable();
                        valTab[colname] = cell.CellValue == null? "" : cell.CellValue;
                        rowtab[colidx] = valTab;
                    }
                }
            }
        }

        /// <summary>
        /// Calls LuaStartEvent("TopDistOnPreviewClick", row, col, lol[row + 1], rowtab,
        /// PreviewColName), six arguments in all. row is a zero-based data source index. Lua is
        /// meant to write the preview path into rowtab under PreviewColName; a string there is
        /// returned, anything else gives "".
        /// </summary>
        string LuaPreviewEvent( int row, int col, LuaTable rowtab)
        {
            string rv = "";
            int top = ApiLua.lua_gettop();
            ApiLua.lua_getglobal( "LuaStartEvent" );
            ApiLua.lua_pushstring( "TopDistOnPreviewClick" );
            ApiLua.lua_pushint( row );
            ApiLua.lua_pushint( col );
            LuaPush_TopLolItem( row + 1 );
            rowtab.Push();
            ApiLua.lua_pushstring( PreviewColName );
            ApiLua.lua_call( 6, 0 );
            ApiLua.lua_settop( top );

            if( ( rowtab[PreviewColName] != null) && ( rowtab[PreviewColName] is string) )
            {
                rv = rowtab[PreviewColName] as string;
            }
            return rv;
        }

        /// <summary>
        /// Used for in-row images. rowtab is filled from the row's layout info when the view info
        /// and the row are found, and otherwise stays empty.
        /// </summary>
        string LuaPreviewEvent( int row, int col)
        {
            LuaTable rowtab = new LuaTable();
            var vi = listaView.GetViewInfo() as GridViewInfo;
            if( vi != null )
            {
                var ri = vi.RowsInfo.FindRow( row ) as GridDataRowInfo;
                FillRowTabLuaTable( ri, ref rowtab );
            }
            return LuaPreviewEvent( row, col, rowtab );
        }

        /// <summary>
        /// Used for the preview button. The hit row's layout info fills rowtab, and the hit row
        /// handle becomes a data source index for the event.
        /// </summary>
        string LuaPreviewEvent( GridHitInfo info)
        {
            LuaTable rowtab = new LuaTable();
            int colidx = info.Column == null ? -1 : info.Column.ColumnHandle;

            GridDataRowInfo di = info.RowInfo as GridDataRowInfo;
            FillRowTabLuaTable( di, ref rowtab );
            return LuaPreviewEvent( listaView.GetDataSourceRowIndex( info.RowHandle ), colidx, rowtab );
        }

        /// <summary>
        /// A non-empty path opens a preview window, modal in CAD and modeless outside it. An empty
        /// path shows a message box instead.
        /// </summary>
        private void repoItemEdit_ButtonClick( object sender, ButtonPressedEventArgs e )
        {
            Point pt = listaView.GridControl.PointToClient( Control.MousePosition );
            GridHitInfo info = listaView.CalcHitInfo( pt );
            if ( info.InRow || info.InRowCell )
            {
                var path = LuaPreviewEvent( info );
                if ( !string.IsNullOrEmpty( path ) )
                {
                    var frm = new TopDistNetPreview( path );
                    frm.Text = PreviewColName;
                    if ( _inCAD )
                    {
                        frm.ShowDialog();
                    }
                    else
                    {
                        frm.Show();
                    }
                }
                else
                {
                    MessageBox.Show( "Nessuna Anteprima" );
                }
            }
        }

        /// <summary>
        /// Editors open only on the preview column and only in button mode, so data cells stay
        /// read-only and the preview button can be pressed. In picture mode no editor opens at all.
        /// </summary>
        private void listaView_ShowingEditor( object sender, CancelEventArgs e)
        {
            GridView gv = sender as GridView;
            if ( gv.FocusedColumn != gv.Columns[PreviewColName] || PreviewInRow)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs only when the preview column asks for data in picture mode. The path comes from Lua
        /// for each row and the image is loaded once per path. A missing file or a load failure
        /// caches null, so that path is not read again.
        /// </summary>
        private void listaView_CustomUnboundColumnData( object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            if( e.Column.FieldName == PreviewColName && e.IsGetData && PreviewInRow)
            {
                var val = LuaPreviewEvent(e.ListSourceRowIndex, e.Column.ColumnHandle);
                
                if( !lImages.ContainsKey( val ) )
                {
                    Image im = null;
                    try
                    {
                        if( System.IO.File.Exists( val ) )
                        {
                            im = Image.FromFile( val );
                        }
                    }
                    catch
                    {
                    }

                    lImages.Add( val, im );
                }
                e.Value = lImages[val];
            }
        }

        /// <summary>
        /// Passes the filter combo's entries and the current expression to AdvancedFilterForm. On
        /// OK the combo turns dark gray, the new expression is stored in Lua,
        /// TOPDIST.onFilterSelect runs with the custom flag so the expression is kept, and the list
        /// is refilled.
        /// </summary>
        private void sbAdvancedFilter_Click( object sender, EventArgs e )
        {
            var filterList = new List<string>();
            foreach (  var flt in cbxFiltro.Properties.Items )
            {
                // The cast holds because AddFilter only adds strings.
                filterList.Add( (string)flt );
            }

            var filterComposition = GetFilterExpression();
            var dlg = new AdvancedFilterForm( filterList, filterComposition );
            if( dlg.ShowDialog() == DialogResult.OK)
            {
                cbxFiltro.BackColor = System.Drawing.Color.DarkGray;
                filterComposition = dlg.GetFilterComposition();

                SetFilterExpression( filterComposition );
                OnFiltroChange(true);
                FillLista();
            }
        }
        
        /// <summary>
        /// Runs a Lua statement that drops the hidden-row list, so Lua no longer receives any rows
        /// hidden by the grid filter.
        /// </summary>
        private void ClearLolRowFilter()
        {
            ApiLua.lua_dostring( "TOPDIST.lolHiddenRows = nil" );
        }

        /// <summary>
        /// Returns the column 0 value, the row id as text, of every row in the bound DataView
        /// whatever the grid filter, or null when there is no DataView.
        /// </summary>
        private List< string > GetAllLolRowIds( GridView gv)
        {
            DataView dv = gv.DataSource as DataView;
            if( dv == null )
            {
                return null;
            }
            return dv.Cast<DataRowView>().Select( drv => (string)drv[0] ).ToList();
        }
        
        /// <summary>
        /// Returns the row ids of the rows that pass the grid's current filter, in their filtered
        /// and sorted order.
        /// </summary>
        private List< string > GetFilteredLolRowIds( GridView gv)
        {
            DataView dv = gv.DataSource as DataView;
            if ( dv == null )
            {
                return null;
            }

            return gv.DataController.GetAllFilteredAndSortedRows().Cast<DataRowView>().Select( filteredRow => (string)filteredRow[0] ).ToList();
        }
        
        /// <summary>
        /// The rows to hide are all ids minus the filtered ids; Except also drops duplicates. For
        /// example, all {1,2,3,4} with filtered {2,4} gives {1,3}. TOPDIST.lolHiddenRows is then
        /// recreated as a new table, and each id that parses as an integer is inserted. When
        /// nothing is hidden, the method returns before touching Lua.
        /// </summary>
        private void ApplyLolRowFilter( GridView gv)
        {
            DataView dv = gv.DataSource as DataView;
            if ( dv == null )
            {
                return;
            }    
                
            var all = GetAllLolRowIds( gv );
            var filtered = GetFilteredLolRowIds( gv );
            var toBeHidden = all.Except(filtered).ToList();

            if ( toBeHidden.Count == 0 )
            {
                return;
            }

            ApiLua.lua_dostring( "TOPDIST.lolHiddenRows = {}" );
            int top = ApiLua.lua_gettop();
            if ( ApiLua.lua_getglobalmulti( "TOPDIST.lolHiddenRows" ) )
            {
                if ( ApiLua.lua_istable( -1 ) )
                {
                    LuaTable tab = (LuaTable)ApiLua.lua_tonetobj(-1);
                    foreach(var idstr in toBeHidden )
                    {
                        int id;
                        if( Int32.TryParse( idstr, out id ) )
                        {
                            tab.Insert( id );
                        }
                    }
                }
            }
            ApiLua.lua_settop( top );
        }

        /// <summary>
        /// An empty or disabled column filter clears the hidden-row list in Lua; any other filter
        /// change rebuilds it from the rows the filter removes.
        /// </summary>
        private void listaView_ColumnFilterChanged( object sender, EventArgs e)
        {
            GridView gv = (GridView)sender;
            if ( gv.ActiveFilterString == string.Empty || !gv.ActiveFilterEnabled)
            {
                ClearLolRowFilter();
            }
            else
            {
                ApplyLolRowFilter( gv );
            }
        }

        /// <summary>
        /// Paints the cells of the grid column found under "0", the field InsertColumn creates for
        /// id 0, in dark gray; every other column keeps its normal look.
        /// </summary>
        private void listaView_RowCellStyle( object sender, RowCellStyleEventArgs e)
        {
            GridView gv = (GridView)sender;

            if( e.Column != gv.Columns["0"] )
            {
                return;
            }
            e.Appearance.BackColor = Color.DarkGray;
        }
    }
}
