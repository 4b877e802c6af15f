/*
 * Shows a read-only grid of hotfixes for one application, marks each row with an image telling
 * whether it is newer than the hotfix version in the HtfToDwnl object, and exports the grid to an
 * xlsx file. The constructor reverses the given list and keeps it. The Load handler sets grid
 * options, fills the two combo boxes from the application path and version, then binds the list.
 * The status column is unbound, so the grid asks CustomUnboundColumnData for each row's image.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json.Linq;
using QsUpdater.Properties;
using UpdateHotfixService;

namespace QsUpdater
{
    public partial class QsUpdaterHotfixInfoForm : XtraForm
    {        
        List<Hotfix> _hotfixes;
        HtfToDwnl _htfdwnl;
        int _dpiX;
        int _dpiY;

        public int ConvertPixelWithCurrentDPI_X(int x)
        {
            // Scales a 96-DPI pixel value to the screen DPI, for example 100 at 144 DPI gives 100
            // * 144 / 96 = 150; integer division drops any fraction.
            return (x * _dpiX / 96);            
        }

        public int ConvertPixelWithCurrentDPI_Y(int y)
        {
            return (y * _dpiY / 96);        
        }

        public QsUpdaterHotfixInfoForm(List<Hotfix> htxs, HtfToDwnl htfdwnl)
        {
            InitializeComponent();
            // A Graphics made from the zero window handle reports the DPI of the screen.
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                _dpiX = Convert.ToInt32(g.DpiX);
                _dpiY = Convert.ToInt32(g.DpiY);
            }

            _hotfixes = htxs;
            // List.Reverse works in place on the shared reference, so the caller's list is
            // reversed as well.
            _hotfixes.Reverse();
            _htfdwnl = htfdwnl;
        }

        void UpdateGrid()
        {
            gvHotfixInfo.BeginDataUpdate();
            gridCtrlInfo.DataSource = _hotfixes;
            gvHotfixInfo.EndDataUpdate();
            gvHotfixInfo.RefreshData();
        }

        private void QsUpdaterHotfixInfoForm_Load(object sender, EventArgs e)
        {
            gvHotfixInfo.AppearancePrint.Row.TextOptions.WordWrap = WordWrap.Wrap;
            gvHotfixInfo.OptionsView.RowAutoHeight = true;
            gvHotfixInfo.OptionsEditForm.ShowUpdateCancelPanel = DefaultBoolean.False;
            gvHotfixInfo.OptionsBehavior.ReadOnly = true;
            InitializeProjects();
            UpdateGrid();
        }

        void InitializeProjects()
        {
            // Path.GetFileName keeps only the last segment of AppPath.
            cbeProjects.Text = Path.GetFileName(_htfdwnl.AppPath);
            cbeProjectVersion.Text = _htfdwnl.AppVer;            
        }

        public void SaveToExcelFile()
        {

            SaveFileDialog dlg = new SaveFileDialog();
                
            dlg.Filter = "Excel File|*.xlsx";
            dlg.Title = "Salva un file Excel";

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string saveFile = dlg.FileName;
                gvHotfixInfo.ExportToXlsx(saveFile);
                // The offer to open the file is made only if the export left a file at that path.
                if (File.Exists(saveFile))
                    if (XtraMessageBox.Show(this, Resources.Volete_aprire_il_file_generato, "Example Software", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        Process.Start(saveFile);
            }
           
        }

        private void sbExportExcel_Click(object sender, EventArgs e)
        {
            SaveToExcelFile();
        }

        private void gvHotfixInfo_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            Hotfix htf = e.Row as Hotfix;
            
            if(htf != null)
                if (e.Column.FieldName == "colDwnlStatus")
                {
                    // Each hotfix name must end in three digits. Those digits are compared as an
                    // integer with HotfixVer. For example, a name ending "012" gives 12, and with
                    // HotfixVer 10 the row gets the toupdate image. An equal or lower number gets
                    // ok.
                    if(Convert.ToInt32(htf.Name.Substring(htf.Name.Length - 3)) > Convert.ToInt32(_htfdwnl.HotfixVer))                    
                        e.Value = Resources.toupdate;                    
                    else
                        e.Value = Resources.ok;
                }            
        }        
    }
}
