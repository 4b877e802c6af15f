/*
 * Creates the bill-of-materials dialog directly, fills its columns, types and filters, and checks
 * what its controls hold. A second case checks that advanced-filter validation reports every
 * filter the scripts do not define.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using TopDistNet;
using TopDistNet.Form;
using Xunit;

namespace TopDistNet.Tests
{
    /// <summary>What the Lua host and its scripts call (windows need an X display, as .ci/run gives).</summary>
    public class TopDistNetTests
    {
        [Fact]
        public void BomDialog_TakesTheScriptsColumnsTypesAndFilters()
        {
            // The using block disposes the dialog once the checks are done.
            using (var dlg = TopDistNetMain.CreateTopDistNet(false))
            {
                dlg.InsertColumn(0, "Codice");
                dlg.InsertColumn(1, "Quantità", 1);
                dlg.AddType("Distinta completa");
                dlg.AddFilter("Tutti");
                dlg.AddFilter("Solo commerciali");
                dlg.Show();
                // DoEvents lets the shown dialog handle its pending messages before its controls
                // are read.
                Application.DoEvents();

                var view = (GridView)((GridControl)dlg.Controls.Find("listaCtr", true).Single()).MainView;
                Assert.Equal(new[] { "Codice", "Quantità" }, view.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Select(c => c.Caption));
                // One type was added, and there are two filter entries, one per AddFilter call.
                Assert.Single(((ComboBoxEdit)dlg.Controls.Find("cbxTipo", true).Single()).Properties.Items);
                Assert.Equal(2, ((ComboBoxEdit)dlg.Controls.Find("cbxFiltro", true).Single()).Properties.Items.Count);
            }
        }

        [Fact]
        public void AdvancedFilter_ReportsEachFilterTheScriptsDoNotDefine()
        {
            Initialization.Initialize();
            // Filter names appear in angle brackets. Both are undefined, so the messages are
            // joined with ";" in the order the names appear.
            Assert.False(AdvancedFilterForm.ValidateFilterExpression("<Tubi> and not <Viti>", out var errmsg));
            Assert.Equal("Impossibile trovare il filtro: Tubi;Impossibile trovare il filtro: Viti", errmsg);
        }
    }
}
