/*
 * Shows a system-information window that lists installed applications and the license-key details.
 * When the form loads, it reads the subkeys under a fixed HKLM root and asks GetAppPaths for each
 * entry of _menageListApplication. A path is accepted only if its registry value points to a
 * folder that holds hotfix.ini. The resulting QsApplication rows are bound to a grid, and
 * grView_CustomUnboundColumnData fills their two unbound columns. The caller sets the key
 * properties before the form loads, and FormInfo_Load turns them into captions on three labels. A
 * header button and a status-bar button start the license-manager and license-update actions.
 */
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ButtonsPanelControl;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Win32;
using QsControlPanel.Controls;
using QsControlPanel.Core;
using QsControlPanel.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace QsControlPanel.Forms
{

    /// <summary>
    /// Window owned by the main form; its state is set once by the constructor and the property
    /// setters, then read during Load.
    /// </summary>
    public class FormInfo : XtraForm
    {

        #region Constructors

        public FormInfo(FormMain mainForm)
        {
            // InitializeComponent must run first, since it creates grControl, grView and the label
            // controls that Load and the handlers use.
            InitializeComponent();

            Icon = Resources.QsControlPanelFormIcon;
            _mainForm = mainForm;

            // _version is filled here and later formatted into every registry key prefix and
            // subkey path, so it must be read before Load runs CompileGrid.
            QsControlPanelApplication.ReadQsCurrentVersion(out _version, out _completeVersion);
        }

        #endregion

        #region Class Methodes

        /// <summary>
        /// Kept from the constructor argument; nothing else in this class reads it.
        /// </summary>
        private FormMain _mainForm;

        /// <summary>
        /// Placeholder shown in a caption when a key property is null or empty; txtCodeKey and
        /// txtLicenseType append the same text as a literal.
        /// </summary>
        public const string WrongValue = "####";

        /// <summary>
        /// Rebuilt from scratch on each CompileGrid call and used as the grid's DataSource, so rows
        /// never pile up from earlier calls.
        /// </summary>
        private List<QsApplication> _applicationList;

        /// <summary>
        /// Folder under the machine-wide Common Program Files, ending in a backslash; the COMMON
        /// entry uses it directly instead of a registry lookup.
        /// </summary>
        public string _commonFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), @"Bravebex\");

        /// <summary>
        /// Order of the application entries that GetAppPaths is asked about; each name must match
        /// one of the case-insensitive branches there, or it yields no rows.
        /// </summary>
        private List<string> _menageListApplication = new List<string>() { "COMMON", "QsMechInv", "TOP", "DED", "DEDOFFICE", "QsPlot", "QsTopDwgViewer", "HandShake" };

        /// <summary>
        /// Key properties are plain pass-throughs; they must be set before the form's Load event,
        /// because FormInfo_Load reads them only once.
        /// </summary>
        public string CodeKey
        {
            get
            {
                return _codeKey;
            }
            set
            {
                _codeKey = value;
            }
        }

        public string IdKey
        {
            get
            {
                return _idKey;
            }
            set
            {
                _idKey = value;
            }
        }

        public string HardwareTypeKey
        {
            get
            {
                return _hardwareTypeKey;
            }
            set
            {
                _hardwareTypeKey = value;
            }
        }

        /// <summary>
        /// Nullable so that "unknown" (null, shown as ####) stays distinct from false (shown as
        /// Locale).
        /// </summary>
        public bool? IsNetworkKey
        {
            get
            {
                return _isNetworkKey;
            }
            set
            {
                _isNetworkKey = value;
            }
        }

        /// <summary>
        /// Null shows ####, true shows Software, and false shows Hardware in the license-type
        /// caption.
        /// </summary>
        public bool? IsSoftwareKey
        {
            get
            {
                return _isSoftwareKey;
            }
            set
            {
                _isSoftwareKey = value;
            }
        }

        #endregion

        #region Private Methodes

        /// <summary>
        /// Builds one grid row per (entry, accepted path) pair. The HKLM subkey names are read once
        /// and passed to every GetAppPaths call, so the registry root is listed only once. An entry
        /// with no accepted path adds no row.
        /// </summary>
        private void CompileGrid()
        {
            _applicationList = new List<QsApplication>();
            List<object> allQsKeys = GetAllHklmSubKeys(_regMainSubKeyName);
            for (int index = 0; index < _menageListApplication.Count; index++)
            {
                string appname = _menageListApplication[index];
                List<string> appPaths = GetAppPaths(appname, allQsKeys);
                for (int i = 0; i < appPaths.Count; i++)
                {
                    _applicationList.Add(new QsApplication(appname, appPaths[i], null));
                }
            }
            grControl.DataSource = _applicationList;
            // grView is grouped by colPlatform (GroupCount 1), so groups are expanded after
            // binding to show every application row at once.
            grView.ExpandAllGroups();
        }

        /// <summary>
        /// Returns the names of the direct subkeys of HKLM\rootName as objects; GetAppPaths
        /// converts each one back with ToString.
        /// </summary>
        private List<object> GetAllHklmSubKeys(string rootName)
        {
            List<object> list = new List<object>();
            IEnumerator enumerator = Registry.LocalMachine.OpenSubKey(rootName).GetSubKeyNames().GetEnumerator();
            while (enumerator.MoveNext())
            {
                list.Add(enumerator.Current);
            }
            return list;
        }

        /// <summary>
        /// Collects the install folders for one entry. For each subkey name, the branch whose name
        /// test matches opens a related key read-only and scans its values whose names start with a
        /// given prefix. A path is added only if it is non-empty, holds hotfix.ini, and is not
        /// already in the list (Contains is case-sensitive). More than one branch can apply to the
        /// same subkey: a name starting with the _version prefix plus "_Se" passes both the
        /// QsMechInv test and the TOP test, which excludes only _Inv and _Solid.
        /// </summary>
        private List<string> GetAppPaths(string appname, List<object> qsKeys)
        {
            List<string> list = new List<string>();
            // COMMON has no registry source; its folder counts only when hotfix.ini sits directly
            // in _commonFilePath.
            if (appname.Equals("COMMON", StringComparison.InvariantCultureIgnoreCase) && File.Exists(Path.Combine(_commonFilePath, "hotfix.ini")))
            {
                list.Add(_commonFilePath);
            }
            for (int i = 0; i < qsKeys.Count; i++)
            {
                string keyName = qsKeys[i].ToString();
                string installPath = string.Empty;
                // With _version 5, this accepts subkey names starting with QsMech5_Inv,
                // QsMech5_Solid or QsMech5_Se, ignoring case, and then reads every value named
                // Path... under that key's Application subkey.
                if (appname.Equals("QsMechInv", StringComparison.InvariantCultureIgnoreCase) && (keyName.StartsWith(string.Format("QsMech{0}_Inv", _version), StringComparison.InvariantCultureIgnoreCase) || keyName.StartsWith(string.Format("QsMech{0}_Solid", _version), StringComparison.InvariantCultureIgnoreCase) || keyName.StartsWith(string.Format("QsMech{0}_Se", _version), StringComparison.InvariantCultureIgnoreCase)))
                {
                    RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\TorteLor\\" + keyName + "\\Application\\", false);
                    // A missing subkey gives null, and that subkey is then skipped without adding
                    // anything.
                    if (registryKey != null)
                    {
                        foreach (string valueName in registryKey.GetValueNames())
                        {
                            // StartsWith lets several values such as Path and Path2 each add a
                            // folder, and the duplicate check drops repeats.
                            if (valueName.StartsWith("Path", StringComparison.InvariantCultureIgnoreCase))
                            {
                                installPath = registryKey.GetValue(valueName, "").ToString();
                                if (!string.IsNullOrEmpty(installPath) && File.Exists(installPath + "\\hotfix.ini") && !list.Contains(installPath))
                                {
                                    list.Add(installPath);
                                }
                            }
                        }
                    }
                }
                // The DED entry matches only the exact subkey name DedPlus; the versioned child
                // key is built as version plus ".0", so _version 5 opens DedPlus\5.0\.
                if (appname.Equals("DED", StringComparison.InvariantCultureIgnoreCase) && keyName.Equals("DedPlus", StringComparison.InvariantCultureIgnoreCase))
                {
                    RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\TorteLor\\" + keyName + string.Format("\\{0}.0\\", _version), false);
                    if (registryKey != null)
                    {
                        foreach (string valueName in registryKey.GetValueNames())
                        {
                            if (valueName.StartsWith("InstallPath", StringComparison.InvariantCultureIgnoreCase))
                            {
                                installPath = registryKey.GetValue(valueName, "").ToString();
                                if (!string.IsNullOrEmpty(installPath) && File.Exists(installPath + "\\hotfix.ini") && !list.Contains(installPath))
                                {
                                    list.Add(installPath);
                                }
                            }
                        }
                    }
                }
                // The version number sits inside the prefix followed by " Plus", so _version 5
                // needs subkey names starting with "DedOffice5 Plus".
                if (appname.Equals("DEDOFFICE", StringComparison.InvariantCultureIgnoreCase) && keyName.StartsWith(string.Format("DedOffice{0} Plus", _version), StringComparison.InvariantCultureIgnoreCase))
                {
                    RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\TorteLor\\" + keyName + "\\Setup\\", false);
                    if (registryKey != null)
                    {
                        foreach (string valueName in registryKey.GetValueNames())
                        {
                            if (valueName.StartsWith("InstallDir", StringComparison.InvariantCultureIgnoreCase))
                            {
                                installPath = registryKey.GetValue(valueName, "").ToString();
                                if (!string.IsNullOrEmpty(installPath) && File.Exists(installPath + "\\hotfix.ini") && !list.Contains(installPath))
                                {
                                    list.Add(installPath);
                                }
                            }
                        }
                    }
                }
                // This branch and the next two read InstallDir... values straight from the matched
                // subkey, with no child path.
                if (appname.Equals("QsPlot", StringComparison.InvariantCultureIgnoreCase) && keyName.StartsWith(string.Format("QsPlot{0}", _version), StringComparison.InvariantCultureIgnoreCase))
                {
                    RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\TorteLor\\" + keyName, false);
                    if (registryKey != null)
                    {
                        foreach (string valueName in registryKey.GetValueNames())
                        {
                            if (valueName.StartsWith("InstallDir", StringComparison.InvariantCultureIgnoreCase))
                            {
                                installPath = registryKey.GetValue(valueName, "").ToString();
                                if (!string.IsNullOrEmpty(installPath) && File.Exists(installPath + "\\hotfix.ini") && !list.Contains(installPath))
                                {
                                    list.Add(installPath);
                                }
                            }
                        }
                    }
                }
                if (appname.Equals("QsTopDwgViewer", StringComparison.InvariantCultureIgnoreCase) && keyName.StartsWith(string.Format("QsTopDwgViewer{0}", _version), StringComparison.InvariantCultureIgnoreCase))
                {
                    RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\TorteLor\\" + keyName, false);
                    if (registryKey != null)
                    {
                        foreach (string valueName in registryKey.GetValueNames())
                        {
                            if (valueName.StartsWith("InstallDir", StringComparison.InvariantCultureIgnoreCase))
                            {
                                installPath = registryKey.GetValue(valueName, "").ToString();
                                if (!string.IsNullOrEmpty(installPath) && File.Exists(installPath + "\\hotfix.ini") && !list.Contains(installPath))
                                {
                                    list.Add(installPath);
                                }
                            }
                        }
                    }
                }
                if (appname.Equals("HandShake", StringComparison.InvariantCultureIgnoreCase) && keyName.StartsWith(string.Format("HandShake{0}", _version), StringComparison.InvariantCultureIgnoreCase))
                {
                    RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\TorteLor\\" + keyName, false);
                    if (registryKey != null)
                    {
                        foreach (string valueName in registryKey.GetValueNames())
                        {
                            if (valueName.StartsWith("InstallDir", StringComparison.InvariantCultureIgnoreCase))
                            {
                                installPath = registryKey.GetValue(valueName, "").ToString();
                                if (!string.IsNullOrEmpty(installPath) && File.Exists(installPath + "\\hotfix.ini") && !list.Contains(installPath))
                                {
                                    list.Add(installPath);
                                }
                            }
                        }
                    }
                }
                // TOP takes the bare versioned prefix and removes the _Inv and _Solid variants
                // that belong to the 3D entry.
                if (appname.Equals("TOP", StringComparison.InvariantCultureIgnoreCase) && keyName.StartsWith(string.Format("QsMech{0}", _version), StringComparison.InvariantCultureIgnoreCase) && !keyName.StartsWith(string.Format("QsMech{0}_Inv", _version), StringComparison.InvariantCultureIgnoreCase) && !keyName.StartsWith(string.Format("QsMech{0}_Solid", _version), StringComparison.InvariantCultureIgnoreCase))
                {
                    RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\TorteLor\\" + keyName, false);
                    if (registryKey != null)
                    {
                        foreach (string valueName in registryKey.GetValueNames())
                        {
                            if (valueName.StartsWith("InstallDir", StringComparison.InvariantCultureIgnoreCase))
                            {
                                installPath = registryKey.GetValue(valueName, "").ToString();
                                if (!string.IsNullOrEmpty(installPath) && File.Exists(installPath + "\\hotfix.ini") && !list.Contains(installPath))
                                {
                                    list.Add(installPath);
                                }
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Reacts only to the header button whose caption is LicMan. The masked input box returns
        /// its text, and nothing happens unless that text equals the fixed string.
        /// </summary>
        private void grpInfoKey_CustomButtonClick(object sender, BaseButtonEventArgs e)
        {
            if (e.Button.Properties.Caption == "LicMan")
            {
                XtraInputBoxArgs xtraInputBoxArgs = new XtraInputBoxArgs();
                TextEdit textEdit = new TextEdit();
                textEdit.Properties.UseSystemPasswordChar = true;
                xtraInputBoxArgs.Editor = textEdit;
                xtraInputBoxArgs.Caption = "Bravebex Informatica";
                xtraInputBoxArgs.Prompt = Resources.InserisciPassword;
                xtraInputBoxArgs.DefaultResponse = "";
                string text = XtraInputBox.Show(xtraInputBoxArgs) as string;
                if (text == "<ADMIN_PASSWORD>")
                {
                    // First choice is the license folder under the machine-wide application data
                    // folder, in a subfolder named with _version.
                    string text2 = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), string.Format("TorteLor\\CF {0}\\License", _version)), "licManSetup.exe");
                    if (!File.Exists(text2))
                    {
                        // Used when the versioned setup file does not exist; Process.Start is then
                        // called on this fallback path without checking that it exists.
                        text2 = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86), "QS"), "licManSetup.exe");
                    }
                    // Process.Start returns without waiting for the setup program, so
                    // UpdateLicense runs while the setup is still open.
                    Process.Start(text2);
                    ExternMethods.UpdateLicense();
                }
            }
        }

        /// <summary>
        /// Supplies values for the two unbound string columns. Rows that are not QsApplication are
        /// left blank.
        /// </summary>
        private void grView_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            QsApplication qsApplication = e.Row as QsApplication;
            if (qsApplication != null)
            {
                // Each AppName maps to one fixed Italian label, ignoring case, so list entry TOP
                // matches "Top". A name with no match leaves the cell empty and groups under a
                // blank platform.
                if (e.Column.FieldName == "colPlatform")
                {
                    if (qsApplication.AppName.Equals("QsMechInv", StringComparison.InvariantCultureIgnoreCase))
                    {
                        e.Value = "Cad 3D";
                    }
                    if (qsApplication.AppName.Equals("Top", StringComparison.InvariantCultureIgnoreCase))
                    {
                        e.Value = "Cad 2D";
                    }
                    if (qsApplication.AppName.Equals("Ded", StringComparison.InvariantCultureIgnoreCase))
                    {
                        e.Value = "Data & Drawings";
                    }
                    if (qsApplication.AppName.Equals("Common", StringComparison.InvariantCultureIgnoreCase))
                    {
                        e.Value = "File comuni";
                    }
                    if (qsApplication.AppName.Equals("DEDOFFICE", StringComparison.InvariantCultureIgnoreCase))
                    {
                        e.Value = "Office";
                    }
                    if (qsApplication.AppName.Equals("QsPlot", StringComparison.InvariantCultureIgnoreCase))
                    {
                        e.Value = "Stampa";
                    }
                    if (qsApplication.AppName.Equals("QsTopDwgViewer", StringComparison.InvariantCultureIgnoreCase))
                    {
                        e.Value = "Visualizzazione";
                    }
                    if (qsApplication.AppName.Equals("HandShake", StringComparison.InvariantCultureIgnoreCase))
                    {
                        e.Value = "Offerte";
                        // The return after the last label has no effect, because no code follows
                        // the if-chain.
                        return;
                    }
                }
                else if (e.Column.FieldName == "colApplication")
                {
                    // GetFileName returns the text after the last separator. For example,
                    // C:\Apps\Tool gives "Tool", while the COMMON path ends in a backslash and
                    // gives "", which the next check replaces with QS.
                    e.Value = Path.GetFileName(qsApplication.AppPath);
                    if (string.IsNullOrEmpty(e.Value.ToString()))
                    {
                        e.Value = "QS";
                    }
                }
            }
        }

        #region Class Fields

        /// <summary>
        /// Registry root whose subkeys are listed by CompileGrid; GetAppPaths builds its key paths
        /// from the same root written as a literal.
        /// </summary>
        public const string _regMainSubKeyName = "SOFTWARE\\TorteLor";

        private string _completeVersion;

        /// <summary>
        /// Integer product version formatted into the registry name prefixes and the license folder
        /// path.
        /// </summary>
        private int _version;

        private string _codeKey;

        private string _idKey;

        private string _hardwareTypeKey;

        private bool? _isNetworkKey;

        private bool? _isSoftwareKey;

        #endregion Class Fields

        #endregion

        #region Event Handler

        /// <summary>
        /// Fills the grid first, then builds each caption by appending to the designer text. Load
        /// normally fires once per form, so text appended here is not repeated. ValidateValue is
        /// called after each caption is complete.
        /// </summary>
        private void FormInfo_Load(object sender, EventArgs e)
        {
            CompileGrid();
            if (!string.IsNullOrEmpty(_codeKey))
            {
                txtCodeKey.Caption = txtCodeKey.Caption + " " + _codeKey;
            }
            else
            {
                txtCodeKey.Caption += " ####";
            }
            txtCodeKey.ValidateValue();
            if (!string.IsNullOrEmpty(_hardwareTypeKey))
            {
                txtKeyType.Caption = txtKeyType.Caption + " " + _hardwareTypeKey;
            }
            else
            {
                txtKeyType.Caption += " ####";
            }
            // The separator is always added, so a missing hardware type still gives, for example,
            // "Tipo di Chiave: #### / Rete".
            txtKeyType.Caption += " / ";
            bool? isNetworkKey;
            bool value;
            if (_isNetworkKey != null)
            {
                isNetworkKey = _isNetworkKey;
                value = true;
                // This test is true only for a non-null true: true gives Rete and false gives
                // Locale, while null never reaches this point.
                if (isNetworkKey.GetValueOrDefault() == value & isNetworkKey != null)
                {
                    txtKeyType.Caption += "Rete";
                }
                else
                {
                    txtKeyType.Caption += "Locale";
                }
            }
            else
            {
                txtKeyType.Caption += WrongValue;
            }
            txtKeyType.ValidateValue();
            if (_isSoftwareKey != null)
            {
                // Same nullable test as above, reusing the locals, so it appends " Software" only
                // when _isSoftwareKey is true.
                ValidatedControl validatedControl = txtLicenseType;
                string caption = validatedControl.Caption;
                isNetworkKey = _isSoftwareKey;
                value = true;
                validatedControl.Caption = caption + ((isNetworkKey.GetValueOrDefault() == value & isNetworkKey != null) ? " Software" : " Hardware");
            }
            else
            {
                txtLicenseType.Caption += " ####";
            }
            txtLicenseType.ValidateValue();
        }

        /// <summary>
        /// Status-bar button that only refreshes the license, without the password prompt or the
        /// setup launch.
        /// </summary>
        private void btnUpdateLicense_ItemClick(object sender, ItemClickEventArgs e)
        {
            ExternMethods.UpdateLicense();
        }



        #endregion Event Handler  

        #region Dispose

        /// <summary>
        /// Disposes the designer components container along with the form when disposing is true.
        /// </summary>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormInfo));
            SuperToolTip superToolTip1 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem1 = new ToolTipTitleItem();
            ToolTipItem toolTipItem1 = new ToolTipItem();
            ButtonImageOptions buttonImageOptions1 = new ButtonImageOptions();
            this.grControl = new DevExpress.XtraGrid.GridControl();
            this.grView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colPlatform = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colApplication = new DevExpress.XtraGrid.Columns.GridColumn();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.btnUpdateLicense = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItemSerialNumber = new DevExpress.XtraBars.BarButtonItem();
            this.repositoryItemImageEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.grpInfoKey = new DevExpress.XtraEditors.GroupControl();
            this.txtLicenseType = new QsControlPanel.Controls.ValidatedControl();
            this.txtKeyType = new QsControlPanel.Controls.ValidatedControl();
            this.txtCodeKey = new QsControlPanel.Controls.ValidatedControl();
            this.splitContainer = new DevExpress.XtraEditors.SplitContainerControl();
            this.barEditItem1 = new DevExpress.XtraBars.BarEditItem();
            ((System.ComponentModel.ISupportInitialize)(this.grControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpInfoKey)).BeginInit();
            this.grpInfoKey.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer.Panel1)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer.Panel2)).BeginInit();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // grControl
            // 
            this.grControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grControl.Location = new System.Drawing.Point(2, 2);
            this.grControl.MainView = this.grView;
            this.grControl.Name = "grControl";
            this.grControl.Size = new System.Drawing.Size(279, 269);
            this.grControl.TabIndex = 0;
            this.grControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grView});
            // 
            // grView
            // 
            this.grView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.grView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colPlatform,
            this.colApplication});
            this.grView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.grView.GridControl = this.grControl;
            this.grView.GroupCount = 1;
            this.grView.GroupFormat = "[#image]{1} {2}";
            this.grView.Name = "grView";
            this.grView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.grView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.grView.OptionsView.AnimationType = DevExpress.XtraGrid.Views.Base.GridAnimationType.AnimateAllContent;
            this.grView.OptionsView.ShowGroupPanel = false;
            this.grView.OptionsView.ShowIndicator = false;
            this.grView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colPlatform, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.grView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.grView_CustomUnboundColumnData);
            // 
            // colPlatform
            // 
            this.colPlatform.Caption = "Piattaforma";
            this.colPlatform.FieldName = "colPlatform";
            this.colPlatform.Name = "colPlatform";
            this.colPlatform.OptionsColumn.AllowEdit = false;
            this.colPlatform.OptionsColumn.AllowMove = false;
            this.colPlatform.OptionsColumn.ReadOnly = true;
            this.colPlatform.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.colPlatform.Visible = true;
            this.colPlatform.VisibleIndex = 0;
            this.colPlatform.Width = 270;
            // 
            // colApplication
            // 
            this.colApplication.Caption = "Applicazione";
            this.colApplication.FieldName = "colApplication";
            this.colApplication.Name = "colApplication";
            this.colApplication.OptionsColumn.AllowEdit = false;
            this.colApplication.OptionsColumn.AllowMove = false;
            this.colApplication.OptionsColumn.ReadOnly = true;
            this.colApplication.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.colApplication.Visible = true;
            this.colApplication.VisibleIndex = 0;
            this.colApplication.Width = 276;
            // 
            // barManager1
            // 
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.AllowShowToolbarsPopup = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar3});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemSerialNumber,
            this.btnUpdateLicense});
            this.barManager1.MaxItemId = 7;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageEdit1,
            this.repositoryItemPictureEdit1});
            this.barManager1.StatusBar = this.bar3;
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnUpdateLicense)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.AutoPopupMode = DevExpress.XtraBars.BarAutoPopupMode.Hidden;
            this.bar3.OptionsBar.DisableClose = true;
            this.bar3.OptionsBar.DisableCustomization = true;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.MinHeight = -1;
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.Text = "Status bar";
            // 
            // btnUpdateLicense
            // 
            this.btnUpdateLicense.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnUpdateLicense.Caption = "barButtonItem1";
            this.btnUpdateLicense.Id = 4;
            this.btnUpdateLicense.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnUpdateLicense.ImageOptions.Image")));
            this.btnUpdateLicense.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnUpdateLicense.ImageOptions.LargeImage")));
            this.btnUpdateLicense.Name = "btnUpdateLicense";
            toolTipTitleItem1.Text = "Aggiorna Licenza";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = resources.GetString("toolTipItem1.Text");
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.btnUpdateLicense.SuperTip = superToolTip1;
            this.btnUpdateLicense.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnUpdateLicense_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(611, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 273);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(611, 26);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 273);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(611, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 273);
            // 
            // barButtonItemSerialNumber
            // 
            this.barButtonItemSerialNumber.Caption = "Serial Number";
            this.barButtonItemSerialNumber.Id = 1;
            this.barButtonItemSerialNumber.Name = "barButtonItemSerialNumber";
            // 
            // repositoryItemImageEdit1
            // 
            this.repositoryItemImageEdit1.AutoHeight = false;
            this.repositoryItemImageEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageEdit1.Name = "repositoryItemImageEdit1";
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.AllowFocused = false;
            this.repositoryItemPictureEdit1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // grpInfoKey
            // 
            this.grpInfoKey.CaptionImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("grpInfoKey.CaptionImageOptions.Image")));
            this.grpInfoKey.CaptionImageOptions.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.grpInfoKey.Controls.Add(this.txtLicenseType);
            this.grpInfoKey.Controls.Add(this.txtKeyType);
            this.grpInfoKey.Controls.Add(this.txtCodeKey);
            buttonImageOptions1.Image = global::QsControlPanel.Properties.Resources.bouser_16x16;
            this.grpInfoKey.CustomHeaderButtons.AddRange(new DevExpress.XtraEditors.ButtonPanel.IBaseButton[] {
            new DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton("LicMan", false, buttonImageOptions1, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Cambio Licenza (HW/SW)", -1, true, null, true, false, true, null, -1)});
            this.grpInfoKey.CustomHeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.AfterText;
            this.grpInfoKey.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpInfoKey.Location = new System.Drawing.Point(2, 2);
            this.grpInfoKey.Name = "grpInfoKey";
            this.grpInfoKey.Size = new System.Drawing.Size(314, 269);
            this.grpInfoKey.TabIndex = 14;
            this.grpInfoKey.Text = "Chiave";
            this.grpInfoKey.CustomButtonClick += new DevExpress.XtraBars.Docking2010.BaseButtonEventHandler(this.grpInfoKey_CustomButtonClick);
            // 
            // txtLicenseType
            // 
            this.txtLicenseType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLicenseType.Caption = "Tipo di Licenza:";
            this.txtLicenseType.Location = new System.Drawing.Point(12, 82);
            this.txtLicenseType.Name = "txtLicenseType";
            this.txtLicenseType.Size = new System.Drawing.Size(297, 16);
            this.txtLicenseType.TabIndex = 8;
            // 
            // txtKeyType
            // 
            this.txtKeyType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKeyType.Caption = "Tipo di Chiave:";
            this.txtKeyType.Location = new System.Drawing.Point(12, 60);
            this.txtKeyType.Name = "txtKeyType";
            this.txtKeyType.Size = new System.Drawing.Size(297, 16);
            this.txtKeyType.TabIndex = 7;
            // 
            // txtCodeKey
            // 
            this.txtCodeKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCodeKey.Caption = "Chiave:";
            this.txtCodeKey.Location = new System.Drawing.Point(12, 38);
            this.txtCodeKey.Name = "txtCodeKey";
            this.txtCodeKey.Size = new System.Drawing.Size(297, 16);
            this.txtCodeKey.TabIndex = 6;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.grControl);
            this.splitContainer.Panel1.Padding = new System.Windows.Forms.Padding(2);
            this.splitContainer.Panel1.Text = "Panel1";
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.grpInfoKey);
            this.splitContainer.Panel2.Padding = new System.Windows.Forms.Padding(2);
            this.splitContainer.Panel2.Text = "Panel2";
            this.splitContainer.Size = new System.Drawing.Size(611, 273);
            this.splitContainer.SplitterPosition = 318;
            this.splitContainer.TabIndex = 19;
            this.splitContainer.Text = "splitContainerControl1";
            // 
            // barEditItem1
            // 
            this.barEditItem1.CanOpenEdit = false;
            this.barEditItem1.Edit = this.repositoryItemPictureEdit1;
            this.barEditItem1.EditHeight = 32;
            this.barEditItem1.EditWidth = 32;
            this.barEditItem1.Id = 6;
            this.barEditItem1.Name = "barEditItem1";
            this.barEditItem1.UseEditorPadding = false;
            // 
            // FormInfo
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.ClientSize = new System.Drawing.Size(611, 299);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(613, 312);
            this.Name = "FormInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Informazioni di Sistema";
            this.Load += new System.EventHandler(this.FormInfo_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpInfoKey)).EndInit();
            this.grpInfoKey.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer.Panel1)).EndInit();
            this.splitContainer.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer.Panel2)).EndInit();
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Host control for the grid; its data comes from _applicationList through DataSource.
        /// </summary>
        private GridControl grControl;
        /// <summary>
        /// Grouped and sorted ascending by colPlatform; its CustomUnboundColumnData event is wired
        /// to the handler that computes both column values.
        /// </summary>
        private GridView grView;
        private BarManager barManager1;
        private Bar bar3;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem barButtonItemSerialNumber;
        /// <summary>
        /// Unbound column whose FieldName is checked in grView_CustomUnboundColumnData; renaming
        /// the FieldName without updating the handler leaves it blank.
        /// </summary>
        private GridColumn colPlatform;
        /// <summary>
        /// Unbound column holding the last folder name of each row's path.
        /// </summary>
        private GridColumn colApplication;
        /// <summary>
        /// Group box holding the three key labels; its header button named LicMan raises
        /// grpInfoKey_CustomButtonClick.
        /// </summary>
        private GroupControl grpInfoKey;
        private SplitContainerControl splitContainer;
        /// <summary>
        /// Label that shows the CodeKey value; txtKeyType and txtLicenseType below show the key
        /// type and the license type.
        /// </summary>
        private ValidatedControl txtCodeKey;
        private ValidatedControl txtLicenseType;
        private ValidatedControl txtKeyType;
        private IContainer components;
        /// <summary>
        /// Status-bar button wired to btnUpdateLicense_ItemClick.
        /// </summary>
        private BarButtonItem btnUpdateLicense;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageEdit repositoryItemImageEdit1;
        private DevExpress.XtraBars.BarEditItem barEditItem1;
        #endregion


    }
}
