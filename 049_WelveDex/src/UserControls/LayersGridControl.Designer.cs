namespace WelveDex.UserControls
{
    partial class LayersGridControl
    {
        private DevExpress.XtraEditors.SimpleButton btnSelAll;
        private DevExpress.XtraEditors.SimpleButton btnShowAll;
        private DevExpress.XtraEditors.SimpleButton btnThawAll;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colVisible;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colThaw;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repItemCheckEditVisible;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repItemCheckEditThaw;
        private DevExpress.XtraEditors.SimpleButton btnIsolate;
        private DevExpress.XtraEditors.SimpleButton btnShowSel;
        private DevExpress.XtraEditors.SimpleButton btnThawSel;
        private DevExpress.XtraEditors.SimpleButton btnIsolateSel;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayersGridControl));
            this.btnSelAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnShowAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnThawAll = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colVisible = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemCheckEditVisible = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colThaw = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemCheckEditThaw = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnIsolate = new DevExpress.XtraEditors.SimpleButton();
            this.btnShowSel = new DevExpress.XtraEditors.SimpleButton();
            this.btnThawSel = new DevExpress.XtraEditors.SimpleButton();
            this.btnIsolateSel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditVisible)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditThaw)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSelAll
            // 
            this.btnSelAll.Appearance.Options.UseTextOptions = true;
            this.btnSelAll.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnSelAll.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSelAll.ImageOptions.Image")));
            this.btnSelAll.Location = new System.Drawing.Point(3, 5);
            this.btnSelAll.Name = "btnSelAll";
            this.btnSelAll.Size = new System.Drawing.Size(23, 23);
            this.btnSelAll.TabIndex = 1;
            this.btnSelAll.Click += new System.EventHandler(this.btnSelAll_Click);
            // 
            // btnShowAll
            // 
            this.btnShowAll.Appearance.Options.UseTextOptions = true;
            this.btnShowAll.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnShowAll.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnShowAll.ImageOptions.Image")));
            this.btnShowAll.Location = new System.Drawing.Point(32, 5);
            this.btnShowAll.Name = "btnShowAll";
            this.btnShowAll.Size = new System.Drawing.Size(23, 23);
            this.btnShowAll.TabIndex = 2;
            this.btnShowAll.Click += new System.EventHandler(this.btnShowAll_Click);
            // 
            // btnThawAll
            // 
            this.btnThawAll.Appearance.Options.UseTextOptions = true;
            this.btnThawAll.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnThawAll.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnThawAll.ImageOptions.Image")));
            this.btnThawAll.Location = new System.Drawing.Point(61, 5);
            this.btnThawAll.Name = "btnThawAll";
            this.btnThawAll.Size = new System.Drawing.Size(23, 23);
            this.btnThawAll.TabIndex = 3;
            this.btnThawAll.Click += new System.EventHandler(this.btnThawAll_Click);
            // 
            // gridControl1
            // 
            this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl1.Location = new System.Drawing.Point(0, 32);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repItemCheckEditVisible,
            this.repItemCheckEditThaw});
            this.gridControl1.Size = new System.Drawing.Size(359, 497);
            this.gridControl1.TabIndex = 5;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colVisible,
            this.colThaw,
            this.colName,
            this.colDescription});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView1_CellValueChanged);
            this.gridView1.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView1_CellValueChanging);
            this.gridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView1_MouseDown);
            // 
            // colVisible
            // 
            this.colVisible.Caption = "Visible";
            this.colVisible.ColumnEdit = this.repItemCheckEditVisible;
            this.colVisible.FieldName = "Visible";
            this.colVisible.Name = "colVisible";
            this.colVisible.OptionsColumn.AllowSize = false;
            this.colVisible.Visible = true;
            this.colVisible.VisibleIndex = 0;
            this.colVisible.Width = 60;
            // 
            // repItemCheckEditVisible
            // 
            this.repItemCheckEditVisible.AutoHeight = false;
            this.repItemCheckEditVisible.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Custom;
            this.repItemCheckEditVisible.ImageOptions.ImageChecked = ((System.Drawing.Image)(resources.GetObject("repItemCheckEditVisible.ImageOptions.ImageChecked")));
            this.repItemCheckEditVisible.ImageOptions.ImageUnchecked = ((System.Drawing.Image)(resources.GetObject("repItemCheckEditVisible.ImageOptions.ImageUnchecked")));
            this.repItemCheckEditVisible.Name = "repItemCheckEditVisible";
            this.repItemCheckEditVisible.CheckedChanged += new System.EventHandler(this.repItemCheckEditVisible_CheckedChanged);
            // 
            // colThaw
            // 
            this.colThaw.Caption = "Thaw";
            this.colThaw.ColumnEdit = this.repItemCheckEditThaw;
            this.colThaw.FieldName = "Thaw";
            this.colThaw.Name = "colThaw";
            this.colThaw.OptionsColumn.AllowSize = false;
            this.colThaw.Visible = true;
            this.colThaw.VisibleIndex = 1;
            this.colThaw.Width = 60;
            // 
            // repItemCheckEditThaw
            // 
            this.repItemCheckEditThaw.AutoHeight = false;
            this.repItemCheckEditThaw.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Custom;
            this.repItemCheckEditThaw.ImageOptions.ImageChecked = ((System.Drawing.Image)(resources.GetObject("repItemCheckEditThaw.ImageOptions.ImageChecked")));
            this.repItemCheckEditThaw.ImageOptions.ImageUnchecked = ((System.Drawing.Image)(resources.GetObject("repItemCheckEditThaw.ImageOptions.ImageUnchecked")));
            this.repItemCheckEditThaw.Name = "repItemCheckEditThaw";
            this.repItemCheckEditThaw.CheckedChanged += new System.EventHandler(this.repItemCheckEditThaw_CheckedChanged);
            // 
            // colName
            // 
            this.colName.Caption = "Name";
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.ReadOnly = true;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 2;
            this.colName.Width = 104;
            // 
            // colDescription
            // 
            this.colDescription.Caption = "Description";
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.OptionsColumn.ReadOnly = true;
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 3;
            this.colDescription.Width = 110;
            // 
            // btnIsolate
            // 
            this.btnIsolate.Appearance.Options.UseTextOptions = true;
            this.btnIsolate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnIsolate.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnIsolate.ImageOptions.Image")));
            this.btnIsolate.Location = new System.Drawing.Point(90, 5);
            this.btnIsolate.Name = "btnIsolate";
            this.btnIsolate.Size = new System.Drawing.Size(23, 23);
            this.btnIsolate.TabIndex = 6;
            this.btnIsolate.ToolTip = "Isolate current layer";
            this.btnIsolate.Click += new System.EventHandler(this.btnIsolate_Click);
            // 
            // btnShowSel
            // 
            this.btnShowSel.Location = new System.Drawing.Point(119, 5);
            this.btnShowSel.Name = "btnShowSel";
            this.btnShowSel.Size = new System.Drawing.Size(75, 23);
            this.btnShowSel.TabIndex = 7;
            this.btnShowSel.Text = "Hide selection";
            this.btnShowSel.ToolTip = "Prompt the selection of an entity to hide";
            this.btnShowSel.Visible = false;
            this.btnShowSel.Click += new System.EventHandler(this.btnShowSel_Click);
            // 
            // btnThawSel
            // 
            this.btnThawSel.Location = new System.Drawing.Point(200, 5);
            this.btnThawSel.Name = "btnThawSel";
            this.btnThawSel.Size = new System.Drawing.Size(75, 23);
            this.btnThawSel.TabIndex = 8;
            this.btnThawSel.Text = "Freeze selection";
            this.btnThawSel.ToolTip = "Prompt the selection of an entity to freeze";
            this.btnThawSel.Visible = false;
            this.btnThawSel.Click += new System.EventHandler(this.btnThawSel_Click);
            // 
            // btnIsolateSel
            // 
            this.btnIsolateSel.Location = new System.Drawing.Point(281, 5);
            this.btnIsolateSel.Name = "btnIsolateSel";
            this.btnIsolateSel.Size = new System.Drawing.Size(75, 23);
            this.btnIsolateSel.TabIndex = 9;
            this.btnIsolateSel.Text = "Isolate selection";
            this.btnIsolateSel.ToolTip = "Prompt the selection of an entity to isolate";
            this.btnIsolateSel.Visible = false;
            this.btnIsolateSel.Click += new System.EventHandler(this.btnIsolateSel_Click);
            // 
            // LayersGridControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnIsolateSel);
            this.Controls.Add(this.btnThawSel);
            this.Controls.Add(this.btnShowSel);
            this.Controls.Add(this.btnIsolate);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.btnThawAll);
            this.Controls.Add(this.btnShowAll);
            this.Controls.Add(this.btnSelAll);
            this.Name = "LayersGridControl";
            this.Size = new System.Drawing.Size(359, 529);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditVisible)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckEditThaw)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
