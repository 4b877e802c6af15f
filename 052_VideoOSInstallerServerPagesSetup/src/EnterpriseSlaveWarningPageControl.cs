/*
 * A wizard page that asks the user to acknowledge a warning. Its text is localized, and the reason
 * text includes the legacy application name from OEM resources. The wizard's Next button follows
 * the acceptance checkbox, both when the page is activated and whenever the box is toggled, so the
 * user cannot continue without checking it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;

using VideoOS.Installer.Common;
using VideoOS.Installer.ServerPagesSetupPlugin.Properties;
using VideoOS.Installer.UI.Framework;
using VideoOS.Common.Integration;

namespace VideoOS.Installer.ServerPagesSetupPlugin
{
    public class EnterpriseSlaveWarningPageControl : WizardPageBase
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// These controls are created in InitializeComponent and are null until it runs.
        /// </summary>
        private IContainer components;
        private TableLayoutPanel panel;
        private CheckBox checkBoxAccept;
        private Label labelReason;
        private Label labelTitle;
        #endregion

        public EnterpriseSlaveWarningPageControl() 
        {
            // Must run before LoadResources, which writes into the labels this call creates.
            InitializeComponent();

            // The handler only switches Properties.Resources.Culture; the label text is refreshed
            // separately through ReloadResources.
            CultureManager.Instance.CultureChanged += Instance_CultureChanged;

            this.PageName = "EnterpriseSlaveWarningPage";

            LoadResources();
        }

        private void LoadResources()
        {
            var resources = new ComponentResourceManager(typeof(EnterpriseSlaveWarningPageControl));

            this.labelTitle.Text = resources.GetString("labelTitle.Text");
            // The resource string is a format pattern whose placeholder receives the OEM
            // "LegacyApplicationName" string.
            this.labelReason.Text = string.Format(CultureInfo.CurrentCulture, resources.GetString("labelReason.Text"), 
                OemResources.Instance.App.LookupResourceString("LegacyApplicationName"));
            this.checkBoxAccept.Text = resources.GetString("checkBoxAccept.Text");
        }

        private void Instance_CultureChanged(object sender, VideoOS.Installer.Common.CultureChangedEventArgs e)
        {
            Properties.Resources.Culture = e.Culture;
        }

        #region Language loading

        public override void ReloadResources(CultureInfo culture)
        {
            base.ReloadResources(culture);

            LoadResources();
        }

        #endregion

        private void WizardPage_PageActivated(object sender, PageEventArgs e)
        {
            // Applied again on activation, so a box left checked on an earlier visit keeps Next
            // enabled and an unchecked one keeps it disabled.
            this.Wizard.NextEnabled = checkBoxAccept.Checked;
        }

        private void Wizard_checkBoxAccept_CheckedChanged(object sender, EventArgs e)
        {
            this.Wizard.NextEnabled = checkBoxAccept.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout puts the title in table row 0, the reason in row 2 and the checkbox in
        /// row 4. It also hooks up the PageActivated and CheckedChanged handlers used above.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters",
            Justification = "Resources are loaded at runtime",
            MessageId = "System.Windows.Forms.Control.set_Text(System.String)")]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(EnterpriseSlaveWarningPageControl));
            this.panel = new System.Windows.Forms.TableLayoutPanel();
            this.checkBoxAccept = new System.Windows.Forms.CheckBox();
            this.labelReason = new Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.WizardPage.SuspendLayout();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // WizardPage
            // 
            this.WizardPage.AutoScaleDimensions = new System.Drawing.SizeF(0F, 0F);
            this.WizardPage.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.WizardPage.BackColor = System.Drawing.Color.Transparent;
            this.WizardPage.Controls.Add(this.panel);
            this.WizardPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WizardPage.FinishPage = false;
            this.WizardPage.FlowId = new System.Guid("eb0cbd21-0ffa-4d7f-842b-c7336cfa968f");
            this.WizardPage.Location = new System.Drawing.Point(0, 0);
            this.WizardPage.Name = "WizardPage";
            this.WizardPage.Size = new System.Drawing.Size(634, 492);
            this.WizardPage.TabIndex = 0;
            this.WizardPage.PageActivated += new VideoOS.Installer.UI.Framework.PageEventHandler(this.WizardPage_PageActivated);
            // panel
            resources.ApplyResources(this.panel, "panel");
            this.panel.Controls.Add(this.checkBoxAccept, 0, 4);
            this.panel.Controls.Add(this.labelReason, 0, 2);
            this.panel.Controls.Add(this.labelTitle, 0, 0);
            this.panel.Name = "panel";
            // 
            // checkBoxAccept
            // 
            resources.ApplyResources(this.checkBoxAccept, "checkBoxAccept");
            this.checkBoxAccept.Name = "checkBoxAccept";
            this.checkBoxAccept.UseVisualStyleBackColor = true;
            this.checkBoxAccept.CheckedChanged += new System.EventHandler(this.Wizard_checkBoxAccept_CheckedChanged);
            // labelReason
            resources.ApplyResources(this.labelReason, "labelReason");
            this.labelReason.Name = "labelReason";
            this.labelReason.Tag = "";
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.Name = "labelTitle";
            // 
            // EnterpriseSlaveWarningPageControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "EnterpriseSlaveWarningPageControl";
            this.WizardPage.ResumeLayout(false);
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
