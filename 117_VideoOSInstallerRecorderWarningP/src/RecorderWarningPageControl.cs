/*
 * Windows Forms wizard page that shows the recording server security warning and keeps the
 * wizard's Next button disabled until the confirmation check box is ticked. Its texts come from
 * the plug-in resources and are reloaded after the installer changes culture. The knowledge base
 * link text comes from the OEM resources when the wizard calls SetParameters, and clicking the
 * link opens that address. The page collects no values of its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using VideoOS.Installer.Common;
using VideoOS.Installer.UI.Framework;

namespace VideoOS.Installer.RecorderWarningPlugin
{
    /// <summary> 
    /// Wizard page warning about the recording server security patch.
    /// </summary>
    public class RecorderWarningPageControl : WizardPageBase
    {
        /// <summary>
        /// Created empty in the constructor and never filled, so CollectParameters returns an empty
        /// dictionary rather than null.
        /// </summary>
        private Dictionary<string, string> _parameters;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Label labelTitle;
        private Label labelReason;
        private Label labelKnowledgebaseDescription;
        private LinkLabel labelRecorderKBLink;
        private CheckBox checkBoxAccept;

        /// <summary>
        /// Constructor 
        /// </summary>
        public RecorderWarningPageControl()
        {
            // Must run before LoadResources, which writes to the controls this method creates.
            InitializeComponent();

            // Only switches the resource culture; the visible texts change when ReloadResources
            // runs afterwards.
            CultureManager.Instance.CultureChanged += Instance_CultureChanged;

            PageName = "RecorderWarningPage";
            _parameters = new Dictionary<string, string>();
            LoadResources();
        }

        /// <summary>
        /// Replaces the designer's default texts with localized ones. The link label is left alone
        /// here because its text is the URL set in SetParameters.
        /// </summary>
        private void LoadResources()
        {
            labelTitle.Text = Properties.Resources.StringHeading;
            labelKnowledgebaseDescription.Text = Properties.Resources.StringRecorderKBLinkDescription;
            labelReason.Text = Properties.Resources.StringReason;
            checkBoxAccept.Text = Properties.Resources.StringCheckBoxAccept;
        }

        private void Instance_CultureChanged(object sender, CultureChangedEventArgs e)
        {
            Properties.Resources.Culture = e.Culture;
        }

        /// <summary>
        /// Reload the resource from scratch
        /// </summary>
        /// <param name="culture"></param>
        public override void ReloadResources(System.Globalization.CultureInfo culture)
        {
            // The base class handles the culture first, then the texts are read again from the
            // resources.
            base.ReloadResources(culture);
            LoadResources();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.labelKnowledgebaseDescription = new System.Windows.Forms.Label();
            this.labelRecorderKBLink = new System.Windows.Forms.LinkLabel();
            this.checkBoxAccept = new System.Windows.Forms.CheckBox();
            this.WizardPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // WizardPage
            // 
            this.WizardPage.AutoScaleDimensions = new System.Drawing.SizeF(0F, 0F);
            this.WizardPage.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.WizardPage.BackColor = System.Drawing.Color.Transparent;
            this.WizardPage.Controls.Add(this.labelTitle);
            this.WizardPage.Controls.Add(this.labelReason);
            this.WizardPage.Controls.Add(this.labelKnowledgebaseDescription);
            this.WizardPage.Controls.Add(this.labelRecorderKBLink);
            this.WizardPage.Controls.Add(this.checkBoxAccept);
            this.WizardPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WizardPage.FinishPage = false;
            this.WizardPage.FlowId = new System.Guid("2c5d8c41-4999-442f-a486-d128f8f103cb");
            this.WizardPage.Location = new System.Drawing.Point(0, 0);
            this.WizardPage.Name = "WizardPage";
            this.WizardPage.Size = new System.Drawing.Size(634, 492);
            this.WizardPage.TabIndex = 0;
            this.WizardPage.PageActivated += new VideoOS.Installer.UI.Framework.PageEventHandler(this.WizardPage_PageActivated);
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(44, 40);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(87, 24);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Warning";
            // 
            // labelReason
            // 
            this.labelReason.AutoSize = true;
            this.labelReason.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelReason.Location = new System.Drawing.Point(47, 100);
            this.labelReason.MaximumSize = new System.Drawing.Size(550, 0);
            this.labelReason.Name = "labelReason";
            this.labelReason.Size = new System.Drawing.Size(546, 60);
            this.labelReason.TabIndex = 1;
            this.labelReason.Tag = "MyCustomParameterMain";
            this.labelReason.Text = "An important security patch is available.\r\n\rMake sure all recording servers are " +
    "updated with the security patch before you continue this upgrade. \r\n\rContinuing " +
    "without updating the recording servers, will cause the recording servers to fail" +
    ".";
            // 
            // labelKnowledgebaseDescription
            // 
            this.labelKnowledgebaseDescription.AutoSize = true;
            this.labelKnowledgebaseDescription.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelKnowledgebaseDescription.Location = new System.Drawing.Point(47, 225);
            this.labelKnowledgebaseDescription.MaximumSize = new System.Drawing.Size(550, 0);
            this.labelKnowledgebaseDescription.Name = "labelKnowledgebaseDescription";
            this.labelKnowledgebaseDescription.Size = new System.Drawing.Size(328, 15);
            this.labelKnowledgebaseDescription.TabIndex = 2;
            this.labelKnowledgebaseDescription.Tag = "MyCustomParameterMain";
            this.labelKnowledgebaseDescription.Text = "To update your recording servers, follow these instructions:";
            // 
            // labelRecorderKBLink
            // 
            this.labelRecorderKBLink.AutoSize = true;
            this.labelRecorderKBLink.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRecorderKBLink.Location = new System.Drawing.Point(47, 240);
            this.labelRecorderKBLink.MaximumSize = new System.Drawing.Size(550, 0);
            this.labelRecorderKBLink.Name = "labelRecorderKBLink";
            this.labelRecorderKBLink.Size = new System.Drawing.Size(101, 15);
            this.labelRecorderKBLink.TabIndex = 3;
            this.labelRecorderKBLink.TabStop = true;
            this.labelRecorderKBLink.Text = "";
            this.labelRecorderKBLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Wizard_DriverListLink_Clicked);
            // 
            // checkBoxAccept
            // 
            this.checkBoxAccept.Location = new System.Drawing.Point(50, 380);
            this.checkBoxAccept.Name = "checkBoxAccept";
            this.checkBoxAccept.Size = new System.Drawing.Size(500, 24);
            this.checkBoxAccept.TabIndex = 0;
            this.checkBoxAccept.Text = "The security patch is installed on all recording servers";
            this.checkBoxAccept.UseVisualStyleBackColor = true;
            this.checkBoxAccept.CheckedChanged += new System.EventHandler(this.Wizard_checkBoxAccept_CheckedChanged);
            // 
            // RecorderWarningPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "RecorderWarningPageControl";
            this.WizardPage.ResumeLayout(false);
            this.WizardPage.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private void WizardPage_PageActivated(object sender, PageEventArgs e)
        {
            // Checked again on each activation, so returning to the page leaves Next disabled
            // unless the box is still ticked.
            Wizard.NextEnabled = checkBoxAccept.Checked;
        }

        /// <summary>
        /// Keeps Next in step with the check box while the page is shown.
        /// </summary>
        private void Wizard_checkBoxAccept_CheckedChanged(object sender, EventArgs e)
        {
            Wizard.NextEnabled = checkBoxAccept.Checked;
        }

        /// <summary>
        /// Reads the URL again instead of using the label's Tag. A failed lookup is swallowed and
        /// leaves openSite empty, so nothing opens.
        /// </summary>
        private void Wizard_DriverListLink_Clicked(object sender, EventArgs e)
        {
            labelRecorderKBLink.LinkVisited = true;
            string openSite = string.Empty;
            try
            {
                openSite = VideoOS.Common.Integration.OemResources.Instance.App.RecorderSecurityKnowledgebaseUrl;
            }
            catch
            {
            }

            if (!string.IsNullOrEmpty(openSite))
            {
                Process.Start(openSite);
            }
        }

        /// <summary>
        /// Set parameters to the wizard page component
        /// </summary>
        /// <param name="parameters">A text string representing the parameters</param>
        public override void SetParameters(Dictionary<string, string> parameters)
        {
            try
            {
                this.labelRecorderKBLink.Text = VideoOS.Common.Integration.OemResources.Instance.App.RecorderSecurityKnowledgebaseUrl;
                this.labelRecorderKBLink.Tag = VideoOS.Common.Integration.OemResources.Instance.App.RecorderSecurityKnowledgebaseUrl;
            }
            catch (Exception ex)
            {
                // Wraps any failure to read the OEM URL in the UI framework's exception type,
                // passing false through as given.
                throw new UIFrameworkErrorException(ex, false);
            }
        }

        /// <summary>
        /// Collect parameters from a wizard page component, and combine it to a string
        /// </summary>
        /// <returns> A combined parameters string</returns>
        public override Dictionary<string, string> CollectParameters()
        {
            return _parameters;
        }
    }
}
