using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QsControlPanel.Forms;
using QsControlPanel.Properties;

namespace QsControlPanel.Controls
{
    /// <summary>
    /// A caption with a state icon: ValidateValue shows the Error image when the caption carries
    /// the unknown-value marker (FormInfo.WrongValue), the Succes image otherwise.
    /// </summary>
    public class ValidatedControl : XtraUserControl
    {
        private readonly PictureBox _icon = new PictureBox { Dock = DockStyle.Left, Width = 16, SizeMode = PictureBoxSizeMode.Zoom };
        private readonly LabelControl _label = new LabelControl { Dock = DockStyle.Fill };

        public ValidatedControl()
        {
            Controls.Add(_label);
            Controls.Add(_icon);
        }

        public string Caption { get => _label.Text; set => _label.Text = value; }

        public bool IsValid { get; private set; }

        public void ValidateValue()
        {
            IsValid = !(Caption ?? "").Contains(FormInfo.WrongValue);
            _icon.Image = IsValid ? Resources.Succes : Resources.Error;
        }
    }
}
