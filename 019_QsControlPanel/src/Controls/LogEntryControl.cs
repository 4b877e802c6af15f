using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QsControlPanel.Controls
{
    /// <summary>
    /// The edit-form layout of the log grid: the whole text of the focused log entry, read-only.
    /// </summary>
    public class LogEntryControl : XtraUserControl
    {
        public LogEntryControl()
        {
            Controls.Add(new MemoEdit { Dock = DockStyle.Fill, ReadOnly = true });
        }
    }
}
