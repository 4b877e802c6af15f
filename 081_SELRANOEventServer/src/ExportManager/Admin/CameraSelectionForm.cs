/*
 * Shows a dialog for picking cameras. Its item picker is built in code after the designer layout,
 * limited to the camera kind with kind and category choice locked, and exposed through
 * ItemPickerControl so the caller can read the selection after Select or Cancel closes the dialog
 * with its DialogResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.UI;


namespace SELRANO.EventServer.ExportManager.Admin
{
    public class CameraSelectionForm : System.Windows.Forms.Form
    {
        private VideoOS.Platform.UI.ItemPickerUserControl itemPickerControl;

        private System.ComponentModel.IContainer components;
        private Button _BtnOK;
        private Button _BtnCancel;

        public CameraSelectionForm()
        {
            InitializeComponent();
            DoubleBuffered = true;

            // ItemPicker
            itemPickerControl = new ItemPickerUserControl();

            itemPickerControl.Location = new Point(5, 10);
            // Sized from the form size set in InitializeComponent, so that call must come first;
            // the all-sides anchor keeps it resizing with the form.
            itemPickerControl.Size = new Size(Width - 10, Height - 40);
            itemPickerControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

            // Only cameras can be selected
            itemPickerControl.KindSelected = Kind.Camera;

            itemPickerControl.KindUserSelectable = false;
            itemPickerControl.KindFilter = new List<Guid>() { Kind.Camera };

            itemPickerControl.CategoryUserSelectable = false;

            itemPickerControl.Init();
            // Every configuration item is offered, and the camera kind filter set above narrows
            // what can be picked.
            itemPickerControl.ItemsToSelectFrom = Configuration.Instance.GetItems();

            Controls.Add(itemPickerControl);
        }

        public ItemPickerUserControl ItemPickerControl
        {
            get { return itemPickerControl; }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._BtnOK = new System.Windows.Forms.Button();
            this._BtnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _BtnOK
            // 
            this._BtnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this._BtnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._BtnOK.Location = new System.Drawing.Point(608, 439);
            this._BtnOK.Name = "_BtnOK";
            this._BtnOK.Size = new System.Drawing.Size(75, 23);
            this._BtnOK.TabIndex = 0;
            this._BtnOK.Text = "Select";
            this._BtnOK.UseVisualStyleBackColor = true;
            // 
            // _BtnCancel
            // 
            this._BtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this._BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._BtnCancel.Location = new System.Drawing.Point(527, 439);
            this._BtnCancel.Name = "_BtnCancel";
            this._BtnCancel.Size = new System.Drawing.Size(75, 23);
            this._BtnCancel.TabIndex = 1;
            this._BtnCancel.Text = "Cancel";
            this._BtnCancel.UseVisualStyleBackColor = true;
            // 
            // CameraSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(695, 474);
            this.Controls.Add(this._BtnCancel);
            this.Controls.Add(this._BtnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "CameraSelectionForm";
            this.ShowInTaskbar = false;
            this.Text = "Camera Selection for Export Profile Testing;";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        #endregion
    }
}
