/*
 * Settings dialog: loads the stored interval and suspend-update flag into its editors, writes them
 * back and saves them on OK, and leaves the stored values unchanged on Cancel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using QsControlPanel.Properties;

namespace QsControlPanel.Forms
{
    public partial class FormSettings : XtraForm
    {
        public FormSettings()
        {
            InitializeComponent();
            Icon = Resources.QsControlPanelFormIcon;

            timeLaps.Value = Settings.Default.TimeLapse;
            ceSuspendUpdate.Checked = Settings.Default.SuspendUpdate;

        }

        //按確定 接存入該資訊
        private void btnOk_Click( object sender , EventArgs e )
        {
            // The spin editor holds a decimal; the cast drops any fraction.
            Settings.Default.TimeLapse = (int)timeLaps.Value;
            Settings.Default.SuspendUpdate = ceSuspendUpdate.Checked;
            Settings.Default.Save();
            DialogResult = DialogResult.OK;
               

            Close();
        }

        private void btnCancel_Click( object sender , EventArgs e )
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Accepts only 1 to 1440; setting e.Cancel keeps focus in the editor until the value is
        /// fixed, while ErrorText shows the message beside it.
        /// </summary>
        private void timeLaps_Validating( object sender , CancelEventArgs e )
        {
            if ( timeLaps.Value > 1440 ) {
                timeLaps.ErrorText = @"Valore maggiore di 1440!";
                e.Cancel = true;

            } else if ( timeLaps.Value < 1 ) {
                timeLaps.ErrorText = @"Valore minore di 1!";
                e.Cancel = true;
            }
        }

    }
}
