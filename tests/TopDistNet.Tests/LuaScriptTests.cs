/*
 * Runs Lua scripts through ApiLua, and each script opens the bill-of-materials dialog through
 * TopBomDlg. A handler on Application.Idle waits for that dialog, reads its grid and closes it.
 * lua_dostring therefore returns with the captured values already set. The first case then reads
 * back a global that the script's post event computed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using GalriZa;
using TopDistNet.Form;
using Xunit;

// The interpreter is one state, entered from one thread at a time, as in the scripted host.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TopDistNet.Tests
{
    public class LuaScriptTests
    {
        /// <summary>
        /// Each row of TOPDIST.lol has a rowid and three positional values, shown by the columns
        /// with idx 1 to 3. idx 0 is hidden. The TopDistPost event adds up the third values: 12 + 3
        /// = 15.
        /// </summary>
        private const string BomScript = @"
TOPDIST.lol = { { rowid = 1, 'VITE-M6', 'Vite M6x20', 12 }, { rowid = 2, 'TUBO-20', 'Tubo 20x2', 3 } }
function TOPDIST.onInitDialog()
  TOPDIST.setListSize(getn(TOPDIST.lol))
  TOPDIST.addColumn{ idx = 0, name = 'Id', hidden = 1 }
  TOPDIST.addColumn{ idx = 1, name = 'Codice' }
  TOPDIST.addColumn{ idx = 2, name = 'Descrizione' }
  TOPDIST.addColumn{ idx = 3, name = 'Quantita', isnumber = 1 }
end
function LuaStartEvent(name)
  if name == 'TopDistPost' then
    TOPDIST.pieces = 0
    for i = 1, getn(TOPDIST.lol) do TOPDIST.pieces = TOPDIST.pieces + TOPDIST.lol[i][3] end
  end
end
TopBomDlg{ partList = { 'telaio' } }";

        [Fact]
        public void BomScript_FillsTheDialogWithItsRows_AndRunsItsPostEvent()
        {
            // The interpreter and host functions are set up before any script runs.
            Initialization.Initialize();
            string[][] rows = null;
            EventHandler answerDialog = null;
            // Idle events before the dialog opens are ignored. Once the dialog is found, the
            // handler detaches itself, so it reads the grid only once.
            answerDialog = (s, e) =>
            {
                var dlg = Application.OpenForms.OfType<TopDistNetDlg>().FirstOrDefault();
                if (dlg == null) return;
                Application.Idle -= answerDialog;
                var view = (GridView)((GridControl)dlg.Controls.Find("listaCtr", true).Single()).MainView;
                // Grid fields "1" to "3" match the column idx values. Cell values are turned into
                // strings, so the number 12 reads as "12".
                rows = Enumerable.Range(0, view.DataRowCount)
                    .Select(r => new[] { "1", "2", "3" }.Select(f => view.GetRowCellValue(r, f)?.ToString()).ToArray()).ToArray();
                dlg.Close();
            };
            Application.Idle += answerDialog;

            // 0 means the script ran without error. The rows are captured by the time this call
            // returns.
            Assert.Equal(0, ApiLua.lua_dostring(BomScript));
            Assert.Equal(new[] { new[] { "VITE-M6", "Vite M6x20", "12" }, new[] { "TUBO-20", "Tubo 20x2", "3" } }, rows);
            // lua_getglobalmulti resolves the dotted name and pushes its value, returning true
            // when it is found. The lua_pop afterwards restores the stack for later cases.
            Assert.True(ApiLua.lua_getglobalmulti("TOPDIST.pieces"));
            // 15 shows that the post event ran after the dialog closed.
            Assert.Equal(15, ApiLua.lua_tonumber(-1));
            ApiLua.lua_pop(1);
        }

        // A column added without a width gets the default 70 (90 with the grid's padding).
        [Fact]
        public void ColumnWithoutWidthTakesTheDefaultWidth()
        {
            Initialization.Initialize();
            int[] widths = null;
            EventHandler answerDialog = null;
            answerDialog = (s, e) =>
            {
                var dlg = Application.OpenForms.OfType<TopDistNetDlg>().FirstOrDefault();
                if (dlg == null) return;
                Application.Idle -= answerDialog;
                var view = (GridView)((GridControl)dlg.Controls.Find("listaCtr", true).Single()).MainView;
                widths = new[] { "Codice", "Descrizione" }
                    .Select(c => view.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Single(col => col.Caption == c).Width).ToArray();
                dlg.Close();
            };
            Application.Idle += answerDialog;

            // Descrizione gives width 150 and Codice gives none.
            Assert.Equal(0, ApiLua.lua_dostring(@"
TOPDIST.lol = { { rowid = 1, 'VITE-M6', 'Vite M6x20' } }
function TOPDIST.onInitDialog()
  TOPDIST.setListSize(getn(TOPDIST.lol))
  TOPDIST.addColumn{ idx = 0, name = 'Id', hidden = 1 }
  TOPDIST.addColumn{ idx = 1, name = 'Codice' }
  TOPDIST.addColumn{ idx = 2, name = 'Descrizione', width = 150 }
end
TopBomDlg{ partList = { 'telaio' } }"));
            // The given width gets the same 20 of padding as the default: 150 + 20 = 170.
            Assert.Equal(new[] { 90, 170 }, widths);
        }
    }
}
