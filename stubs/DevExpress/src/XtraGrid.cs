// Stands in for DevExpress.XtraGrid: GridControl hosts a DataGridView; GridView binds its columns to the
// DataSource and edits a cell through an editor made from the column's repository item, laid over the cell.
// Row handles are the data source's row indexes (no grouping).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : UserControl, ISupportInitialize
    {
        object _dataSource;
        BaseView _mainView;
        internal readonly DataGridView Grid;

        public GridControl()
        {
            Grid = new DataGridView
            {
                Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, ReadOnly = true,
                RowHeadersVisible = false, AutoGenerateColumns = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                BackgroundColor = SystemColors.Window, BorderStyle = BorderStyle.None, MultiSelect = false,
            };
            Controls.Add(Grid);
        }

        public BaseView MainView
        {
            get => _mainView;
            set { _mainView = value; if (value != null) { value.GridControl = this; if (!ViewCollection.Contains(value)) ViewCollection.Add(value); value.Bind(); } }
        }
        /// <summary>
        /// In this stub, this always returns the main view. In DevExpress, FocusedView returns
        /// whichever view has focus, which can be an opened detail view.
        /// </summary>
        public BaseView FocusedView => _mainView;
        public BaseView DefaultView => _mainView;
        public List<BaseView> Views => ViewCollection;
        public ViewCollectionList ViewCollection { get; } = new ViewCollectionList();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public GridControlNavigator EmbeddedNavigator { get; } = new GridControlNavigator();
        public bool UseEmbeddedNavigator { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public bool ShowOnlyPredefinedDetails { get; set; }
        public string DataMember { get; set; }
        public object DataSource
        {
            get => _dataSource;
            set { _dataSource = value; _mainView?.Bind(); }
        }
        public void RefreshDataSource() => _mainView?.Bind();
        public void ForceInitialize() => _mainView?.Bind();
        /// <summary>
        /// BeginUpdate has an empty body in this stub, and EndUpdate below does not rebind. In
        /// DevExpress, these calls hold back repainting and layout updates until EndUpdate. Here,
        /// each property change that calls Bind still takes effect at once.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public void BeginInit() { }
        public void EndInit() { _mainView?.Bind(); }
        public void ExportToXlsx(string path) => (_mainView as GridView)?.ExportToXlsx(path);
        public void ExportToCsv(string path) => TextExport.Csv(path, ((GridView)_mainView).ExportRows());
        public void ExportToHtml(string path) => TextExport.Html(path, ((GridView)_mainView).ExportRows());
        public void ExportToPdf(string path) => TextExport.Pdf(path, ((GridView)_mainView).ExportRows());
        /// <summary>
        /// In this stub, ShowPrintPreview does nothing. In DevExpress, it opens a print preview
        /// window for the grid.
        /// </summary>
        public void ShowPrintPreview() { }
    }

    public class ViewCollectionList : List<BaseView>
    {
        public new void AddRange(IEnumerable<BaseView> views) { foreach (var v in views) if (!Contains(v)) Add(v); }
    }

    /// <summary>The grid's record navigator; its settings are kept, it is not shown.</summary>
    public class GridControlNavigator : Control
    {
        public ToolTipIconType ToolTipIconType { get; set; }
        public string ToolTipTitle { get; set; }
        public string ToolTip { get; set; }
        public Image ButtonsImage { get; set; }
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
        public NavigatorButtonsTextLocation TextLocation { get; set; }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowShowHide { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; }
        public DefaultBoolean AllowGroup { get; set; }
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowCaption { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; } = true;
    }

    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowAutoFilter { get; set; } = true;
    }

    public class GridColumn : Component
    {
        bool _visible;
        int _width = 75;
        string _caption;
        public GridColumn() { }
        public GridView View { get; internal set; }
        public string Name { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string Caption { get => _caption ?? FieldName; set { _caption = value; View?.Bind(); } }
        public string ToolTip { get; set; }
        public bool Visible { get => _visible; set { _visible = value; if (value && VisibleIndex < 0) VisibleIndex = int.MaxValue; if (!value) VisibleIndex = -1; View?.Bind(); } }
        public int VisibleIndex { get; set; } = -1;
        public int Width { get => _width; set { _width = value; View?.Bind(); } }
        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }
        public int AbsoluteIndex => View?.Columns.IndexOf(this) ?? -1;
        public int ColumnHandle => AbsoluteIndex;
        public int GroupIndex { get; set; } = -1;
        public ColumnSortOrder SortOrder { get; set; }
        public int SortIndex { get; set; } = -1;
        public RepositoryItem ColumnEdit { get; set; }
        public RepositoryItem RealColumnEdit => ColumnEdit ?? View?.DefaultEditor(this);
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public UnboundColumnType UnboundType { get; set; }
        public string UnboundExpression { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public Type ColumnType { get; internal set; } = typeof(object);
        public object Tag { get; set; }
        public bool Fixed2 { get; set; }
        public string GetCaption() => Caption;
        public string GetTextCaption() => Caption;
        /// <summary>
        /// In this stub, BestFit has an empty body and Width stays as it was. In DevExpress,
        /// BestFit resizes the column to fit its header and cell contents.
        /// </summary>
        public void BestFit() { }
        public override string ToString() => Caption;
    }

    public class GridColumnCollection : CollectionBase, IEnumerable<GridColumn>
    {
        internal GridView View;
        public GridColumn this[int index] => (GridColumn)List[index];
        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName) ?? this.FirstOrDefault(c => c.Name == fieldName);
        public GridColumn ColumnByFieldName(string fieldName) => this.FirstOrDefault(c => c.FieldName == fieldName);
        public GridColumn ColumnByName(string name) => this.FirstOrDefault(c => c.Name == name);
        public int Add(GridColumn column) { column.View = View; var i = List.Add(column); View?.Bind(); return i; }
        public void AddRange(GridColumn[] columns) { foreach (var c in columns) { c.View = View; List.Add(c); } View?.Bind(); }
        /// <summary>A new column for the field, visible at the end.</summary>
        public GridColumn AddField(string fieldName)
        {
            var c = new GridColumn { FieldName = fieldName, Name = "col" + fieldName, View = View };
            List.Add(c);
            c.Visible = true;
            return c;
        }
        public GridColumn AddVisible(string fieldName) => AddField(fieldName);
        public GridColumn AddVisible(string fieldName, string caption) { var c = AddField(fieldName); c.Caption = caption; return c; }
        public void Remove(GridColumn column) { List.Remove(column); View?.Bind(); }
        public bool Contains(GridColumn column) => List.Contains(column);
        public int IndexOf(GridColumn column) => List.IndexOf(column);
        protected override void OnClearComplete() => View?.Bind();
        public new IEnumerator<GridColumn> GetEnumerator() => InnerList.Cast<GridColumn>().GetEnumerator();
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }

    public class GridColumnSortInfoCollection : List<GridColumnSortInfo>
    {
        public void ClearAndAddRange(GridColumnSortInfo[] items) { Clear(); AddRange(items); }
    }
}
