/*
 * Lists the .log files of one folder, shows the chosen file as rows in a grid, and offers export,
 * zipping, mailing, deletion and a registry-backed verbose switch. On load, zipped .bak archives
 * are first extracted into the folder so their logs appear in the combo; picking a combo entry
 * calls LoadFile, which parses the file through LogEntry and binds the result to the grid. The
 * folder is a static field shared by every instance of the form; the custom-folder button changes
 * it, and closing the form resets it to the default and deletes the extracted copies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System.Text.RegularExpressions;
using DevExpress.XtraBars.Ribbon;
using Microsoft.Win32;

namespace QsControlPanel.Forms
{
    public partial class FormLogs : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Full path of the last file that existed when LoadFile ran; it is not cleared when a
        /// later load fails, and export only uses it as a guard and for the suggested file name.
        /// </summary>
        string _curlogfile;
        /// <summary>
        /// Static, so a folder chosen in one form instance is seen by all instances until
        /// FormLogs_FormClosed resets it; the default is a subfolder of the roaming application
        /// data folder.
        /// </summary>
        private static string _logFilesFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Bravebex Informatica\\log");

        public FormLogs()
        {
            InitializeComponent();
            this.Icon = Properties.Resources.QsControlPanelFormIcon;
        }

        public static string LogFilesFolder
        {
            get
            {
                return _logFilesFolder;
            }
            set
            {
                _logFilesFolder = value;
            }
        }

        /// <summary>
        /// Takes a name without extension, as stored in the combo: "app" becomes
        /// &lt;folder&gt;\app.log. The grid is cleared first, so a null or empty name or a missing
        /// file leaves it empty.
        /// </summary>
        private void LoadFile(string fname)
        {
            gridCtrl.DataSource = null;
            if (string.IsNullOrEmpty(fname)) return;
            var fulldoc = Path.Combine(_logFilesFolder, fname + ".log");
            if (File.Exists(fulldoc))
            {
                _curlogfile = fulldoc;
                var l = LogEntry.LogEntriesFromFile(fulldoc);
                // Binding inside Begin/EndDataUpdate makes the view rebuild once for the new list;
                // MoveFirst focuses row 0 so the counter reads 1 rather than 0.
                gridView.BeginDataUpdate();
                gridCtrl.DataSource = l;
                gridView.EndDataUpdate();
                gridView.MoveFirst();
                UpdateRowCountLabel();
            }
        }

        private void UpdateRowCountLabel()
        {
            // Row handles are zero-based and negative when no data row is focused, so focused
            // handle 4 of 120 rows shows "Record: 5/120", and no focus shows "Record: 0/120".
            var handle = gridView.FocusedRowHandle >= 0 ? gridView.FocusedRowHandle + 1 : 0;
            lblRecordCounter.Caption = string.Format("Record: {0}/{1}", handle, gridView.DataRowCount);
        }

        private static IEnumerable<string> GetLogFilesNames()
        {
            // Returns full paths; a missing folder yields an empty list instead of an exception.
            if (!Directory.Exists(_logFilesFolder)) return new List<string>();
            return Directory.GetFiles(_logFilesFolder, "*.log").ToList();
        }

        /// <summary>
        /// Zip logs in directory
        /// </summary>
        /// <param name="destDir">The destination zip file; if empty takes default</param>
        /// <returns>Total path of created file</returns>
        static string MakeTempZipWithLogs(string destDir)
        {
            // Collects the top-level *.log files of the current folder; .bak archives and
            // subfolders are not included.
            List<string> sFiles = new List<string>();
            var logsDirectory = _logFilesFolder;

            // An empty return tells btnSendQS_ItemClick that nothing was zipped.
            if (!Directory.Exists(logsDirectory)) return string.Empty;
            DirectoryInfo d = new DirectoryInfo(logsDirectory);
            foreach (FileInfo file in d.GetFiles("*.log"))
            {
                sFiles.Add(Path.Combine(logsDirectory, file.Name));
            }
            
            // With no destination the zip is written into the log folder itself as logs.zip.
            if (string.IsNullOrEmpty(destDir))
            {
                destDir = Path.Combine(logsDirectory, "logs.zip");
            }

            Utility.Zip(destDir, sFiles.ToArray(), true);

            return destDir;
        }

        /// <summary>
        /// Returns the combo's value, a file name without extension, or null when nothing is
        /// selected.
        /// </summary>
        private string GetCurrentLogFileName()
        {
            if (cmbLogFiles.EditValue != null)
            {
                return cmbLogFiles.EditValue.ToString();
            }

            return null;
        }

        private void LoadListLogFile()
        {
            if (repoLogFile != null)
            {
                // Names are stripped of path and extension so they match what LoadFile expects,
                // then sorted with the default string comparer.
                var list = new List<string>();

                foreach (var item in GetLogFilesNames())
                {
                    list.Add(Path.GetFileNameWithoutExtension(item));
                }

                list.Sort();
                // Items are replaced rather than appended, so repeated reloads do not duplicate
                // entries.
                repoLogFile.Items.Clear();
                repoLogFile.Items.AddRange(list);
            }
        }

        /// <summary>
        /// Decompress is necessary because there is no any kind of parser for the old log format
        /// </summary>
        private void DecompressLogBackups()
        {
            if (!Directory.Exists(_logFilesFolder)) return;
            // Each .bak is opened as a zip and extracted into the log folder itself, which puts
            // its .log files next to the current ones.
            foreach (string file in Directory.GetFiles(_logFilesFolder, "*.bak"))
            {
                try
                {
                    ZipFile.ExtractToDirectory(file, _logFilesFolder);
                }
                catch (Exception ex)
                {
                    // A failing archive, for example one whose entries already exist in the
                    // folder, is traced and skipped so the rest are still extracted.
                    Trace.WriteLine("Error extracting log file: " + file + ". Reason: " + ex);
                }
            }
        }

        /// <summary>
        /// Removes the logs decompressed in order to not have backup conflicts
        /// </summary>
        private void RemoveDecompressedLogs()
        {
            var filesToDelete = new List<string>();
            // Matches six dash-separated digit groups at the start of the middle name part; since
            // \d* accepts empty groups, five dashes alone also match.
            var pattern = @"^\d*-\d*-\d*-\d*-\d*-\d*";
            Regex rgx = new Regex(pattern);

            if (!Directory.Exists(_logFilesFolder)) return;
            foreach (string file in Directory.GetFiles(_logFilesFolder, "*.log"))
            {
                // Only names with exactly three dot-separated parts qualify: "a.1-2-3-4-5-6.log"
                // gives ["a","1-2-3-4-5-6","log"] and is deleted, while "a.log" has two parts and
                // is kept.
                var fileParts = Path.GetFileName(file).Split('.');
                if (fileParts.Length == 3 && rgx.IsMatch(fileParts[1]))
                {
                    filesToDelete.Add(file);
                }
            }

            foreach (var file in filesToDelete)
            {
                try
                {
                    // A file that cannot be deleted is traced and the loop continues with the
                    // others.
                    File.Delete(file);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine($"Error removing temporary log file: {file}. Reason: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Sets verbose log mode on QsMechSuite
        /// </summary>
        private void SetQsMechSuiteLogMode(bool verboseMode)
        {
            RegistryKey hKeyLm = Registry.CurrentUser;
            var subKey = @"SOFTWARE\TorteLor\Top";

            // The key is opened writable under HKEY_CURRENT_USER; if it does not exist nothing is
            // created or written.
            RegistryKey hKey = hKeyLm.OpenSubKey(subKey, true);
            if (hKey != null)
            {
                hKey.CreateSubKey("LogVerbose");
                // Stores the switch as a DWORD, 1 for on and 0 for off.
                hKey.SetValue("LogVerbose", verboseMode ? 1 : 0, RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// Gets verbose log mode status on QsMechSuite
        /// </summary>
        private bool GetQsMechSuiteLogMode()
        {
            RegistryKey hKeyLm = Registry.CurrentUser;
            var subKey = @"SOFTWARE\TorteLor\Top";

            RegistryKey hKey = hKeyLm.OpenSubKey(subKey, false);
            if (hKey == null)
            {
                return false;
            }

            // A missing value defaults to 0, so off; any nonzero DWORD counts as on.
            return Convert.ToInt32(hKey.GetValue("LogVerbose", 0)) != 0;
        }

        private void FormLogs_Load(object sender, EventArgs e)
        {
            // Extraction must precede LoadListLogFile so the extracted logs are listed in the
            // combo.
            DecompressLogBackups();
            LoadListLogFile();
            // The grid uses its edit form only as a detail viewer: a LogEntryControl layout with
            // no update/cancel buttons, and the view is read-only.
            gridView.OptionsEditForm.CustomEditFormLayout = new QsControlPanel.Controls.LogEntryControl();
            gridView.OptionsEditForm.ShowUpdateCancelPanel = DevExpress.Utils.DefaultBoolean.False;
            gridView.OptionsBehavior.ReadOnly = true;
            // The switch starts from the stored registry value, so the toggle reflects the current
            // setting.
            btsiVerboseQsMechSuite.Checked = GetQsMechSuiteLogMode();
        }

        private void btnOpenFolder_ItemClick(object sender, ItemClickEventArgs e)
        {
            var fullpath = _logFilesFolder;

            if (Directory.Exists(fullpath))
            {
                // When a selected file still exists, Explorer opens with that file highlighted;
                // otherwise the folder itself is opened through the shell.
                var lf = GetCurrentLogFileName();

                if (!string.IsNullOrEmpty(lf))
                {
                    var filePath = Path.Combine(_logFilesFolder, lf + ".log");

                    if (File.Exists(filePath))
                    {
                        filePath = Path.GetFullPath(filePath);
                        Process.Start("explorer.exe", string.Format("/select,\"{0}\"", filePath));
                        return;
                    }
                }

                Process.Start(fullpath);
            }
            else
            {
                Utility.VisMsg("Cartella contenente i file .log non presente!\n" + "Percorso: " + fullpath);
            }
        }

        private void gridView1_RowStyle(object sender, RowStyleEventArgs e)
        {
            if (gridView != null)
            {
                // Negative handles are not data rows and keep the default style.
                if (e.RowHandle >= 0)
                {
                    // Compares the displayed ErrorLevel text with "error" ignoring case and paints
                    // matching rows with a Salmon to SeaShell gradient.
                    if (gridView.GetRowCellDisplayText(e.RowHandle, this.colErrorLevel).Equals("error", StringComparison.InvariantCultureIgnoreCase))
                    {
                        e.Appearance.BackColor = Color.Salmon;
                        e.Appearance.BackColor2 = Color.SeaShell;
                    }
                }
            }
        }

        private void btnClearLogFiles_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Needs an explicit Yes; deletion covers only top-level *.log files, leaving .bak
            // archives and zips in place.
            if (Utility.VisMsg("Eliminare tutti i file di log?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
            var folder = _logFilesFolder;

            if (!Directory.Exists(folder)) return;
            var d = new DirectoryInfo(folder);

            foreach (FileInfo file in d.GetFiles("*.log"))
            {
                file.Delete();
            }

            // Only the combo list is refreshed; rows already bound to the grid stay visible.
            LoadListLogFile();
        }

        private void btnExport_Click(object sender, ItemClickEventArgs e)
        {
            if (string.IsNullOrEmpty(_curlogfile)) return;
            string fname = Path.GetFileNameWithoutExtension(_curlogfile);
            SaveFileDialog dlg = new SaveFileDialog
            {
                Filter = "Excel files (*.xlsx)|*.xlsx|Csv files (*.csv)|*.csv|Pdf files (*.pdf)|*.pdf|Html files (*.html)|*.html",
                FilterIndex = 1,
                FileName = fname
            };

            // The format follows the extension of the chosen name; an extension outside the four
            // cases writes nothing.
            if (dlg.ShowDialog() != DialogResult.OK) return;
            fname = dlg.FileName;

            switch (Path.GetExtension(fname)?.ToLowerInvariant())
            {
                case ".xlsx":
                    gridCtrl.ExportToXlsx(fname);
                    break;
                case ".pdf":
                    gridCtrl.ExportToPdf(fname);
                    break;
                case ".csv":
                    gridCtrl.ExportToCsv(fname);
                    break;
                case ".html":
                    gridCtrl.ExportToHtml(fname);
                    break;
            }
        }

        private void btnSendDesktop_ItemClick(object sender, ItemClickEventArgs e)
        {
            string desktopPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
            string initialPath = Path.Combine(desktopPath, "logs.zip");

            SaveFileDialog dlg = new SaveFileDialog
            {
                Filter = "Zip files (*.zip)|*.zip",
                FilterIndex = 1,
                FileName = initialPath
            };

            if (dlg.ShowDialog() != DialogResult.OK) return;
            string destinationFilename = dlg.FileName;

            // An existing zip at the destination is removed first so the archive holds only the
            // current logs.
            if (File.Exists(destinationFilename))
            {
                File.Delete(destinationFilename);
            }

            MakeTempZipWithLogs(destinationFilename);
        }

        private void btnSendQS_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Builds logs.zip in the log folder, attaches it to a mail message and deletes it
            // after Show returns.
            var temppath = MakeTempZipWithLogs(null);

            if (string.IsNullOrEmpty(temppath) || !File.Exists(temppath)) return;
            Utility.MapiMailMessage m =
                new Utility.MapiMailMessage
                {
                    Files = { temppath },
                    Subject = "Raccolta dei file di LOG",
                    Body = "Inserire qui eventuali commenti"
                };

            m.Show();
            File.Delete(temppath);
        }

        private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            UpdateRowCountLabel();
        }

        private void groupSendTo_CaptionButtonClick(object sender, RibbonPageGroupEventArgs e)
        {
            // Opens the popup with the delete-all button at the current cursor position.
            popMenu.ShowPopup(barManager, MousePosition);
        }

        /// <summary>
        /// Choosing a name in the log file combo loads that file into the grid.
        /// </summary>
        private void repositoryItemComboBox1_SelectedValueChanged(object sender, EventArgs e)
        {
            LoadFile((sender as DevExpress.XtraEditors.BaseEdit)?.EditValue?.ToString());
        }

        /// <summary>
        /// Rebuilds the list, then reloads the selected name, so a file deleted on disk leaves the
        /// grid empty.
        /// </summary>
        private void btnReloadLog_ItemClick(object sender, ItemClickEventArgs e)
        {
            LoadListLogFile();
            LoadFile(GetCurrentLogFileName());
        }

        private void FormLogs_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The folder is reset before cleanup, so RemoveDecompressedLogs scans the default
            // folder, not a custom one.
            LogFilesFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Bravebex Informatica\\log");
            RemoveDecompressedLogs();
        }

        private void btnSelectCustomFolder_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (var fbd = new FolderBrowserDialog())
            {
                DialogResult result = fbd.ShowDialog();

                // Cancel or a blank path keeps the current folder.
                if (result == DialogResult.OK && !string.IsNullOrWhiteSpace(fbd.SelectedPath))
                {
                    LogFilesFolder = fbd.SelectedPath;
                    LoadListLogFile();
                    // Tries the same file name in the new folder; if it is absent the grid is left
                    // empty. .bak archives there are not extracted.
                    LoadFile(GetCurrentLogFileName());
                }
            }
        }

        private void btsiVerboseQsMechSuite_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // Every change of the switch is written straight to the registry.
            bool value = btsiVerboseQsMechSuite.Checked;
            SetQsMechSuiteLogMode(value);
        }
    }
}
