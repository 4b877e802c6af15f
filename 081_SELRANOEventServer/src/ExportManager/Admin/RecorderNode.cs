/*
 * Defines an item that copies a stored configuration item, and a read-only help page for the admin
 * tree. ExportProfile_Item takes the FQID and name of the item it is given and copies each of its
 * properties. HelpPage builds all its controls once in the constructor, shows fixed license texts
 * set by the designer, and fills only the version label when Init is called.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Data;
using VideoOS.Platform.Util;

namespace SELRANO.EventServer.ExportManager.Admin
{
    /// <summary>
    ///  Files to be exported from database transaction manager
    /// </summary>
    public class ExportProfile_Item : VideoOS.Platform.Item
    {
        /// <summary>
        /// Create the add hoc item
        /// </summary>
        public ExportProfile_Item(VideoOS.Platform.Item item) :
            base(item.FQID, item.Name)
        {
            // Each key is written with the indexer, so a key already present is overwritten
            // instead of raising a duplicate-key error.
            foreach (string key in item.Properties.Keys)
            {
                this.Properties[key] = item.Properties[key];
            }
            return;
        }
    }


    /// <summary>
    /// Help and about page (of server node)
    /// </summary>
    public class HelpPage : ItemNodeUserControl
    {
        private System.ComponentModel.IContainer components;


        private System.Windows.Forms.TextBox textBox1;
        /// <summary>
        /// Plugin handed in by the constructor and kept for the lifetime of the page.
        /// </summary>
        private SELRANO.EventServer.ExportManager.Background.ExportManagerBackgroundPlugin _BackGroundPlugin;

        private System.Windows.Forms.PictureBox pictureBox1;
        private Label _LblVersion;
        private GroupBox _GrpLicense;
        private Label _LblLicenseSLC;
        private Label label11;
        private Label _LblLicensePLC;
        private Label label10;
        private Label _LblLicenseAmount;
        private Label label9;
        private Button _BtnDeleteLicenses;
        private Button _BtnChangeLicense;
        private Label _LblExpiration;
        private Label label6;
        private Label _LblLicType;
        private Label label8;
        private Label _LblLicenseProvided;
        private bool isLicenseOkey;

        /// <summary>
        /// Constructor for Help page ... (giving all info's)
        /// </summary>
        /// <param name="backGroundPlugin"></param>
        public HelpPage(Background.ExportManagerBackgroundPlugin backGroundPlugin)
        {
            this._BackGroundPlugin = backGroundPlugin;
            InitializeComponent();
        }

        /// <summary>
        /// Should let the control know, that it is real time to initialize all its data
        /// </summary>
        /// <param name="item"></param>
        public override void Init(Item item)
        {
            try
            {
                _LblVersion.Text = "Version: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Should let the control get data from visible controles and return them
        /// </summary>
        public override void Close()
        {
        }

        /// <summary>
        /// Dispose graphic resources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit dispose releases the component container; the finalizer path goes
            // straight to the base class.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, sets its fixed text and position, and nests the license labels
        /// and hidden buttons inside the license group box, with layout suspended until all are
        /// added.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._LblVersion = new System.Windows.Forms.Label();
            this._GrpLicense = new System.Windows.Forms.GroupBox();
            this._BtnDeleteLicenses = new System.Windows.Forms.Button();
            this._BtnChangeLicense = new System.Windows.Forms.Button();
            this._LblExpiration = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this._LblLicType = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this._LblLicenseAmount = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this._LblLicensePLC = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this._LblLicenseSLC = new System.Windows.Forms.Label();
            this._LblLicenseProvided = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this._GrpLicense.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.White;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new System.Drawing.Point(17, 85);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(243, 27);
            this.textBox1.TabIndex = 2;
            this.textBox1.Text = "Smart Ruled Privacy Mask";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = global::SELRANO.EventServer.ExportManager.Properties.Resources.mid_SmartSoftware;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox1.Location = new System.Drawing.Point(17, 21);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(275, 43);
            this.pictureBox1.TabIndex = 27;
            this.pictureBox1.TabStop = false;
            // 
            // _LblVersion
            // 
            this._LblVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._LblVersion.Location = new System.Drawing.Point(420, 87);
            this._LblVersion.Name = "_LblVersion";
            this._LblVersion.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._LblVersion.Size = new System.Drawing.Size(126, 19);
            this._LblVersion.TabIndex = 31;
            this._LblVersion.Text = "Version:";
            this._LblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _GrpLicense
            // 
            this._GrpLicense.Controls.Add(this._BtnDeleteLicenses);
            this._GrpLicense.Controls.Add(this._BtnChangeLicense);
            this._GrpLicense.Controls.Add(this._LblExpiration);
            this._GrpLicense.Controls.Add(this.label6);
            this._GrpLicense.Controls.Add(this._LblLicType);
            this._GrpLicense.Controls.Add(this.label8);
            this._GrpLicense.Controls.Add(this._LblLicenseAmount);
            this._GrpLicense.Controls.Add(this.label9);
            this._GrpLicense.Controls.Add(this._LblLicensePLC);
            this._GrpLicense.Controls.Add(this.label10);
            this._GrpLicense.Controls.Add(this.label11);
            this._GrpLicense.Controls.Add(this._LblLicenseSLC);
            this._GrpLicense.Location = new System.Drawing.Point(18, 129);
            this._GrpLicense.Name = "_GrpLicense";
            this._GrpLicense.Size = new System.Drawing.Size(530, 180);
            this._GrpLicense.TabIndex = 32;
            this._GrpLicense.TabStop = false;
            this._GrpLicense.Text = "License information:";
            // 
            // _BtnDeleteLicenses
            // 
            this._BtnDeleteLicenses.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._BtnDeleteLicenses.Location = new System.Drawing.Point(42, 135);
            this._BtnDeleteLicenses.Name = "_BtnDeleteLicenses";
            this._BtnDeleteLicenses.Size = new System.Drawing.Size(93, 23);
            this._BtnDeleteLicenses.TabIndex = 14;
            this._BtnDeleteLicenses.Text = "Delete Licenses";
            this._BtnDeleteLicenses.UseVisualStyleBackColor = true;
            this._BtnDeleteLicenses.Visible = false;
            // 
            // _BtnChangeLicense
            // 
            this._BtnChangeLicense.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._BtnChangeLicense.Location = new System.Drawing.Point(407, 135);
            this._BtnChangeLicense.Name = "_BtnChangeLicense";
            this._BtnChangeLicense.Size = new System.Drawing.Size(93, 23);
            this._BtnChangeLicense.TabIndex = 13;
            this._BtnChangeLicense.Text = "Load Licenses";
            this._BtnChangeLicense.UseVisualStyleBackColor = true;
            this._BtnChangeLicense.Visible = false;
            // 
            // _LblExpiration
            // 
            this._LblExpiration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._LblExpiration.AutoSize = true;
            this._LblExpiration.Location = new System.Drawing.Point(325, 106);
            this._LblExpiration.Name = "_LblExpiration";
            this._LblExpiration.Size = new System.Drawing.Size(50, 13);
            this._LblExpiration.TabIndex = 12;
            this._LblExpiration.Text = "Unlimited";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(44, 106);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 13);
            this.label6.TabIndex = 11;
            this.label6.Text = "Expiration date:";
            // 
            // _LblLicType
            // 
            this._LblLicType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._LblLicType.AutoSize = true;
            this._LblLicType.Location = new System.Drawing.Point(325, 87);
            this._LblLicType.Name = "_LblLicType";
            this._LblLicType.Size = new System.Drawing.Size(39, 13);
            this._LblLicType.TabIndex = 10;
            this._LblLicType.Text = "DEMO";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(44, 87);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(73, 13);
            this.label8.TabIndex = 9;
            this.label8.Text = "Licesens Info:";
            // 
            // _LblLicenseAmount
            // 
            this._LblLicenseAmount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._LblLicenseAmount.AutoSize = true;
            this._LblLicenseAmount.Location = new System.Drawing.Point(325, 68);
            this._LblLicenseAmount.Name = "_LblLicenseAmount";
            this._LblLicenseAmount.Size = new System.Drawing.Size(50, 13);
            this._LblLicenseAmount.TabIndex = 7;
            this._LblLicenseAmount.Text = "Unlimited";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(44, 68);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(52, 13);
            this.label9.TabIndex = 6;
            this.label9.Text = "Licenses:";
            // 
            // _LblLicensePLC
            // 
            this._LblLicensePLC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._LblLicensePLC.AutoSize = true;
            this._LblLicensePLC.Location = new System.Drawing.Point(325, 49);
            this._LblLicensePLC.Name = "_LblLicensePLC";
            this._LblLicensePLC.Size = new System.Drawing.Size(27, 13);
            this._LblLicensePLC.TabIndex = 5;
            this._LblLicensePLC.Text = "PLC";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(44, 49);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(138, 13);
            this.label10.TabIndex = 4;
            this.label10.Text = "Smart Product License Key:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(44, 30);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(91, 13);
            this.label11.TabIndex = 2;
            this.label11.Text = "Licensed for SLC:";
            // 
            // _LblLicenseSLC
            // 
            this._LblLicenseSLC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._LblLicenseSLC.AutoSize = true;
            this._LblLicenseSLC.Location = new System.Drawing.Point(325, 30);
            this._LblLicenseSLC.Name = "_LblLicenseSLC";
            this._LblLicenseSLC.Size = new System.Drawing.Size(27, 13);
            this._LblLicenseSLC.TabIndex = 1;
            this._LblLicenseSLC.Text = "SLC";
            // 
            // _LblLicenseProvided
            // 
            this._LblLicenseProvided.AutoSize = true;
            this._LblLicenseProvided.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._LblLicenseProvided.ForeColor = System.Drawing.Color.DarkSalmon;
            this._LblLicenseProvided.Location = new System.Drawing.Point(15, 326);
            this._LblLicenseProvided.Name = "_LblLicenseProvided";
            this._LblLicenseProvided.Size = new System.Drawing.Size(460, 16);
            this._LblLicenseProvided.TabIndex = 33;
            this._LblLicenseProvided.Text = "License not activated and Privacy Mask Actions are not executed!";
            // 
            // HelpPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this._LblLicenseProvided);
            this.Controls.Add(this._GrpLicense);
            this.Controls.Add(this._LblVersion);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.textBox1);
            this.Name = "HelpPage";
            this.Size = new System.Drawing.Size(595, 467);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this._GrpLicense.ResumeLayout(false);
            this._GrpLicense.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
