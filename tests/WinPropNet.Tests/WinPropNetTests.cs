using System;
using System.Linq;
using System.Windows.Forms;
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
            // Cleared first so the W value can only come from this start(); false tolerates a
            // missing key.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\TorteLor\WinPropNet", false);
            var grid = new WinPropDEUsrCtr();
            EventHandler answerDialog = null;
            // start() blocks in a modal loop; this handler runs there, waits for the dialog, then
            // unhooks so it answers once.
            answerDialog = (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<WinPropDEDlgUc>().FirstOrDefault();
                if (dialog == null) return;
                Application.Idle -= answerDialog;
                Assert.Contains(grid, dialog.Controls.Find(grid.Name, true));
                dialog.DialogResult = answer;
            };
            Application.Idle += answerDialog;

            Assert.Equal(expected, grid.start(null));
            // The grid's parent is now the dialog, whose width is stored as W.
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
                // Idle may fire before the host is shown.
                if (!host.Visible) return;
                Application.Idle -= answerDialog;
                host.DialogResult = DialogResult.OK;
            };
            Application.Idle += answerDialog;

            Assert.Equal(1, grid.start(null));
        }
    }
}
