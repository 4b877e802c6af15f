/*
 * An about box that, after the designer layout is built, fills its caption, icon, product name,
 * version and build labels from OEM and localized text resources; the OK button closes it by
 * returning Cancel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VideoOS.Common.Integration;
using VideoOS.Recorder.Service.TrayController.Resources;

namespace VideoOS.Recorder.Service.TrayController
{
    public class AboutForm : Form
    {
        private IContainer components;
        private PictureBox AppPicture;
        private Label lblProductName;
        private Label lblProductVersion;
        private Button btnOk;
        private Label lblBuildNumber;

        public AboutForm()
        {
            // Must run first, because the labels and picture box assigned below are created inside
            // it.
            InitializeComponent();
            try
            {
                Cursor = Cursors.WaitCursor;
                Text = Resources.Text.MsgBoxAboutTitle + @" " + OemResources.Instance.Recorder.ApplicationName;
                Icon = OemResources.Instance.Recorder.RecorderIcon;

                lblProductName.Text = OemResources.Instance.Recorder.ApplicationName;
                lblProductVersion.Text = Resources.Text.MsgBoxAboutVersion + @" " + ((ApplicationResources)OemResources.Instance.App).Version;
                lblBuildNumber.Text = Resources.Text.MsgBoxAboutBuildNumber + @" " + AssemblyProductInfo.Build;
                // Reuses the icon assigned above, so that assignment has to come first.
                AppPicture.Image = Icon.ToBitmap();
            }
            finally
            {
                // Restores the cursor even when a resource lookup throws.
                Cursor = Cursors.Default;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AboutForm));
            AppPicture = new PictureBox();
            lblProductName = new Label();
            lblProductVersion = new Label();
            btnOk = new Button();
            lblBuildNumber = new Label();
            ((ISupportInitialize)AppPicture).BeginInit();
            SuspendLayout();
            // 
            // AppPicture
            // 
            resources.ApplyResources(AppPicture, "AppPicture");
            AppPicture.Name = "AppPicture";
            AppPicture.TabStop = false;
            // 
            // lblProductName
            // 
            resources.ApplyResources(lblProductName, "lblProductName");
            lblProductName.Name = "lblProductName";
            // 
            // lblProductVersion
            // 
            resources.ApplyResources(lblProductVersion, "lblProductVersion");
            lblProductVersion.Name = "lblProductVersion";
            // 
            // btnOk
            // 
            btnOk.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(btnOk, "btnOk");
            btnOk.Name = "btnOk";
            // 
            // lblBuildNumber
            // 
            resources.ApplyResources(lblBuildNumber, "lblBuildNumber");
            lblBuildNumber.Name = "lblBuildNumber";
            // 
            // AboutForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            CancelButton = btnOk;
            Controls.Add(lblBuildNumber);
            Controls.Add(btnOk);
            Controls.Add(lblProductVersion);
            Controls.Add(lblProductName);
            Controls.Add(AppPicture);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AboutForm";
            ((ISupportInitialize)AppPicture).EndInit();
            ResumeLayout(false);
        }
    }
}
