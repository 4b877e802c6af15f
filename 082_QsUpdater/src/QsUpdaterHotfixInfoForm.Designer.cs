namespace QsUpdater
{
    partial class QsUpdaterHotfixInfoForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QsUpdaterHotfixInfoForm));
            this.gridCtrlInfo = new DevExpress.XtraGrid.GridControl();
            this.gvHotfixInfo = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDwnlStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemPictureEditHtxDwnl = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoEditDescription = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.colPublishDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChangedFilesAsString = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMantisIssuesAsString = new DevExpress.XtraGrid.Columns.GridColumn();
            this.hotfixBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.sbExportExcel = new DevExpress.XtraEditors.SimpleButton();
            this.cbeProjects = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.cbeProjectVersion = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gridCtrlInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvHotfixInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEditHtxDwnl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEditDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hotfixBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeProjects.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeProjectVersion.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gridCtrlInfo
            // 
            resources.ApplyResources(this.gridCtrlInfo, "gridCtrlInfo");
            this.gridCtrlInfo.MainView = this.gvHotfixInfo;
            this.gridCtrlInfo.Name = "gridCtrlInfo";
            this.gridCtrlInfo.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPictureEditHtxDwnl,
            this.repositoryItemMemoEditDescription});
            this.gridCtrlInfo.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvHotfixInfo});
            // 
            // gvHotfixInfo
            // 
            this.gvHotfixInfo.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDwnlStatus,
            this.colName,
            this.colDescription,
            this.colPublishDate,
            this.colChangedFilesAsString,
            this.colMantisIssuesAsString});
            this.gvHotfixInfo.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gvHotfixInfo.GridControl = this.gridCtrlInfo;
            this.gvHotfixInfo.Name = "gvHotfixInfo";
            this.gvHotfixInfo.OptionsBehavior.AutoPopulateColumns = false;
            this.gvHotfixInfo.OptionsDetail.EnableMasterViewMode = false;
            this.gvHotfixInfo.OptionsDetail.ShowDetailTabs = false;
            this.gvHotfixInfo.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvHotfixInfo.OptionsView.ShowIndicator = false;
            this.gvHotfixInfo.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gvHotfixInfo_CustomUnboundColumnData);
            // 
            // colDwnlStatus
            // 
            resources.ApplyResources(this.colDwnlStatus, "colDwnlStatus");
            this.colDwnlStatus.ColumnEdit = this.repositoryItemPictureEditHtxDwnl;
            this.colDwnlStatus.FieldName = "colDwnlStatus";
            this.colDwnlStatus.Name = "colDwnlStatus";
            this.colDwnlStatus.OptionsColumn.AllowEdit = false;
            this.colDwnlStatus.OptionsColumn.AllowMove = false;
            this.colDwnlStatus.OptionsColumn.AllowShowHide = false;
            this.colDwnlStatus.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colDwnlStatus.OptionsColumn.FixedWidth = true;
            this.colDwnlStatus.OptionsColumn.ReadOnly = true;
            this.colDwnlStatus.OptionsColumn.ShowCaption = false;
            this.colDwnlStatus.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            // 
            // repositoryItemPictureEditHtxDwnl
            // 
            this.repositoryItemPictureEditHtxDwnl.Name = "repositoryItemPictureEditHtxDwnl";
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colName.OptionsColumn.ReadOnly = true;
            // 
            // colDescription
            // 
            resources.ApplyResources(this.colDescription, "colDescription");
            this.colDescription.ColumnEdit = this.repositoryItemMemoEditDescription;
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.OptionsColumn.AllowEdit = false;
            this.colDescription.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colDescription.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemMemoEditDescription
            // 
            this.repositoryItemMemoEditDescription.Name = "repositoryItemMemoEditDescription";
            // 
            // colPublishDate
            // 
            resources.ApplyResources(this.colPublishDate, "colPublishDate");
            this.colPublishDate.FieldName = "PublishDate";
            this.colPublishDate.Name = "colPublishDate";
            this.colPublishDate.OptionsColumn.AllowEdit = false;
            this.colPublishDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colPublishDate.OptionsColumn.ReadOnly = true;
            // 
            // colChangedFilesAsString
            // 
            resources.ApplyResources(this.colChangedFilesAsString, "colChangedFilesAsString");
            this.colChangedFilesAsString.FieldName = "ChangedFilesAsString";
            this.colChangedFilesAsString.Name = "colChangedFilesAsString";
            this.colChangedFilesAsString.OptionsColumn.AllowEdit = false;
            this.colChangedFilesAsString.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colChangedFilesAsString.OptionsColumn.ReadOnly = true;
            // 
            // colMantisIssuesAsString
            // 
            resources.ApplyResources(this.colMantisIssuesAsString, "colMantisIssuesAsString");
            this.colMantisIssuesAsString.FieldName = "MantisIssuesAsString";
            this.colMantisIssuesAsString.Name = "colMantisIssuesAsString";
            this.colMantisIssuesAsString.OptionsColumn.AllowEdit = false;
            this.colMantisIssuesAsString.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colMantisIssuesAsString.OptionsColumn.ReadOnly = true;
            // 
            // sbExportExcel
            // 
            this.sbExportExcel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("sbExportExcel.ImageOptions.Image")));
            resources.ApplyResources(this.sbExportExcel, "sbExportExcel");
            this.sbExportExcel.Name = "sbExportExcel";
            this.sbExportExcel.Click += new System.EventHandler(this.sbExportExcel_Click);
            // 
            // cbeProjects
            // 
            resources.ApplyResources(this.cbeProjects, "cbeProjects");
            this.cbeProjects.Name = "cbeProjects";
            this.cbeProjects.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbeProjects.Properties.Buttons"))))});
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // cbeProjectVersion
            // 
            resources.ApplyResources(this.cbeProjectVersion, "cbeProjectVersion");
            this.cbeProjectVersion.Name = "cbeProjectVersion";
            this.cbeProjectVersion.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbeProjectVersion.Properties.Buttons"))))});
            // 
            // QsUpdaterHotfixInfoForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.cbeProjectVersion);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.cbeProjects);
            this.Controls.Add(this.sbExportExcel);
            this.Controls.Add(this.gridCtrlInfo);
            this.Name = "QsUpdaterHotfixInfoForm";
            this.Load += new System.EventHandler(this.QsUpdaterHotfixInfoForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridCtrlInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvHotfixInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEditHtxDwnl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEditDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hotfixBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeProjects.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeProjectVersion.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraGrid.GridControl gridCtrlInfo;
        private DevExpress.XtraGrid.Views.Grid.GridView gvHotfixInfo;
        private System.Windows.Forms.BindingSource hotfixBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colPublishDate;
        private DevExpress.XtraEditors.SimpleButton sbExportExcel;
        private DevExpress.XtraEditors.ComboBoxEdit cbeProjects;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ComboBoxEdit cbeProjectVersion;
        private DevExpress.XtraGrid.Columns.GridColumn colChangedFilesAsString;
        private DevExpress.XtraGrid.Columns.GridColumn colMantisIssuesAsString;
        private DevExpress.XtraGrid.Columns.GridColumn colDwnlStatus;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEditHtxDwnl;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEditDescription;
    }
}
