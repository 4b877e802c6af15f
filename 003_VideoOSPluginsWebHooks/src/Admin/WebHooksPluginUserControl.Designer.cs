using System;
using System.Drawing;
using System.Windows.Forms;

using VideoOS.Platform;

using VideoOS.Plugins.WebHooks.Common;
using VideoOS.Plugins.WebHooks.Localization.Resources;
using VideoOS.Plugins.WebHooks.Utilities;


namespace VideoOS.Plugins.WebHooks.Admin
{
    public class WebHooksPluginUserControl : UserControl, IUserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxName;

        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.Label lblToken;
        private System.Windows.Forms.Label lblApiVersion;
        private System.Windows.Forms.TextBox textBoxAddress;
        private System.Windows.Forms.TextBox textBoxToken;
        private System.Windows.Forms.ComboBox comboBoxApiVersion;
        private Label lblHttpAddressUsage;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;

        //Event that notifies the app that inner data has changed so the Save button must be enabled.
        internal event EventHandler ConfigurationChangedByUser;

        bool IsSecureConnectionSelected => Address.Trim().StartsWith(Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase);

        #region Init

        public WebHooksPluginUserControl()
        {
            InitializeComponent();
            SetInitialValues();
        }


        private void SetInitialValues()
        {
            this.label1.Text = Strings.MC_WebhookItemNameLabel;
            this.lblAddress.Text = Strings.MC_WebhookItemAddressLabel;
            this.lblToken.Text = Strings.MC_WebhookItemTokenLabel;
            this.lblApiVersion.Text = Strings.MC_WebhookItemApiVersionLabel;
            comboBoxApiVersion.Items.Clear();
            comboBoxApiVersion.Items.AddRange(Constants.AllApiVersions);
            comboBoxApiVersion.SelectedItem = Constants.LatestApiVersion;
            this.lblHttpAddressUsage.Text = Strings.MC_WebhooksHttpUsageLabel;
        }

        #endregion

        #region Methods

        internal string DisplayName
        {
            get { return this.textBoxName.Text; }
            set { this.textBoxName.Text = value;  }
        }

        internal string Address
        {
            get { return this.textBoxAddress.Text;}
            set { this.textBoxAddress.Text = value;}
        }

        internal string Token
        {
            get { return this.textBoxToken.Text;}
            set { this.textBoxToken.Text = value;}
        }

        internal string ApiVersion
        {
            get { return this.comboBoxApiVersion.Text;}
            set { this.comboBoxApiVersion.Text = value; }
        }

        internal bool IsNewItem { get; set; }

        #endregion

        #region Event Handlers

        internal void OnUserChange(object sender, EventArgs e)
        {
            ConfigurationChangedByUser?.Invoke(this, EventArgs.Empty); // Raise the event and notify that the data is changed by the user
        }

        #endregion

        #region Methods 

        internal void FillContent(Item item)
        {
            DisplayName = item.Name;

            if (item.Properties.ContainsKey("Address"))
            {
                Address = item.Properties["Address"];
            }

            if (item.Properties.ContainsKey("Token"))
            {
                Token = item.Properties["Token"];
            }

            if (item.Properties.ContainsKey("ApiVersion"))
            {
                ApiVersion = item.Properties["ApiVersion"];
            }

            if (item.Properties.ContainsKey("ApiVersion"))
            {
                ApiVersion = item.Properties["ApiVersion"];
            }
        }

        public bool UpdateItem(Item item)
        {
            bool userAllowedHttpConnection = VerifySecureConnection();

            if (userAllowedHttpConnection)
            {
                item.Name = DisplayName;
                item.Properties["Name"] = DisplayName;
                item.Properties["Address"] = Address;
                item.Properties["Token"] = Token;
                item.Properties["ApiVersion"] = ApiVersion;
            }

            return userAllowedHttpConnection;
        }

        internal void ClearContent()
        {
            this.textBoxName.Text = string.Empty;
            this.textBoxToken.Text = string.Empty;
        }

        public void FocusField(string filedName)
        {
            Control control = null;

            switch (filedName)
            {
                case "Name":
                    control = textBoxName;
                    break;
                case "Address":
                    control = textBoxAddress;
                    break;
                case "Token":
                    control = this.textBoxToken;
                    break;
                case "ApiVersion":
                    control = comboBoxApiVersion;
                    break;
                
                
            }

            control?.CheckInvoke((c) => c.Focus());
        }

        private bool VerifySecureConnection()
        {
            return IsSecureConnectionSelected || MessageBox.Show(Strings.MC_ConfirmAllowHttpPopupMessage, Strings.MC_ConfirmAllowHttpPopupCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes;
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.lblAddress = new System.Windows.Forms.Label();
            this.lblToken = new System.Windows.Forms.Label();
            this.lblApiVersion = new System.Windows.Forms.Label();
            this.textBoxAddress = new System.Windows.Forms.TextBox();
            this.textBoxToken = new System.Windows.Forms.TextBox();
            this.comboBoxApiVersion = new System.Windows.Forms.ComboBox();
            this.lblHttpAddressUsage = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 5);
            this.label1.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.label1.Size = new System.Drawing.Size(97, 37);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name:";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(331, 12);
            this.textBoxName.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(679, 38);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.TextChanged += new System.EventHandler(this.OnUserChange);
            // 
            // lblAddress
            // 
            this.lblAddress.AutoSize = true;
            this.lblAddress.Location = new System.Drawing.Point(13, 57);
            this.lblAddress.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lblAddress.Size = new System.Drawing.Size(126, 37);
            this.lblAddress.TabIndex = 2;
            this.lblAddress.Text = "Address:";
            // 
            // lblToken
            // 
            this.lblToken.AutoSize = true;
            this.lblToken.Location = new System.Drawing.Point(13, 182);
            this.lblToken.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblToken.Name = "lblToken";
            this.lblToken.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lblToken.Size = new System.Drawing.Size(228, 37);
            this.lblToken.TabIndex = 3;
            this.lblToken.Text = "Token (optional):";
            // 
            // lblApiVersion
            // 
            this.lblApiVersion.AutoSize = true;
            this.lblApiVersion.Location = new System.Drawing.Point(13, 234);
            this.lblApiVersion.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblApiVersion.Name = "lblApiVersion";
            this.lblApiVersion.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lblApiVersion.Size = new System.Drawing.Size(166, 37);
            this.lblApiVersion.TabIndex = 4;
            this.lblApiVersion.Text = "API version:";
            // 
            // textBoxAddress
            // 
            this.textBoxAddress.Location = new System.Drawing.Point(8, 7);
            this.textBoxAddress.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.textBoxAddress.Name = "textBoxAddress";
            this.textBoxAddress.Size = new System.Drawing.Size(679, 38);
            this.textBoxAddress.TabIndex = 5;
            this.textBoxAddress.TextChanged += new System.EventHandler(this.OnUserChange);
            // 
            // textBoxToken
            // 
            this.textBoxToken.Location = new System.Drawing.Point(331, 189);
            this.textBoxToken.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.textBoxToken.Name = "textBoxToken";
            this.textBoxToken.Size = new System.Drawing.Size(679, 38);
            this.textBoxToken.TabIndex = 6;
            this.textBoxToken.TextChanged += new System.EventHandler(this.OnUserChange);
            // 
            // comboBoxApiVersion
            // 
            this.comboBoxApiVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxApiVersion.Items.AddRange(new object[] {
            "v1.0"});
            this.comboBoxApiVersion.Location = new System.Drawing.Point(331, 241);
            this.comboBoxApiVersion.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.comboBoxApiVersion.Name = "comboBoxApiVersion";
            this.comboBoxApiVersion.Size = new System.Drawing.Size(375, 39);
            this.comboBoxApiVersion.TabIndex = 7;
            this.comboBoxApiVersion.TextChanged += new System.EventHandler(this.OnUserChange);
            // 
            // lblHttpAddressUsage
            // 
            this.lblHttpAddressUsage.AutoSize = true;
            this.lblHttpAddressUsage.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.lblHttpAddressUsage.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblHttpAddressUsage.Location = new System.Drawing.Point(8, 52);
            this.lblHttpAddressUsage.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblHttpAddressUsage.MaximumSize = new System.Drawing.Size(699, 0);
            this.lblHttpAddressUsage.Name = "lblHttpAddressUsage";
            this.lblHttpAddressUsage.Padding = new System.Windows.Forms.Padding(0, 5, 0, 10);
            this.lblHttpAddressUsage.Size = new System.Drawing.Size(660, 73);
            this.lblHttpAddressUsage.TabIndex = 8;
            this.lblHttpAddressUsage.Text = "Using HTTP through non-secure networks will expose event data in plain text.";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 22.84483F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 77.15517F));
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxApiVersion, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.textBoxToken, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblAddress, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblToken, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblApiVersion, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.textBoxName, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(25, 25);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(5);
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1402, 601);
            this.tableLayoutPanel1.TabIndex = 9;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.textBoxAddress, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblHttpAddressUsage, 0, 1);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(323, 57);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(695, 125);
            this.tableLayoutPanel2.TabIndex = 9;
            // 
            // WebHooksPluginUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(16F, 31F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.Name = "WebHooksPluginUserControl";
            this.Size = new System.Drawing.Size(1461, 909);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

    public static class ControlExtensions
    {
        /// <summary>
        /// Invokes the action on the control's thread
        /// </summary>
        public static void CheckInvoke(this Control control, Action<Control> action)
        {
            if (control.InvokeRequired)
                control.BeginInvoke(new Action(() => action(control)));
            else action(control);
        }
    }
}
