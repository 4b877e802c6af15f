namespace QsControlPanel.Forms
{
    using QsControlPanel.Properties;

    partial class FormLogs
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLogs));
            this.gridCtrl = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colLogDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colApplication = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colModule = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colErrorLevel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.statusBar = new DevExpress.XtraBars.Bar();
            this.lblRecordCounter = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.ribbonLog = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.btnSendDesktop = new DevExpress.XtraBars.BarButtonItem();
            this.btnSendQS = new DevExpress.XtraBars.BarButtonItem();
            this.cmbLogFiles = new DevExpress.XtraBars.BarEditItem();
            this.repoLogFile = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.btnSaveCurrentView = new DevExpress.XtraBars.BarButtonItem();
            this.lblSelectLog = new DevExpress.XtraBars.BarStaticItem();
            this.btnRemoveAllLog = new DevExpress.XtraBars.BarButtonItem();
            this.btnOpenFolder = new DevExpress.XtraBars.BarButtonItem();
            this.btnReloadLog = new DevExpress.XtraBars.BarButtonItem();
            this.lblNull = new DevExpress.XtraBars.BarStaticItem();
            this.btnSelectCustomFolder = new DevExpress.XtraBars.BarButtonItem();
            this.btsiVerboseQsMechSuite = new DevExpress.XtraBars.BarToggleSwitchItem();
            this.ribbonPageInizio = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.groupLogFiles = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.groupSendTo = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.groupUtilities = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.groupDebug = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.popMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridCtrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoLogFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // gridCtrl
            // 
            resources.ApplyResources(this.gridCtrl, "gridCtrl");
            this.gridCtrl.MainView = this.gridView;
            this.gridCtrl.Name = "gridCtrl";
            this.gridCtrl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colLogDate,
            this.colApplication,
            this.colModule,
            this.colText,
            this.colErrorLevel});
            this.gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridView.GridControl = this.gridCtrl;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.EditingMode = DevExpress.XtraGrid.Views.Grid.GridEditingMode.EditForm;
            this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridView1_RowStyle);
            this.gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            // 
            // colLogDate
            // 
            resources.ApplyResources(this.colLogDate, "colLogDate");
            this.colLogDate.DisplayFormat.FormatString = "g";
            this.colLogDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colLogDate.FieldName = "LogDate";
            this.colLogDate.Name = "colLogDate";
            // 
            // colApplication
            // 
            resources.ApplyResources(this.colApplication, "colApplication");
            this.colApplication.FieldName = "Application";
            this.colApplication.Name = "colApplication";
            // 
            // colModule
            // 
            resources.ApplyResources(this.colModule, "colModule");
            this.colModule.FieldName = "Module";
            this.colModule.Name = "colModule";
            // 
            // colText
            // 
            resources.ApplyResources(this.colText, "colText");
            this.colText.FieldName = "Text";
            this.colText.Name = "colText";
            // 
            // colErrorLevel
            // 
            resources.ApplyResources(this.colErrorLevel, "colErrorLevel");
            this.colErrorLevel.FieldName = "ErrorLevel";
            this.colErrorLevel.Name = "colErrorLevel";
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.statusBar});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.lblRecordCounter});
            this.barManager.MaxItemId = 2;
            this.barManager.ShowScreenTipsInMenus = true;
            this.barManager.StatusBar = this.statusBar;
            // 
            // statusBar
            // 
            this.statusBar.BarName = "Status bar";
            this.statusBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.statusBar.DockCol = 0;
            this.statusBar.DockRow = 0;
            this.statusBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.statusBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.lblRecordCounter)});
            this.statusBar.OptionsBar.AllowQuickCustomization = false;
            this.statusBar.OptionsBar.DrawDragBorder = false;
            this.statusBar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.statusBar, "statusBar");
            // 
            // lblRecordCounter
            // 
            resources.ApplyResources(this.lblRecordCounter, "lblRecordCounter");
            this.lblRecordCounter.Id = 0;
            this.lblRecordCounter.Name = "lblRecordCounter";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.barManager;
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.barManager;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.barManager;
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.barManager;
            // 
            // ribbonLog
            // 
            this.ribbonLog.ExpandCollapseItem.Id = 0;
            this.ribbonLog.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonLog.ExpandCollapseItem,
            this.ribbonLog.SearchEditItem,
            this.btnSendDesktop,
            this.btnSendQS,
            this.cmbLogFiles,
            this.btnSaveCurrentView,
            this.lblSelectLog,
            this.btnRemoveAllLog,
            this.btnOpenFolder,
            this.btnReloadLog,
            this.lblNull,
            this.btnSelectCustomFolder,
            this.btsiVerboseQsMechSuite});
            resources.ApplyResources(this.ribbonLog, "ribbonLog");
            this.ribbonLog.MaxItemId = 9;
            this.ribbonLog.Name = "ribbonLog";
            this.ribbonLog.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPageInizio});
            this.ribbonLog.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repoLogFile});
            this.ribbonLog.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonLog.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // btnSendDesktop
            // 
            resources.ApplyResources(this.btnSendDesktop, "btnSendDesktop");
            this.btnSendDesktop.Id = 1;
            this.btnSendDesktop.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSendDesktop.ImageOptions.Image")));
            this.btnSendDesktop.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnSendDesktop.ImageOptions.LargeImage")));
            this.btnSendDesktop.Name = "btnSendDesktop";
            this.btnSendDesktop.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnSendDesktop.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSendDesktop_ItemClick);
            // 
            // btnSendQS
            // 
            resources.ApplyResources(this.btnSendQS, "btnSendQS");
            this.btnSendQS.Id = 2;
            this.btnSendQS.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSendQS.ImageOptions.Image")));
            this.btnSendQS.Name = "btnSendQS";
            this.btnSendQS.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnSendQS.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSendQS_ItemClick);
            // 
            // cmbLogFiles
            // 
            resources.ApplyResources(this.cmbLogFiles, "cmbLogFiles");
            this.cmbLogFiles.Edit = this.repoLogFile;
            this.cmbLogFiles.Id = 4;
            this.cmbLogFiles.Name = "cmbLogFiles";
            // 
            // repoLogFile
            // 
            resources.ApplyResources(this.repoLogFile, "repoLogFile");
            this.repoLogFile.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repoLogFile.Buttons"))))});
            this.repoLogFile.Name = "repoLogFile";
            this.repoLogFile.SelectedValueChanged += new System.EventHandler(this.repositoryItemComboBox1_SelectedValueChanged);
            // 
            // btnSaveCurrentView
            // 
            resources.ApplyResources(this.btnSaveCurrentView, "btnSaveCurrentView");
            this.btnSaveCurrentView.Id = 5;
            this.btnSaveCurrentView.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveCurrentView.ImageOptions.Image")));
            this.btnSaveCurrentView.Name = "btnSaveCurrentView";
            this.btnSaveCurrentView.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnSaveCurrentView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExport_Click);
            // 
            // lblSelectLog
            // 
            resources.ApplyResources(this.lblSelectLog, "lblSelectLog");
            this.lblSelectLog.Id = 8;
            this.lblSelectLog.Name = "lblSelectLog";
            // 
            // btnRemoveAllLog
            // 
            resources.ApplyResources(this.btnRemoveAllLog, "btnRemoveAllLog");
            this.btnRemoveAllLog.Id = 2;
            this.btnRemoveAllLog.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveAllLog.ImageOptions.Image")));
            this.btnRemoveAllLog.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnRemoveAllLog.ImageOptions.LargeImage")));
            this.btnRemoveAllLog.Name = "btnRemoveAllLog";
            this.btnRemoveAllLog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnClearLogFiles_ItemClick);
            // 
            // btnOpenFolder
            // 
            resources.ApplyResources(this.btnOpenFolder, "btnOpenFolder");
            this.btnOpenFolder.Id = 3;
            this.btnOpenFolder.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenFolder.ImageOptions.Image")));
            this.btnOpenFolder.Name = "btnOpenFolder";
            this.btnOpenFolder.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnOpenFolder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOpenFolder_ItemClick);
            // 
            // btnReloadLog
            // 
            resources.ApplyResources(this.btnReloadLog, "btnReloadLog");
            this.btnReloadLog.Id = 5;
            this.btnReloadLog.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnReloadLog.ImageOptions.Image")));
            this.btnReloadLog.Name = "btnReloadLog";
            this.btnReloadLog.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnReloadLog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnReloadLog_ItemClick);
            // 
            // lblNull
            // 
            resources.ApplyResources(this.lblNull, "lblNull");
            this.lblNull.Id = 6;
            this.lblNull.Name = "lblNull";
            this.lblNull.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // btnSelectCustomFolder
            // 
            resources.ApplyResources(this.btnSelectCustomFolder, "btnSelectCustomFolder");
            this.btnSelectCustomFolder.Id = 7;
            this.btnSelectCustomFolder.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectCustomFolder.ImageOptions.Image")));
            this.btnSelectCustomFolder.Name = "btnSelectCustomFolder";
            this.btnSelectCustomFolder.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnSelectCustomFolder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSelectCustomFolder_ItemClick);
            // 
            // btsiVerboseQsMechSuite
            // 
            resources.ApplyResources(this.btsiVerboseQsMechSuite, "btsiVerboseQsMechSuite");
            this.btsiVerboseQsMechSuite.Id = 8;
            this.btsiVerboseQsMechSuite.Name = "btsiVerboseQsMechSuite";
            this.btsiVerboseQsMechSuite.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btsiVerboseQsMechSuite.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.btsiVerboseQsMechSuite_CheckedChanged);
            // 
            // ribbonPageInizio
            // 
            this.ribbonPageInizio.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.groupLogFiles,
            this.groupSendTo,
            this.groupUtilities,
            this.groupDebug});
            this.ribbonPageInizio.Name = "ribbonPageInizio";
            resources.ApplyResources(this.ribbonPageInizio, "ribbonPageInizio");
            // 
            // groupLogFiles
            // 
            this.groupLogFiles.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupLogFiles.ItemLinks.Add(this.btnOpenFolder, true);
            this.groupLogFiles.ItemLinks.Add(this.btnSaveCurrentView);
            this.groupLogFiles.ItemLinks.Add(this.lblSelectLog);
            this.groupLogFiles.ItemLinks.Add(this.cmbLogFiles);
            this.groupLogFiles.ItemLinks.Add(this.lblNull);
            this.groupLogFiles.ItemLinks.Add(this.btnReloadLog);
            this.groupLogFiles.Name = "groupLogFiles";
            resources.ApplyResources(this.groupLogFiles, "groupLogFiles");
            // 
            // groupSendTo
            // 
            this.groupSendTo.ItemLinks.Add(this.btnSendDesktop);
            this.groupSendTo.ItemLinks.Add(this.btnSendQS);
            this.groupSendTo.Name = "groupSendTo";
            resources.ApplyResources(this.groupSendTo, "groupSendTo");
            this.groupSendTo.CaptionButtonClick += new DevExpress.XtraBars.Ribbon.RibbonPageGroupEventHandler(this.groupSendTo_CaptionButtonClick);
            // 
            // groupUtilities
            // 
            this.groupUtilities.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupUtilities.ItemLinks.Add(this.btnSelectCustomFolder);
            this.groupUtilities.Name = "groupUtilities";
            resources.ApplyResources(this.groupUtilities, "groupUtilities");
            // 
            // groupDebug
            // 
            this.groupDebug.ItemLinks.Add(this.btsiVerboseQsMechSuite);
            this.groupDebug.Name = "groupDebug";
            resources.ApplyResources(this.groupDebug, "groupDebug");
            // 
            // popMenu
            // 
            this.popMenu.ItemLinks.Add(this.btnRemoveAllLog);
            this.popMenu.Name = "popMenu";
            this.popMenu.Ribbon = this.ribbonLog;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridCtrl);
            this.Controls.Add(this.ribbonLog);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.MinimizeBox = false;
            this.Name = "FormLogs";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormLogs_FormClosed);
            this.Load += new System.EventHandler(this.FormLogs_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridCtrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoLogFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridCtrl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private DevExpress.XtraGrid.Columns.GridColumn colLogDate;
        private DevExpress.XtraGrid.Columns.GridColumn colApplication;
        private DevExpress.XtraGrid.Columns.GridColumn colModule;
        private DevExpress.XtraGrid.Columns.GridColumn colErrorLevel;
        private DevExpress.XtraGrid.Columns.GridColumn colText;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar statusBar;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonLog;
        private DevExpress.XtraBars.BarButtonItem btnSendDesktop;
        private DevExpress.XtraBars.BarButtonItem btnSendQS;
        private DevExpress.XtraBars.BarEditItem cmbLogFiles;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repoLogFile;
        private DevExpress.XtraBars.BarButtonItem btnSaveCurrentView;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageInizio;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup groupLogFiles;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup groupSendTo;
        private DevExpress.XtraBars.BarStaticItem lblRecordCounter;
        private DevExpress.XtraBars.BarStaticItem lblSelectLog;
        private DevExpress.XtraBars.PopupMenu popMenu;
        private DevExpress.XtraBars.BarButtonItem btnRemoveAllLog;
        private DevExpress.XtraBars.BarButtonItem btnOpenFolder;
        private DevExpress.XtraBars.BarButtonItem btnReloadLog;
        private DevExpress.XtraBars.BarStaticItem lblNull;
        private DevExpress.XtraBars.BarButtonItem btnSelectCustomFolder;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup groupUtilities;
        private DevExpress.XtraBars.BarToggleSwitchItem btsiVerboseQsMechSuite;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup groupDebug;
    }
}
