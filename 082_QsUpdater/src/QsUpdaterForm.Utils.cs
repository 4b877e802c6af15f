/*
 * Support code for the updater window: folder pickers and clear buttons for the download and
 * repository folders, reading and writing appSettings, keeping the window bounds in the current
 * user's registry, and the hotfix pipeline. HotfixListToDownload fills _htfToDwnl,
 * DownloadAllHotfixes fetches each pending installer and stores its local path in FileToInstall,
 * EnsureInvolvedProcessesAreClosed asks the user to close conflicting programs, InstallHotfixes
 * runs the downloaded installers silently, and RemoveTemporaryFiles deletes them. These methods
 * share the per-item flags Downloading, Downloaded, Installing, Installed and Error, which the
 * grid shows, and the counter field, which both loops advance for background-worker progress. Grid
 * refreshes go through BeginInvoke and message boxes through Invoke, so these methods can run off
 * the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using System.Configuration;
using DevExpress.XtraBars;
using System.Diagnostics;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using XDMessaging;
using Newtonsoft.Json;
using System.IO.Compression;
using System.Linq;
using DevExpress.Utils;
using UpdateHotfixService;

namespace QsUpdater
{
    public partial class QsUpdaterForm : XtraForm
    {
        #region Events
        private void btnUpdateRep_EditValueChanged(object sender, EventArgs e)
        {
            // Forces a trailing backslash, so "C:\Repo" becomes "C:\Repo\"; repository paths are
            // later joined to app names by plain string concatenation. A text that already ends in
            // a backslash is left as it is, so assigning it again changes nothing.
            btnUpdateRep.Text = btnUpdateRep.Text.EndsWith(@"\") ? btnUpdateRep.Text : btnUpdateRep.Text + @"\";
            // The field holds the expanded path used for file access, while the setting keeps the
            // raw text, so variables such as %temp% stay unexpanded in the config file.
            _updateRepository = Environment.ExpandEnvironmentVariables(btnUpdateRep.Text);
            // SetSetting does nothing while _disableSaveConfigProperties is set, so this
            // write-back is suppressed while Initialize fills the control from the config.
            SetSetting("UpdateRepository", btnUpdateRep.Text);
        }
        private void btnHotFixRep_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // SelectFolder returns the chosen path with a trailing backslash, or null when the
            // dialog is cancelled, in which case the box keeps its text.
            string folder = SelectFolder();
            if (folder != null)
                btnHotFixRep.Text = folder;
        }
        private void btnUpdateRep_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            string folder = SelectFolder();
            if (folder != null)
                btnUpdateRep.Text = folder;
        }
        private void buttonEdit3_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Despite its name, this handler fills the local update download folder box.
            string folder = SelectFolder();
            if (folder != null)
                btnUpdateUser.Text = folder;
        }
        private void btnHotfixUser_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            string folder = SelectFolder();
            if (folder != null)
                btnHotfixUser.Text = folder;
        }
        private void btnClearUpdateLocal_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Directory.Delete throws on a missing folder, so the existence check comes first; the
            // true flag removes every file and subfolder.
            if (Directory.Exists(_updateDownloadPath))
            {
                Directory.Delete(_updateDownloadPath, true);
            }
            // After clearing, RunSilent is called with the same (false, true) pair that the local
            // hotfix clear uses.
            RunSilent(false, true);
        }
        private void btnClearHotfixLocal_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (Directory.Exists(_hotfixDownloadPath))
            {
                Directory.Delete(_hotfixDownloadPath, true);
            }
            RunSilent(false, true);
        }
        private void btnClearUpdateServer_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The server folders can be cleared only while the server page is enabled; otherwise
            // the click does nothing.
            if (_enableServer)
            {
                if (Directory.Exists(_updateRepository))
                {
                    Directory.Delete(_updateRepository, true);
                }
                // The server clears pass (true, false) to RunSilent, the reverse of the local
                // clears.
                RunSilent(true, false);
            }
        }
        private void btnClearHotfixServer_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_enableServer)
            {
                if (Directory.Exists(_hotfixRepository))
                {
                    Directory.Delete(_hotfixRepository, true);
                }
                RunSilent(true, false);
            }
        }

        #endregion

        #region Security
        /// <summary>
        /// DES uses sKey's ASCII bytes as both key and IV, so sKey must give exactly 8 bytes, the
        /// DES key and block size; other lengths make the Key setter throw. The result is Base64
        /// text that can be stored in appSettings.
        /// </summary>
        public string EncryptString(string data, string sKey)
        {
            MemoryStream memStream = new MemoryStream();
            DESCryptoServiceProvider desCrypto = new DESCryptoServiceProvider();
            desCrypto.Key = Encoding.ASCII.GetBytes(sKey);
            desCrypto.IV = Encoding.ASCII.GetBytes(sKey);
            ICryptoTransform cryptoTransform = desCrypto.CreateEncryptor();
            CryptoStream cryptStream = new CryptoStream(memStream, cryptoTransform, CryptoStreamMode.Write);
            StreamWriter streamWriter = new StreamWriter(cryptStream);
            // WriteLine appends a line break to the plaintext; DecryptString reads back with
            // ReadLine, which drops it, so the two methods must stay paired.
            streamWriter.WriteLine(data);
            // Closing the writer flushes through the crypto stream, which writes the final padded
            // block; ToArray still works after the memory stream is closed.
            streamWriter.Close();
            cryptStream.Close();
            return Convert.ToBase64String(memStream.ToArray());
        }
        public string DecryptString(string data, string sKey)
        {
            // Null or empty input returns an empty string instead of failing in the Base64
            // decoder.
            if (string.IsNullOrEmpty(data))
                return "";
            DESCryptoServiceProvider desCrypto = new DESCryptoServiceProvider();
            desCrypto.Key = Encoding.ASCII.GetBytes(sKey);
            desCrypto.IV = Encoding.ASCII.GetBytes(sKey);
            // Text that isn't Base64 throws FormatException here, and a wrong key usually throws
            // during the read because of bad padding.
            MemoryStream memStream = new MemoryStream(Convert.FromBase64String(data));
            CryptoStream cryptStream = new CryptoStream(memStream, desCrypto.CreateDecryptor(), CryptoStreamMode.Read);
            StreamReader streamReader = new StreamReader(cryptStream);
            // Only the first line is returned, so data containing line breaks does not survive a
            // round trip.
            string retData = streamReader.ReadLine();
            streamReader.Close();
            cryptStream.Close();
            memStream.Close();
            return retData;
        }

        #endregion

        #region UTILS

        /// <summary>
        /// Fills the conflict map, loads every setting into the controls and fields, and checks
        /// that client-server mode has both repositories. Calling it twice would throw, because
        /// Dictionary.Add rejects duplicate keys.
        /// </summary>
        private void Initialize()
        {
            // Keys are lowercase app names, matched later against AppName.ToLower(); values are
            // process image names without extension. An empty list, as for dednetfileserver,
            // blocks nothing.
            _conflictualProcesses.Add("top", new List<string> { "qsstart", "lua" });
            _conflictualProcesses.Add("dednetfileserver", new List<string>());
            _conflictualProcesses.Add("qstopdwgviewer", new List<string> { "QsTopDwgViewer" });
            _conflictualProcesses.Add("handshake", new List<string> { "HandShakeConsole" });
            _conflictualProcesses.Add("qsmechinv", new List<string> { "inventor", "SLDWORKS", "edge" });
            _conflictualProcesses.Add("dedoffice", new List<string> { "Winword", "Excel", "OUTLOOK", "PowerPnt" });
            _conflictualProcesses.Add("ded", new List<string> { "DedWin", "DedView", "DedManager", "DbVersion", "QsTopDwgViewer", "QsPlot" });
            _conflictualProcesses.Add("qsplot", new List<string> { "QsPlot" });
            _conflictualProcesses.Add("common", new List<string> { "InvApprNetServer", "lua" });
            _conflictualProcesses.Add("configuratore", new List<string> { "QsCfgAuthor", "QsCfgUser", "QsCfgDataSourceWizard" });
            // Any exception in this block stops loading at that point and is swallowed, so later
            // settings keep their previous values; a password that fails to decrypt has this
            // effect.
            try
            {
                // Setting btnUpdateRep.Text below fires its EditValueChanged handler, which would
                // otherwise save the value straight back to the config.
                _disableSaveConfigProperties = true;
                // The download site and web services: a setting may point them at another server.
                _hotfixrep = ConfigurationManager.AppSettings["HotfixSite"] ?? _hotfixrep;
                _updaterep = ConfigurationManager.AppSettings["UpdateSite"] ?? _updaterep;
                _webServicesHotfix = ConfigurationManager.AppSettings["WebServicesHotfix"] ?? _webServicesHotfix;
                _webServicesUpdate = ConfigurationManager.AppSettings["WebServicesUpdate"] ?? _webServicesUpdate;
                // Each chained assignment sets both the field and its text box; a missing key
                // gives null.
                _proxyAddress = txtProxy.Text = ConfigurationManager.AppSettings["Proxy"];
                _username = txtUserProxy.Text = ConfigurationManager.AppSettings["UserName"];
                string encryptedPassword = ConfigurationManager.AppSettings["Password"];
                // The proxy password is stored encrypted and is decrypted with the fixed key; an
                // empty or missing value becomes an empty password.
                _password = txtPasswordProxy.Text = !string.IsNullOrEmpty(encryptedPassword) ? DecryptString(encryptedPassword, "CHANGEME") : "";
                string updateDownloadPath = ConfigurationManager.AppSettings["UpdateDownLoadPath"];
                if (string.IsNullOrEmpty(updateDownloadPath))
                    updateDownloadPath = Path.Combine("%temp%", "Update");
                string hotfixDownloadPath = ConfigurationManager.AppSettings["HotfixDownLoadPath"];
                if (string.IsNullOrEmpty(hotfixDownloadPath))
                    hotfixDownloadPath = Path.Combine("%temp%", "Hotfix");
                btnUpdateUser.Text = updateDownloadPath;
                btnHotfixUser.Text = hotfixDownloadPath;
                _updateDownloadPath = Environment.ExpandEnvironmentVariables(btnUpdateUser.Text);
                _hotfixDownloadPath = Environment.ExpandEnvironmentVariables(btnHotfixUser.Text);
                // Only the exact string "1" turns client-server mode on; anything else, including
                // a missing key, leaves it off.
                _clientServer = tsModality.IsOn = ConfigurationManager.AppSettings["ClientServer"] == "1";
                string timeout = ConfigurationManager.AppSettings["TimeOut"];
                // TryParse sets _timeout to 0 on bad text, so "abc" ends as 0 and takes the
                // default below: 1200000 ms, twenty minutes, used as the HTTP request timeout.
                if (!string.IsNullOrEmpty(timeout))
                    int.TryParse(timeout, out _timeout);
                if (_timeout == 0)
                    _timeout = 1200000;
                btnTimeout.Text = _timeout.ToString();
                btnHotFixRep.Text = ConfigurationManager.AppSettings["HotfixRepository"];
                // Repository paths are kept raw in the boxes and expanded in the fields, the same
                // split as the download paths.
                _hotfixRepository = Environment.ExpandEnvironmentVariables(btnHotFixRep.Text);
                btnUpdateRep.Text = ConfigurationManager.AppSettings["UpdateRepository"];
                _updateRepository = Environment.ExpandEnvironmentVariables(btnUpdateRep.Text);
                _enableServer = tsEnableServerPage.IsOn = ConfigurationManager.AppSettings["EnableServer"] == "1";
                // The server switch can be used only in client-server mode, though its saved state
                // is loaded either way.
                tsEnableServerPage.Enabled = _clientServer;
                string language = string.Empty;
                try
                {
                    language = ConfigurationManager.AppSettings["Language"];
                }
                catch { }
                // A missing language or "it-IT" is normalised to "it"; other values are shown
                // unchanged.
                if (string.IsNullOrEmpty(language) || language == "it-IT")
                    language = "it";
                cmbLanguage.Text = language;
            }
            catch { }
            finally
            {
                // Runs even when loading failed, so later user edits are saved again.
                _disableSaveConfigProperties = false;
            }
            // Client-server mode copies hotfixes and updates from these folders, so both must be
            // set; otherwise the user is told which settings are missing and the window closes.
            if (_clientServer)
            {
                if (string.IsNullOrEmpty(_hotfixRepository) || string.IsNullOrEmpty(_updateRepository))
                {
                    XtraMessageBox.Show(this, string.Format(Properties.Resources.Specificarelevariabili0e1, "HotfixRepository", "UpdateRepository"), "Bravebex Informatica");
                    this.Close();
                }
            }
            // With the server disabled, the server tab stays visible but cannot be selected.
            if (!_enableServer)
                tabserver.PageEnabled = false;
        }
        /// <summary>
        /// The trailing backslash lets callers append subfolders by plain concatenation, as
        /// DownloadAllHotfixes does with the repository path.
        /// </summary>
        private string SelectFolder()
        {
            FolderBrowserDialog fb = new FolderBrowserDialog();
            if (fb.ShowDialog(this) == DialogResult.OK)
                return fb.SelectedPath + @"\";
            return null;
        }
        protected RegistryKey MakeRegistryKey()
        {
            // CreateSubKey opens the key if it exists and creates it otherwise, so saving works on
            // first run.
            return Microsoft.Win32.Registry.CurrentUser.CreateSubKey(QsUpdaterForm._regApp);
        }
        protected void SaveSizeAndPosition()
        {
            // Skipped in the designer so that design-time sizing writes nothing to the registry.
            if (this.DesignMode)
                return;
            RegistryKey reg = MakeRegistryKey();
            if (reg == null)
                return;
            // A minimized state is never saved, so the next start restores the last normal or
            // maximized state.
            if (this.WindowState != FormWindowState.Minimized)
                reg.SetValue("State", (int)this.WindowState);
            // Bounds are saved only in the normal state, so a maximized window keeps the bounds
            // last saved while it was normal.
            if (this.WindowState != FormWindowState.Normal)
                return;
            reg.SetValue("Width", this.Size.Width);
            reg.SetValue("Height", this.Size.Height);
            reg.SetValue("X", this.Location.X);
            reg.SetValue("Y", this.Location.Y);
        }

        /// <summary>
        /// Adds the key if the exe config lacks it, otherwise overwrites it, then saves and
        /// refreshes the section so later AppSettings reads see the new value.
        /// </summary>
        private void SetSetting(string key, string value)
        {
            if(_disableSaveConfigProperties)
                return;
            System.Configuration.Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            List<string> keys = new List<string>(configuration.AppSettings.Settings.AllKeys);
            if (keys.Contains(key) == false)
                configuration.AppSettings.Settings.Add(key, value);
            else
                configuration.AppSettings.Settings[key].Value = value;
            configuration.Save();
            ConfigurationManager.RefreshSection("appSettings");
        }

        /// <summary>
        /// Every stored value falls back to the form's current one, and a missing state reads as 0,
        /// which is FormWindowState.Normal.
        /// </summary>
        protected void LoadSizeAndPosition()
        {
            if (this.DesignMode)
                return;
            RegistryKey reg = MakeRegistryKey();
            if (reg == null)
                return;
            System.Windows.Forms.FormWindowState state = (FormWindowState)((int)reg.GetValue("State", 0));
            Size size = new Size();
            size.Width = (int)reg.GetValue("Width", this.Size.Width);
            size.Height = (int)reg.GetValue("Height", this.Size.Height);
            Point location = new Point();
            location.X = (int)reg.GetValue("X", this.Location.X);
            location.Y = (int)reg.GetValue("Y", this.Location.Y);
            // A maximized window needs no stored size or position; a minimized state can't occur
            // because it is never saved.
            if (state == System.Windows.Forms.FormWindowState.Maximized)
            {
                this.WindowState = state;
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
                this.Size = size;
                this.Location = location;
                // (0,0) is also what an unsaved position usually becomes, so unless the form is
                // set to center, Windows chooses the position; otherwise Manual makes the restored
                // Location take effect.
                if (this.Location.X == 0 &&
                    this.Location.Y == 0 &&
                    this.StartPosition != FormStartPosition.CenterParent &&
                    this.StartPosition != FormStartPosition.CenterScreen)
                    this.StartPosition = FormStartPosition.WindowsDefaultLocation;
                else
                    this.StartPosition = FormStartPosition.Manual;
            }
        }
        /// <summary>
        /// Returns false only for an HTTP protocol error whose status is something other than 404
        /// Not Found. A 404, a non-protocol web error, a missing response, or an exception that
        /// isn't a WebException (which fails inside the try) all return true.
        /// </summary>
        public static bool CheckWebFileExist(Exception ex)
        {
            try
            {
                WebException webEx = ex as WebException;
                if (webEx.Status == WebExceptionStatus.ProtocolError)
                {
                    HttpWebResponse response = webEx.Response as HttpWebResponse;

                    return response.StatusCode == HttpStatusCode.NotFound;
                }
            }
            catch { }
            return true;
        }
        private List<object> GetAllHklmSubKeys(string rootName)
        {
            List<object> retVal = new List<object>();
            // OpenSubKey returns null when the key is absent, so a missing root ends in an
            // exception from GetSubKeyNames rather than an empty list.
            System.Collections.IEnumerator keysEnum = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(rootName).GetSubKeyNames().GetEnumerator();
            while (keysEnum.MoveNext())
                retVal.Add(keysEnum.Current);
            return retVal;
        }
        /// <summary>
        /// Image names are given without extension, as GetProcessesByName expects. For "lua", a
        /// process counts only if its executable lies under a QS folder in Common Files (64-bit or
        /// x86), so other lua processes don't block installation.
        /// </summary>
        private bool IsAppRunning(string imagename)
        {
            Process[] procs = Process.GetProcessesByName(imagename);
            if ((imagename.Equals("lua", StringComparison.InvariantCultureIgnoreCase))
                && procs.Length > 0)
            {
                foreach (Process p in procs)
                {
                    string fileName;
                    fileName = p.MainModule.FileName;
                    if (fileName.StartsWithInvariantCultureIgnoreCase(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "QS"))
                        || fileName.StartsWithInvariantCultureIgnoreCase(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86), "QS")))
                        return true;
                }
                return false;
            }
            return procs.Length > 0;
        }
        private void InstallHotfixes()
        {
            // Progress is reported for every item, even skipped ones, and counter carries on from
            // where the download loop left it, so both loops share one progress scale.
            for (int i = 0; i < _htfToDwnl.Count; i++)
            {
                backgroundWorkerDownload.ReportProgress(counter); counter++;
                // Only items whose installer was fetched and that are not yet installed are run;
                // failed downloads never set Downloaded and are skipped.
                if (!_htfToDwnl[i].Installed && _htfToDwnl[i].Downloaded)
                {
                    HtfToDwnl item = _htfToDwnl[i];
                    try
                    {
                        item.Installing = true;
                        // The Installing flag is shown in the grid, and the refresh is posted to
                        // the UI thread because this loop does not run on it.
                        gridView1.GridControl.BeginInvoke((MethodInvoker)delegate { gridView1.RefreshData(); });

                        // The installer is run silently, without reboot or message boxes, into the
                        // installation's own folder, and the loop waits for it, so installers run
                        // one at a time.
                        Process p = Process.Start(item.FileToInstall, "/VERYSILENT /NORESTART /SUPPRESSMSGBOXES /DIR=\"" + item.AppPath + "\"");
                        p.WaitForExit();
                        item.Installed = true;
                        // Clearing Downloaded marks the file as used; the item then counts as
                        // installed at version Hvd.
                        item.Downloaded = false;
                        item.HotfixVer = item.Hvd;
                    }
                    finally
                    {
                        // The finally clears Installing even when starting the installer throws;
                        // that exception still ends the whole loop.
                        item.Installing = false;
                        gridView1.GridControl.BeginInvoke((MethodInvoker)delegate { gridView1.RefreshData(); });
                    }
                }
            }
        }
        /// <summary>
        /// Deletes the installer of each item. Failed or already installed items have an empty or
        /// stale FileToInstall, which File.Exists filters out, and several items may point at the
        /// same file, deleted once. Delete errors, such as a locked file, are ignored.
        /// </summary>
        private void RemoveTemporaryFiles()
        {
            for (int i = 0; i < _htfToDwnl.Count; i++)
            {
                HtfToDwnl item = _htfToDwnl[i];
                if (File.Exists(item.FileToInstall))
                {
                    try
                    {
                        File.Delete(item.FileToInstall);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Matches the XtraMessageBox.Show overload used below, so the call can be passed to
        /// Control.Invoke and shown on the UI thread.
        /// </summary>
        private delegate DialogResult ShowMessageBoxHandler(IWin32Window owner, string text, string caption, MessageBoxButtons buttons);
        /// <summary>
        /// Returns true once no conflicting process is running for any pending item, or for every
        /// item when checkAlsoAlreadyInstalled is set. For each running process it shows
        /// Retry/Cancel until the process is gone; Cancel returns false at once.
        /// </summary>
        private bool EnsureInvolvedProcessesAreClosed(bool checkAlsoAlreadyInstalled = false)
        {
            for (int i = 0; i < _htfToDwnl.Count; i++)
            {
                if (checkAlsoAlreadyInstalled || !_htfToDwnl[i].Installed)
                {
                    // The indexer throws KeyNotFoundException for an app name not registered in
                    // Initialize; the null check covers only a null list.
                    var procs = _conflictualProcesses[_htfToDwnl[i].AppName.ToLower()];
                    if (procs != null)
                    {
                        string message = string.Empty;
                        for (int ind2 = 0; ind2 < procs.Count; ind2++)
                        {
                            string imagename = procs[ind2];
                            // The message names the program to close. Image names with no case of
                            // their own, such as QsTopDwgViewer or QsPlot, get the generic
                            // close-all message.
                            if (imagename.Equals("qsstart", StringComparison.InvariantCultureIgnoreCase))
                            {
                                message = Properties.Resources.ChiudetesessioneCAD2Dprimadiproseguireconinstallazione;
                            }
                            else if (imagename.Equals("inventor", StringComparison.InvariantCultureIgnoreCase))
                            {
                                message = Properties.Resources.ChiudetesessioneInventorprimadiproseguireconinstallazione;
                            }
                            else if (imagename.Equals("SLDWORKS", StringComparison.InvariantCultureIgnoreCase))
                            {
                                message = Properties.Resources.ChiudetesessioneSolidworksprimadiproseguireconinstallazione;
                            }
                            else if (imagename.Equals("edge", StringComparison.InvariantCultureIgnoreCase))
                            {
                                message = Properties.Resources.ChiudetesessioneSolidEdgeprimadiproseguireconinstallazione;
                            }
                            else if (imagename.Equals("DedWin", StringComparison.InvariantCultureIgnoreCase))
                            {
                                message = Properties.Resources.ChiudetesessioneDedWinprimadiproseguireconinstallazione;
                            }
                            else if (imagename.Equals("DedView", StringComparison.InvariantCultureIgnoreCase))
                            {
                                message = Properties.Resources.ChiudetesessioneDedViewprimadiproseguireconinstallazione;
                            }
                            else if (imagename.Equals("DedManager", StringComparison.InvariantCultureIgnoreCase))
                            {
                                message = Properties.Resources.ChiudetesessioneDedManagerprimadiproseguireconinstallazione;
                            }
                            else if (imagename.Equals("DbVersion", StringComparison.InvariantCultureIgnoreCase))
                            {
                                message = Properties.Resources.ChiudetesessioneDbVersionprimadiproseguireconinstallazione;
                            }
                            else if (imagename.Equals("Winword", StringComparison.InvariantCultureIgnoreCase))
                            {
                                message = Properties.Resources.ChiudetesessioneWordprimadiproseguireconinstallazione;
                            }
                            else if (imagename.Equals("Excel", StringComparison.InvariantCultureIgnoreCase))
                            {
                                message = Properties.Resources.ChiudetesessioneExcelprimadiproseguireconinstallazione;
                            }
                            else if (imagename.Equals("OUTLOOK", StringComparison.InvariantCultureIgnoreCase))
                            {
                                message = Properties.Resources.ChiudetesessioneOutlookprimadiproseguireconinstallazione;
                            }
                            else if (imagename.Equals("PowerPnt", StringComparison.InvariantCultureIgnoreCase))
                            {
                                message = Properties.Resources.ChiudetesessionePowerPointprimadiproseguireconinstallazione;
                            }
                            else if (imagename.Equals("InvApprNetServer", StringComparison.InvariantCultureIgnoreCase))
                            {
                                message = Properties.Resources.ChiudetesessioneInvApprNetServerprimadiproseguireconinstallazione;
                            }
                            else if (imagename.Equals("QsCfgAuthor", StringComparison.InvariantCultureIgnoreCase))
                            {
                                message = Properties.Resources.ChiudetesessioneConfiguratoreAutoreprimadiproseguireconinstallazione;
                            }
                            else if (imagename.Equals("QsCfgUser", StringComparison.InvariantCultureIgnoreCase))
                            {
                                message = Properties.Resources.ChiudetesessioneConfiguratoreUtenteprimadiproseguireconinstallazione;
                            }
                            else if (imagename.Equals("QsCfgDataSourceWizard", StringComparison.InvariantCultureIgnoreCase))
                            {
                                message = Properties.Resources.ChiudetesessioneConfiguratoreWizardprimadiproseguireconinstallazione;
                            }
                            else if (imagename.Equals("lua", StringComparison.InvariantCultureIgnoreCase))
                            {
                                message = Properties.Resources.ChiudetesessioneLuaprimadiproseguireconinstallazione;
                            }
                            else
                                message = Properties.Resources.ChiudetetuttiQsprimadiproseguireconinstallazione;

                            // Retry only re-checks: the loop repeats while the process exists, so
                            // the user must close it or cancel.
                            while (IsAppRunning(imagename))
                            {
                                DialogResult dr;
                                ShowMessageBoxHandler d = XtraMessageBox.Show;
                                dr = (DialogResult)this.Invoke(d, this, message, "Bravebex Informatica", MessageBoxButtons.RetryCancel);
                                if (dr == DialogResult.Cancel)
                                    return false;
                            }
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Tries the web-service URL first, if given: its response body is a version number written
        /// to localFilename as a one-line text file, with no installer fetched. If that route is
        /// skipped or fails, remoteFilename is downloaded directly. When both fail, the error goes
        /// into htf.Error, or is thrown when htf is null.
        /// </summary>
        private void DownloadFile(string remoteFilename, string remoteFilenameWebServices, string localFilename, HtfToDwnl htf)
        {
            bool result = false;
            string message = string.Empty;
            if (!string.IsNullOrEmpty(remoteFilenameWebServices))
            {
                try
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(remoteFilenameWebServices);
                    AuthenticationAndProxySettings(ref request);
                    request.Timeout = _timeout;
                    request.Method = "GET";
                    // The code treats a null result as no response. A non-OK status or an empty
                    // body leaves result false without setting a message, so the web-client
                    // fallback runs.
                    HttpWebResponse httpWebResponse = request.GetResponseNoException();
                    if (httpWebResponse != null && httpWebResponse.StatusCode == HttpStatusCode.OK)
                    {
                        using (StreamReader webStream = new StreamReader(httpWebResponse.GetResponseStream()))
                        {
                            string webData = webStream.ReadToEnd();
                            if (!string.IsNullOrEmpty(webData))
                            {
                                if (htf != null)
                                {
                                    // Hotfix numbers are padded to three digits and prefixed with
                                    // the app version, so a body of "7" becomes "HTX VER : " +
                                    // _appVer + ".007".
                                    webData = webData.PadLeft(3, '0');
                                    Directory.CreateDirectory(Path.GetDirectoryName(localFilename));
                                    using (StreamWriter sw = File.CreateText(localFilename))
                                    {
                                        sw.WriteLine("HTX VER : " + _appVer + "." + webData);
                                    }
                                }
                                else
                                {
                                    Directory.CreateDirectory(Path.GetDirectoryName(localFilename));
                                    using (StreamWriter sw = File.CreateText(localFilename))
                                    {
                                        sw.WriteLine("UPD VER : " + webData);
                                    }
                                }
                                result = true;
                            }
                        }
                    }
                }
                catch (Exception ex3)
                {
                    // Any failure on this route, including a malformed proxy address, keeps its
                    // message and falls through to the direct download.
                    message = ex3.Message;
                }
            }
            if (!result)
            {
                try
                {
                    // The client gets the same timeout, proxy, user name and password as the
                    // web-service request.
                    MyWebClient webclient = new MyWebClient();
                    webclient.Timeout(_timeout);
                    webclient.ProxyAddress(_proxyAddress);
                    webclient.User(_username);
                    webclient.Pwd(_password);

                    if (!Directory.Exists(Path.GetDirectoryName(localFilename)))
                        Directory.CreateDirectory(Path.GetDirectoryName(localFilename));

                    // A failure here overwrites any message from the web-service route, so the
                    // reported error is the last one.
                    webclient.DownloadFile(new Uri(remoteFilename), localFilename);
                    result = true;
                }
                catch (Exception ex)
                {
                    message = ex.Message;
                }
            }

            if (!result)
            {
                if (htf != null)
                {
                    htf.Error = message;
                }
                else
                {
                    // Without an item to hold the error, such as for update downloads, the caller
                    // must catch this exception.
                    throw new Exception(message);
                }
            }
        }
        /// <summary>
        /// Sets a proxy only when an address is configured, and attaches credentials only when both
        /// user name and password are non-empty; otherwise the request keeps its default proxy. A
        /// malformed address throws UriFormatException.
        /// </summary>
        private void AuthenticationAndProxySettings(ref HttpWebRequest request)
        {
            if (!string.IsNullOrEmpty(_proxyAddress))
            {
                WebProxy proxy = new WebProxy();
                proxy.Address = new Uri(_proxyAddress);
                if (!string.IsNullOrEmpty(_username) && !string.IsNullOrEmpty(_password))
                    proxy.Credentials = new NetworkCredential(_username, _password);
                request.Proxy = proxy;
            }
        }
        /// <summary>
        /// Does the same for a MyWebClient, assigning its Proxy property.
        /// </summary>
        private void AuthenticationAndProxySettings(ref MyWebClient webclient)
        {
            if (!string.IsNullOrEmpty(_proxyAddress))
            {
                WebProxy proxy = new WebProxy();
                proxy.Address = new Uri(_proxyAddress);
                if (!string.IsNullOrEmpty(_username) && !string.IsNullOrEmpty(_password))
                    proxy.Credentials = new NetworkCredential(_username, _password);
                webclient.Proxy = proxy;
            }
        }

        private void DownloadAllHotfixes()
        {
            // Maps "AppName\AppVer.Hvd" to the local installer, so several installations of the
            // same app and version fetch the installer once and share it.
            Dictionary<string, string> alreadyDownloaded = new Dictionary<string, string>();
            for (int ind = 0; ind < _htfToDwnl.Count; ++ind)
            {
                HtfToDwnl htf = _htfToDwnl[ind];
                string downloadedFile = string.Empty;

                // Installed items are skipped entirely, and their FileToInstall ends up empty.
                if (!alreadyDownloaded.ContainsKey(htf.AppName + "\\" + htf.AppVer + "." + htf.Hvd) && !htf.Installed)
                {
                    htf.Downloading = true;
                    gridView1.GridControl.BeginInvoke((MethodInvoker)delegate { gridView1.RefreshData(); });
                    if (_clientServer)
                    {
                        string hotfixName = string.Format("QsHotfix_{0}.{1}.exe",htf.AppVer, htf.Hvd);
                        // The repository path must end with a backslash; with repository R\, app
                        // ded, version 2020 and hotfix 005 the source is
                        // R\ded\2020\QsHotfix_2020.005.exe.
                        string remoteFile = string.Format("{0}{1}\\{2}\\{3}", _hotfixRepository, htf.AppName,htf.AppVer, hotfixName);
                        string localPath = Path.Combine(_hotfixDownloadPath, htf.AppName);
                        if (!Directory.Exists(localPath))
                            Directory.CreateDirectory(localPath);
                        downloadedFile = Path.Combine(localPath, Path.GetFileName(hotfixName));
                        try
                        {
                            // A copy failure is recorded on the item and handled by the success
                            // check below.
                            File.Copy(remoteFile, downloadedFile, true);
                        }catch (Exception)
                        {
                            htf.Error = String.Format(Properties.Resources.Errorecopiafileda0a1, remoteFile, downloadedFile);
                        }
                    }
                    else
                    {
                        string hotfixName = string.Format("QsHotfix_{0}.{1}.exe", htf.AppVer, htf.Hvd);
                        // The web route uses forward slashes and the HotfixSite base, which must
                        // likewise end with a separator.
                        string remoteFile = string.Format("{0}{1}/{2}/{3}", _hotfixrep, htf.AppName, htf.AppVer, hotfixName);
                        string localPath = Path.Combine(_hotfixDownloadPath, htf.AppName);
                        if (!Directory.Exists(localPath))
                            Directory.CreateDirectory(localPath);
                        downloadedFile = Path.Combine(localPath, Path.GetFileName(hotfixName));
                        // With a null web-service URL only the direct download runs, and errors
                        // land in htf.Error instead of being thrown.
                        DownloadFile(remoteFile, null, downloadedFile, htf);
                    }
                    // Success needs both the file on disk and no recorded error; an error left
                    // over from earlier also counts as failure.
                    if (File.Exists(downloadedFile) && string.IsNullOrEmpty(htf.Error))
                    {
                        htf.Downloading = false;
                        htf.Downloaded = true;
                        gridView1.GridControl.BeginInvoke((MethodInvoker)delegate { gridView1.RefreshData(); });
                        alreadyDownloaded[htf.AppName + "\\" + htf.AppVer + "." + htf.Hvd] = downloadedFile;
                    }
                    else
                    {
                        // A partial or failed file is removed so it cannot be installed later.
                        if (File.Exists(downloadedFile))
                            File.Delete(downloadedFile);
                        htf.Downloading = false;
                        htf.Error = Properties.Resources.Downloadhotfixfallito + htf.Error;
                        gridView1.GridControl.BeginInvoke((MethodInvoker)delegate { gridView1.RefreshData(); });
                        // continue skips the progress report and the FileToInstall assignment, so
                        // the item is left without an installer path and InstallHotfixes passes
                        // over it.
                        continue;
                    }
                }
                else if (!htf.Installed)
                {
                    // A repeat of a key already fetched rebuilds the same local path, so it points
                    // at the shared installer; Path.GetFileName leaves the bare name unchanged.
                    string hotfixName = string.Format("QsHotfix_{0}.{1}.exe", htf.AppVer, htf.Hvd);
                    downloadedFile= Path.Combine(Path.Combine(_hotfixDownloadPath, htf.AppName), Path.GetFileName(hotfixName));
                    htf.Downloading = false;
                    htf.Downloaded = true;
                    gridView1.GridControl.BeginInvoke((MethodInvoker)delegate { gridView1.RefreshData(); });
                }
                backgroundWorkerDownload.ReportProgress(counter); counter++;
                htf.FileToInstall = downloadedFile;
            }
        }

        /// <summary>
        /// Rebuilds _htfToDwnl from scratch, with one entry per installation for which
        /// GetHotfixToDownload returns a target hotfix. Progress counts apps from 1. An entry is
        /// created as installed when the local hotfix number is already at or above the target:
        /// local "005" and target "007" give 5 &gt;= 7, false, so it is pending.
        /// </summary>
        private void HotfixListToDownload()
        {
            _htfToDwnl = new List<HtfToDwnl>();
            var subkeys = GetAllHklmSubKeys(_regMainSubKeyName);

            for (int ind = 0; ind < _apps.Count; ind++)
            {
                backgroundWorkerCheck.ReportProgress(ind + 1);
                string appName = _apps[ind];
                List<string> regGuids = GetAppPaths(appName, subkeys);
                for (int i = 0; i < regGuids.Count; i++)
                {
                    HotFixInfo locHotfix = GetHotFixInfo(regGuids[i]);
                    string hotfixToDownload = GetHotfixToDownload(appName, locHotfix.AppVer, locHotfix.HotfixVer);
                    if (!string.IsNullOrEmpty(hotfixToDownload))
                    {
                        // Both versions go through int.Parse, so a non-numeric hotfix string
                        // throws and ends the whole scan.
                        _htfToDwnl.Add(new HtfToDwnl(appName, regGuids[i], locHotfix.AppVer, locHotfix.HotfixVer, hotfixToDownload,
                            int.Parse(locHotfix.HotfixVer) >= int.Parse(hotfixToDownload)));
                    }
                }

            }
        }
        /// <summary>
        /// The server variant checks one entry per app in the server repository, with an empty
        /// registry id, and reports to the server check worker; the installed test uses the same
        /// numeric comparison.
        /// </summary>
        private void HotfixListToDownloadServer()
        {
            _htfToDwnlServer = new List<HtfToDwnl>();

            for (int ind = 0; ind < _apps.Count; ind++)
            {
                backgroundWorkerCheckServer.ReportProgress(ind + 1);
                string appName = _apps[ind];
                HotFixInfo locHotfix = GetHotFixInfoOnServer(appName);
                string hotfixToDownload = GetHotfixToDownloadServer(appName, locHotfix.AppVer, locHotfix.HotfixVer);
                if (!string.IsNullOrEmpty(hotfixToDownload))
                {
                    _htfToDwnlServer.Add(new HtfToDwnl(appName, "", locHotfix.AppVer, locHotfix.HotfixVer, hotfixToDownload,
                        int.Parse(locHotfix.HotfixVer) >= int.Parse(hotfixToDownload)));
                }
            }
        }
        #endregion
    }
}
