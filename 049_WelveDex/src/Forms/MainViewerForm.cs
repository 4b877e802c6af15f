/*
 * Runs the main drawing viewer window. The constructor copies saved settings into a session
 * snapshot, loads the requested profile and shows an optional splash screen, then creates the CAD,
 * resource and Lua services. The Load handler restores the window bounds and ribbon toggles. It
 * then either starts a command listener for other processes (DedProfile) or loads plugins (other
 * profiles), and runs command-line work such as opening a drawing and exporting it to PDF, DXF or
 * DWG. When export or close options are given, the form closes itself at the end of Load. The
 * closing handler writes the session values, the window bounds and, for the default profile, the
 * dock layout back to Settings, then closes the drawing and stops the services.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Helpers;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraSplashScreen;
using DwgParts;
using QualenixLib.Extensions;
using GalriZa;
using WelveDex.Constants;
using WelveDex.Helpers;
using WelveDex.Properties;
using WelveDex.Services;
using WelveDex.Services.Configs;
using WelveDex.UserControls;
using WelveDex.Various;
using TheCodeKing.Net.Messaging;
using Teigha.Core;
using Teigha.TD;
using ViewerPlugin;
using Timer = System.Threading.Timer;

namespace WelveDex.Forms
{
    public partial class MainViewerForm : XtraForm
    {
        #region Private fields

        /// <summary>
        /// Dock layout file in the per-user application data folder; FormClosing writes it only
        /// while the default profile is active.
        /// </summary>
        readonly string _configFile = SystemHelper.GetApplicationDataPath("DockPanel.xml");
        readonly string _ogConfigFile = SystemHelper.GetApplicationDataPath("OgDockPanel.xml");
        /// <summary>
        /// Path of the drawing currently shown; the "opendwg" listener command compares against it,
        /// ignoring case, so the same file is not reloaded.
        /// </summary>
        private string _dwgFileName;
        private PartManager _prtman;
        private TeighaService _hostApp;
        private OdDbDatabase _tdDatabase;
        private IXDListener _listener;
        private QualenixManager _qualenixManager;
        private SpotlightService _spotlightService;
        /// <summary>
        /// While true, FormClosing cancels every close request, including the one Load issues after
        /// command-line work.
        /// </summary>
        private bool _doEventDisableClosing;
        private OdPsPlotStyleServices _psServices;
        /// <summary>
        /// One-shot timer started by the "timeout" command-line option; when it fires it ends the
        /// whole process with the reserved timeout error code.
        /// </summary>
        private Timer _killingTimer;
        private readonly List<IViewerPlugin> _plugins;
        private const string _registryDedKey = "Software\\TorteLor\\DedPlus";
        /// <summary>
        /// Full registry path under the current-user hive, built from the relative key; it is
        /// exposed with the key and value name through the public Registry properties.
        /// </summary>
        private const string _registrySkinDir = @"HKEY_CURRENT_USER\" + _registryDedKey + "\\";
        private const string _registrySkinKey = "LookAndFeel";
        private PartsTreeControl _ctrPartsTree;
        private SearchPartsControl _ctrSearchParts;
        private AttributesGridControl _ctrAttributes;
        private LayersGridControl _ctrLayers;
        private ConsoleControl _ctrConsole;
        /// <summary>
        /// Ribbon menu state for the profile, passed to SetRibbonVisibility in Load when ribbons
        /// are shown.
        /// </summary>
        private LuaTable _profileRibbonMenuState;
        private ProfileService _profileService;
        private bool _notUserEvent;
        private Dictionary<string, object> _defaultPropsOrigValues = null;
        /// <summary>
        /// Snapshot of the persisted settings taken in the constructor; the window and print
        /// properties read and write it, and FormClosing copies its values back into Settings.
        /// </summary>
        private readonly SessionData _sessionData;
        /// <summary>
        /// Decided once in the constructor and reused, so Load closes the splash screen only when
        /// one was shown.
        /// </summary>
        private readonly bool _showSplashScreen;
        private bool _newManagement = true;
        private string rec_command = string.Empty;

        #endregion

        #region Designer fields

        private IContainer components = null;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        private DefaultLookAndFeel defaultLookAndFeel;
        private BarManager barManager1;
        private Bar barManager;
        private BarStaticItem tssLabelMsg;
        private BarStaticItem tssLabelCoord;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private DockManager dockManager1;
        private GroupControl grpPrev;
        private RibbonControl ribbonControl;
        private BarButtonItem btApri;
        private BarStaticItem barStaticItem1;
        private BarStaticItem barStaticItem2;
        private BarCheckItem ckStrutPart;
        private BarCheckItem ckAttributi;
        private BarCheckItem ckConsole;
        private BarButtonItem btSfondoNero;
        private BarButtonItem btHelp;
        private BarButtonItem btAbout;
        private RibbonPage pgHome;
        private RibbonPageGroup grpFile;
        private RibbonPageGroup grpFinestre;
        private RibbonPageGroup grpVisibility;
        private RibbonPageGroup grpHelp;
        private BarButtonItem btMiniSfondoNero;
        private SkinRibbonGalleryBarItem skinRibbonGalleryBarItem1;
        private RibbonPageGroup ribbonPageGroup1;
        private BarButtonItem btSavePartPRT;
        private BarButtonItem btReadPartPRT;
        private BarButtonItem btSavePartDWG;
        private PopupMenu popupMenu1;
        private BarButtonItem btOptions;
        private DockPanel dpStruttPart;
        private ControlContainer dpStruttPartContainer;
        private DockPanel dpConsole;
        private ControlContainer dpConsoleContainer;
        private DockPanel dpAttrib;
        private ControlContainer dpAttributesContainer;
        private BarEditItem beiSnapControl;
        private RepositoryItemCheckedComboBoxEdit repositoryItemCheckedComboBoxEdit1;
        private BarButtonItem bbiSnap;
        private PopupMenu popupMenuSnap;
        private BarCheckItem bciEndPoint;
        private BarCheckItem bciMidpoint;
        private BarCheckItem bciCenter;
        private BarCheckItem bciNode;
        private BarCheckItem bciQuadrant;
        private BarCheckItem bciIntersection;
        private BarCheckItem bciPerpendicular;
        private BarCheckItem bciTangent;
        private BarCheckItem bciNearest;
        private BarCheckItem bciGeometricCenter;
        private BarCheckItem bciApparentIntersection;
        private BarCheckItem bciExtension;
        private BarCheckItem bciParallel;
        private BarCheckItem bciInsertion;
        private BarEditItem cbLinLum;
        private RepositoryItemComboBox repositoryItemComboBox1;
        private BarButtonItem bbiSpotL;
        private BarCheckItem bciOff;
        private BarCheckItem bciSpOn;
        private BarCheckItem bciSpOnChild;
        private BarCheckItem bciFadeMin;
        private BarCheckItem bciFadeMid;
        private BarCheckItem bciFadeMax;
        private PopupMenu popupMenuSpot;
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private RepositoryItemComboBox repositoryItemComboBoxSP;
        private BarButtonItem CmdMeasure;
        private BarButtonItem CmdShadeWireframe2D;
        private BarButtonItem CmdShadeWireframe3D;
        private BarButtonItem CmdShadeHiddenLine;
        private BarButtonItem CmdShadeGouraud;
        private BarButtonItem CmdShadeGouraudWithWireframe;
        private BarButtonItem CmdShadeFlatShadedWithWireframe;
        private BarButtonItem CmdShadeFlatShaded;
        private BarButtonItem CmdRedraw;
        private BarButtonItem CmdZoomWin;
        private BarButtonItem CmdZoomExt;
        private BarButtonItem CmdViewTop;
        private BarButtonItem CmdViewBottom;
        private BarButtonItem CmdViewFront;
        private BarButtonItem CmdViewBack;
        private BarButtonItem CmdViewLeft;
        private BarButtonItem CmdViewRight;
        private BarButtonItem CmdViewNorthWest;
        private BarButtonItem CmdViewNorthEast;
        private BarButtonItem CmdViewSouthWest;
        private BarButtonItem CmdViewSouthEast;
        private RibbonPageGroup grpStrumenti;
        private BarButtonItem barButtonItem1;
        private BarSubItem bsiShadeMode;
        private BarSubItem bsiViews;
        private RibbonPageGroup grpView;
        private RibbonPageGroup grpZoom;
        private BarButtonItem CmdZoomIn;
        private BarButtonItem CmdZoomOut;
        private BarButtonItem btMiniViewWidget;
        private RepositoryItemComboBox repositoryItemComboBox2;
        private BarEditItem beMiniUcsIcon;
        private RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private ImageCollection UcsIconImageCollection;
        private RibbonPage pgSettings;
        private BarButtonItem CmdPrint;
        private RibbonPageGroup grpPrint;
        private BarCheckItem ckStrutPartFind;
        private RibbonPage pgStrumenti;
        private RibbonPageGroup ribbonPageGroup2;
        private BarButtonItem btUpdCart;
        private BarButtonItem btRemSpotLight;
        private RibbonPageGroup grpAnagrafica;
        private BarButtonItem btBom;
        private ControlContainer dpFindPartContainer;
        private DockPanel dpFindPart;
        private BarButtonItem btFind;
        private BarButtonItem btResetPan;
        private BarButtonItem CmdMeasureAng;
        private BarButtonItem CmdMeasureRadius;
        private BarButtonItem CmdDimensionA;
        private BarButtonItem CmdDimensionL;
        private RibbonPageGroup grpDimensions;
        private BarButtonItem barButtonItem2;
        private BarButtonItem CmdDimensionDel;
        private BarButtonItem barButtonItem3;
        private BarButtonItem barButtonItem4;
        private DockPanel dpLayers;
        private ControlContainer dockPanel1_Container;
        private BarCheckItem ckLayers;
        private BarCheckItem barCheckItem2;
        private BarCheckItem barCheckItem3;
        private BarCheckItem barCheckItem4;

        #endregion

        #region Constructors, loaders and closers
        /// <summary>
        /// Order matters here. The profile is loaded before the splash decision reads it, and the
        /// Qualenix services are initialized before the host checks below use _hostApp. The CAD
        /// service is built last, from the fields as they stand at that point. silent and cmdLine
        /// are kept in the session data for Load.
        /// </summary>
        public MainViewerForm(bool silent, Arguments cmdLine)
        {
            InitializeComponent();

            MajorVersion = Assembly.GetExecutingAssembly().GetName().Version.Major.ToString();
            // Appends only the major version to the designer title, so version 3.2.1 turns
            // "Viewer" into "Viewer 3".
            Text = $@"{Text} {MajorVersion}";


            // When the flag is set, Upgrade copies the values saved by the previous application
            // version into the current settings; clearing the flag stops this from repeating once
            // settings are saved at close.
            if (Settings.Default.UpdateSettings)
            {
                Settings.Default.Upgrade();
                Settings.Default.UpdateSettings = false;
            }
            // These two values are forced at every start, whatever was stored, so the session
            // snapshot below always begins with hidden attributes off and attribute text on.
            Settings.Default.ShowHiddenAttribs = false;
            Settings.Default.UseAttribTxt = true;
            TurnOffLayer = Settings.Default.TurnOffLayer;
            // The layer option is copied into the static PartDwgService setting, so part handling
            // uses the same value as the form.
            PartDwgService.TurnOffLayer = TurnOffLayer;
            
            _sessionData = new SessionData
            {
                CmdLine = cmdLine,
                Silent = silent,
                TopEnvPath = Settings.Default.TopEnvPath,
                UseAttribTxt = Settings.Default.UseAttribTxt,
                UseDarkBackground = Settings.Default.UseDarkBackground,
                PosAttr = Settings.Default.PosAttr,
                LastPrinter = Settings.Default.LastPlotCfgName,
                LastPrinterFormat = Settings.Default.LastPlotFormatName,
                LastStyleSheet = Settings.Default.LastPlotCtbName
            };

            // Optional "profile" command-line parameter; when it is missing, an empty name is
            // passed.
            var profileName = cmdLine.Parameters.ContainsKey("profile") ? cmdLine.Parameters["profile"] : string.Empty;
            LoadProfile(profileName);

            _showSplashScreen = true;
            // The splash screen is skipped when "nologo" is on the command line or the current
            // profile turns it off.
            if (_sessionData.CmdLine.Parameters.ContainsKey("nologo") || !_profileService.CurrentProfile.SplashScreen) _showSplashScreen = false;
            if (_showSplashScreen) SplashScreenManager.ShowForm(this, typeof(SplashScreenViewer), true, true, false);

            repositoryItemComboBox1.Items.Clear();
            // The spotlight mode combo is refilled with the keys of the overrule mode table,
            // replacing the designer items.
            repositoryItemComboBox1.Items.AddRange(SpotlightService.OverrulesModesCbx.Keys);

            BuildConsoleControl();

            // Bonus skins are registered before the gallery is set up so that the gallery can list
            // them.
            BonusSkins.Register();

            SkinHelper.InitSkinGallery(skinRibbonGalleryBarItem1, true);
            SkinManager.EnableFormSkins();

            InitializeQualenixServices();

            _plugins = new List<IViewerPlugin>();

            //if first startup set the cad target config version
            if (_hostApp.CadConfigTarget == CadConfigTarget.Unknown)
            {
                _hostApp.CadConfigTarget = _hostApp.FindCadConfig();
                Settings.Default.CadConfigTarget = _hostApp.CadConfigTarget;
                Settings.Default.Save();
            }

            var style = _hostApp.FindPrinterStyleDir();
            // The printer style folder found by the host is published through the process-level
            // DDPLOTSTYLEPATHS variable before any drawing is opened or plotted.
            Environment.SetEnvironmentVariable("DDPLOTSTYLEPATHS", style);

            PrintMessage(string.Empty);
            ResService = new ResourcesService(true);
            // The service receives the database, part manager, spotlight and host references that
            // the fields hold at this point.
            CadService = new CadService(_tdDatabase, _prtman, _spotlightService, _hostApp);
            LuaService = new LuaService();
        }

        internal int ErrorLevel { get; set; }
        internal ResourcesService ResService { get; set; }
        internal LuaService LuaService { get; set; }
        internal CadService CadService { get; set; }
        internal DwgPreviewControl ActiveDwgForm { get; private set; }
        /// <summary>
        /// True only when the tree control has been built and is currently visible.
        /// </summary>
        internal bool PartsStructureIsVisibile => _ctrPartsTree != null && _ctrPartsTree.Visible;

        /// <summary>
        ///     Maior versione dell'applicativo.
        /// </summary>
        private string MajorVersion { get; set; }

        /// <summary>
        /// The QualenixManager is created on first use and then reused.
        /// </summary>
        public QualenixManager QualenixManager => _qualenixManager ?? (_qualenixManager = new QualenixManager());
        /// <summary>
        /// A drawing counts as open whenever the database reference is set.
        /// </summary>
        public bool IsDrawingOpen => _tdDatabase != null;
        public string RibbonHomePageText => pgHome.Text;
        public string TopEnvPath => _sessionData.TopEnvPath;
        public bool ShowRibbons => _sessionData.ShowRibbons;
        public bool UseDarkBackground => _sessionData.UseDarkBackground;
        public bool FastMode => _sessionData.FastMode;
        public string RegistryDedKey => _registryDedKey;
        public string RegistrySkinDir => _registrySkinDir;
        public string RegistrySkinKey => _registrySkinKey;

        /// <summary>
        ///     The name of the last printer used. Read from the config file settings
        ///     at application startup
        /// </summary>
        public string LastPrinter
        {
            get { return _sessionData.LastPrinter; }
            set { _sessionData.LastPrinter = value; }
        }
        public string LastPrinterFormat
        {
            get { return _sessionData.LastPrinterFormat; }
            set { _sessionData.LastPrinterFormat = value; }
        }

        /// <summary>
        ///     The last used style sheet name
        /// </summary>
        public string LastStyleSheet
        {
            get { return _sessionData.LastStyleSheet; }
            set { _sessionData.LastStyleSheet = value; }
        }
        public string PosAttr
        {
            get { return _sessionData.PosAttr; }
            set { _sessionData.PosAttr = value; }
        }

        /// <summary>
        /// The default of true is replaced in the constructor by the stored setting.
        /// </summary>
        public bool TurnOffLayer { get; private set; } = true;
        #endregion

        #region EventHandlers
        private void MainViewerForm_Load(object sender, EventArgs e)
        {
            // Stored as "x,y,width,height", the format FormClosing writes. For example,
            // "100,50,1280,720" places the window at (100,50) with a size of 1280×720. With only
            // two parts the position is restored and the current size is kept; an empty string
            // leaves the window at (0,0).
            var initialLocation = Settings.Default.InitialLocation;
            var initialPoint = new Point(0, 0);
            var initialSize = Size;
            if (!string.IsNullOrEmpty(initialLocation))
            {
                string[] nr = initialLocation.Split(',');
                if (nr.Length >= 2)
                {
                    initialPoint = new Point(int.Parse(nr[0]), int.Parse(nr[1]));
                }

                if (nr.Length >= 4)
                {
                    initialSize = new Size(int.Parse(nr[2]), int.Parse(nr[3]));
                }
            }
            Size = initialSize;

            Location = initialPoint;

            // The profile is applied after the bounds are restored and before the toggles below,
            // which read Settings directly.
            ApplyProfile(_sessionData.ProfileName);

            // Both dark-background buttons share one state, taken from the session snapshot.
            btSfondoNero.Down = btMiniSfondoNero.Down = _sessionData.UseDarkBackground;
            btMiniViewWidget.Down = Settings.Default.ViewWidget;

            var ucsIcon = beMiniUcsIcon.Edit as RepositoryItemImageComboBox;
            if (ucsIcon != null)
            {
                ucsIcon.SelectedIndexChanged += beMiniUcsIcon_SelectedIndexChanged;
                // An out-of-range stored index, such as 5 when the editor has three items, falls
                // back to 1 before it is shown; the handler is attached before the value is set.
                if (Settings.Default.UcsIcon < 0 || Settings.Default.UcsIcon >= ucsIcon.Items.Count)
                    Settings.Default.UcsIcon = 1;
                beMiniUcsIcon.EditValue = (short)Settings.Default.UcsIcon;
            }

            btReadPartPRT.Down = Settings.Default.ReadPartPrt;
            btSavePartPRT.Down = Settings.Default.SavePartPrt;
            btSavePartDWG.Down = Settings.Default.SavePartDwg;

            // The spotlight combo and popup are synced from the stored overrule mode, color mode
            // and fading level.
            UpdateCbLinLum(Settings.Default.OverrulesMode);
            UpdatePopLinLum(Settings.Default.OverrulesMode, Settings.Default.SpotlightColorMode,
                Settings.Default.OverrulesFadingLevel);

            PrintMessage(string.Empty);

            #region Inizializzazione Listener e funzioni associate

            // Only DedProfile listens for commands from other processes, sent over window messages
            // on the "commands" channel. Messages are "verb|argument" strings, for example
            // "opendwg|part.dwg" or "profile|name".
            if (_sessionData.ProfileName.Equals(ProfileService.DedProfile, StringComparison.InvariantCultureIgnoreCase))
            {
                _listener = XDListener.CreateListener(XDTransportMode.WindowsMessaging);
                _listener.RegisterChannel("commands");

                _listener.MessageReceived += delegate(object o, XDMessageEventArgs ea)
                {
                    // Messages from any other channel are ignored.
                    if (ea.DataGram.Channel != "commands") return;
                    var messagge = ea.DataGram.Message;
                    var commands = messagge.Split('|');
                    if (commands.Length == 0) return;
                    switch (commands[0])
                    {
                        case "shutdown":
                            // "shutdown" closes the form through the normal FormClosing path, so
                            // settings are saved as on a user close.
                            Close();
                            break;
                        case "opendwg":
                            var newFile = commands[1];
                            // The comparison ignores case, so the same path with different casing
                            // does not reload; when no drawing is open yet, the file is opened
                            // directly.
                            if (_dwgFileName == null || !_dwgFileName.ToLower().Equals(newFile.ToLower()))
                            {
                                // A new file is loaded only while the preview accepts interaction.
                                // Interaction stays off while the old drawing is closed and the
                                // new one is opened, then it is turned back on.
                                if (ActiveDwgForm.IsInteractionEnabled())
                                {
                                    ActiveDwgForm.DisableInteraction();
                                    CloseCurrentDrawingIfAny();
                                    OpenDwgFile(newFile);
                                    ActiveDwgForm.EnableInteraction();
                                }
                            }
                            break;

                        case "profile":
                            var name = commands[1];
                            // "profile" switches the running viewer to the named profile without a
                            // restart.
                            ApplyProfile(name);
                            break;

                    }
                };
            }
            #endregion

            #region Inizializzazione Lua Service
            // Lua is initialized with this form before the plugins and before any "lua"
            // command-line script runs.
            LuaService.Initialize(this);
            #endregion

            // Plugins are loaded and activated for every profile other than DedProfile, including
            // when no profile name is set.
            if (_sessionData.ProfileName == null || !_sessionData.ProfileName.Equals(ProfileService.DedProfile, StringComparison.InvariantCultureIgnoreCase))
            {
                LoadPlugins(); //carica e inizializza i plugin
                ActivatePlugins();
            }

            if (ShowRibbons) SetRibbonVisibility(_profileRibbonMenuState);

            //se devo aprire un documento da linea di comando effettuo la chiamata
            BuildAttributesGridControl();
            var shouldCloseAfterOpeningFile = false;
            var fileOpened = false;
            var cmdLine = _sessionData.CmdLine;
            // Command-line work starts only when there is a second positional argument; position 1
            // is taken as the drawing path.
            if (cmdLine.SequentialParameters.Count > 1)
            {
                if (cmdLine.Parameters.ContainsKey("timeout"))
                {
                    //Starting the loading timer
                    cmdLine.Parameters.TryGetValue("timeout", out var timeout);
                    var timeoutTime = Convert.ToInt32(timeout);
                    // The timeout is in seconds, so a value of 30 gives a due time of 30000 ms.
                    // The timer fires once and exits the process with the timeout error code,
                    // whether or not the work has finished.
                    _killingTimer = new Timer(x => Environment.Exit(Enums.ErrorCode(Enums.ReservedErrorcodes.Timeout)), null, (uint)(timeoutTime * 1000), Timeout.Infinite);
                }

                var operativeFile = cmdLine.SequentialParameters[1];
                // A missing file leaves fileOpened false, which skips the PDF, DXF, DWG and
                // educational steps below; the Lua script and close option still apply.
                if (File.Exists(operativeFile))
                {
                    Trace.WriteLine($"QSDWGV: opening file: {operativeFile}");
                    OpenDwgFile(operativeFile);
                    ActiveDwgForm.EnableInteraction();

                    fileOpened = true;
                }

                //Save a PDF
                if (cmdLine.Parameters.ContainsKey("pdf_file") & fileOpened)
                {
                    Trace.WriteLine("QSDWGV: pdf creation started");
                    var pdfConfig = new PdfConfig();
                    pdfConfig.ParsePdfParameters(cmdLine);
                    cmdLine.Parameters.TryGetValue("pdf_file", out var pdfFileName);
                    // Without a given name, the PDF goes next to the drawing with the extension
                    // replaced, so "plan.dwg" gives "plan.pdf". Each export marks the viewer to
                    // close at the end of Load.
                    if (string.IsNullOrEmpty(pdfFileName)) pdfFileName = Path.ChangeExtension(operativeFile, ".pdf");
                    var pdfService = new PdfService(LuaService, CadService, pdfConfig);
                    pdfService.ExportPdf(pdfFileName);

                    shouldCloseAfterOpeningFile = true;
                }

                //Save a dxf
                if (cmdLine.Parameters.ContainsKey("dxf_file") & fileOpened)
                {
                    Trace.WriteLine("QSDWGV: dxf creation started");
                    var dwgConfing = new DwgConfig();
                    dwgConfing.ParseDwgParameters(cmdLine);
                    cmdLine.Parameters.TryGetValue("dxf_file", out var dxfFileName);
                    if (string.IsNullOrEmpty(dxfFileName)) dxfFileName = Path.ChangeExtension(operativeFile, ".dxf");
                    var dwgService = new DwgService(CadService, dwgConfing);

                    // Purging runs before the DXF is written, when the DWG options ask for it; the
                    // output name defaults to the drawing name with ".dxf".
                    if (dwgConfing.Purge) dwgService.Purge();
                    dwgService.SaveDxf(dxfFileName, null);

                    shouldCloseAfterOpeningFile = true;
                }

                //Save a new dwg
                if (cmdLine.Parameters.ContainsKey("dwg_file") & fileOpened)
                {
                    Trace.WriteLine("QSDWGV: dwg creation started");
                    var dwgConfing = new DwgConfig();
                    dwgConfing.ParseDwgParameters(cmdLine);
                    cmdLine.Parameters.TryGetValue("dwg_file", out var dwgFileName);
                    // Unlike PDF and DXF, the DWG copy has no default name. An empty path closes
                    // the splash screen and returns from Load, so the Lua script, close option,
                    // toolstrip cleanup and status bar setup are skipped.
                    if (string.IsNullOrEmpty(dwgFileName))
                    {
                        Trace.WriteLine("QSDWGV: Dwg file with empty path detected. Impossible to overwrite the dwg.");
                        if (_showSplashScreen) SplashScreenManager.CloseForm(false, 200, this);
                        return;
                    }
                    var dwgService = new DwgService(CadService, dwgConfing);

                    if (dwgConfing.Purge) dwgService.Purge();
                    dwgService.SaveDwg(dwgFileName, null);

                    shouldCloseAfterOpeningFile = true;
                }


                // The script runs whether or not a drawing was opened; an empty value is ignored.
                if (cmdLine.Parameters.ContainsKey("lua"))
                {
                    cmdLine.Parameters.TryGetValue("lua", out var luaFile);
                    if (!string.IsNullOrEmpty(luaFile))
                    {
                        Trace.WriteLine($"QSDWGV: executing lua: {luaFile}");
                        LuaService.ExecuteLua(luaFile);
                    }
                }

                if (cmdLine.Parameters.ContainsKey("check_edu") & fileOpened)
                {
                    Trace.WriteLine("QSDWGV: checking for educational.");
                    // For an educational drawing, an empty marker file with the ".edu" extension
                    // is created beside it; a write failure is only traced.
                    if (_tdDatabase.IsEducational())
                    {
                        var fName = Path.ChangeExtension(operativeFile, ".edu");
                        try
                        {
                            File.Create(fName).Dispose();
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine($"QSDWGV: Unable to write the educational check file: {ex}");
                        }
                    }
                }

                // "close" asks for the viewer to close even when no export ran.
                if (cmdLine.Parameters.ContainsKey("close")) shouldCloseAfterOpeningFile = true;
            }

            if (shouldCloseAfterOpeningFile)
            {
                Trace.WriteLine("QSDWGV: closing viewer.");
                // Close goes through FormClosing, so settings are saved and services are stopped
                // as on a user close, unless _doEventDisableClosing cancels it.
                Close();
            }

            // collapse empty toolstrips 
            foreach (var ts in ControlsHelper.GetAllChildren(this).OfType<ToolStrip>())
            {
                if (ts.Items.Count == 0)
                    ts.Visible = false;
            }

            InitializeStatusBar();

            // The splash screen is closed before the window is maximized.
            if (_showSplashScreen) SplashScreenManager.CloseForm(false, 200, this);

            // Only the maximized state is restored; any other saved state leaves the window as it
            // is.
            if (Settings.Default.WindowState == FormWindowState.Maximized)
                WindowState = FormWindowState.Maximized;
            Trace.WriteLine("QSDWGV: initialization completed");
            Console.WriteLine(Resources.MainViewerForm_MainViewerForm_Load_Viewer_ready_);
        }

        /// <summary>
        /// Runs on every close request, including those raised by the listener and by command-line
        /// work. Its steps end with the drawing closed and the services stopped.
        /// </summary>
        private void MainViewerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_doEventDisableClosing)
            {
                e.Cancel = true;
                return;
            }

            // A full collection and a wait for finalizers run before the plugins are deactivated.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            DeactivatePlugins();

            // The dock layout and skin name are stored only for the default profile, so other
            // profiles leave them unchanged. The folder is created first; a failed write shows the
            // path and exception, and closing continues.
            if (_profileService.CurrentProfile.IsDefaultProfile)
            {
                try
                {
                    var dir = SystemHelper.ApplicationDataPath;
                    if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);

                    dockManager1.SaveLayoutToXml(_configFile);
                }
                catch (Exception exc)
                {
                    MessageBox.Show(string.Format(Resources.MainViewerForm_MainViewerForm_FormClosing_, _configFile) + exc);
                }

                Settings.Default.SkinDevExpress = defaultLookAndFeel.LookAndFeel.ActiveSkinName;
            }

            //Save the current window state and bounds
            var point = Location;
            var size = Size;
            // When the window is maximized or minimized, RestoreBounds holds the normal-state
            // position and size, so the saved string is what Load parses back into
            // "x,y,width,height".
            if (WindowState != FormWindowState.Normal)
            {
                point = RestoreBounds.Location;
                size = RestoreBounds.Size;
            }

            Settings.Default.WindowState = WindowState;
            var locationInfo = string.Format("{0},{1},{2},{3}", point.X, point.Y, size.Width, size.Height);
            Settings.Default.InitialLocation = locationInfo;
            // Session values go back into Settings, including the hidden-attribute and
            // attribute-text values the constructor forced at start.
            Settings.Default.UseDarkBackground = _sessionData.UseDarkBackground;
            Settings.Default.UseAttribTxt = _sessionData.UseAttribTxt;
            Settings.Default.ShowHiddenAttribs = _sessionData.ShowHiddenAttribs;

            //Grabbing the print settings for next launch
            Settings.Default.LastPlotCfgName = LastPrinter;
            Settings.Default.LastPlotCtbName = LastStyleSheet;
            Settings.Default.LastPlotFormatName = LastPrinterFormat;

            //Save settings
            Settings.Default.Save();

            //Close any custom views
            ActiveDwgForm?.DeleteViews();

            //Close the documents in memory if any one
            CloseCurrentDrawingIfAny();

            //Terminate the QualenixLib services
            TerminateQualenixServices();

            // The listener exists only under DedProfile, so it may be null here.
            _listener?.UnRegisterChannel("commands");

            // Lua is terminated last, after the drawing is closed and the Qualenix services are
            // stopped.
            LuaService.Terminate();
        }
        #endregion

        /// <summary>
        /// Sets the coordinate label to a fixed width of 250 and sets up the snap controls; Load
        /// calls it after the command-line work.
        /// </summary>
        private void InitializeStatusBar()
        {
            tssLabelCoord.Width = 250;
            InitializeSnaps();
        }
    }
}
