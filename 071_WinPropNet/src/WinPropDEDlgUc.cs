/*
 * Builds the modal form around a WinPropDEUsrCtr: the control fills the area above a bottom panel
 * that holds OK and Annulla, both docked right. The constructor sets a 300x300 size at (150,150).
 * WinPropCommand.LoadUsersFormProps then replaces these defaults with the saved position and size,
 * through DefaultPosition, FormWidth and FormHeight. The remaining members map IWinPropDE onto the
 * form's own properties.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using WinPropNet.Properties;

namespace WinPropNet
{
    /// <summary>
    /// The modal dialog that start() wraps around a WinPropDEUsrCtr: the control fills the form,
    /// OK closes it with DialogResult.OK (start returns 1), Annulla or the close box with Cancel.
    /// </summary>
    public class WinPropDEDlgUc : XtraForm, IWinPropDE
    {
        /// <summary>
        /// A button's DialogResult closes a modal form with that value, without a click handler.
        /// </summary>
        private readonly SimpleButton _okButton = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right, Width = 90 };
        private readonly SimpleButton _cancelButton = new SimpleButton { Text = "Annulla", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right, Width = 90 };

        public WinPropDEDlgUc(WinPropDEUsrCtr ctr)
        {
            Size = new Size(300, 300);
            // Manual is needed for Location to take effect; otherwise Windows places the form and
            // any saved position is ignored.
            StartPosition = FormStartPosition.Manual;
            Location = new Point(150, 150);
            var buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(_okButton);
            buttons.Controls.Add(_cancelButton);
            ctr.Dock = DockStyle.Fill;
            Controls.Add(ctr);
            Controls.Add(buttons);
            AcceptButton = _okButton;
            CancelButton = _cancelButton;
            // Records whether the user, rather than code, closed the form; IsClosedByUser reads
            // this value.
            FormClosing += (s, e) => IsClosedByUser = e.CloseReason == CloseReason.UserClosing;
            // Runs last so the saved values override the defaults above; with no saved width, the
            // defaults stay.
            WinPropCommand.LoadUsersFormProps(this);
        }

        public Point DefaultPosition { get => Location; set => Location = value; }
        public Size FormSize => Size;
        public void FormWidth(int w) => Width = w;
        public void FormHeight(int h) => Height = h;

        public void SetIconButton(bool useIcon)
        {
            // The icons come from the embedded resources; false removes them from both buttons.
            _okButton.Image = useIcon ? Resources.Ok : null;
            _cancelButton.Image = useIcon ? Resources.cancel : null;
        }

        public void setTitle(string title) => Text = title;
        public void hide() => Hide();
        public void show() => Show();
        public void visible(bool vis) => Visible = vis;
        public bool IsShown => Visible;
        public bool IsClosedByUser { get; private set; }
        public DlgType DlgType => DlgType.KXtraFormDEUc;
        public bool AcadKeepFocus { get; set; }
        public bool IsAcadKeepFocus => AcadKeepFocus;
        public bool DisableStateEvent { get; set; }
        public void ShowHidePalette(bool vis) => visible(vis);
        /// <summary>
        /// Setting DialogResult on a modal form closes it, as the OK button does.
        /// </summary>
        public void ApplyButton(object sender, EventArgs e) => DialogResult = DialogResult.OK;
        public bool ShowMsgBoxCloseDwg { get; set; }
    }
}
