using System.Linq;
using DevExpress.XtraGrid.Views.Grid;

namespace WelveDex.Helpers
{
    public enum ChangeMode
    {
        /// <summary>A value typed in one selected row is copied into the same column of the other selected rows.</summary>
        Column
    }

    /// <summary>
    /// Lets one edit change every selected row of a grid: when a cell of a selected row changes, the
    /// same column of the other selected rows takes the new value.
    /// </summary>
    public class MultiSelectionEditingHelper
    {
        private readonly GridView _view;
        private bool _copying;

        public MultiSelectionEditingHelper(GridView view, ChangeMode mode)
        {
            _view = view;
            Mode = mode;
            _view.CellValueChanged += View_CellValueChanged;
        }

        public ChangeMode Mode { get; }

        private void View_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (_copying) return;
            var selected = _view.GetSelectedRows();
            if (!selected.Contains(e.RowHandle)) return;
            _copying = true;
            try
            {
                foreach (var row in selected.Where(r => r != e.RowHandle))
                    _view.SetRowCellValue(row, e.Column, e.Value);
            }
            finally
            {
                _copying = false;
            }
        }
    }
}
