namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// A windows forms page for configuring selected hardware.
    /// </summary>
    public partial class HardwareConfigurationWizard
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (components != null)
            {
                components.Dispose();
                components = null;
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
            this.SuspendLayout();
            //
            // WizardPage
            //
            this.WizardPage.AutoScaleDimensions = new System.Drawing.SizeF(0F, 0F);
            this.WizardPage.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.WizardPage.BackColor = System.Drawing.Color.Transparent;
            this.WizardPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WizardPage.FinishPage = false;
            this.WizardPage.FlowId = new System.Guid("466FCDDE-8758-4961-BF0D-84FDC2635DB7");
            this.WizardPage.Location = new System.Drawing.Point(0, 0);
            this.WizardPage.Name = "WizardPage";
            this.WizardPage.Size = new System.Drawing.Size(634, 492);
            this.WizardPage.TabIndex = 0;
            this.WizardPage.PageActivated += new UI.Framework.PageEventHandler(this.WizardPage_PageActivated);
            //
            // HardwareConfigurationWizard 
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "HardwareConfigurationWizard";
            this.PageName = "HardwareConfigurationPage";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
