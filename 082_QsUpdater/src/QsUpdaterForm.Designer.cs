using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

namespace QsUpdater
{
    partial class QsUpdaterForm
    {
        /// <summary>
        /// Builds the window the form's code uses: the client tab (hotfix grid, latest version),
        /// the server tab (repository mirror) and the settings tab (repositories, proxy, timeout,
        /// language, modes), each client/server tab with its status bar.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.backgroundWorkerCheck = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true };
            this.backgroundWorkerDownload = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true };
            this.backgroundWorkerDownloadUpdate = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true };
            this.backgroundWorkerInstallUpdate = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerCheckServer = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true };
            this.backgroundWorkerDownloadUpdateServer = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true };
            this.backgroundWorkerDownLoadHotfixServer = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true };
            this.imageCollection = new DevExpress.Utils.ImageCollection();
            this.ctrToolTip = new DevExpress.Utils.ToolTipController();
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel();
            this.repItemProgBar = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.repositoryItemPictureEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.repositoryItemPictureEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.repositoryItemPictureEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.repItemProgBarServer = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.repositoryItemMarqueeProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemMarqueeProgressBar();
            this.repositoryItemMarqueeProgressBar2 = new DevExpress.XtraEditors.Repository.RepositoryItemMarqueeProgressBar();
            this.repositoryItemHyperLinkEditInfo = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.groupControl4 = new GroupControl();
            this.groupControl6 = new GroupControl();
            this.groupControl8 = new GroupControl();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.tableLayoutPanel4 = new TableLayoutPanel();
            this.tableLayoutPanel5 = new TableLayoutPanel();
            this.tableLayoutPanel6 = new TableLayoutPanel();
            this.SuspendLayout();

            this.backgroundWorkerCheck.DoWork += this.backgroundWorkerCheck_DoWork;
            this.backgroundWorkerCheck.RunWorkerCompleted += this.backgroundWorkerCheck_RunWorkerCompleted;
            this.backgroundWorkerDownload.DoWork += this.backgroundWorkerDownload_DoWork;
            this.backgroundWorkerDownload.RunWorkerCompleted += this.backgroundWorkerDownload_RunWorkerCompleted;
            this.backgroundWorkerDownloadUpdate.DoWork += this.backgroundWorkerDownloadUpdate_DoWork;
            this.backgroundWorkerDownloadUpdate.RunWorkerCompleted += this.backgroundWorkerDownloadUpdate_RunWorkerCompleted;
            this.backgroundWorkerInstallUpdate.DoWork += this.backgroundWorkerInstallUpdate_DoWork;
            this.backgroundWorkerInstallUpdate.RunWorkerCompleted += this.backgroundWorkerInstallUpdate_RunWorkerCompleted;
            this.backgroundWorkerCheckServer.DoWork += this.backgroundWorkerCheckServer_DoWork;
            this.backgroundWorkerCheckServer.RunWorkerCompleted += this.backgroundWorkerCheckServer_RunWorkerCompleted;
            this.backgroundWorkerDownloadUpdateServer.DoWork += this.backgroundWorkerDownloadUpdateServer_DoWork;
            this.backgroundWorkerDownloadUpdateServer.RunWorkerCompleted += this.backgroundWorkerDownloadUpdateServer_RunWorkerCompleted;
            this.backgroundWorkerDownLoadHotfixServer.DoWork += this.backgroundWorkerDownLoadHotfixServer_DoWork;
            this.backgroundWorkerDownLoadHotfixServer.RunWorkerCompleted += this.backgroundWorkerDownLoadHotfixServer_RunWorkerCompleted;
            this.ctrToolTip.GetActiveObjectInfo += this.ctrToolTip_GetActiveObjectInfo;
            this.repositoryItemHyperLinkEditInfo.OpenLink += this.repositoryItemHyperLinkEditInfo_OpenLink;

            // client tab: hotfix grid and latest version
            this.colDownload = Column("Download", "Download");
            this.colPiattaforma = Column("Piattaforma", "Piattaforma");
            this.colAppName = Column("Applicazione", "Applicazione");
            this.colVerInstalled = Column("Versione installata", "Versione installata");
            this.colHotFixInstalled = Column("Hotfix installato", "Hotfix installato");
            this.colHotFixDisponibile = Column("Hotfix disponibile", "Hotfix disponibile");
            this.colHotfixInfo = Column("Info", "Info");
            this.colHotfixInfo.ColumnEdit = this.repositoryItemHyperLinkEditInfo;
            this.gridControl1 = new DevExpress.XtraGrid.GridControl { Dock = DockStyle.Fill, ToolTipController = this.ctrToolTip };
            this.gridView1 = HotfixView(this.gridControl1, this.colDownload, this.colPiattaforma, this.colAppName, this.colVerInstalled, this.colHotFixInstalled, this.colHotFixDisponibile, this.colHotfixInfo);
            this.gridView1.CustomDrawCell += this.gridView1_CustomDrawCell;
            this.btnDownload = new SimpleButton { Text = "Scarica e installa hotfix", Dock = DockStyle.Bottom, Height = 26 };
            this.btnDownload.Click += this.btnDownload_Click;
            this.groupControl2 = HotfixGroup("Hotfix", this.gridControl1, this.btnDownload);
            this.groupControl2.CustomButtonClick += this.groupControl2_CustomButtonClick;
            this.lbLastVersion = new LabelControl { Text = "Ultima versione disponibile:", Location = new Point(10, 30), AutoSize = true };
            this.txtLastVersion = new TextEdit { Location = new Point(190, 27), Width = 150, ReadOnly = true };
            this.pctUpdate = new PictureEdit { Location = new Point(350, 25), Size = new Size(24, 24) };
            this.btnDownLoadUpdate = new SimpleButton { Text = "Scarica ultima versione", Location = new Point(390, 25), Width = 170 };
            this.btnDownLoadUpdate.Click += this.btnDownLoadUpdate_Click;
            this.btnInstallUpdate = new SimpleButton { Text = "Installa ultima versione", Location = new Point(570, 25), Width = 170 };
            this.btnInstallUpdate.Click += this.btnInstallUpdate_Click;
            this.groupControl3 = new GroupControl { Text = "Aggiornamento", Dock = DockStyle.Top, Height = 65 };
            this.groupControl3.Controls.AddRange(new Control[] { this.lbLastVersion, this.txtLastVersion, this.pctUpdate, this.btnDownLoadUpdate, this.btnInstallUpdate });
            this.tableLayoutPanel1 = new TableLayoutPanel { Dock = DockStyle.Fill };
            this.tableLayoutPanel1.Controls.Add(this.groupControl2);
            this.tableLayoutPanel1.Controls.Add(this.groupControl3);
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl { Visible = false };
            this.tsImage = new DevExpress.XtraBars.BarStaticItem();
            this.tsLabel = new DevExpress.XtraBars.BarStaticItem();
            this.tsProgBar = new DevExpress.XtraBars.BarEditItem { Edit = this.repositoryItemMarqueeProgressBar1, EditWidth = 150 };
            this.btnClearUpdateLocal = new DevExpress.XtraBars.BarButtonItem { Caption = "Pulisci cache aggiornamento" };
            this.btnClearUpdateLocal.ItemClick += this.btnClearUpdateLocal_ItemClick;
            this.btnClearHotfixLocal = new DevExpress.XtraBars.BarButtonItem { Caption = "Pulisci cache hotfix" };
            this.btnClearHotfixLocal.ItemClick += this.btnClearHotfixLocal_ItemClick;
            this.ribbonStatusBar1 = StatusBar(this.ribbonControl1, this.tsImage, this.tsLabel, this.tsProgBar, this.btnClearUpdateLocal, this.btnClearHotfixLocal);
            this.tabclient = new DevExpress.XtraTab.XtraTabPage { Text = "Questo PC" };
            this.tabclient.Controls.AddRange(new Control[] { this.tableLayoutPanel1, this.ribbonStatusBar1, this.ribbonControl1 });

            // server tab: the shared repository
            this.gridColumn1 = Column("Piattaforma", "Piattaforma");
            this.gridColumn2 = Column("Applicazione", "Applicazione");
            this.gridColumn3 = Column("Versione installata", "Versione");
            this.gridColumn4 = Column("Hotfix installato", "Hotfix scaricato");
            this.gridColumn5 = Column("Hotfix disponibile", "Hotfix disponibile");
            this.gridControl2 = new DevExpress.XtraGrid.GridControl { Dock = DockStyle.Fill };
            this.gridView2 = HotfixView(this.gridControl2, this.gridColumn1, this.gridColumn2, this.gridColumn3, this.gridColumn4, this.gridColumn5);
            this.btnDownLoadHotfixServer = new SimpleButton { Text = "Scarica hotfix", Dock = DockStyle.Bottom, Height = 26 };
            this.btnDownLoadHotfixServer.Click += this.btnDownLoadHotfixServer_Click;
            this.groupControl7 = HotfixGroup("Hotfix", this.gridControl2, this.btnDownLoadHotfixServer);
            this.groupControl7.CustomButtonClick += this.groupControl7_CustomButtonClick;
            this.labelControl1 = new LabelControl { Text = "Ultima versione disponibile:", Location = new Point(10, 30), AutoSize = true };
            this.txtLastVerServer = new TextEdit { Location = new Point(190, 27), Width = 110, ReadOnly = true };
            this.labelControl2 = new LabelControl { Text = "Versione scaricata:", Location = new Point(310, 30), AutoSize = true };
            this.txtDownloadVerServer = new TextEdit { Location = new Point(430, 27), Width = 110, ReadOnly = true };
            this.pctUpdateServer = new PictureEdit { Location = new Point(550, 25), Size = new Size(24, 24) };
            this.btnDownloadUpdateServer = new SimpleButton { Text = "Scarica ultima versione", Location = new Point(585, 25), Width = 170 };
            this.btnDownloadUpdateServer.Click += this.btnDownloadUpdateServer_Click;
            this.groupControl1 = new GroupControl { Text = "Aggiornamento", Dock = DockStyle.Top, Height = 65 };
            this.groupControl1.Controls.AddRange(new Control[] { this.labelControl1, this.txtLastVerServer, this.labelControl2, this.txtDownloadVerServer, this.pctUpdateServer, this.btnDownloadUpdateServer });
            this.tableLayoutPanel2 = new TableLayoutPanel { Dock = DockStyle.Fill };
            this.tableLayoutPanel2.Controls.Add(this.groupControl7);
            this.tableLayoutPanel2.Controls.Add(this.groupControl1);
            this.ribbonControl2 = new DevExpress.XtraBars.Ribbon.RibbonControl { Visible = false };
            this.tsImageServer = new DevExpress.XtraBars.BarStaticItem();
            this.tsLabelServer = new DevExpress.XtraBars.BarStaticItem();
            this.tsProgBarServer = new DevExpress.XtraBars.BarEditItem { Edit = this.repositoryItemMarqueeProgressBar2, EditWidth = 150 };
            this.btnClearUpdateServer = new DevExpress.XtraBars.BarButtonItem { Caption = "Pulisci cache aggiornamento" };
            this.btnClearUpdateServer.ItemClick += this.btnClearUpdateServer_ItemClick;
            this.btnClearHotfixServer = new DevExpress.XtraBars.BarButtonItem { Caption = "Pulisci cache hotfix" };
            this.btnClearHotfixServer.ItemClick += this.btnClearHotfixServer_ItemClick;
            this.ribbonStatusBar2 = StatusBar(this.ribbonControl2, this.tsImageServer, this.tsLabelServer, this.tsProgBarServer, this.btnClearUpdateServer, this.btnClearHotfixServer);
            this.tabserver = new DevExpress.XtraTab.XtraTabPage { Text = "Server" };
            this.tabserver.Controls.AddRange(new Control[] { this.tableLayoutPanel2, this.ribbonStatusBar2, this.ribbonControl2 });

            // settings tab: repositories, then proxy, timeout, language and modes
            this.lbUpdateRep = Label("Repository aggiornamenti:", 15);
            this.btnUpdateRep = Edit(15);
            this.btnUpdateRep.ButtonClick += this.btnUpdateRep_ButtonClick;
            this.btnUpdateRep.EditValueChanged += this.btnUpdateRep_EditValueChanged;
            this.lbHotfixRep = Label("Repository hotfix:", 45);
            this.btnHotFixRep = Edit(45);
            this.btnHotFixRep.ButtonClick += this.btnHotFixRep_ButtonClick;
            this.btnHotFixRep.EditValueChanged += this.btnHotFixRep_EditValueChanged;
            this.labelControl3 = Label("Repository aggiornamenti utente:", 75);
            this.btnUpdateUser = Edit(75);
            this.btnUpdateUser.ButtonClick += this.buttonEdit3_ButtonClick;
            this.btnUpdateUser.EditValueChanged += this.buttonEdit3_EditValueChanged;
            this.labelControl5 = Label("Repository hotfix utente:", 105);
            this.btnHotfixUser = Edit(105);
            this.btnHotfixUser.ButtonClick += this.btnHotfixUser_ButtonClick;
            this.btnHotfixUser.EditValueChanged += this.btnHotfixUser_EditValueChanged;
            this.panelControl1 = new PanelControl { Dock = DockStyle.Fill };
            this.panelControl1.Controls.AddRange(new Control[] { this.lbUpdateRep, this.btnUpdateRep, this.lbHotfixRep, this.btnHotFixRep, this.labelControl3, this.btnUpdateUser, this.labelControl5, this.btnHotfixUser });
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage { Text = "Repository" };
            this.xtraTabPage1.Controls.Add(this.panelControl1);
            this.lbProxy = Label("Proxy:", 30);
            this.txtProxy = new TextEdit { Location = new Point(220, 27), Width = 300 };
            this.txtProxy.EditValueChanged += this.txtProxy_EditValueChanged;
            this.lbProxyExample = new LabelControl { Text = "es. http://proxy:8080", Location = new Point(530, 30), AutoSize = true };
            this.lbUserProxy = Label("Username:", 60);
            this.txtUserProxy = new TextEdit { Location = new Point(220, 57), Width = 300 };
            this.txtUserProxy.EditValueChanged += this.txtUserProxy_EditValueChanged;
            this.lbPasswordProxy = Label("Password:", 90);
            this.txtPasswordProxy = new TextEdit { Location = new Point(220, 87), Width = 300 };
            this.txtPasswordProxy.Properties.UseSystemPasswordChar = true;
            this.txtPasswordProxy.EditValueChanged += this.txtPasswordProxy_EditValueChanged;
            this.groupControl5 = new GroupControl { Text = "Proxy", Dock = DockStyle.Top, Height = 120 };
            this.groupControl5.Controls.AddRange(new Control[] { this.lbProxy, this.txtProxy, this.lbProxyExample, this.lbUserProxy, this.txtUserProxy, this.lbPasswordProxy, this.txtPasswordProxy });
            this.labelControl4 = Label("Timeout (secondi):", 135);
            this.btnTimeout = new SpinEdit { Location = new Point(220, 132), Width = 100 };
            this.btnTimeout.EditValueChanged += this.btnTimeout_EditValueChanged;
            this.lbLanguage = Label("Lingua:", 165);
            this.cmbLanguage = new ComboBoxEdit { Location = new Point(220, 162), Width = 100 };
            this.cmbLanguage.EditValueChanged += this.cmbLanguage_EditValueChanged;
            this.tsModality = new ToggleSwitch { Location = new Point(15, 195), Width = 400 };
            this.tsModality.Properties.OffText = "Modalità standard";
            this.tsModality.Properties.OnText = "Modalità client/server";
            this.tsModality.Toggled += this.tsModality_CheckedChanged;
            this.tsEnableServerPage = new ToggleSwitch { Location = new Point(15, 225), Width = 400 };
            this.tsEnableServerPage.Properties.OffText = "Pagina server disattiva";
            this.tsEnableServerPage.Properties.OnText = "Pagina server attiva";
            this.tsEnableServerPage.Toggled += this.tsEnableServerPage_CheckedChanged;
            this.panelControl2 = new PanelControl { Dock = DockStyle.Fill };
            this.panelControl2.Controls.AddRange(new Control[] { this.labelControl4, this.btnTimeout, this.lbLanguage, this.cmbLanguage, this.tsModality, this.tsEnableServerPage, this.groupControl5 });
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage { Text = "Connessione" };
            this.xtraTabPage2.Controls.Add(this.panelControl2);
            this.xtraTabControl2 = new DevExpress.XtraTab.XtraTabControl { Dock = DockStyle.Fill };
            this.xtraTabControl2.TabPages.AddRange(new TabPage[] { this.xtraTabPage1, this.xtraTabPage2 });
            this.tabSettings = new DevExpress.XtraTab.XtraTabPage { Text = "Impostazioni" };
            this.tabSettings.Controls.Add(this.xtraTabControl2);

            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl { Dock = DockStyle.Fill };
            this.xtraTabControl1.TabPages.AddRange(new TabPage[] { this.tabclient, this.tabserver, this.tabSettings });
            this.ClientSize = new Size(820, 480);
            this.Controls.Add(this.xtraTabControl1);
            this.Name = "QsUpdaterForm";
            this.Text = "QsUpdater";
            this.FormClosing += this.QsUpdaterForm_FormClosing;
            this.Load += this.UpdatesForm_Load;
            this.ResumeLayout(false);
        }

        private static GridColumn Column(string fieldName, string caption)
        {
            return new GridColumn { FieldName = fieldName, Caption = caption, Visible = true, UnboundType = DevExpress.Data.UnboundColumnType.Object };
        }

        private DevExpress.XtraGrid.Views.Grid.GridView HotfixView(DevExpress.XtraGrid.GridControl grid, params GridColumn[] columns)
        {
            var view = new DevExpress.XtraGrid.Views.Grid.GridView();
            view.Columns.AddRange(columns);
            view.CustomUnboundColumnData += this.gridView1_CustomUnboundColumnData;
            grid.MainView = view;
            return view;
        }

        private static GroupControl HotfixGroup(string text, Control grid, Control button)
        {
            var group = new GroupControl { Text = text, Dock = DockStyle.Fill };
            group.Controls.Add(grid);
            group.Controls.Add(button);
            group.CustomHeaderButtons.Add(new DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton("Aggiorna", null, -1, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Aggiorna", true, true, true, null, -1));
            return group;
        }

        private static DevExpress.XtraBars.Ribbon.RibbonStatusBar StatusBar(DevExpress.XtraBars.Ribbon.RibbonControl ribbon, params DevExpress.XtraBars.BarItem[] items)
        {
            var bar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar { Ribbon = ribbon };
            ribbon.Items.AddRange(items);
            foreach (var item in items)
                bar.ItemLinks.Add(item);
            return bar;
        }

        private static LabelControl Label(string text, int y) => new LabelControl { Text = text, Location = new Point(15, y + 3), AutoSize = true };

        private static ButtonEdit Edit(int y) => new ButtonEdit { Location = new Point(220, y), Width = 500 };
    }
}
