using QsControlPanel.Core;
using System;

namespace QsControlPanel.Forms
{
    partial class FormSettings
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose( bool disposing ) {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSettings));
            this.timeLaps = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider( this.components );
            this.ceSuspendUpdate = new DevExpress.XtraEditors.CheckEdit();
            ( (System.ComponentModel.ISupportInitialize)( this.timeLaps.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.dxErrorProvider1 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.ceSuspendUpdate.Properties ) ).BeginInit();
            this.SuspendLayout();
            // 
            // timeLaps
            // 
            resources.ApplyResources( this.timeLaps, "timeLaps" );
            this.timeLaps.Name = "timeLaps";
            this.timeLaps.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( ( (DevExpress.XtraEditors.Controls.ButtonPredefines)( resources.GetObject( "timeLaps.Properties.Buttons" ) ) ) )} );
            this.timeLaps.Properties.Mask.EditMask = resources.GetString( "timeLaps.Properties.Mask.EditMask" );
            this.timeLaps.Validating += new System.ComponentModel.CancelEventHandler( this.timeLaps_Validating );
            // 
            // labelControl1
            // 
            resources.ApplyResources( this.labelControl1, "labelControl1" );
            this.labelControl1.Name = "labelControl1";
            // 
            // labelControl2
            // 
            resources.ApplyResources( this.labelControl2, "labelControl2" );
            this.labelControl2.Name = "labelControl2";
            // 
            // btnOk
            // 
            resources.ApplyResources( this.btnOk, "btnOk" );
            this.btnOk.ImageOptions.Image = ( (System.Drawing.Image)( resources.GetObject( "btnOk.ImageOptions.Image" ) ) );
            this.btnOk.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler( this.btnOk_Click );
            // 
            // btnCancel
            // 
            resources.ApplyResources( this.btnCancel, "btnCancel" );
            this.btnCancel.ImageOptions.Image = ( (System.Drawing.Image)( resources.GetObject( "btnCancel.ImageOptions.Image" ) ) );
            this.btnCancel.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler( this.btnCancel_Click );
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            // 
            // ceSuspendUpdate
            // 
            resources.ApplyResources( this.ceSuspendUpdate, "ceSuspendUpdate" );
            this.ceSuspendUpdate.Name = "ceSuspendUpdate";
            this.ceSuspendUpdate.Properties.Caption = resources.GetString( "ceSuspendUpdate.Properties.Caption" );
            // 
            // FormSettings
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.ceSuspendUpdate );
            this.Controls.Add( this.btnCancel );
            this.Controls.Add( this.btnOk );
            this.Controls.Add( this.labelControl2 );
            this.Controls.Add( this.labelControl1 );
            this.Controls.Add( this.timeLaps );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSettings";
            ( (System.ComponentModel.ISupportInitialize)( this.timeLaps.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.dxErrorProvider1 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.ceSuspendUpdate.Properties ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.SpinEdit timeLaps;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.XtraEditors.CheckEdit ceSuspendUpdate;
    }
}
