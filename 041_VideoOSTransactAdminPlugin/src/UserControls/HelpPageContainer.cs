/*
 * Windows Forms user control that hosts a WPF HelpPage in an ElementHost docked to fill it, so the
 * help page can be placed in a Windows Forms container.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace VideoOS.Transact.AdminPlugin.UserControls
{
    public class HelpPageContainer : UserControl
    {
        private System.ComponentModel.IContainer components;
        private ElementHost elementHost;
        private HelpPage helpPage;

        public HelpPageContainer()
        {
            InitializeComponent();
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
            this.elementHost = new ElementHost();
            this.helpPage = new HelpPage();
            this.SuspendLayout();
            // 
            // elementHost
            // 
            this.elementHost.Dock = DockStyle.Fill;
            this.elementHost.Location = new Point(0, 0);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new Size(515, 321);
            this.elementHost.TabIndex = 0;
            this.elementHost.Text = "elementHost";
            this.elementHost.Child = this.helpPage;
            // 
            // HelpPageContainer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.elementHost);
            this.Name = "HelpPageContainer";
            this.Size = new Size(515, 321);
            this.ResumeLayout(false);
        }
    }
}
