/*
 * Shows drawing layers in a multi-select grid with check-box columns for visibility and thaw
 * state, and turns user edits into batches of ActionLayerEventArgs sent to the main form's
 * LayerStatusChanged. Populate binds the list; after that the handlers read rows back through
 * GetLayerInfoFromRow rather than from the bound list. Check-box edits and the show-all, thaw-all
 * and isolate buttons report changed layers in one call per action. The buttons report only layers
 * whose state changes and skip the call when none do. SetPartsVisible and SetPartsThaw go the
 * other way, updating grid cells by layer name without notifying the main form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using WelveDex.Forms;
using DwgParts;


namespace WelveDex.UserControls
{
    public partial class LayersGridControl : DevExpress.XtraEditors.XtraUserControl
    {

        #region Member variables

        private Helpers.MultiSelectionEditingHelper _helper;
        /// <summary>
        /// Receives every batch of layer changes. It must be assigned through MainForm before the
        /// user edits a check box or presses a button, since those handlers call it directly.
        /// </summary>
        MainViewerForm _mainForm;

        #endregion

        #region Constructors, destructors
        
        public LayersGridControl()
        {
            InitializeComponent();


            // Set button tooltips
            this.btnSelAll.ToolTip = Resource1.LayersGridControl_SelectAll;
            this.btnShowAll.ToolTip = Resource1.LayersGridControl_ShowAll;
            this.btnThawAll.ToolTip = Resource1.LayersGridControl_ThawAll;
            this.btnIsolate.ToolTip = Resource1.LayersGridControl_Isolate;

            // localization
            this.gridView1.Columns[0].Caption = Resource1.LayersGridControl_Visibility;
            // Captions are set by column index, so this relies on the designer order Visible,
            // Thaw, Name, Description.
            this.gridView1.Columns[1].Caption = Resource1.LayersGridControl_Thaw;
            this.gridView1.Columns[2].Caption = Resource1.LayersGridControl_Name;
            this.gridView1.Columns[3].Caption = Resource1.LayersGridControl_Description;


            // Need a custom helper class to handle the multi-selection
            _helper = new Helpers.MultiSelectionEditingHelper(this.gridView1, Helpers.ChangeMode.Column);
        }       
       

        #endregion


        #region Properties

        /// <summary>
        /// The parent's form
        /// </summary>
        public MainViewerForm MainForm
        {
            get { return _mainForm; }
            set { _mainForm = value; }
        }
        #endregion

        #region Public methods
        
        /// <summary>
        /// Fills the Grid in with the provided layers.  
        /// </summary>
        /// <param name="lLayers"></param>
        public void Populate(List<DwgSession.LayerInfo> lLayers)
        {
            // Binding inside BeginUpdate/EndUpdate makes the grid redraw once for the new source.
            // LayerInfo must expose Visible, Thaw, Name and Description, because the columns and
            // GetLayerInfoFromRow look the values up by those field names.
            gridControl1.BeginUpdate();
            gridControl1.DataSource = lLayers;
            gridControl1.EndUpdate();
        }
        #endregion


        #region Event Handling
        private void repItemCheckEditVisible_CheckedChanged(object sender, EventArgs e)
        {
           
        }

        private void repItemCheckEditThaw_CheckedChanged(object sender, EventArgs e)
        {
           
        }

        private void gridView1_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
           
        }
        

        /// <summary>
        /// Helper function to get a Visible/Name/Description/Thaw as a layer info object
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private DwgSession.LayerInfo GetLayerInfoFromRow(int row)
        {
            // Builds a fresh LayerInfo from the row's cells. Visible and Thaw are unboxed straight
            // to bool, and Name and Description are converted with ToString, so each cell must
            // hold a non-null value.
            DwgSession.LayerInfo outLayer = new DwgSession.LayerInfo
            {
                Name = gridView1.GetRowCellValue(row, "Name").ToString(),
                Description = gridView1.GetRowCellValue(row, "Description").ToString(),
                Visible = (bool)gridView1.GetRowCellValue(row, "Visible"),
                Thaw = (bool)gridView1.GetRowCellValue(row, "Thaw")
            };

            return outLayer;
        }

        /// <summary>
        /// Runs as a check-box value is about to change. e.Value holds the new state, while
        /// GetLayerInfoFromRow still reads the row's stored values.
        /// </summary>
        private void gridView1_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            
            if (e.Column.FieldName == "Visible" || e.Column.FieldName == "Thaw")
            {

                LayerAction action;

                // Checked maps to Show or Thaw; unchecked maps to Hide or Freeze.
                if (e.Column.FieldName == "Visible")
                    action = (bool)e.Value ? LayerAction.Show : LayerAction.Hide;
                else
                    action = (bool)e.Value ? LayerAction.Thaw : LayerAction.Freeze;

                // Create a layer event args
                var layer = GetLayerInfoFromRow(e.RowHandle);
                var lgs = new ActionLayerEventArgs(layer, action, LayerEventSource.GridControl);

                // Add to collection
                var lgsLst = new List<ActionLayerEventArgs>() { lgs };

                int nSel = this.gridView1.SelectedRowsCount;

                // The edit spreads to other rows only when the edited row is itself part of a
                // multi-row selection. Editing an unselected row affects that row alone.
                if (nSel > 1 && this.gridView1.IsRowSelected(e.RowHandle))
                {
                    // Create Event actions for every other selected row as well

                    foreach (var row in this.gridView1.GetSelectedRows())
                    {
                        // The edited row already has its event at the head of the list.
                        if (row == e.RowHandle)
                            continue;

                        var nextLayer = GetLayerInfoFromRow(row);

                        // No change, so skip
                        if (e.Column.FieldName == "Visible" && nextLayer.Visible != layer.Visible
                            || e.Column.FieldName == "Thaw" && nextLayer.Thaw != layer.Thaw)
                            continue; 

                        // Add to the event list
                        var nextLgs = new ActionLayerEventArgs(nextLayer, action, LayerEventSource.GridControl);
                        lgsLst.Add(nextLgs);
                    }
                }

                // The list always holds the edited row's event, so this call is made on every
                // Visible or Thaw edit.
                if (lgsLst.Count > 0)
                    this._mainForm.LayerStatusChanged(lgsLst);

                // In most cases, you will want to leave your multiple selection, but the below code deselects it if you click on a row
                // other than the ones that are selected
                if (!gridView1.IsRowSelected(e.RowHandle))
                {                  
                    // Clicking a check box on a row outside the selection drops the old selection,
                    // so a later edit does not spread to those rows.
                    this.gridView1.ClearSelection();                   
                }
            }
        }


        private void btnSelAll_Click(object sender, EventArgs e)
        {
            gridView1.SelectAll();
        }

        private void btnShowAll_Click(object sender, EventArgs e)
        {
            gridView1.ClearSelection();
            gridView1.FocusedRowHandle = -1;
           
            var lst = new List<ActionLayerEventArgs>();

            // Each LayerInfo is read before its cell is set, so the event carries the layer's
            // previous state (Visible false) together with the Show action. Layers that are
            // already visible produce no event.
            for (int i = 0; i < gridView1.DataRowCount; i++)
            {
                 var layer = GetLayerInfoFromRow(i);
                 if (layer.Visible)
                     continue;

                 gridView1.SetRowCellValue(i, "Visible", true);
                 var lgs = new ActionLayerEventArgs(layer, LayerAction.Show, LayerEventSource.GridControl);
                 lst.Add(lgs);
            }

            // An empty list means every layer was already visible, and the main form is not
            // called.
            if (lst.Count > 0)
                this._mainForm.LayerStatusChanged(lst);
        }

        private void btnThawAll_Click(object sender, EventArgs e)
        {
            gridView1.ClearSelection();

            var lst = new List<ActionLayerEventArgs>();
            for (int i = 0; i < gridView1.DataRowCount; i++)
            {
                var layer = GetLayerInfoFromRow(i);
                // Same pattern as show-all, applied to the Thaw column: only frozen layers are
                // thawed and reported.
                if(layer.Thaw)
                    continue;

                gridView1.SetRowCellValue(i, "Thaw", true);
                var lgs = new ActionLayerEventArgs(layer, LayerAction.Thaw, LayerEventSource.GridControl);
                lst.Add(lgs);
            }

            if(lst.Count > 0)
                this._mainForm.LayerStatusChanged(lst);
        }

        private void btnShowSel_Click(object sender, EventArgs e)
        {
          
        }

        private void btnThawSel_Click(object sender, EventArgs e)
        {
        
        }

        private void btnIsolateSel_Click(object sender, EventArgs e)
        {
         
        }

        private void btnIsolate_Click(object sender, EventArgs e)
        {
            // Isolates all selected layers; sets the other layers to be not visible
            var nSel = gridView1.SelectedRowsCount;
            // With no selection the button does nothing, rather than hiding every layer.
            if (nSel > 0)
            {
                // Copied to a list before ClearSelection, which would otherwise leave nothing to
                // test against or reselect.
                var selected = this.gridView1.GetSelectedRows().ToList();

                // Clear selection (do this here because setting values in the column
                // will switch the selected row in the grid)
                gridView1.ClearSelection();       

                var lst = new List<ActionLayerEventArgs>();
                for (int i = 0; i < gridView1.DataRowCount; i++)
                {
                    var layer = GetLayerInfoFromRow(i);

                    LayerAction action;

                    // Example: four rows, rows 1 and 2 selected, rows 0 and 2 visible. Row 0 is
                    // hidden and reported as Hide, and row 1 is shown and reported as Show. Rows 2
                    // and 3 already match and are skipped, so two events are sent.
                    if (selected.Contains(i))
                    {
                        if (layer.Visible)
                            continue;

                        action = LayerAction.Show;
                        gridView1.SetRowCellValue(i, "Visible", true);
                    }
                    else
                    {
                        if (!layer.Visible)
                            continue;

                        action = LayerAction.Hide;
                        gridView1.SetRowCellValue(i, "Visible", false);
                    }
                    var lgs = new ActionLayerEventArgs(layer, action, LayerEventSource.GridControl);
                    lst.Add(lgs);
                   
                }

                if (lst.Count > 0)
                    this._mainForm.LayerStatusChanged(lst);

                // Reselect 
                foreach (var i in selected)
                    this.gridView1.SelectRow(i);
            }

        }

        /// <summary>
        /// Custom handling of mouse clicks to optimize behavior regarding row colums with 
        /// Checkbox editors, and multi row selection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridView1_MouseDown(object sender, MouseEventArgs e)
        {
            // Only clicks on a Visible or Thaw cell are taken over; clicks elsewhere fall through
            // to the grid's normal selection handling.
            GridHitInfo hitInfo = gridView1.CalcHitInfo(e.Location);
            if (!hitInfo.InRowCell) return;

            if (hitInfo.Column.FieldName != "Visible" && hitInfo.Column.FieldName != "Thaw")
                return;

            // Focusing the cell and opening its editor lets one click toggle the box. The toggle
            // raises CellValueChanging, and CloseEditor posts the new value to the row.
            gridView1.FocusedColumn = hitInfo.Column;
            gridView1.FocusedRowHandle = hitInfo.RowHandle;
            gridView1.ShowEditor();
            var chk = gridView1.ActiveEditor as DevExpress.XtraEditors.CheckEdit;
            // If the column's editor is not a CheckEdit, the click is left to the grid.
            if (chk == null) return;
           
            chk.Toggle();
            gridView1.CloseEditor();

            // Handle the mouse button click so that the grid does not process it as well
            DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;

            return;
        }
        #endregion

        /// <summary>
        /// Helper method that sets the visibility or thaw state of one or more layers
        /// </summary>
        /// <param name="layers">Layer names to act on</param>
        /// <param name="attr">The column to change ("Visible" or "Thaw")</param>
        /// <param name="show">The value to set</param>
        private void SetPartsAsShown(IEnumerable<string> layers, string attr, bool show)
        {
            // Writes a row only when its named column differs from show and the row's Name is in
            // layers. Contains scans layers once per row. Example: layers {"A"}, attr "Visible",
            // show false: a visible row A is set to false, while a hidden A or any other row is
            // left as is.
            gridControl1.BeginUpdate();
            for (int i = 0; i < gridView1.DataRowCount; i++)
            {
                var layer = GetLayerInfoFromRow(i);

                if (attr == "Thaw" && layer.Thaw == show)
                    continue;
                else if (attr == "Visible" && layer.Visible == show)
                    continue;

                if(layers.Contains(layer.Name))
                    gridView1.SetRowCellValue(i, attr, show);
            }

            gridControl1.EndUpdate();
        }


        /// <summary>
        /// Updates only the grid; unlike the check-box and button handlers, no event goes to the
        /// main form.
        /// </summary>
        public void SetPartsVisible(IEnumerable<string> layers, bool On)
        {
            SetPartsAsShown(layers, "Visible", On);
        }

        /// <summary>
        /// Same as SetPartsVisible for the Thaw column; false freezes the named layers in the grid.
        /// </summary>
        public void SetPartsThaw(IEnumerable<string> layers, bool thaw)
        {
            SetPartsAsShown(layers, "Thaw", thaw);
        }
    }
}
