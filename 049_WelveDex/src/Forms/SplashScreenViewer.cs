/*
 * A splash form shown in image mode over the bundled splash image, with a "Loading..." label, a
 * marquee progress bar and a small close button. ProcessCommand passes commands straight to the
 * base splash screen.
 */
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.XtraSplashScreen;
using System;
using System.Windows.Forms;

namespace WelveDex.Forms
{
    public class SplashScreenViewer : SplashScreen
    {
        private DevExpress.XtraEditors.SimpleButton closeBtn;
        private DevExpress.XtraEditors.MarqueeProgressBarControl progressBar;
        private DevExpress.XtraEditors.LabelControl lblText;
        private System.ComponentModel.IContainer components = null;

        public SplashScreenViewer()
        {
            this.InitializeComponent();
        }

        public override void ProcessCommand(Enum cmd, object arg)
        {
            base.ProcessCommand(cmd, arg);
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            // Asks SplashScreenManager to close the splash, passing false, a delay of 200 and the
            // owner form.
            SplashScreenManager.CloseForm(false, 200, this.Owner);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreenViewer));
            this.closeBtn = new DevExpress.XtraEditors.SimpleButton();
            this.progressBar = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.lblText = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // closeBtn
            // 
            this.closeBtn.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("closeBtn.ImageOptions.Image")));
            this.closeBtn.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.closeBtn.Location = new System.Drawing.Point(577, 7);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.closeBtn.Size = new System.Drawing.Size(16, 16);
            this.closeBtn.TabIndex = 10;
            this.closeBtn.ToolTip = "Chiudi";
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // progressBar
            // 
            this.progressBar.EditValue = 0;
            this.progressBar.Location = new System.Drawing.Point(28, 277);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(447, 10);
            this.progressBar.TabIndex = 13;
            // 
            // lblText
            // 
            this.lblText.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblText.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblText.Appearance.Options.UseFont = true;
            this.lblText.Appearance.Options.UseForeColor = true;
            this.lblText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblText.Location = new System.Drawing.Point(28, 258);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(53, 13);
            this.lblText.TabIndex = 14;
            this.lblText.Text = "Loading...";
            // 
            // SplashScreenViewer
            // 
            this.AllowControlsInImageMode = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 301);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.closeBtn);
            this.Name = "SplashScreenViewer";
            this.ShowMode = DevExpress.XtraSplashScreen.ShowMode.Image;
            this.SplashImageOptions.Image = global::WelveDex.Properties.Resources.SplashScreen;
            this.Text = "Form1";
            ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
