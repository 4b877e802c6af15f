namespace VideoOS.Installer.RecorderPlugins
{
    partial class ServerInstancesControl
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
            this.labelHeadLine = new System.Windows.Forms.Label();
            this.labelSubHeading = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.IPv4Address = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IPv6Address = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelInstances = new System.Windows.Forms.Label();
            this.textBoxInstances = new System.Windows.Forms.TextBox();
            this.WizardPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // WizardPage
            // 
            this.WizardPage.AutoScaleDimensions = new System.Drawing.SizeF(0F, 0F);
            this.WizardPage.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.WizardPage.BackColor = System.Drawing.Color.Transparent;
            this.WizardPage.Controls.Add(this.labelInstances);
            this.WizardPage.Controls.Add(this.textBoxInstances);
            this.WizardPage.Controls.Add(this.dataGridView1);
            this.WizardPage.Controls.Add(this.labelSubHeading);
            this.WizardPage.Controls.Add(this.labelHeadLine);
            this.WizardPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WizardPage.FinishPage = false;
            this.WizardPage.FlowId = new System.Guid("45984772-2c05-466c-adb8-fbca0067e62e");
            this.WizardPage.Location = new System.Drawing.Point(0, 0);
            this.WizardPage.Name = "WizardPage";
            this.WizardPage.Size = new System.Drawing.Size(634, 492);
            this.WizardPage.TabIndex = 0;
            this.WizardPage.PageActivated += new VideoOS.Installer.UI.Framework.PageEventHandler(this.WizardPage_PageActivated);
            // 
            // labelHeadLine
            // 
            this.labelHeadLine.AutoSize = true;
            this.labelHeadLine.Font = new System.Drawing.Font("Arial", 16F);
            this.labelHeadLine.Location = new System.Drawing.Point(44, 40);
            this.labelHeadLine.Name = "labelHeadLine";
            this.labelHeadLine.Size = new System.Drawing.Size(346, 25);
            this.labelHeadLine.TabIndex = 0;
            this.labelHeadLine.Text = "Recording Server Instance Installer";
            // 
            // labelSubHeading
            // 
            this.labelSubHeading.Font = new System.Drawing.Font("Arial", 9F);
            this.labelSubHeading.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSubHeading.Location = new System.Drawing.Point(47, 94);
            this.labelSubHeading.Name = "labelSubHeading";
            this.labelSubHeading.Size = new System.Drawing.Size(540, 46);
            this.labelSubHeading.TabIndex = 1;
            this.labelSubHeading.Text = "If more than one Recording Server must be installed on this machine, then change " +
    "the number of Recording Server instances below to the desired number";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IPv4Address,
            this.IPv6Address});
            this.dataGridView1.Location = new System.Drawing.Point(50, 222);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridView1.ShowEditingIcon = false;
            this.dataGridView1.Size = new System.Drawing.Size(537, 163);
            this.dataGridView1.TabIndex = 2;
            // 
            // IPv4Address
            // 
            this.IPv4Address.HeaderText = "IPv4 Address";
            this.IPv4Address.Name = "IPv4Address";
            // 
            // IPv6Address
            // 
            this.IPv6Address.HeaderText = "IPv6 Address";
            this.IPv6Address.Name = "IPv6Address";
            // 
            // labelInstances
            // 
            this.labelInstances.AutoSize = true;
            this.labelInstances.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelInstances.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelInstances.Location = new System.Drawing.Point(47, 154);
            this.labelInstances.Name = "labelInstances";
            this.labelInstances.Size = new System.Drawing.Size(123, 14);
            this.labelInstances.TabIndex = 4;
            this.labelInstances.Tag = "";
            this.labelInstances.Text = "&Number of instances:";
            // 
            // textBoxInstances
            // 
            this.textBoxInstances.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.textBoxInstances.Location = new System.Drawing.Point(50, 171);
            this.textBoxInstances.MaxLength = 2;
            this.textBoxInstances.Name = "textBoxInstances";
            this.textBoxInstances.Size = new System.Drawing.Size(30, 22);
            this.textBoxInstances.TabIndex = 5;
            this.textBoxInstances.Text = "1";
            // 
            // ServerInstancesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ServerInstancesControl";
            this.PageName = "ServerInstancesPage";
            this.WizardPage.ResumeLayout(false);
            this.WizardPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code

        private System.Windows.Forms.Label labelHeadLine;
        private System.Windows.Forms.Label labelSubHeading;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn IPv4Address;
        private System.Windows.Forms.DataGridViewTextBoxColumn IPv6Address;
        private System.Windows.Forms.Label labelInstances;
        private System.Windows.Forms.TextBox textBoxInstances;
    }
}
