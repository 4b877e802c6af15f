/*
 * A borderless wait window without a taskbar entry, centered on its parent, shows a bold caption
 * over a description line, and SetCaption and SetDescription replace those two texts.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace WelveDex.Helpers
{
    /// <summary>The "please wait" window that ControlsHelper.StartWait shows through SplashScreenManager.</summary>
    public class WaitForm1 : DevExpress.XtraWaitForm.WaitForm
    {
        private readonly Label _caption = new Label { Dock = DockStyle.Top, Height = 24, Text = "Please Wait", Font = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Bold) };
        private readonly Label _description = new Label { Dock = DockStyle.Fill, Text = "Loading ..." };

        public WaitForm1()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(246, 73);
            Padding = new Padding(12);
            // The fill label is added before the top label because WinForms docks the last-added
            // control first, so the caption takes its 24-pixel strip and the description fills the
            // rest.
            Controls.Add(_description);
            Controls.Add(_caption);
        }

        public override void SetCaption(string caption) { _caption.Text = caption; }

        public override void SetDescription(string description) { _description.Text = description; }
    }
}
