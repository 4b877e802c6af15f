/*
 * Modal dialog that edits a host name and a port through the Parameters object. The caller fills
 * Parameters before showing the dialog, the Load handler copies them into the text boxes, and the
 * OK handler validates the input. Only valid input is copied back, after which the dialog closes
 * with DialogResult.OK. The Cancel button closes it with DialogResult.Cancel and leaves Parameters
 * as they were.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Failover.UACParts;
using VideoOS.Common.Integration;

namespace VideoOS.Recorder.Failover.Service.TrayController
{
    internal partial class SettingsForm : Form
    {
        /// <summary>
        /// Public field shared with the caller as both input and output. It must be set before the
        /// form loads, because SettingsForm_Load reads it only once.
        /// </summary>
        public _Parameters Parameters = new _Parameters();

        public SettingsForm()
        {
            InitializeComponent();
        }

        #region Public Methods
        #endregion

        #region Private Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.grpServer = new System.Windows.Forms.GroupBox();
            this.txtServerHostName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtServerPort = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.grpServer.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdOK
            // 
            resources.ApplyResources(this.cmdOK, "cmdOK");
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Click += new System.EventHandler(this.CmdOk_Click);
            // 
            // cmdCancel
            // 
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Name = "cmdCancel";
            // 
            // grpServer
            // 
            resources.ApplyResources(this.grpServer, "grpServer");
            this.grpServer.Controls.Add(this.txtServerHostName);
            this.grpServer.Controls.Add(this.label1);
            this.grpServer.Controls.Add(this.txtServerPort);
            this.grpServer.Controls.Add(this.label2);
            this.grpServer.Name = "grpServer";
            this.grpServer.TabStop = false;
            // 
            // txtServerHostName
            // 
            resources.ApplyResources(this.txtServerHostName, "txtServerHostName");
            this.txtServerHostName.BackColor = System.Drawing.SystemColors.Window;
            this.txtServerHostName.Name = "txtServerHostName";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtServerPort
            // 
            resources.ApplyResources(this.txtServerPort, "txtServerPort");
            this.txtServerPort.Name = "txtServerPort";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // SettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.grpServer);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.grpServer.ResumeLayout(false);
            this.grpServer.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The caption is the tray controller display name; the final 0 means no extra
        /// MessageBoxOptions.
        /// </summary>
        private static void ShowMessageBox(string txt, MessageBoxIcon icon)
        {
            MessageBox.Show(txt,
                OemResources.Instance.FailoverServer.StartMenuShortcutTrayControllerDisplayName,
                MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1,
                0);
        }

        /// <summary>
        /// Saves settings and closes form
        /// </summary>
        private void CmdOk_Click(object sender, EventArgs e)
        {
            // The trimmed text is what gets validated and returned, so surrounding spaces never
            // reach Parameters.
            string newHostName = txtServerHostName.Text.Trim();
            if (string.IsNullOrEmpty(newHostName))
            {
                ShowMessageBox(TextResources.MsgBoxNoHostName, MessageBoxIcon.Asterisk);
                txtServerHostName.Focus();
                return;
            }

            if (newHostName.Contains("://"))
            {
                ShowMessageBox(TextResources.MsgBoxHostNameMayNotContainScheme, MessageBoxIcon.Asterisk);
                txtServerHostName.Focus();
                return;
            }

            int portNumber;
            try
            {
                // NumberStyles.Integer allows surrounding white space and a leading sign, so " 80
                // " gives 80. "70000", "0" and "-5" parse but fail the range check, and "80a"
                // fails parsing.
                if (int.TryParse(txtServerPort.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out portNumber))
                {
                    // The port number is an integer. Verify that it is within the valid range.
                    if (portNumber < 1 || portNumber >= 65536)
                    {
                        throw new InvalidValueException();
                    }
                }
                else
                {
                    throw new InvalidValueException();
                }
            }
            catch (InvalidValueException)
            {
                ShowMessageBox(TextResources.MsgBoxPortNotValid, MessageBoxIcon.Asterisk);
                txtServerPort.Focus();
                return;
            }

            // Parameters change only after every check has passed.
            Parameters.ServerHostname = newHostName;
            Parameters.PortNumber = portNumber;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void SettingsForm_Load(object sender, EventArgs e)
        {
            txtServerHostName.Text = Parameters.ServerHostname;
            // A port of 0, as returned when the config has no port element, shows as "0" and must
            // be changed before OK can succeed.
            txtServerPort.Text = Parameters.PortNumber.ToString(CultureInfo.InvariantCulture);
        }

        #endregion

        #region Properties
        #endregion

        #region Private Fields

        private System.Windows.Forms.GroupBox grpServer;
        private System.Windows.Forms.TextBox txtServerHostName;
        private System.Windows.Forms.TextBox txtServerPort;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        private System.ComponentModel.Container components = null;

        #endregion

        public class _Parameters
        {
            public string ServerHostname { get; set; }

            public int PortNumber { get; set; }
        }
    }
}
