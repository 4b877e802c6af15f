// Stands in for DevExpress.XtraGrid.Views (Base, Grid, Grid.ViewInfo), XtraGrid.Menu and XtraGrid.Localization:
// the grid view drives the DataGridView of its GridControl.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedCell, ShowForFocusedRow, ShowOnlyInEditor }
    public enum GridAnimationType { Default, AnimateAllContent, AnimateFocusedItem, NeverAnimate }

    public class BaseView : Component, ISupportInitialize
    {
        GridControl _grid;
        public string Name { get; set; } = "";
        public GridControl GridControl { get => _grid; set { _grid = value; Attach(); } }
        public object DataSource => _grid?.DataSource;
        public string ViewCaption { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public bool IsEditing => ActiveEditor != null;
        public BaseEdit ActiveEditor { get; protected set; }
        public virtual void Bind() { }
        protected virtual void Attach() { }
        public virtual void RefreshData() => Bind();
        public void BeginInit() { }
        public void EndInit() { Bind(); }
        public BaseHitInfo CalcHitInfo(Point pt) => CalcHitInfoCore(pt);
        protected virtual BaseHitInfo CalcHitInfoCore(Point pt) => null;
        public virtual BaseViewInfo GetViewInfo() => null;
        public virtual object GetRow(int rowHandle) => null;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event KeyEventHandler KeyDown;
        protected void RaiseClick(EventArgs e) => Click?.Invoke(this, e);
        protected void RaiseDoubleClick(EventArgs e) => DoubleClick?.Invoke(this, e);
        protected void RaiseMouseDown(MouseEventArgs e) => MouseDown?.Invoke(this, e);
        protected void RaiseMouseUp(MouseEventArgs e) => MouseUp?.Invoke(this, e);
        protected void RaiseKeyDown(KeyEventArgs e) => KeyDown?.Invoke(this, e);
    }

    public enum BorderStyles { Default, NoBorder, Simple, Flat }

    public class BaseHitInfo { }
    public class BaseViewInfo { }

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class ColumnEventArgs : EventArgs
    {
        public ColumnEventArgs(GridColumn column) { Column = column; }
        public GridColumn Column { get; }
    }
    public delegate void ColumnEventHandler(object sender, ColumnEventArgs e);

    public class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object row, object value, bool isGetData)
        { Column = column; ListSourceRowIndex = listSourceRowIndex; Row = row; Value = value; IsGetData = isGetData; }
        public GridColumn Column { get; }
        public int ListSourceRowIndex { get; }
        public object Row { get; }
        public object Value { get; set; }
        public bool IsGetData { get; }
        public bool IsSetData => !IsGetData;
    }
    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle; }
        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class CustomDrawEventArgs : EventArgs
    {
        public CustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance) { Cache = cache; Bounds = bounds; Appearance = appearance; }
        public GraphicsCache Cache { get; }
        public Graphics Graphics => Cache.Graphics;
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; }
        public bool Handled { get; set; }
    }

    public class RowCellCustomDrawEventArgs : CustomDrawEventArgs
    {
        public RowCellCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, object value, string displayText)
            : base(cache, bounds, appearance) { RowHandle = rowHandle; Column = column; CellValue = value; DisplayText = displayText; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public string DisplayText { get; set; }
    }
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public class CellValueChangingEventArgs : CellValueChangedEventArgs
    {
        public CellValueChangingEventArgs(int rowHandle, GridColumn column, object value) : base(rowHandle, column, value) { }
    }
    public delegate void CellValueChangingEventHandler(object sender, CellValueChangedEventArgs e);

    public class DataController
    {
        readonly GridView _view;
        internal DataController(GridView view) { _view = view; }
        /// <summary>The data rows in the order the grid shows them.</summary>
        public IList GetAllFilteredAndSortedRows()
        {
            // The rows come in plain list order, because this stub never filters or sorts them,
            // whereas DevExpress returns them in the filtered and sorted order the view shows.
            var list = new ArrayList();
            for (int i = 0; i < _view.DataRowCount; i++) list.Add(_view.GetRow(i));
            return list;
        }
        public int ListSourceRowCount => _view.DataRowCount;
    }

    public class ColumnView : BaseView
    {
        public ColumnView() { Columns = new GridColumnCollection { View = this as GridView }; }
        public GridColumnCollection Columns { get; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Views.Base;

    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum GridEditingMode { Default, Inplace, EditForm, EditFormInplace, EditFormInplaceHideCurrentRow }
    public enum GridMenuType { User, Summary, Column, Group, Row, AutoFilter }
    public enum NewItemRowPosition { None, Top, Bottom }

    /// <summary>
    /// Of these view options, Bind passes only ShowIndicator, ShowColumnHeaders and ColumnAutoWidth
    /// on to the DataGridView. The others are only stored and change nothing in this stub, whereas
    /// DevExpress acts on them, for example by showing the group panel or the footer.
    /// </summary>
    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowHorizontalLines2 { get; set; } = true;
        public DefaultBoolean ShowHorizontalLines { get; set; }
        public DefaultBoolean ShowVerticalLines { get; set; }
        public bool ShowFooter { get; set; }
        public bool ShowDetailButtons { get; set; } = true;
        public bool ColumnAutoWidth { get; set; } = true;
        public bool RowAutoHeight { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public GridAnimationType AnimationType { get; set; }
        public NewItemRowPosition NewItemRowPosition { get; set; }
        public DefaultBoolean ShowButtonMode2 { get; set; }
        public bool ShowGroupedColumns { get; set; }
    }
    /// <summary>
    /// Only MultiSelect reaches the grid, in Bind. MultiSelectMode and the appearance switches are
    /// only stored here, while DevExpress uses them for check-box or cell selection and for how the
    /// focused cell and row look.
    /// </summary>
    public class GridOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
        public GridMultiSelectMode MultiSelectMode { get; set; }
    }
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }
    /// <summary>
    /// Bind uses AllowRowSizing and AllowColumnMoving, and ShowMenu uses AllowSort. AllowFilter,
    /// AllowColumnResizing, AllowGroup and AllowQuickHideColumns are only stored here, unlike
    /// DevExpress, which enforces them.
    /// </summary>
    public class GridOptionsCustomization
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowRowSizing { get; set; }
        public bool AllowSort { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
    }
    /// <summary>
    /// Editable, ReadOnly and AutoPopulateColumns take effect here. AllowAddRows, AllowDeleteRows,
    /// EditingMode, AllowIncrementalSearch and AutoExpandAllGroups are only stored, so no edit
    /// form, incremental search or automatic group expansion ever appears in this stub.
    /// </summary>
    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public GridEditingMode EditingMode { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public bool AutoExpandAllGroups { get; set; }
    }
    /// <summary>
    /// The detail, filter, menu, edit-form and find options from here on are only stored, and
    /// nothing in this stub reads them, whereas DevExpress acts on each of them.
    /// </summary>
    public class GridOptionsDetail
    {
        public bool EnableMasterViewMode { get; set; } = true;
        public bool ShowDetailTabs { get; set; } = true;
    }
    public class GridOptionsFilter
    {
        public bool AllowFilterEditor { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
        public bool AllowFilterIncrementalSearch { get; set; } = true;
        public bool AllowMultiSelectInCheckedFilterPopup { get; set; } = true;
    }
    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
    }
    public class GridOptionsEditForm
    {
        public DefaultBoolean ShowUpdateCancelPanel { get; set; }
        public Control CustomEditFormLayout { get; set; }
    }
    public class GridOptionsFind
    {
        public bool AlwaysVisible { get; set; }
    }

    /// <summary>
    /// Bind reads only HeaderPanel.TextOptions.HAlignment, and only its Center value. The other
    /// appearances, and the whole of AppearancePrint, do not affect painting here as they would in
    /// DevExpress.
    /// </summary>
    public class GridViewAppearances
    {
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
    }

    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, object cellValue, AppearanceObject appearance) { RowHandle = rowHandle; Column = column; CellValue = cellValue; Appearance = appearance; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public AppearanceObject Appearance { get; }
    }
    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle, AppearanceObject appearance) { RowHandle = rowHandle; Appearance = appearance; }
        public int RowHandle { get; }
        public AppearanceObject Appearance { get; }
        public bool HighPriority { get; set; }
    }
    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem item) { RowHandle = rowHandle; Column = column; RepositoryItem = item; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public RepositoryItem RepositoryItem { get; set; }
    }
    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridViewMenu menu, GridHitInfo hitInfo, Point point) { Menu = menu; HitInfo = hitInfo; Point = point; MenuType = menu?.MenuType ?? GridMenuType.User; }
        public GridViewMenu Menu { get; set; }
        public GridHitInfo HitInfo { get; }
        public Point Point { get; }
        public GridMenuType MenuType { get; }
        public bool Allow { get; set; } = true;
    }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    /// <summary>
    /// The grid view: binds columns to the data source, raises the style and value events, and edits a cell
    /// through an editor from the column's repository item laid over the cell (ShowingEditor, CustomRowCellEdit,
    /// ShownEditor, CellValueChanging, CellValueChanged, HiddenEditor, in that order).
    /// </summary>
    public class GridView : ColumnView
    {
        public const int InvalidRowHandle = -2147483648;
        public const int NewItemRowHandle = -2147483647;
        int _focusedRow = InvalidRowHandle;
        bool _binding;
        int _editRow = InvalidRowHandle;
        GridColumn _editColumn;
        readonly RepositoryItemTextEdit _defaultText = new RepositoryItemTextEdit();
        readonly RepositoryItemCheckEdit _defaultCheck = new RepositoryItemCheckEdit();

        public GridView() { DataController = new DataController(this); }
        public GridView(GridControl grid) : this() { GridControl = grid; }

        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsEditForm OptionsEditForm { get; } = new GridOptionsEditForm();
        public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridViewAppearances AppearancePrint { get; } = new GridViewAppearances();
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public string GroupFormat { get; set; }
        public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();
        public int GroupCount { get; set; }
        public int DetailHeight { get; set; } = 350;
        public int RowHeight { get; set; } = -1;
        /// <summary>
        /// This filter string is only stored. Bind shows every list row, so neither it nor SortInfo
        /// changes which rows appear or their order, unlike DevExpress, which filters and sorts the
        /// view.
        /// </summary>
        public string ActiveFilterString { get; set; } = "";
        public bool ActiveFilterEnabled { get; set; } = true;
        public DataController DataController { get; }
        public Image ViewCaptionImage { get; set; }

        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event CustomRowCellEditEventHandler CustomRowCellEditForEditing;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event RowCellStyleEventHandler RowCellStyle;
        public event RowStyleEventHandler RowStyle;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event ColumnEventHandler ColumnWidthChanged;
        public event ColumnEventHandler ColumnFilterChanged2;
        public event EventHandler ColumnFilterChanged;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event EventHandler SelectionChanged;

        DataGridView Grid => GridControl?.Grid;

        // ------------------------------------------------ data

        IList List
        {
            get
            {
                var ds = GridControl?.DataSource;
                if (ds is IListSource ls) ds = ls.GetList();
                return ds as IList;
            }
        }
        PropertyDescriptorCollection ItemProperties
        {
            get
            {
                var list = List;
                if (list is ITypedList tl) return tl.GetItemProperties(null);
                if (list != null && list.Count > 0 && list[0] != null) return TypeDescriptor.GetProperties(list[0]);
                var t = list?.GetType().GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>))?.GetGenericArguments()[0];
                return t != null ? TypeDescriptor.GetProperties(t) : PropertyDescriptorCollection.Empty;
            }
        }

        // A row made by AddNewRow stays pending under NewItemRowHandle, outside DataRowCount, until it is committed.
        int _pendingIndex = -1;
        int ListCount => List?.Count ?? 0;
        public int DataRowCount => ListCount - (_pendingIndex >= 0 ? 1 : 0);
        public int RowCount => ListCount;
        int IndexOf(int rowHandle) => rowHandle == NewItemRowHandle ? _pendingIndex : rowHandle;
        /// <summary>Ends the edit of the pending new row, which then counts as a data row.</summary>
        void CommitNewRow()
        {
            if (_pendingIndex < 0) return;
            if (_pendingIndex < ListCount && List[_pendingIndex] is IEditableObject eo) eo.EndEdit();
            _pendingIndex = -1;
        }
        public bool IsValidRowHandle(int rowHandle) => IndexOf(rowHandle) >= 0 && IndexOf(rowHandle) < ListCount;
        public bool IsDataRow(int rowHandle) => IsValidRowHandle(rowHandle);
        /// <summary>
        /// There are no group rows in this stub, so this is always false, whereas DevExpress builds
        /// group rows with negative handles once columns are grouped.
        /// </summary>
        public bool IsGroupRow(int rowHandle) => false;
        public bool IsNewItemRow(int rowHandle) => rowHandle == NewItemRowHandle;
        public int GetDataSourceRowIndex(int rowHandle) => IndexOf(rowHandle);
        public int GetRowHandle(int dataSourceIndex) => dataSourceIndex == _pendingIndex && _pendingIndex >= 0 ? NewItemRowHandle : dataSourceIndex;
        public int GetFocusedDataSourceRowIndex() => GetDataSourceRowIndex(FocusedRowHandle);
        public override object GetRow(int rowHandle) => IsValidRowHandle(rowHandle) ? List[IndexOf(rowHandle)] : null;
        public object GetFocusedRow() => GetRow(FocusedRowHandle);
        public DataRow GetDataRow(int rowHandle) => (GetRow(rowHandle) as DataRowView)?.Row;
        public DataRow GetFocusedDataRow() => GetDataRow(FocusedRowHandle);

        public object GetRowCellValue(int rowHandle, string fieldName) => GetRowCellValue(rowHandle, Columns[fieldName] ?? new GridColumn { FieldName = fieldName });
        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            var row = GetRow(rowHandle);
            if (row == null || column == null) return null;
            var pd = ItemProperties.Find(column.FieldName, true);
            // A DBNull field comes back as null here, whereas DevExpress returns DBNull.Value for
            // an empty field of a DataTable source.
            if (pd != null) { var v = pd.GetValue(row); return v is DBNull ? null : v; }
            var e = new CustomColumnDataEventArgs(column, IndexOf(rowHandle), row, null, true);
            CustomUnboundColumnData?.Invoke(this, e);
            return e.Value;
        }
        public string GetRowCellDisplayText(int rowHandle, GridColumn column) => column?.RealColumnEdit?.FormatValue(GetRowCellValue(rowHandle, column)) ?? "";
        public string GetRowCellDisplayText(int rowHandle, string fieldName) => GetRowCellDisplayText(rowHandle, Columns[fieldName]);
        public object GetFocusedRowCellValue(string fieldName) => GetRowCellValue(FocusedRowHandle, fieldName);
        public object GetFocusedRowCellValue(GridColumn column) => GetRowCellValue(FocusedRowHandle, column);
        public string GetFocusedDisplayText() => GetRowCellDisplayText(FocusedRowHandle, FocusedColumn);

        public void SetRowCellValue(int rowHandle, string fieldName, object value) => SetRowCellValue(rowHandle, Columns[fieldName] ?? new GridColumn { FieldName = fieldName }, value);
        /// <summary>Writes the value into the data row (or through CustomUnboundColumnData) and raises CellValueChanged.</summary>
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            var row = GetRow(rowHandle);
            if (row == null || column == null) return;
            var pd = ItemProperties.Find(column.FieldName, true);
            if (pd != null)
            {
                if (value != null && !(value is DBNull) && !pd.PropertyType.IsInstanceOfType(value) && pd.PropertyType != typeof(object))
                {
                    var t = Nullable.GetUnderlyingType(pd.PropertyType) ?? pd.PropertyType;
                    value = value is string s && s.Length == 0 && t != typeof(string) ? (object)DBNull.Value : Convert.ChangeType(value, t);
                }
                pd.SetValue(row, value ?? (row is DataRowView ? DBNull.Value : null));
                (row as DataRowView)?.EndEdit();
            }
            else CustomUnboundColumnData?.Invoke(this, new CustomColumnDataEventArgs(column, IndexOf(rowHandle), row, value, false));
            RefreshRow(rowHandle);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
        }
        public void SetFocusedRowCellValue(string fieldName, object value) => SetRowCellValue(FocusedRowHandle, fieldName, value);

        public void AddNewRow()
        {
            CommitNewRow();
            var list = List;
            if (list is DataView dv) dv.AddNew();
            else if (list is IBindingList bl && bl.AllowNew) bl.AddNew();
            else return;
            _pendingIndex = ListCount - 1;
            Bind();
            _focusedRow = NewItemRowHandle;
        }
        public void DeleteRow(int rowHandle) { if (IsValidRowHandle(rowHandle)) { if (IndexOf(rowHandle) == _pendingIndex) _pendingIndex = -1; List.RemoveAt(IndexOf(rowHandle)); Bind(); } }
        public void DeleteSelectedRows()
        {
            foreach (var h in GetSelectedRows().OrderByDescending(h => h)) List.RemoveAt(h);
            Bind();
        }

        // ------------------------------------------------ focus and selection

        public int FocusedRowHandle
        {
            get => _focusedRow == NewItemRowHandle ? _focusedRow : Grid?.CurrentCell != null ? GetRowHandle(Grid.CurrentCell.RowIndex) : _focusedRow;
            set
            {
                var prev = FocusedRowHandle;
                if (value != NewItemRowHandle) CommitNewRow();
                _focusedRow = value;
                if (Grid != null && IsValidRowHandle(value) && Grid.Rows.Count > value)
                {
                    var col = Grid.CurrentCell?.ColumnIndex ?? FirstVisibleColumnIndex();
                    if (col >= 0) Grid.CurrentCell = Grid.Rows[value].Cells[col];
                    Grid.Rows[value].Selected = true;
                }
                if (prev != value) FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, value));
            }
        }
        int FirstVisibleColumnIndex() { foreach (DataGridViewColumn c in Grid.Columns) if (c.Visible) return c.Index; return -1; }
        public GridColumn FocusedColumn
        {
            get => Grid?.CurrentCell != null ? Grid.Columns[Grid.CurrentCell.ColumnIndex].Tag as GridColumn : null;
            set { var dc = DgvColumn(value); if (dc != null && IsValidRowHandle(FocusedRowHandle)) Grid.CurrentCell = Grid.Rows[FocusedRowHandle].Cells[dc.Index]; }
        }
        public int SelectedRowsCount => GetSelectedRows().Length;
        public int[] GetSelectedRows()
        {
            if (Grid == null) return new int[0];
            var rows = Grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).ToList();
            if (rows.Count == 0 && IsValidRowHandle(FocusedRowHandle)) rows.Add(FocusedRowHandle);
            rows.Sort();
            return rows.ToArray();
        }
        public bool IsRowSelected(int rowHandle) => GetSelectedRows().Contains(rowHandle);
        public void SelectRow(int rowHandle) { if (Grid != null && rowHandle >= 0 && rowHandle < Grid.Rows.Count) Grid.Rows[rowHandle].Selected = true; }
        public void UnselectRow(int rowHandle) { if (Grid != null && rowHandle >= 0 && rowHandle < Grid.Rows.Count) Grid.Rows[rowHandle].Selected = false; }
        public void SelectAll() => Grid?.SelectAll();
        public void ClearSelection() => Grid?.ClearSelection();
        public void MoveFirst() => FocusedRowHandle = 0;
        public void MoveLast() => FocusedRowHandle = DataRowCount - 1;

        // ------------------------------------------------ grouping, kept flat

        public void ExpandAllGroups() { }
        /// <summary>
        /// Grouping is not carried out in this stub, so these group methods do nothing,
        /// GetRowExpanded always gives true, and a group row's display text is always empty.
        /// </summary>
        public void CollapseAllGroups() { }
        public void ExpandGroupRow(int rowHandle) { }
        public void CollapseGroupRow(int rowHandle) { }
        public bool GetRowExpanded(int rowHandle) => true;
        public string GetGroupRowDisplayText(int rowHandle) => "";
        public void ClearGrouping() { foreach (GridColumn c in Columns) c.GroupIndex = -1; }
        public void ClearColumnsFilter() => ActiveFilterString = "";
        public void ClearSorting() => SortInfo.Clear();

        /// <summary>
        /// This is a single flag rather than a counter, so nested calls are not balanced and the
        /// first EndUpdate rebinds, unlike DevExpress, which counts nested BeginUpdate calls.
        /// </summary>
        public void BeginUpdate() => _binding = true;
        public void EndUpdate() { _binding = false; Bind(); }
        public void BeginDataUpdate() => BeginUpdate();
        public void EndDataUpdate() => EndUpdate();
        public void BeginSort() { }
        public void EndSort() { }
        public void LayoutChanged() => Grid?.Invalidate();
        public void RefreshRow(int rowHandle) { var i = IndexOf(rowHandle); if (Grid != null && i >= 0 && i < Grid.Rows.Count) Grid.InvalidateRow(i); }
        public void InvalidateRow(int rowHandle) => RefreshRow(rowHandle);
        public void BestFitColumns() => Grid?.AutoResizeColumns();
        public void PopulateColumns() { Columns.Clear(); AutoPopulate(); }

        // ------------------------------------------------ binding

        void AutoPopulate()
        {
            foreach (PropertyDescriptor pd in ItemProperties)
            {
                if (Columns[pd.Name] != null) continue;
                var c = new GridColumn { FieldName = pd.Name, Name = "col" + pd.Name, View = this };
                var caption = (List as DataView)?.Table.Columns[pd.Name]?.Caption;
                if (!string.IsNullOrEmpty(caption)) c.Caption = caption;
                c.ColumnType = pd.PropertyType;
                ((IList)Columns).Add(c);
                c.VisibleIndex = Columns.Count - 1;
                c.Visible = true;
            }
        }

        /// <summary>Builds the DataGridView's columns and rows from the columns and the data source.</summary>
        public override void Bind()
        {
            var grid = Grid;
            if (grid == null || _binding) return;
            _binding = true;
            try
            {
                if (OptionsBehavior.AutoPopulateColumns && Columns.Count == 0) AutoPopulate();
                grid.RowHeadersVisible = OptionsView.ShowIndicator;
                grid.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
                grid.MultiSelect = OptionsSelection.MultiSelect;
                grid.AllowUserToResizeRows = OptionsCustomization.AllowRowSizing;
                grid.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
                grid.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
                grid.Columns.Clear();
                var props = ItemProperties;
                foreach (var c in Columns.Cast<GridColumn>().Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
                {
                    var pd = props.Find(c.FieldName, true);
                    if (pd != null) c.ColumnType = pd.PropertyType;
                    DataGridViewColumn dc = c.ColumnEdit is RepositoryItemCheckEdit || (c.ColumnEdit == null && c.ColumnType == typeof(bool))
                        ? (DataGridViewColumn)new DataGridViewCheckBoxColumn()
                        : c.ColumnEdit is RepositoryItemPictureEdit ? new DataGridViewImageColumn() : new DataGridViewTextBoxColumn();
                    dc.Name = c.Name.Length > 0 ? c.Name : c.FieldName;
                    dc.HeaderText = c.OptionsColumn.ShowCaption ? c.Caption : "";
                    dc.Tag = c;
                    // Clicking a header never sorts in this stub, whereas DevExpress sorts by a
                    // header click when AllowSort is set.
                    dc.SortMode = DataGridViewColumnSortMode.NotSortable;
                    dc.MinimumWidth = Math.Max(2, c.MinWidth);
                    if (c.OptionsColumn.FixedWidth) { dc.AutoSizeMode = DataGridViewAutoSizeColumnMode.None; dc.Width = c.Width; }
                    else dc.FillWeight = Math.Max(1, c.Width);
                    if (c.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Center) dc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    if (c.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Far) dc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    if (dc is DataGridViewCheckBoxColumn cc && c.ColumnEdit is RepositoryItemCheckEdit ce) { cc.TrueValue = ce.ValueChecked; cc.FalseValue = ce.ValueUnchecked; }
                    grid.Columns.Add(dc);
                }
                if (Appearance.HeaderPanel.TextOptions.HAlignment == HorzAlignment.Center)
                    grid.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                grid.VirtualMode = true;
                grid.RowCount = 0;
                grid.RowCount = ListCount;
            }
            finally { _binding = false; }
        }

        DataGridViewColumn DgvColumn(GridColumn c) => Grid?.Columns.Cast<DataGridViewColumn>().FirstOrDefault(d => d.Tag == c);

        protected override void Attach()
        {
            var grid = Grid;
            if (grid == null) return;
            grid.CellValueNeeded += (s, e) =>
            {
                var col = grid.Columns[e.ColumnIndex].Tag as GridColumn;
                var v = GetRowCellValue(e.RowIndex, col);
                e.Value = grid.Columns[e.ColumnIndex] is DataGridViewTextBoxColumn ? (object)(col.ColumnEdit ?? col.RealColumnEdit).FormatValue(v) : v;
            };
            grid.CellFormatting += (s, e) =>
            {
                if (e.RowIndex < 0) return;
                var col = grid.Columns[e.ColumnIndex].Tag as GridColumn;
                var ap = new AppearanceObject();
                // RowStyle is raised for every cell here, not once for each row as in DevExpress.
                // Its handlers and RowCellStyle's then share one AppearanceObject, so a cell
                // handler sees the row handler's colours.
                RowStyle?.Invoke(this, new RowStyleEventArgs(e.RowIndex, ap));
                RowCellStyle?.Invoke(this, new RowCellStyleEventArgs(e.RowIndex, col, GetRowCellValue(e.RowIndex, col), ap));
                if (ap.Options.UseBackColor || !ap.BackColor.IsEmpty) e.CellStyle.BackColor = ap.BackColor;
                if (ap.Options.UseForeColor || !ap.ForeColor.IsEmpty) e.CellStyle.ForeColor = ap.ForeColor;
                if (ap.Options.UseFont) e.CellStyle.Font = ap.Font;
            };
            grid.CellPainting += (s, e) =>
            {
                if (CustomDrawCell == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;
                var col = grid.Columns[e.ColumnIndex].Tag as GridColumn;
                var ap = new AppearanceObject { Font = e.CellStyle.Font, ForeColor = e.CellStyle.ForeColor, BackColor = e.CellStyle.BackColor };
                var a = new RowCellCustomDrawEventArgs(new GraphicsCache(e.Graphics), e.CellBounds, ap, e.RowIndex, col, GetRowCellValue(e.RowIndex, col), e.FormattedValue?.ToString());
                CustomDrawCell(this, a);
                e.Handled = a.Handled;
            };
            grid.CellClick += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex >= 0) { if (e.RowIndex != _pendingIndex) CommitNewRow(); _focusedRow = GetRowHandle(e.RowIndex); ShowEditor(); } };
            grid.CurrentCellChanged += (s, e) =>
            {
                var now = grid.CurrentCell?.RowIndex ?? InvalidRowHandle;
                if (now != _focusedRow) { var prev = _focusedRow; _focusedRow = now; FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, now)); }
            };
            grid.SelectionChanged += (s, e) => SelectionChanged?.Invoke(this, EventArgs.Empty);
            grid.ColumnWidthChanged += (s, e) => { if (!_binding && e.Column.Tag is GridColumn c) ColumnWidthChanged?.Invoke(this, new ColumnEventArgs(c)); };
            grid.Click += (s, e) => RaiseClick(e);
            grid.DoubleClick += (s, e) => RaiseDoubleClick(e);
            grid.KeyDown += (s, e) => { RaiseKeyDown(e); if (!e.Handled && e.KeyCode == Keys.F2) ShowEditor(); };
            grid.MouseUp += (s, e) => { RaiseMouseUp(e); if (e.Button == MouseButtons.Right) ShowMenu(e.Location); };
            grid.MouseDown += (s, e) => { CloseEditor(); RaiseMouseDown(e); };
            grid.Scroll += (s, e) => CloseEditor();
        }

        // ------------------------------------------------ editing

        internal RepositoryItem DefaultEditor(GridColumn c) => c.ColumnType == typeof(bool) ? (RepositoryItem)_defaultCheck : _defaultText;

        /// <summary>Opens the editor of the focused cell, unless the view, the column or a ShowingEditor handler forbids it.</summary>
        public void ShowEditor()
        {
            var grid = Grid;
            var col = FocusedColumn;
            var row = FocusedRowHandle;
            if (grid == null || col == null || !IsValidRowHandle(row) || ActiveEditor != null) return;
            if (!OptionsBehavior.Editable || OptionsBehavior.ReadOnly || !col.OptionsColumn.AllowEdit) return;
            var cancel = new CancelEventArgs();
            ShowingEditor?.Invoke(this, cancel);
            if (cancel.Cancel) return;
            var args = new CustomRowCellEditEventArgs(row, col, col.RealColumnEdit);
            // CustomRowCellEdit is raised only when an editor opens, so the item a handler chooses
            // is never used to paint cells, whereas DevExpress also uses it for display.
            CustomRowCellEdit?.Invoke(this, args);
            CustomRowCellEditForEditing?.Invoke(this, args);
            var editor = args.RepositoryItem.CreateEditorWithSettings();
            if (col.OptionsColumn.ReadOnly) editor.Properties.ReadOnly = true;
            editor.EditValue = GetRowCellValue(row, col);
            editor.IsModified = false;
            var dc = DgvColumn(col);
            editor.Bounds = grid.GetCellDisplayRectangle(dc.Index, IndexOf(row), false);
            GridControl.Controls.Add(editor);
            editor.BringToFront();
            _editRow = row; _editColumn = col;
            ActiveEditor = editor;
            editor.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) { CloseEditor(); e.Handled = true; }
                else if (e.KeyCode == Keys.Escape) { HideEditor(); e.Handled = true; }
            };
            editor.Leave += (s, e) => CloseEditor();
            editor.Focus();
            ShownEditor?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Writes a changed editor value to the cell, then hides the editor.</summary>
        public void CloseEditor()
        {
            var editor = ActiveEditor;
            if (editor == null) return;
            if (editor.IsModified && !editor.Properties.ReadOnly)
            {
                var value = editor.EditValue;
                // CellValueChanging is raised once, just before the value is written when the
                // editor closes, whereas DevExpress raises it while the user is still changing the
                // editor's value.
                CellValueChanging?.Invoke(this, new CellValueChangingEventArgs(_editRow, _editColumn, value));
                SetRowCellValue(_editRow, _editColumn, value);
            }
            HideEditor();
        }
        public bool PostEditor() { CloseEditor(); return true; }
        public void HideEditor()
        {
            var editor = ActiveEditor;
            if (editor == null) return;
            ActiveEditor = null;
            GridControl.Controls.Remove(editor);
            HiddenEditor?.Invoke(this, EventArgs.Empty);
            editor.Dispose();
            Grid?.Focus();
        }
        public bool UpdateCurrentRow() { CloseEditor(); CommitNewRow(); return true; }

        // ------------------------------------------------ hit test, view info, menus

        public new GridHitInfo CalcHitInfo(Point pt)
        {
            var info = new GridHitInfo { HitPoint = pt };
            var grid = Grid;
            if (grid == null) return info;
            var gp = grid.PointToClient(GridControl.PointToScreen(pt));
            var h = grid.HitTest(gp.X, gp.Y);
            if (h.ColumnIndex >= 0) info.Column = grid.Columns[h.ColumnIndex].Tag as GridColumn;
            if (h.Type == DataGridViewHitTestType.Cell) { info.HitTest = GridHitTest.RowCell; info.RowHandle = GetRowHandle(h.RowIndex); }
            else if (h.Type == DataGridViewHitTestType.RowHeader) { info.HitTest = GridHitTest.RowIndicator; info.RowHandle = h.RowIndex; }
            else if (h.Type == DataGridViewHitTestType.ColumnHeader) info.HitTest = GridHitTest.Column;
            else info.HitTest = GridHitTest.EmptyRow;
            if (info.RowHandle >= 0) info.RowInfo = ((GridViewInfo)GetViewInfo()).RowsInfo.FindRow(info.RowHandle);
            return info;
        }
        protected override BaseHitInfo CalcHitInfoCore(Point pt) => CalcHitInfo(pt);

        /// <summary>The rows on screen with their cells.</summary>
        public override BaseViewInfo GetViewInfo()
        {
            var vi = new GridViewInfo();
            var grid = Grid;
            if (grid == null) return vi;
            foreach (DataGridViewRow r in grid.Rows)
            {
                if (!r.Displayed) continue;
                var ri = new GridDataRowInfo { RowHandle = r.Index };
                foreach (DataGridViewColumn c in grid.Columns)
                    ri.Cells.Add(new GridCellInfo { ColumnInfo = new GridColumnInfoArgs { Column = c.Tag as GridColumn }, CellValue = GetRowCellValue(r.Index, c.Tag as GridColumn), RowHandle = r.Index });
                vi.RowsInfo.Add(ri);
            }
            return vi;
        }

        void ShowMenu(Point location)
        {
            var hit = CalcHitInfo(GridControl.PointToClient(Grid.PointToScreen(location)));
            GridViewMenu menu;
            if (hit.InColumn)
            {
                menu = new GridViewColumnMenu(this);
                if (OptionsCustomization.AllowSort)
                {
                    // None of the three sort items has a click handler, so choosing one does
                    // nothing here, whereas the DevExpress column menu sorts the column. Only Best
                    // Fit has an action attached.
                    menu.Items.Add(new DXMenuItem(GridLocalizer.Active.GetLocalizedString(GridStringId.MenuColumnSortAscending)));
                    menu.Items.Add(new DXMenuItem(GridLocalizer.Active.GetLocalizedString(GridStringId.MenuColumnSortDescending)));
                    menu.Items.Add(new DXMenuItem(GridLocalizer.Active.GetLocalizedString(GridStringId.MenuColumnClearSorting)));
                }
                menu.Items.Add(new DXMenuItem(GridLocalizer.Active.GetLocalizedString(GridStringId.MenuColumnBestFit), (s, e) => BestFitColumns()) { BeginGroup = true });
            }
            else if (hit.InRow) { FocusedRowHandle = hit.RowHandle; menu = new GridViewMenu(this) { MenuType = GridMenuType.Row }; }
            else menu = new GridViewMenu(this) { MenuType = GridMenuType.User };
            var e = new PopupMenuShowingEventArgs(menu, hit, location);
            PopupMenuShowing?.Invoke(this, e);
            if (e.Allow && e.Menu != null && e.Menu.Items.Count > 0) e.Menu.ShowPopup(Grid, location);
        }

        // ------------------------------------------------ export

        /// <summary>Writes the visible columns and all rows to an .xlsx workbook.</summary>
        public void ExportToXlsx(string path) => XlsxWriter.Write(path, ExportRows());

        /// <summary>The header row and the display texts of every row, visible columns in order.</summary>
        internal List<string[]> ExportRows()
        {
            var cols = Columns.Cast<GridColumn>().Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            var rows = new List<string[]> { cols.Select(c => c.Caption).ToArray() };
            for (int r = 0; r < DataRowCount; r++) rows.Add(cols.Select(c => GetRowCellDisplayText(r, c)).ToArray());
            return rows;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    using DevExpress.XtraGrid.Views.Base;

    public enum GridHitTest { None, Column, ColumnEdge, ColumnPanel, Row, RowCell, RowIndicator, GroupPanel, EmptyRow, Footer }

    public class GridHitInfo : BaseHitInfo
    {
        public Point HitPoint { get; set; }
        public GridHitTest HitTest { get; set; }
        public GridColumn Column { get; set; }
        public int RowHandle { get; set; } = GridView.InvalidRowHandle;
        public GridRowInfo RowInfo { get; set; }
        public bool InRowCell => HitTest == GridHitTest.RowCell;
        public bool InRow => HitTest == GridHitTest.RowCell || HitTest == GridHitTest.Row || HitTest == GridHitTest.RowIndicator;
        public bool InDataRow => InRow && RowHandle >= 0;
        public bool InGroupRow => false;
        public bool InColumn => HitTest == GridHitTest.Column;
        public bool InColumnPanel => HitTest == GridHitTest.Column || HitTest == GridHitTest.ColumnPanel;
        public bool IsValid => HitTest != GridHitTest.None;
    }

    public class GridColumnInfoArgs { public GridColumn Column { get; set; } }

    public class GridCellInfo
    {
        public GridColumnInfoArgs ColumnInfo { get; set; }
        public GridColumn Column => ColumnInfo?.Column;
        public object CellValue { get; set; }
        public int RowHandle { get; set; }
    }

    public class GridRowInfo { public int RowHandle { get; set; } }
    public class GridDataRowInfo : GridRowInfo
    {
        public List<GridCellInfo> Cells { get; } = new List<GridCellInfo>();
    }

    public class GridRowInfoCollection : List<GridRowInfo>
    {
        public GridRowInfo FindRow(int rowHandle) => this.FirstOrDefault(r => r.RowHandle == rowHandle);
    }

    public class GridViewInfo : BaseViewInfo
    {
        public GridRowInfoCollection RowsInfo { get; } = new GridRowInfoCollection();
    }
}

namespace DevExpress.XtraGrid.Menu
{
    using DevExpress.XtraGrid.Views.Grid;

    public class GridViewMenu : DXPopupMenu
    {
        public GridViewMenu(GridView view) { View = view; }
        public GridView View { get; }
        public GridMenuType MenuType { get; set; }
        public void Show(Point pt) => ShowPopup(View.GridControl, pt);
    }

    public class GridViewColumnMenu : GridViewMenu
    {
        public GridViewColumnMenu(GridView view) : base(view) { MenuType = GridMenuType.Column; }
    }
}

namespace DevExpress.XtraGrid.Localization
{
    public enum GridStringId { MenuColumnSortAscending, MenuColumnSortDescending, MenuColumnSortColumn, MenuColumnClearSorting, MenuColumnGroup, MenuColumnGroupColumn, MenuColumnUnGroupColumn, MenuColumnBestFit }

    /// <summary>The captions of the grid's menu items.</summary>
    public class GridLocalizer
    {
        public static GridLocalizer Active { get; set; } = new GridLocalizer();
        public virtual string GetLocalizedString(GridStringId id)
        {
            switch (id)
            {
                case GridStringId.MenuColumnSortAscending: return "Sort Ascending";
                case GridStringId.MenuColumnSortDescending: return "Sort Descending";
                case GridStringId.MenuColumnSortColumn: return "Sort by this Column";
                case GridStringId.MenuColumnClearSorting: return "Clear Sorting";
                case GridStringId.MenuColumnGroup: return "Group By This Column";
                case GridStringId.MenuColumnGroupColumn: return "Group By This Column";
                case GridStringId.MenuColumnUnGroupColumn: return "UnGroup";
                case GridStringId.MenuColumnBestFit: return "Best Fit";
                default: return id.ToString();
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Layout { public static class NamespaceMarker { } }

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>Hands the export on to ClosedXML.</summary>
    internal static class XlsxWriter
    {
        public static void Write(string path, List<string[]> rows)
        {
            using (var wb = new ClosedXML.Excel.XLWorkbook())
            {
                var ws = wb.Worksheets.Add("Sheet1");
                for (int r = 0; r < rows.Count; r++)
                    for (int c = 0; c < rows[r].Length; c++)
                        ws.Cell(r + 1, c + 1).Value = rows[r][c];
                if (rows.Count > 0) ws.Row(1).Style.Font.Bold = true;
                wb.SaveAs(path);
            }
        }
    }
}
