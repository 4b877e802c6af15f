/*
 * Dialog that shows the started program's version: the constructor builds the controls from the
 * form's resources, then appends a major.minor.build string to Label1. Dispose releases the
 * components container, which owns the look-and-feel component.
 */
using System;
using DevExpress.XtraEditors;

namespace WelveDex.Forms
{
    public class AboutForm : XtraForm
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AboutForm()
        {
            InitializeComponent();
            String strVersion;
            String strMajorVersion, strMinorVersion, strBuildVersion;

            // Takes the version of the entry assembly, the started program, not this library; the
            // revision part is left out of the shown string.
            strMajorVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.Major.ToString().Trim();
            strMinorVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.Minor.ToString().Trim();
            strBuildVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.Build.ToString().Trim();
            strVersion = strMajorVersion + "." + strMinorVersion + "." + strBuildVersion;
            // Must follow InitializeComponent, which loads Label1's base text from resources.
            this.Label1.Text += " " + strVersion;
        }

        #region 窗体字段

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is set in InitializeComponent and owns the DefaultLookAndFeel, so
            // disposing it releases that too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region 窗体方法

        /// <summary>
        /// 初始化窗体
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.Label2 = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.PictureBox1 = new System.Windows.Forms.PictureBox();
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // Label2
            // 
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Name = "Label2";
            // 
            // Label1
            // 
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            // 
            // PictureBox1
            // 
            resources.ApplyResources(this.PictureBox1, "PictureBox1");
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // AboutForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PictureBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("AboutForm.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.PictureBox PictureBox1;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
        internal System.Windows.Forms.Label label3;

        #endregion
    }
}
