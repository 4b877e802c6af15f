using VideoOS.Installer.Common;

namespace CheckDPCPrerequisitesPage
{
    partial class CheckDPCPrerequisitesPageControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelReason;
        private System.Windows.Forms.Label labelCheckCamerasHere;
        private System.Windows.Forms.LinkLabel labelDriverListLink;
        private System.Windows.Forms.Label labelNextAction;
        private System.Windows.Forms.Label labelDownloadHere;
        private System.Windows.Forms.LinkLabel labelDownloadLink;
        private System.Windows.Forms.CheckBox checkBoxAccept;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelReason = new System.Windows.Forms.Label();
            this.labelCheckCamerasHere = new System.Windows.Forms.Label();
            this.labelNextAction = new System.Windows.Forms.Label();
            this.labelDownloadHere = new System.Windows.Forms.Label();
            this.labelDriverListLink = new System.Windows.Forms.LinkLabel();
            this.labelDownloadLink = new System.Windows.Forms.LinkLabel();
            this.checkBoxAccept = new System.Windows.Forms.CheckBox();
            this.WizardPage.SuspendLayout();
            this.SuspendLayout();

            // 
            // WizardPage
            // 
            this.WizardPage.AutoScaleDimensions = new System.Drawing.SizeF(0F, 0F);
            this.WizardPage.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.WizardPage.BackColor = System.Drawing.Color.Transparent;
            this.WizardPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WizardPage.FinishPage = false;
            this.WizardPage.FlowId = new System.Guid("BB6B0E67-2F9C-4E1E-88B2-C0B74E18BA7E");
            this.WizardPage.Location = new System.Drawing.Point(0, 0);
            this.WizardPage.Name = "WizardPage";
            this.WizardPage.Size = new System.Drawing.Size(634, 492);
            this.WizardPage.PageActivated += new VideoOS.Installer.UI.Framework.PageEventHandler(this.WizardPage_PageActivated);
            //
            // labelTitle
            //
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(44, 40);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(232, 24);
            this.labelTitle.Text = Properties.Resources.StringHeading;

            //
            // labelReason
            //
            this.labelReason.AutoSize = true;
            this.labelReason.MaximumSize = new System.Drawing.Size(550, 0);
            this.labelReason.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelReason.Location = new System.Drawing.Point(47, 100);
            this.labelReason.Name = "labelReason";
            this.labelReason.Size = new System.Drawing.Size(81, 45);
            this.labelReason.Tag = "MyCustomParameterMain";
            this.labelReason.Text = Properties.Resources.StringReason;

            //
            // labelCheckCamerasHere
            //
            this.labelCheckCamerasHere.AutoSize = true;
            this.labelCheckCamerasHere.MaximumSize = new System.Drawing.Size(550, 0);
            this.labelCheckCamerasHere.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCheckCamerasHere.Location = new System.Drawing.Point(47, 225);
            this.labelCheckCamerasHere.Name = "labelCheckCamerasHere";
            this.labelCheckCamerasHere.Size = new System.Drawing.Size(81, 15);
            this.labelCheckCamerasHere.Tag = "MyCustomParameterMain";
            this.labelCheckCamerasHere.Text = Properties.Resources.StringCheckCamerasHere;

            //
            // labelDriverListLink
            //
            this.labelDriverListLink.AutoSize = true;
            this.labelDriverListLink.MaximumSize = new System.Drawing.Size(550, 0);
            this.labelDriverListLink.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDriverListLink.Location = new System.Drawing.Point(47, 240);
            this.labelDriverListLink.Name = "labelDriverListLink";
            this.labelDriverListLink.Size = new System.Drawing.Size(81, 15);
            this.labelDriverListLink.Text = "http://vms";
            this.labelDriverListLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler (this.Wizard_DriverListLink_Clicked);

            //
            // labelNextAction
            //
            this.labelNextAction.AutoSize = true;
            this.labelNextAction.MaximumSize = new System.Drawing.Size(550, 0);
            this.labelNextAction.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNextAction.Location = new System.Drawing.Point(47, 280);
            this.labelNextAction.Name = "labelNextAction";
            this.labelNextAction.Size = new System.Drawing.Size(81, 15);
            this.labelNextAction.Tag = "MyCustomParameterMain";
            this.labelNextAction.Text = Properties.Resources.StringNextAction;
            //
            // labelDownloadHere
            //
            this.labelDownloadHere.AutoSize = true;
            this.labelDownloadHere.MaximumSize = new System.Drawing.Size(550, 0);
            this.labelDownloadHere.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDownloadHere.Location = new System.Drawing.Point(47, 315);
            this.labelDownloadHere.Name = "labelDownloadHere";
            this.labelDownloadHere.Size = new System.Drawing.Size(81, 15);
            this.labelDownloadHere.Tag = "MyCustomParameterMain";
            this.labelDownloadHere.Text = Properties.Resources.StringDownloadHere;

            //
            // labelDownloadLink
            //
            this.labelDownloadLink.AutoSize = true;
            this.labelDownloadLink.MaximumSize = new System.Drawing.Size(550, 0);
            this.labelDownloadLink.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDownloadLink.Location = new System.Drawing.Point(47, 330);
            this.labelDownloadLink.Name = "labelDownloadLink";
            this.labelDownloadLink.Size = new System.Drawing.Size(81, 15);
            this.labelDownloadLink.Text = "http://vms";
            this.labelDownloadLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Wizard_DownloadLink_Clicked);

            // 
            // checkBoxAccept
            // 
            this.checkBoxAccept.Name = "checkBoxAccept";
            this.checkBoxAccept.UseVisualStyleBackColor = true;
            this.checkBoxAccept.Location = new System.Drawing.Point(50, 380);
            this.checkBoxAccept.Size = new System.Drawing.Size(500, 24);
            this.checkBoxAccept.CheckedChanged += new System.EventHandler(this.Wizard_checkBoxAccept_CheckedChanged);
            this.checkBoxAccept.TabIndex = 0;
            this.checkBoxAccept.Text = Properties.Resources.StringCheckBoxAccept;

            // 
            // CheckDPCPrerequisitesPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.WizardPage.Controls.Add(this.labelTitle);
            this.WizardPage.Controls.Add(this.labelReason);
            this.WizardPage.Controls.Add(this.labelCheckCamerasHere);
            this.WizardPage.Controls.Add(this.labelDriverListLink);
            this.WizardPage.Controls.Add(this.labelNextAction);
            this.WizardPage.Controls.Add(this.labelDownloadHere);
            this.WizardPage.Controls.Add(this.labelDownloadLink);
            this.WizardPage.Controls.Add(this.checkBoxAccept);
            this.Name = "CheckDPCPrerequisitesPageControl";
            this.WizardPage.ResumeLayout(false);
            this.WizardPage.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
