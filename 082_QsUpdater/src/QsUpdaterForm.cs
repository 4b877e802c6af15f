/*
 * Checks, downloads and installs product updates and hotfixes for a fixed list of applications,
 * for the local client and, when enabled, for a server. The constructor does its setup in order:
 * it applies the skin, restores the window layout, runs Initialize, picks the test repository if
 * asked, and creates the broadcaster. In only-check mode it also runs Check and blocks until wait
 * clears. On load, the form either runs silently and closes, or starts background check workers
 * behind a marquee progress bar. Action buttons refuse to start while a related worker is busy,
 * and closing is refused the same way. Each settings editor saves its value through SetSetting and
 * copies it into the field that requests and paths read.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Microsoft.Win32;
using Newtonsoft.Json;
using QsUpdater.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using TheCodeKing.Net.Messaging;
using UpdateHotfixService;

namespace QsUpdater
{
    public partial class QsUpdaterForm : XtraForm
    {
        /// <summary>
        /// Registry locations: the full machine-hive path, the application key, and the parent key
        /// that Load opens under the current-user hive to read the skin.
        /// </summary>
        public const String _regRep = @"HKEY_LOCAL_MACHINE\SOFTWARE\TorteLor\";
        public const String _regApp = @"SOFTWARE\TorteLor\QsUpdater";
        public const String _regMainSubKeyName = @"SOFTWARE\TorteLor";
        /// <summary>
        /// Base address for hotfix files; repositoryItemHyperLinkEditInfo_OpenLink appends
        /// AppName/AppVer/report.json or report.txt to it.
        /// </summary>
        public String _hotfixrep = "https://downloads.example/File_Download/HotFix/";
        /// <summary>
        /// The constructor replaces this with _updaterepTest when it is started in test mode.
        /// </summary>
        public String _updaterep = "https://downloads.example/File_Download/Update/";
        public String _updaterepTest = "https://downloads.example/File_Download/UpdateTest/";
        public string _username;
        public string _password;
        public String _proxyAddress;
        /// <summary>
        /// Composite format strings: {0} and {1} are filled with platform and version, or with the
        /// major version for updates.
        /// </summary>
        public String _webServicesHotfix = "http://webservices.example/api/Hotfix?platform={0}&version={1}";
        public String _webServicesUpdate = "http://webservices.example/api/Update?major={0}";
        /// <summary>
        /// Folder under the common program files directory, built with a trailing backslash so file
        /// names can be appended directly.
        /// </summary>
        public String _commonFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "Bravebex\\");
        /// <summary>
        /// Application names handled by the updater; gridView1_CustomUnboundColumnData maps these
        /// same names, case-insensitively, to platform labels.
        /// </summary>
        public List<String> _apps = new List<string> { "QsMechInv", "TOP", "DED", "DEDOFFICE", "COMMON", "QsPlot", "QsTopDwgViewer", "HandShake", "Configuratore", "DedNetFileServer" };
        /// <summary>
        /// Keyed by string and holding process-name lists; it starts empty here.
        /// </summary>
        public Dictionary<string, List<string>> _conflictualProcesses = new Dictionary<string, List<string>>();
        private String _broadcasterChannel = "QsUpdaterCommands";
        private String _majorver;
        private String _appVer;
        private String _lastVerServerOnLine;
        private String _lastVerClient;
        private String _lastVerServer;
        /// <summary>
        /// Rows of type HtfToDwnl; gridView1_CustomUnboundColumnData and the tooltip handler read
        /// the same row type from the grids.
        /// </summary>
        private List<HtfToDwnl> _htfToDwnl;
        private List<HtfToDwnl> _htfToDwnlServer;
        private String _exception;
        /// <summary>
        /// Set by repositoryItemHyperLinkEditInfo_OpenLink when neither hotfix report can be read
        /// and CheckWebFileExist returns false.
        /// </summary>
        private String _exceptionServer;
        private String _updateDownloadPath;
        private String _hotfixDownloadPath;
        private String _updateFullFileName;
        private bool _clientServer;
        private bool _enableServer;
        private String _hotfixRepository;
        private String _updateRepository;
        /// <summary>
        /// Passed straight to HttpWebRequest.Timeout in getData, so it is in milliseconds;
        /// btnTimeout_EditValueChanged keeps it in step with the spin editor.
        /// </summary>
        private int _timeout;
        /// <summary>
        /// In only-check mode the constructor pumps messages every 100 ms while this stays true, so
        /// it must be cleared for construction to finish.
        /// </summary>
        public bool wait;
        public bool install;
        /// <summary>
        /// Decides whether the constructor creates a cross-process broadcaster or leaves
        /// _broadcaster null.
        /// </summary>
        private bool _newManagement = true;

        /// <summary>
        /// Set as a side effect when the Applicazione column is evaluated for a row whose AppPath
        /// file name matches the Inv2022 product folder.
        /// </summary>
        private bool isInv2022Installed;
        private bool _disableSaveConfigProperties;
        private IXDBroadcast _broadcaster;
        private int counter = 1;
        private bool _dbgl;
        private bool _test;

        const string TESTMODE = "-Test";

        private System.ComponentModel.IContainer components;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCheck;
        private DevExpress.Utils.ImageCollection imageCollection;
        private System.ComponentModel.BackgroundWorker backgroundWorkerDownload;
        private DevExpress.Utils.ToolTipController ctrToolTip;
        private System.ComponentModel.BackgroundWorker backgroundWorkerDownloadUpdate;
        private System.ComponentModel.BackgroundWorker backgroundWorkerInstallUpdate;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCheckServer;
        private System.ComponentModel.BackgroundWorker backgroundWorkerDownloadUpdateServer;
        private System.ComponentModel.BackgroundWorker backgroundWorkerDownLoadHotfixServer;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repItemProgBar;
        private DevExpress.XtraTab.XtraTabPage tabSettings;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.ButtonEdit btnUpdateRep;
        private DevExpress.XtraEditors.ButtonEdit btnHotFixRep;
        private DevExpress.XtraEditors.LabelControl lbHotfixRep;
        private DevExpress.XtraEditors.LabelControl lbUpdateRep;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.SpinEdit btnTimeout;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.ButtonEdit btnUpdateUser;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.GroupControl groupControl5;
        private DevExpress.XtraEditors.TextEdit txtPasswordProxy;
        private DevExpress.XtraEditors.TextEdit txtUserProxy;
        private DevExpress.XtraEditors.TextEdit txtProxy;
        private DevExpress.XtraEditors.LabelControl lbPasswordProxy;
        private DevExpress.XtraEditors.LabelControl lbUserProxy;
        private DevExpress.XtraEditors.LabelControl lbProxy;
        private DevExpress.XtraTab.XtraTabPage tabserver;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.PictureEdit pctUpdateServer;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SimpleButton btnDownloadUpdateServer;
        private DevExpress.XtraEditors.TextEdit txtDownloadVerServer;
        private DevExpress.XtraEditors.TextEdit txtLastVerServer;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.SimpleButton btnDownLoadHotfixServer;
        private DevExpress.XtraGrid.GridControl gridControl2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colDownload;
        private DevExpress.XtraGrid.Columns.GridColumn colPiattaforma;
        private DevExpress.XtraGrid.Columns.GridColumn colVerInstalled;
        private DevExpress.XtraGrid.Columns.GridColumn colHotFixInstalled;
        private DevExpress.XtraGrid.Columns.GridColumn colAppName;
        private DevExpress.XtraGrid.Columns.GridColumn colHotFixDisponibile;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraTab.XtraTabPage tabclient;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraEditors.PictureEdit pctUpdate;
        private DevExpress.XtraEditors.SimpleButton btnInstallUpdate;
        private DevExpress.XtraEditors.LabelControl lbLastVersion;
        private DevExpress.XtraEditors.SimpleButton btnDownLoadUpdate;
        private DevExpress.XtraEditors.TextEdit txtLastVersion;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.SimpleButton btnDownload;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.LabelControl lbProxyExample;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit2;
        private DevExpress.XtraEditors.GroupControl groupControl6;
        private DevExpress.XtraEditors.GroupControl groupControl7;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private DevExpress.XtraEditors.GroupControl groupControl8;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar1;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
        private DevExpress.XtraBars.BarStaticItem tsLabel;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar2;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit4;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repItemProgBarServer;
        private DevExpress.XtraBars.BarStaticItem tsLabelServer;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl2;
        private DevExpress.XtraBars.BarEditItem tsProgBarServer;
        private DevExpress.XtraEditors.Repository.RepositoryItemMarqueeProgressBar repositoryItemMarqueeProgressBar2;
        private DevExpress.XtraBars.BarEditItem tsProgBar;
        private DevExpress.XtraEditors.Repository.RepositoryItemMarqueeProgressBar repositoryItemMarqueeProgressBar1;
        private DevExpress.XtraBars.BarStaticItem tsImageServer;
        private DevExpress.XtraBars.BarStaticItem tsImage;
        private DevExpress.XtraEditors.ButtonEdit btnHotfixUser;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraBars.BarButtonItem btnClearUpdateLocal;
        private DevExpress.XtraBars.BarButtonItem btnClearUpdateServer;
        private DevExpress.XtraEditors.ToggleSwitch tsEnableServerPage;
        private DevExpress.XtraEditors.ToggleSwitch tsModality;
        private DevExpress.XtraEditors.ComboBoxEdit cmbLanguage;
        private DevExpress.XtraEditors.LabelControl lbLanguage;
        private DevExpress.XtraGrid.Columns.GridColumn colHotfixInfo;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEditInfo;
        private DevExpress.XtraBars.BarButtonItem btnClearHotfixLocal;
        private DevExpress.XtraBars.BarButtonItem btnClearHotfixServer;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;

        public QsUpdaterForm()
        {
            InitializeComponent();
            Icon = Resources.QsUpdater;
        }

        /// <summary>
        /// Main constructor; the order of steps matters because Initialize runs before _test,
        /// Silent, Majorver, Server and OnlyCheck are assigned.
        /// </summary>
        public QsUpdaterForm(String majorver, bool silent, bool server, bool onlyCheck, bool test)
        {
            InitializeComponent();

            // The skin name is read from the current-user registry, with a default used when the
            // value is missing, and applied to both the default look-and-feel component and the
            // form.
            defaultLookAndFeel1.LookAndFeel.SkinName = LookAndFeel.SkinName = (Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\TorteLor", "LookAndFeel", "DevExpress Style")) as string;

            Icon = Resources.QsUpdater;

            if (_dbgl) XtraMessageBox.Show(this, "BroadCasting");

            LoadSizeAndPosition();

            Initialize();

            _test = test;

            // Only the update repository is switched for test mode; _hotfixrep keeps its normal
            // address.
            if (_test) _updaterep = _updaterepTest;

            if (_dbgl) XtraMessageBox.Show(this, "Cons BroadCasting");

            // The broadcaster uses the high-performance transport of the XD messaging library;
            // FormClosing drops the reference by setting it to null.
            if (_newManagement)
                _broadcaster = XDBroadcast.CreateBroadcast(XDTransportMode.HighPerformance, false);
            else
                _broadcaster = null;

            Silent = silent;

            Majorver = majorver;

            Server = server;

            OnlyCheck = onlyCheck;

            // Check is expected to leave wait true while it works. The loop keeps the UI
            // responsive with DoEvents, and the constructor does not return until wait is false.
            if (onlyCheck)
            {
                Check();

                while (wait)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Major version string handed in by the caller and stored in _majorver.
        /// </summary>
        public string Majorver { get => _majorver; set => _majorver = value; }
        public bool Silent { get; set; }
        public bool OnlyCheck { get; set; }
        public string Processtokill { get; set; }
        public bool Server { get; set; }

        /// <summary>
        /// ForceInitialize makes the grids build their views and columns before any data arrives.
        /// The language combo offers only "it" and "en".
        /// </summary>
        private void UpdatesForm_Load(object sender, EventArgs e)
        {
            this.gridControl1.ForceInitialize();
            this.gridControl2.ForceInitialize();

            this.cmbLanguage.Properties.Items.Add("it");
            this.cmbLanguage.Properties.Items.Add("en");

            // The skin is read again from the current-user key; if that key does not exist, the
            // default style name stays.
            RegistryKey StartTempKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(_regMainSubKeyName);
            String theme = "DevExpress Style";
            if (StartTempKey != null)
                theme = StartTempKey.GetValue("LookAndFeel", theme) as string;
            LookAndFeel.SkinName = theme;

            // In silent mode, RunSilent does all the work, then the form closes; the return keeps
            // any check worker from starting on a closing form.
            if (Silent)
            {
                RunSilent(false, false);

                Close();

                return;
            }

            StartProgressBarMarquee(Resources.ControlloaggiornamentiehotfixdisponibiliAttendere);

            backgroundWorkerCheck.RunWorkerAsync();

            // The server check runs only when the server page is enabled; otherwise only the
            // client check worker starts.
            if (_enableServer)
            {
                StartProgressBarServerMarquee(Resources.ControlloaggiornamentiehotfixdisponibiliAttendere);

                backgroundWorkerCheckServer.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Supplies values for the unbound grid columns from each HtfToDwnl row, choosing the
        /// branch by the column's FieldName; rows of other types are skipped.
        /// </summary>
        private void gridView1_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            var g = e.Row as HtfToDwnl;

            if (g == null)
                return;

            // These are separate ifs, not else-ifs, but the names differ, so at most one matches.
            // An application not in the list leaves the cell unset. Example: AppName
            // "dednetfileserver" matches case-insensitively and shows "Data & Drawings".
            if (e.Column.FieldName == "Piattaforma")
            {
                if (g.AppName.Equals("QsMechInv", StringComparison.InvariantCultureIgnoreCase))
                    e.Value = "Cad 3D";
                if (g.AppName.Equals("Top", StringComparison.InvariantCultureIgnoreCase))
                    e.Value = "Cad 2D";
                if (g.AppName.Equals("Ded", StringComparison.InvariantCultureIgnoreCase) || g.AppName.Equals("DedNetFileServer", StringComparison.InvariantCultureIgnoreCase))
                    e.Value = "Data & Drawings";
                if (g.AppName.Equals("Common", StringComparison.InvariantCultureIgnoreCase))
                    e.Value = Resources.Filecomuni;
                if (g.AppName.Equals("DEDOFFICE", StringComparison.InvariantCultureIgnoreCase))
                    e.Value = "Office";
                if (g.AppName.Equals("QsPlot", StringComparison.InvariantCultureIgnoreCase))
                    e.Value = Resources.Stampa;
                if (g.AppName.Equals("QsTopDwgViewer", StringComparison.InvariantCultureIgnoreCase))
                    e.Value = Resources.Visualizzazione;
                if (g.AppName.Equals("HandShake", StringComparison.InvariantCultureIgnoreCase))
                    e.Value = Resources.Offerte;
                if (g.AppName.Equals("Configuratore", StringComparison.InvariantCultureIgnoreCase))
                    e.Value = Resources.Configuratori;

            }

            // Shows the last path segment of AppPath. An empty result is shown as "QS".
            if (e.Column.FieldName == "Applicazione")
            {
                var p = Path.GetFileName(g.AppPath);
                if (p.Equals("QsMech24_Inv2022", StringComparison.InvariantCultureIgnoreCase))
                    isInv2022Installed = true;

                e.Value = p;

                if (String.IsNullOrEmpty(p))
                    e.Value = "QS";
            }

            if (e.Column.FieldName == "Versione installata")
                e.Value = g.AppVer;

            if (e.Column.FieldName == "Hotfix installato")
                e.Value = g.HotfixVer;

            if (e.Column.FieldName == "Hotfix disponibile")
                e.Value = g.Hvd;

            // Icon priority is error, then downloading or installing, then downloaded, then not
            // installed, then installed. Example: a row with Downloaded true and Installed false
            // shows the install icon, not the to-update one.
            if (e.Column.FieldName == "Download")
            {
                if (!String.IsNullOrEmpty(g.Error))
                    e.Value = Resources.error;
                else if (g.Downloading || g.Installing)
                    e.Value = Resources.downloading;
                else if (g.Downloaded)
                    e.Value = Resources.install;
                else if (!g.Installed)
                    e.Value = Resources.toupdate;
                else if (g.Installed)
                    e.Value = Resources.ok;
            }
        }

        /// <summary>
        /// Performs a GET with the proxy and credentials applied by AuthenticationAndProxySettings
        /// and the user timeout. It returns the body only for 200 OK and an empty string otherwise.
        /// Exceptions from GetResponse reach the caller.
        /// </summary>
        private String getData(object sender, OpenLinkEventArgs e, string link)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(link);
            String content = String.Empty;
            AuthenticationAndProxySettings(ref request);
            request.Timeout = _timeout;
            request.Method = "GET";
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        content = new StreamReader(stream).ReadToEnd();
                    }
                }
            }

            return content;
        }

        /// <summary>
        /// Opens the hotfix history for the focused row. It first tries report.json under the
        /// hotfix repository for that application and version. On any failure it retries with
        /// report.txt, parsed line by line.
        /// </summary>
        private void repositoryItemHyperLinkEditInfo_OpenLink(object sender, OpenLinkEventArgs e)
        {
            HtfToDwnl g = gridView1.GetFocusedRow() as HtfToDwnl;
            try
            {
                if (g != null)
                {
                    QsUpdaterHotfixInfoForm f = new QsUpdaterHotfixInfoForm(Hotfix.DeserializeJSON(getData(sender, e, _hotfixrep + g.AppName + "/" + g.AppVer + "/report.json")), g);
                    f.ShowDialog(this);
                }
            }
            catch
            {
                try
                {
                    if (g != null)
                    {
                        // The text is split on CRLF, CR or LF, and empty lines are kept because of
                        // StringSplitOptions.None. The version is passed so DeserializeFileLines
                        // can relate the lines to it.
                        QsUpdaterHotfixInfoForm f = new QsUpdaterHotfixInfoForm(Hotfix.DeserializeFileLines(getData(sender, e, _hotfixrep + g.AppName + "/" + g.AppVer + "/report.txt").Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None), g.AppVer), g);
                        f.ShowDialog(this);
                    }
                }
                catch (Exception ex_serv_temp)
                {
                    // CheckWebFileExist inspects the second failure. When it returns false, only
                    // the no-connection message is stored and no dialog appears; otherwise the
                    // user is told the history is unavailable.
                    bool check = CheckWebFileExist(ex_serv_temp);
                    if(!check)
                        _exceptionServer = Resources.Nessunaconnessioneainternet;
                    else
                        XtraMessageBox.Show(this, Resources.Storico_hotfix_non_disponibile);
                }
            }
        }

        /// <summary>
        /// Starts the client hotfix download and install. It is blocked while any of the three
        /// client workers runs, so two of them never share the client state at once.
        /// </summary>
        private void btnDownload_Click(object sender, EventArgs e)
        {
            if (backgroundWorkerDownloadUpdate.IsBusy ||
                backgroundWorkerInstallUpdate.IsBusy ||
                backgroundWorkerDownload.IsBusy)
            {
                XtraMessageBox.Show(this, Resources.Processoimpegnatoaltreoperazioni);
                return;
            }

            StartProgressBarMarquee(Resources.DownloadeInstallazionehotfixincorsoAttendere);

            backgroundWorkerDownload.RunWorkerAsync();
        }

        /// <summary>
        /// Shows a status tooltip only when the pointer is over a data row in the Download column.
        /// Error text wins, then the new-hotfixes or no-hotfixes message by Installed. Any
        /// exception during hit testing is swallowed, so a tooltip problem cannot break the form.
        /// </summary>
        private void ctrToolTip_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            try
            {
                if (e.SelectedControl is GridControl)
                {
                    GridHitInfo hitInfo = (e.SelectedControl as GridControl).MainView.CalcHitInfo(e.ControlMousePosition) as GridHitInfo;

                    if (hitInfo.HitTest == GridHitTest.Row &&
                        hitInfo.Column.FieldName == "Download")
                    {
                        HtfToDwnl htfToDwnl = (HtfToDwnl)(e.SelectedControl as GridControl).MainView.GetRow(hitInfo.RowHandle);

                        if (!String.IsNullOrEmpty(htfToDwnl.Error))
                        {
                            ToolTipControlInfo tti = new ToolTipControlInfo(htfToDwnl, htfToDwnl.Error);
                            e.Info = tti;
                        }
                        else if (!htfToDwnl.Installed)
                        {
                            ToolTipControlInfo tti = new ToolTipControlInfo(htfToDwnl, Resources.NuoviHotfixdisponibili);
                            e.Info = tti;
                        }
                        else
                       if (htfToDwnl.Installed)
                        {
                            ToolTipControlInfo tti = new ToolTipControlInfo(htfToDwnl, Resources.Noncisononuovihotfixdisponibili);
                            e.Info = tti;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The button is disabled before the worker starts, so a second click cannot start another
        /// download.
        /// </summary>
        private void btnDownLoadUpdate_Click(object sender, EventArgs e)
        {
            if (backgroundWorkerDownloadUpdate.IsBusy ||
                backgroundWorkerInstallUpdate.IsBusy ||
                backgroundWorkerDownload.IsBusy)
            {
                XtraMessageBox.Show(this, Resources.Processoimpegnatoaltreoperazioni);
                return;
            }

            StartProgressBarMarquee(Resources.Downloadaggiornamentoincorso);

            btnDownLoadUpdate.Enabled = false;

            backgroundWorkerDownloadUpdate.RunWorkerAsync();
        }

        /// <summary>
        /// The hotfix download worker runs first. The UI thread pumps messages and sleeps one
        /// second per pass until that worker is no longer busy. Only then does the install worker
        /// start, so the install never overlaps the hotfix download.
        /// </summary>
        private void btnInstallUpdate_Click(object sender, EventArgs e)
        {
            if (backgroundWorkerDownloadUpdate.IsBusy ||
                backgroundWorkerInstallUpdate.IsBusy ||
                backgroundWorkerDownload.IsBusy)
            {
                XtraMessageBox.Show(this, Resources.Processoimpegnatoaltreoperazioni);
                return;
            }

            btnInstallUpdate.Enabled = false;

            backgroundWorkerDownload.RunWorkerAsync();

            do
            {
                Application.DoEvents();

                Thread.Sleep(1000);
            } while (backgroundWorkerDownload.IsBusy);

            StartProgressBarMarquee(Resources.Installazioneaggiornamentoincorso);

            backgroundWorkerInstallUpdate.RunWorkerAsync();
        }

        /// <summary>
        /// Closing is cancelled while any download or install worker is busy; the check workers are
        /// not part of this test. After that, the broadcaster reference is released and the window
        /// size and position are saved.
        /// </summary>
        private void QsUpdaterForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (backgroundWorkerDownloadUpdateServer.IsBusy ||
                  backgroundWorkerDownload.IsBusy ||
                  backgroundWorkerDownLoadHotfixServer.IsBusy ||
                  backgroundWorkerDownloadUpdate.IsBusy ||
                  backgroundWorkerInstallUpdate.IsBusy)
            {
                XtraMessageBox.Show(this, Resources.Impossibilechiudereprocessoperchèincorsooperazioni);
                e.Cancel = true;
                return;
            }

            if (_dbgl) MessageBox.Show("Fuori BroadCasting");
            _broadcaster = null;

            SaveSizeAndPosition();
        }

        /// <summary>
        /// The server buttons only check the two server workers, so a server download can run at
        /// the same time as client work.
        /// </summary>
        private void btnDownloadUpdateServer_Click(object sender, EventArgs e)
        {
            if (backgroundWorkerDownloadUpdateServer.IsBusy ||
                backgroundWorkerDownLoadHotfixServer.IsBusy)
            {
                XtraMessageBox.Show(this, Resources.Processoimpegnatoaltreoperazioni);
                return;
            }

            StartProgressBarServerMarquee(Resources.Downloadaggiornamentoincorso);

            btnDownloadUpdateServer.Enabled = false;

            backgroundWorkerDownloadUpdateServer.RunWorkerAsync();
        }

        private void btnDownLoadHotfixServer_Click(object sender, EventArgs e)
        {
            if (backgroundWorkerDownloadUpdateServer.IsBusy ||
                backgroundWorkerDownLoadHotfixServer.IsBusy)
            {
                XtraMessageBox.Show(this, Resources.Processoimpegnatoaltreoperazioni);
                return;
            }

            StartProgressBarServerMarquee(Resources.Downloadhotfixincorso);

            btnDownLoadHotfixServer.Enabled = false;

            backgroundWorkerDownLoadHotfixServer.RunWorkerAsync();
        }

        /// <summary>
        /// Each settings editor saves its value before updating the field that later requests read.
        /// </summary>
        private void txtProxy_EditValueChanged(object sender, EventArgs e)
        {
            SetSetting("Proxy", txtProxy.Text);

            _proxyAddress = txtProxy.Text;
        }
        /// <summary>
        /// The chosen language is saved even if it is not a valid culture name. Creating
        /// CultureInfo for a bad name throws, and the empty catch then leaves the current thread's
        /// culture unchanged.
        /// </summary>
        private void cmbLanguage_EditValueChanged(object sender, EventArgs e)
        {
            string lang = cmbLanguage.Text;
            SetSetting("Language", lang);

            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(lang);
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(lang);
            }
            catch (Exception)
            {
            }
        }

        private void txtUserProxy_EditValueChanged(object sender, EventArgs e)
        {
            SetSetting("UserName", txtUserProxy.Text);

            _username = txtUserProxy.Text;
        }

        private void txtPasswordProxy_EditValueChanged(object sender, EventArgs e)
        {
            // A non-empty password is stored encrypted with EncryptString, and an empty one is
            // stored as an empty string. The field keeps the plain text for building requests.
            String pass = (!string.IsNullOrEmpty(txtPasswordProxy.Text)) ? EncryptString(txtPasswordProxy.Text, "ENCRYPTION_KEY_PLACEHOLDER") : "";
            SetSetting("Password", pass);

            _password = txtPasswordProxy.Text;
        }

        private void btnTimeout_EditValueChanged(object sender, EventArgs e)
        {
            // The spin value is saved as text and parsed into the millisecond timeout that getData
            // passes to each request.
            SetSetting("TimeOut", btnTimeout.Value.ToString());

            _timeout = int.Parse(btnTimeout.Value.ToString());
        }

        /// <summary>
        /// Adds a trailing backslash unless the text is empty. Setting Text can raise this handler
        /// again, but the second pass finds the backslash and leaves the text alone. The raw text,
        /// with environment variables such as %TEMP%, is saved; the field holds the expanded path.
        /// Example: "%TEMP%\Upd" becomes "%TEMP%\Upd\", and the field holds the expanded folder.
        /// </summary>
        private void buttonEdit3_EditValueChanged(object sender, EventArgs e)
        {
            btnUpdateUser.Text = (String.IsNullOrEmpty(btnUpdateUser.Text) ? string.Empty : btnUpdateUser.Text.EndsWith(@"\") ? btnUpdateUser.Text : btnUpdateUser.Text + @"\");

            _updateDownloadPath = Environment.ExpandEnvironmentVariables(btnUpdateUser.Text);

            SetSetting("UpdateDownLoadPath", btnUpdateUser.Text);
        }

        /// <summary>
        /// Same rules as the update download path, but for where hotfixes are downloaded.
        /// </summary>
        private void btnHotfixUser_EditValueChanged(object sender, EventArgs e)
        {
            btnHotfixUser.Text = (String.IsNullOrEmpty(btnHotfixUser.Text) ? string.Empty : btnHotfixUser.Text.EndsWith(@"\") ? btnHotfixUser.Text : btnHotfixUser.Text + @"\");

            _hotfixDownloadPath = Environment.ExpandEnvironmentVariables(btnHotfixUser.Text);

            SetSetting("HotfixDownLoadPath", btnHotfixUser.Text);
        }

        /// <summary>
        /// Saved as "1" or an empty string. Turning client-server mode off also turns the server
        /// switch off, which runs its own handler and disables the server tab. The server switch
        /// can be changed only while this mode is on.
        /// </summary>
        private void tsModality_CheckedChanged(object sender, EventArgs e)
        {
            SetSetting("ClientServer", tsModality.IsOn ? "1" : "");

            _clientServer = tsModality.IsOn;

            if (!_clientServer)
                tsEnableServerPage.IsOn = false;

            tsEnableServerPage.Enabled = _clientServer;
        }

        /// <summary>
        /// Enables or disables the server tab. Load starts the server check worker only when this
        /// is on.
        /// </summary>
        private void tsEnableServerPage_CheckedChanged(object sender, EventArgs e)
        {
            SetSetting("EnableServer", tsEnableServerPage.IsOn ? "1" : "");

            _enableServer = tsEnableServerPage.IsOn;

            tabserver.PageEnabled = _enableServer;
        }

        /// <summary>
        /// Unlike the download path handlers, empty text here still gets a backslash appended, so
        /// an empty repository becomes a single backslash before expansion.
        /// </summary>
        private void btnHotFixRep_EditValueChanged(object sender, EventArgs e)
        {
            btnHotFixRep.Text = (btnHotFixRep.Text.EndsWith(@"\") ? btnHotFixRep.Text : btnHotFixRep.Text + @"\");

            _hotfixRepository = Environment.ExpandEnvironmentVariables(btnHotFixRep.Text);

            SetSetting("HotfixRepository", btnHotFixRep.Text);
        }
    }
}
