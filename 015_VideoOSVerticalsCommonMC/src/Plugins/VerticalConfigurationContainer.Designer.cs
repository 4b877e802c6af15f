using System;
using System.Drawing;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using VideoOS.Plugins.Common.MC.Configuration;

namespace VideoOS.Verticals.Common.MC.Plugins
{
    partial class VerticalConfigurationContainer
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.ImageList imageList1;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            tabControl = new System.Windows.Forms.TabControl();
            imageList1 = new System.Windows.Forms.ImageList();
            tabControl.SuspendLayout();
            SuspendLayout();
            // 
            // tabControl1
            // 
            tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            tabControl.Location = new System.Drawing.Point(0, 0);
            tabControl.Name = "tabControl1";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new System.Drawing.Size(378, 375);
            tabControl.TabIndex = 0;
            tabControl.ImageList = imageList1;
            
            // 
            // PluginConfigurationContainer
            // 
            AutoSize = true;
            BackColor = System.Drawing.SystemColors.Window;
            Controls.Add(tabControl);
            Name = "PluginConfigurationContainer";
            Size = new System.Drawing.Size(378, 375);
            tabControl.ResumeLayout(false);
            ResumeLayout(false);

        }
        #endregion

        private void InsertConfigurationTabUi(IConfigurationPage configurationTab)
        {
            SuspendLayout();
            var i = tabControl.TabCount;
            var nextTabPage = new System.Windows.Forms.TabPage
            {
                Location = new System.Drawing.Point(10, 37),
                Name = configurationTab.Title,
                Padding = new System.Windows.Forms.Padding(3),
                Size = new System.Drawing.Size(358, 328),
                TabIndex = tabControl.TabCount,
                Text = configurationTab.Title,
                UseVisualStyleBackColor = true,
                ImageIndex = i
            };

            imageList1.Images.Add(configurationTab.Title, configurationTab.Icon);
            
            var elementHost = new ElementHost()
            {
                BackColor = System.Drawing.SystemColors.Window,
                Dock = System.Windows.Forms.DockStyle.Fill,
                Location = new System.Drawing.Point(3, 55),
                Name = String.Format("_elementHost{0}", i),
                Padding = new System.Windows.Forms.Padding(100, 0, 0, 0),
                Size = new System.Drawing.Size(372, 317),
                TabIndex = 0,
                Text = String.Format("_elementHost{0}", i),
                Child = configurationTab.PageControl
            };
            nextTabPage.Controls.Add(elementHost);
            this.tabControl.TabPages.Add(nextTabPage);

            ResumeLayout(false);
            
            Refresh();
        }
    }
}
