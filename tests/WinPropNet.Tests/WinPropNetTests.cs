/*
 * Tests the property-grid control's start() dialog and the editors of its rows. start() blocks in
 * a modal loop, so each modal test hooks Application.Idle, which fires inside that loop; the
 * handler waits until the dialog exists or the host is visible, unhooks itself and sets
 * DialogResult to close it. The editor test fills the grid from Lua tables and opens every row's
 * editor several times, counting the grid control's repository items.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using GalriZa;
using Microsoft.Win32;
using Xunit;

namespace WinPropNet.Tests
{
    public class WinPropNetTests
    {
        /// <summary>start() wraps the grid in its dialog, answers 1 for OK and 0 otherwise, and keeps the dialog's place either way.</summary>
        [Theory]
        [InlineData(DialogResult.OK, 1)]
        [InlineData(DialogResult.Cancel, 0)]
        public void Start_ShowsTheGridInItsDialog_AndSavesTheDialogsPlace(DialogResult answer, int expected)
        {
            const string key = @"HKEY_CURRENT_USER\Software\TorteLor\WinPropNet\";
            // Deleting the saved key first makes the width check read only what this start()
            // wrote; false means no error when the key is absent.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\TorteLor\WinPropNet", false);
            var grid = new WinPropDEUsrCtr();
            // Declared as null first so the lambda can refer to itself when it unsubscribes.
            EventHandler answerDialog = null;
            answerDialog = (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<WinPropDEDlgUc>().FirstOrDefault();
                // Idle can fire before the dialog opens, so the handler returns until it finds
                // one.
                if (dialog == null) return;
                Application.Idle -= answerDialog;
                Assert.Contains(grid, dialog.Controls.Find(grid.Name, true));
                dialog.DialogResult = answer;
            };
            Application.Idle += answerDialog;

            Assert.Equal(expected, grid.start(null));
            // Registry.GetValue takes the full HKEY_CURRENT_USER path; W has to equal the width of
            // the form now parenting the grid, for OK and Cancel alike.
            Assert.Equal(((Form)grid.Parent).Width, Registry.GetValue(key, "W", null));
        }

        /// <summary>start() also shows the grid modally when a plain form hosts it.</summary>
        [Fact]
        public void Start_ShowsAPlainFormThatHostsTheGrid()
        {
            var host = new Form { Text = "Properties" };
            var grid = new WinPropDEUsrCtr();
            host.Controls.Add(grid);
            EventHandler answerDialog = null;
            answerDialog = (s, e) =>
            {
                if (!host.Visible) return;
                Application.Idle -= answerDialog;
                host.DialogResult = DialogResult.OK;
            };
            Application.Idle += answerDialog;

            Assert.Equal(1, grid.start(null));
        }

        /// <summary>Opening the editors of combo, toggle and password rows again and again keeps one editor item per row in the grid's repository.</summary>
        [Fact]
        public void ReopeningRowEditors_KeepsOneRepositoryItemPerRow()
        {
            // list gives the combo's choices and ispwd = 'yes' marks the password row; each table
            // is read back from a global below.
            Assert.Equal(0, ApiLua.lua_dostring("combo = { prompt = 'Material', value = 'S235', list = { 'S235', 'S355' } } " +
                "toggle = { prompt = 'Zincato', value = 'yes' } pwd = { prompt = 'Password', value = 'x', ispwd = 'yes' }"));
            var host = new Form();
            var grid = new WinPropDEUsrCtr { Dock = DockStyle.Fill };
            host.Controls.Add(grid);
            // The form is shown so the grid view has a window handle and ShowEditor can open an
            // in-place editor.
            host.Show();
            try
            {
                foreach (var name in new[] { "combo", "toggle", "pwd" })
                {
                    ApiLua.lua_getglobal(name);
                    var param = (LuaTable)ApiLua.lua_tonetobj(-1);
                    ApiLua.lua_pop(1);
                    if (name == "combo") grid.addCombo(param);
                    else if (name == "toggle") grid.addToggle(param);
                    else grid.addEdit(param);
                }
                var control = (GridControl)grid.Controls.Find("gridControl1", true).Single();
                var view = (GridView)control.MainView;
                Func<int> openEach = () =>
                {
                    for (int row = 0; row < 3; row++)
                    {
                        view.FocusedRowHandle = row;
                        view.FocusedColumn = view.Columns[1];
                        view.ShowEditor();
                        Assert.NotNull(view.ActiveEditor);
                        view.HideEditor();
                    }
                    return control.RepositoryItems.Count;
                };

                // The first pass may add items; the later passes must leave the count unchanged,
                // so reopening an editor adds no repository item.
                int first = openEach();
                openEach();
                Assert.Equal(first, openEach());
            }
            finally
            {
                host.Dispose();
            }
        }
    }
}
