/*
 * Shows a fixed-size modal about box. The layout comes from InitializeComponent. The constructor
 * then fills in the title, icon, product name, version and build number from OEM resources and
 * assembly info.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using VideoOS.Common.Integration;
using VideoOS.Server.Service.TrayController.Resources;

namespace VideoOS.Server.Service.TrayController
{
    /// <summary>
    /// AboutForm
    /// </summary>
    public class AboutForm : Form
    {
        private System.ComponentModel.IContainer components;
        private PictureBox AppPicture;
        private Label lblProductName;
        private Label lblProductVersion;
        private Label lblBuildNumber;
        private Button btnOk;

        /// <summary>
        /// Constructs an instance of the AboutForm class
        /// </summary>
        public AboutForm()
        {
            // Must run first, because the labels and picture box filled in below are created here.
            InitializeComponent();

            try
            {
                // The finally block resets the wait cursor, so the default cursor comes back even
                // when a resource lookup or the cast of the app resources on the version line
                // throws.
                Cursor = Cursors.WaitCursor;
                Text = Resources.Text.MsgBoxAboutTitle + @" " + OemResources.Instance.Server.ApplicationName;
                Icon = OemResources.Instance.Server.ServerIcon;
                lblProductName.Text = OemResources.Instance.Server.ApplicationName;
                lblProductVersion.Text = Resources.Text.MsgBoxAboutVersion + @" " + ((ApplicationResources)OemResources.Instance.App).Version;
                lblBuildNumber.Text = Resources.Text.MsgBoxAboutBuildNumber + @" " + AssemblyProductInfo.Build;
                // Reads the form Icon assigned a few lines above, so the picture matches the
                // window icon.
                AppPicture.Image = Icon.ToBitmap();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The designer container is freed only on an explicit dispose, while base.Dispose runs
            // in both cases.
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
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
            // AboutForm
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
        #endregion
    }
}
