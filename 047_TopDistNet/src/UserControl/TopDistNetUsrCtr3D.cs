/*
 * A DevExpress user control that implements ITopDistNetUsrCtr. Its interface methods accept their
 * arguments and return without acting on them. SplitterPosition is the only state it holds.
 */
#region

using System.Windows.Forms;
using DevExpress.XtraEditors;
using TopDistNet.Interface;

#endregion

namespace TopDistNet.UserControl
{
    public partial class TopDistNetUsrCtr3D : XtraUserControl, ITopDistNetUsrCtr
    {
        #region Public Properties

        public int SplitterPosition { get; set; }

        #endregion

        #region Public Methods

        public TopDistNetUsrCtr3D()
        {
            // The designer-generated layout is applied first; the splitter value set next starts
            // at 10 for every new instance.
            InitializeComponent();

            SplitterPosition = 10;
        }

        public void ClearColumns(bool subTot = false)
        {
        }

        public void InsertColumn(int id, string name, int align = 0, int width = -1, bool subTot = false,
            bool hidden = false)
        {
        }

        public void AddType(string name)
        {
        }

        public void ClearTypes()
        {
        }

        public void OnInitDialog()
        {
        }

        public void SetFiltroCurSel(int id)
        {
        }

        public void EnableCloseButton(int enable)
        {
        }

        public void EnableActiveButton(int enable)
        {
        }

        public void EnableExportButton(int enable)
        {
        }

        public void EnableDrawButton(int enable)
        {
        }

        public void EnableSubTotalList(int enable)
        {
        }

        public void EnableFilterList(int enable)
        {
        }

        public void DlgSetType(int id)
        {
        }

        public void AddFilter(string @add)
        {
        }

        public void ClearFilters()
        {
        }

        #endregion
    }
}
