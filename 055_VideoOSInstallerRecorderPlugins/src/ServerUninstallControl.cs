/*
 * Recording server page of the uninstall wizard, offering two checkboxes: keep the media archives
 * and keep the device pack. Each activation or language reload rereads the device pack version
 * from the 32-bit registry view, and the device pack box is checked and enabled only when a
 * version is found. CollectParameters turns the boxes into REMOVEARCHIVES ("yes"/"no") and
 * REMOVEDEVICEPACK ("true"/"false"), and SetParameters maps those values back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Microsoft.Win32;

using VideoOS.Installer.UI.Framework;

namespace VideoOS.Installer.RecorderPlugins
{
    /// <summary>
    /// The Recording server specific options in the uninstall workflow
    /// </summary>
    public class ServerUninstallControl : WizardPageBase
    {
        private System.ComponentModel.IContainer components;
        private Label labelHeadLine;
        private CheckBox checkBoxKeepArchives;
        private CheckBox checkBoxKeepDp;

        /// <summary>
        /// Reads VersionC from the 32-bit registry view. Any failure, including a missing key or
        /// value, leaves the empty string.
        /// </summary>
        private static string CurrentDevicePackVersion
        {
            get
            {
                string currentVersion = "";
                try
                {
                    using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
                    {
                        using (var explorerKey = baseKey.OpenSubKey(@"SOFTWARE\VideoOS\DeviceDrivers"))
                        {
                            currentVersion = explorerKey.GetValue("VersionC").ToString();
                        }
                    }
                }
                catch
                {
                }
                return currentVersion;
            }
        }

        public ServerUninstallControl()
        {
            InitializeComponent();
            PageName = "ServerUninstallPage";
        }

        private void WizardPage_PageActivated(object sender, PageEventArgs e)
        {
            ReloadResourcesLocal();
        }

        public override void ReloadResources(CultureInfo culture)
        {
            ReloadResourcesLocal();
        }

        // Note that this is also called when page is activated
        private void ReloadResourcesLocal()
        {
            labelHeadLine.Text = Properties.Resources.ServerUninstall_HeadLine;

            var currentVersion = CurrentDevicePackVersion;
            checkBoxKeepDp.Text = string.Format(CultureInfo.CurrentCulture, Properties.Resources.ServerUninstall_KeepDp, CurrentDevicePackVersion);

            // The box is reset on every activation, so with no device pack version it ends up
            // unchecked and disabled.
            checkBoxKeepDp.Checked = !string.IsNullOrEmpty(currentVersion);
            checkBoxKeepDp.Enabled = !string.IsNullOrEmpty(currentVersion);

            checkBoxKeepArchives.Text = Properties.Resources.ServerUninstall_KeepMediaArch;            
        }

        public override Dictionary<string, string> CollectParameters()
        {
            // Checked means keep, so each value is the inverse of its box. The two keys use
            // different spellings: "yes"/"no" for archives and "true"/"false" for the device pack.
            var temp = new Dictionary<string, string>
            {
                { "REMOVEARCHIVES", (checkBoxKeepArchives.Checked ? "no" : "yes") },
                { "REMOVEDEVICEPACK", (checkBoxKeepDp.Checked ? "false" : "true") }
            };

            return temp;
        }

        public override void SetParameters(Dictionary<string, string> parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            if (parameters.ContainsKey("REMOVEARCHIVES"))
            {
                string stringvalue = parameters["REMOVEARCHIVES"];
                checkBoxKeepArchives.Checked = (stringvalue == "no");
            }
            if (parameters.ContainsKey("REMOVEDEVICEPACK"))
            {
                // A stored device pack choice is applied only while the box is enabled, that is,
                // while a device pack version was found.
                if (checkBoxKeepDp.Enabled)
                {
                    string stringvalue = parameters["REMOVEDEVICEPACK"];
                    checkBoxKeepDp.Checked = (stringvalue == "false");
                }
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

        private void InitializeComponent()
        {
            labelHeadLine = new Label();
            checkBoxKeepArchives = new CheckBox();
            checkBoxKeepDp = new CheckBox();
            WizardPage.SuspendLayout();
            SuspendLayout();
            // 
            // WizardPage
            // 
            WizardPage.AutoScaleDimensions = new SizeF(0F, 0F);
            WizardPage.AutoScaleMode = AutoScaleMode.None;
            WizardPage.BackColor = Color.Transparent;
            WizardPage.Controls.Add(checkBoxKeepArchives);
            WizardPage.Controls.Add(labelHeadLine);
            WizardPage.Controls.Add(checkBoxKeepDp);
            WizardPage.Dock = DockStyle.Fill;
            WizardPage.FinishPage = false;
            WizardPage.FlowId = new Guid("45984772-2c05-466c-adb8-fbca0067e62e");
            WizardPage.Location = new Point(0, 0);
            WizardPage.Name = "WizardPage";
            WizardPage.Size = new Size(634, 492);
            WizardPage.TabIndex = 0;
            WizardPage.PageActivated += new PageEventHandler(WizardPage_PageActivated);
            // 
            // labelHeadLine
            // 
            labelHeadLine.AutoSize = true;
            labelHeadLine.Font = new Font("Arial", 16F);
            labelHeadLine.Location = new Point(44, 41);
            labelHeadLine.Name = "labelHeadLine";
            labelHeadLine.Size = new Size(262, 25);
            labelHeadLine.TabIndex = 0;
            labelHeadLine.Text = "Recording Server uninstall";
            // 
            // checkBoxKeepArchives
            // 
            checkBoxKeepArchives.AutoSize = true;
            checkBoxKeepArchives.Checked = true;
            checkBoxKeepArchives.CheckState = CheckState.Checked;
            checkBoxKeepArchives.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            checkBoxKeepArchives.Location = new Point(50, 83);
            checkBoxKeepArchives.Name = "checkBoxKeepArchives";
            checkBoxKeepArchives.Size = new Size(142, 18);
            checkBoxKeepArchives.TabIndex = 1;
            checkBoxKeepArchives.Text = "Keep Media database";
            checkBoxKeepArchives.UseVisualStyleBackColor = true;
            // 
            // checkBoxKeepDp
            // 
            checkBoxKeepDp.AutoSize = true;
            checkBoxKeepDp.Checked = true;
            checkBoxKeepDp.CheckState = CheckState.Checked;
            checkBoxKeepDp.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            checkBoxKeepDp.Location = new Point(50, 113);
            checkBoxKeepDp.Name = "checkBoxKeepDp";
            checkBoxKeepDp.Size = new Size(260, 18);
            checkBoxKeepDp.TabIndex = 1;
            checkBoxKeepDp.Text = "Keep &Device Pack installed on the machine";
            checkBoxKeepDp.UseVisualStyleBackColor = true;
            // 
            // ServerUninstallControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ServerUninstallControl";
            PageName = "ServerInstancesPage";
            WizardPage.ResumeLayout(false);
            WizardPage.PerformLayout();
            ResumeLayout(false);
        }
    }
}
