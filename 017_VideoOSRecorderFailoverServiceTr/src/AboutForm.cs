/*
 * Shows an about dialog for the failover server. InitializeComponent builds the controls from the
 * form's resources, and the constructor then fills in the title, icon and labels from OEM
 * resources and assembly product info, reusing the icon as the picture.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using VideoOS.Common.Integration;

namespace VideoOS.Recorder.Failover.Service.TrayController
{
    public class AboutForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private PictureBox AppPicture;
        private Label lblProductName;
        private Label lblProductVersion;
        private Label lblBuildNumber;
        /// <summary>
        /// The OK button is the form's CancelButton and returns DialogResult.Cancel, so pressing
        /// Esc also closes the dialog.
        /// </summary>
        private Button btnOk;

        public AboutForm()
        {
            // This must run first, since the labels and picture box stay null until it creates
            // them.
            this.InitializeComponent();

            try
            {
                // The finally block restores the default cursor even if a resource lookup throws.
                this.Cursor = Cursors.WaitCursor;

                this.Text = Resources.Text.MsgBoxAboutTitle + " " + VideoOS.Common.Integration.OemResources.Instance.FailoverServer.ApplicationName;

                this.Icon = VideoOS.Common.Integration.OemResources.Instance.FailoverServer.FailoverServerIcon;

                this.lblProductName.Text = VideoOS.Common.Integration.OemResources.Instance.FailoverServer.ApplicationName;
                this.lblProductVersion.Text = Resources.Text.MsgBoxAboutVersion + " " + AssemblyProductInfo.DisplayVersion;
                this.lblBuildNumber.Text = Resources.Text.MsgBoxAboutBuildNumber + " " + AssemblyProductInfo.Build;
                // This reads this.Icon, so it depends on the icon having been set above.
                this.AppPicture.Image = (System.Drawing.Image)this.Icon.ToBitmap();
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only when disposing is true, and base disposal runs in
            // either case.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        [ExcludeFromCodeCoverage] // Ignore generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoOS.Recorder.Failover.Service.TrayController.AboutForm));
            this.AppPicture = new System.Windows.Forms.PictureBox();
            this.lblProductName = new System.Windows.Forms.Label();
            this.lblProductVersion = new System.Windows.Forms.Label();
            this.lblBuildNumber = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.AppPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // AppPicture
            // 
            resources.ApplyResources(this.AppPicture, "AppPicture");
            this.AppPicture.Name = "AppPicture";
            this.AppPicture.TabStop = false;
            // 
            // lblProductName
            // 
            resources.ApplyResources(this.lblProductName, "lblProductName");
            this.lblProductName.Name = "lblProductName";
            // 
            // lblProductVersion
            // 
            resources.ApplyResources(this.lblProductVersion, "lblProductVersion");
            this.lblProductVersion.Name = "lblProductVersion";
            // 
            // lblBuildNumber
            // 
            resources.ApplyResources(this.lblBuildNumber, "lblBuildNumber");
            this.lblBuildNumber.Name = "lblBuildNumber";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";

            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnOk;
            this.Controls.Add(this.lblBuildNumber);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblProductVersion);
            this.Controls.Add(this.lblProductName);
            this.Controls.Add(this.AppPicture);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            ((System.ComponentModel.ISupportInitialize)(this.AppPicture)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
