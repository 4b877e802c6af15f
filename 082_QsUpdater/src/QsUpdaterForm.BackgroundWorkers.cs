/*
 * Runs the background work and completion handling for two panels: the client, with its hotfix
 * grid and the download and silent install of an application update, and the server repository,
 * which downloads updates and hotfixes into a shared folder. Each DoWork runs off the UI thread
 * and reports failure only by writing a message into _exception or _exceptionServer. The matching
 * RunWorkerCompleted handler reads that message on the UI thread to choose status text, icons and
 * button states. Completion handlers chain work: a finished install or server download restarts
 * the check workers so the panels reflect the new files on disk. Zero-length files and temp copies
 * of the .txt index files mark incomplete downloads.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Win32;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors;
using UpdateHotfixService;


namespace QsUpdater
{
    public partial class QsUpdaterForm : XtraForm
    {
        #region BACKGROUNDWORKER CHECK

        /// <summary>
        /// Runs on the UI thread after the client check. It decides whether an application update
        /// is pending and whether the installer is already on disk, shows any error from the check,
        /// then binds _htfToDwnl to the grid and reports both pending states to the control panel.
        /// The conflict lists are merged first, before the error return, so they are updated even
        /// when the check reported a failure.
        /// </summary>
        private void backgroundWorkerCheck_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            pctUpdate.Visible = true;
            // Merging happens before CheckNeedUpdate and the grid binding, both of which read the
            // same _htfToDwnl list that the check filled.
            UpdateConflictualProcessesList();

            if (CheckNeedUpdate())
            {
                // Builds the installer name from the latest client version; for example "24.2.1"
                // gives "update24.2.1.exe", located in _updateDownloadPath.
                string fullName = string.Format("{0}{1}.{2}", "update", _lastVerClient, "exe");
                _updateFullFileName = Path.Combine(_updateDownloadPath, fullName);
                // An installer already present enables Install and disables Download; if it is
                // absent, the opposite pair is set. Every later step reads _updateFullFileName, so
                // it must be set here before either button is used.
                if (File.Exists(_updateFullFileName))
                {
                    var fi = new FileInfo(_updateFullFileName);
                    if (fi.Exists)
                    {
                        btnInstallUpdate.Enabled = true;
                        btnDownLoadUpdate.Enabled = false;
                    }
                }
                else
                {
                    btnInstallUpdate.Enabled = false;
                    btnDownLoadUpdate.Enabled = true;
                }

                pctUpdate.Image = Properties.Resources.toupdate;
                pctUpdate.ToolTip = Properties.Resources.Disponibilenuovaversione___;
            }
            else
            {
                pctUpdate.Image = Properties.Resources.ok;
                pctUpdate.ToolTip = Properties.Resources.Aggiornatoultimaversione___;
            }
            // On a check error the version text is still shown, but the grid is not rebound and
            // NotifyToControlPanel is not called, so the control panel keeps its previous state.
            if (!string.IsNullOrEmpty(_exception))
            {
                EndProgressBarMarquee();
                tsImage.Glyph = Properties.Resources.Warning;
                tsLabel.Caption = _exception;
                txtLastVersion.Text = _lastVerClient;



                return;
            }
            txtLastVersion.Text = _lastVerClient;

            EndProgressBarMarquee();

            // AllHotfixInstalled is evaluated before the grid is bound; its result alone decides
            // whether the hotfix download button is enabled.
            var isNotHotfixUpdated = !AllHotfixInstalled();
            gridControl1.DataSource = _htfToDwnl;
            gridView1.ExpandAllGroups();


            if (!isNotHotfixUpdated)
            {
                tsLabel.Caption = Properties.Resources.Noncisononuovihotfixdisponibili;
                btnDownload.Enabled = false;
            }
            else
            {
                tsLabel.Caption = Properties.Resources.Sonodisponibilinuovihotfix;
                btnDownload.Enabled = true;
            }

            // First flag: an application update is pending, either to download or to install.
            // Second flag: hotfixes remain to be downloaded.
            NotifyToControlPanel(btnDownLoadUpdate.Enabled || btnInstallUpdate.Enabled, btnDownload.Enabled);
        }

        /// <summary>
        /// Widens the dictionary of process-name lists by application key. When an application
        /// appears in the hotfix list, its processes are added to the lists of the keys it touches
        /// ("common" and others), so closing those processes later also covers it. Union drops
        /// duplicates, so running this on every check does not grow the lists. Every key used here
        /// must already exist in _conflictualProcesses, or the indexer throws KeyNotFoundException.
        /// </summary>
        private void UpdateConflictualProcessesList()
        {
            foreach (var htfDldItem in _htfToDwnl)
            {
                // The lower-invariant name lets "TOP", "Top" and "top" all match the literal keys
                // below.
                var appName = htfDldItem.AppName.ToLowerInvariant();

                #region CONFLICTUAL PROCESSES

                if (appName == "top")
                {
                    // Order matters within one pass: for example, when "top" comes before "ded" in
                    // the list, the "ded" entry already holds the "top" processes by the time
                    // "ded" is merged into "common".
                    _conflictualProcesses["ded"] = _conflictualProcesses["ded"].Union(_conflictualProcesses["top"]).ToList();
                    _conflictualProcesses["common"] = _conflictualProcesses["common"].Union(_conflictualProcesses["top"]).ToList();
                    _conflictualProcesses["configuratore"] = _conflictualProcesses["configuratore"].Union(_conflictualProcesses["top"]).ToList();
                }

                if (appName == "qsmechinv")
                {
                    _conflictualProcesses["ded"] = _conflictualProcesses["ded"].Union(_conflictualProcesses["qsmechinv"]).ToList();
                    _conflictualProcesses["common"] = _conflictualProcesses["common"].Union(_conflictualProcesses["qsmechinv"]).ToList();
                    _conflictualProcesses["configuratore"] = _conflictualProcesses["configuratore"].Union(_conflictualProcesses["qsmechinv"]).ToList();
                }

                if (appName == "dedoffice")
                {
                    _conflictualProcesses["ded"] = _conflictualProcesses["ded"].Union(_conflictualProcesses["dedoffice"]).ToList();
                    _conflictualProcesses["common"] = _conflictualProcesses["common"].Union(_conflictualProcesses["dedoffice"]).ToList();
                }

                if (appName == "qstopdwgviewer")
                {
                    _conflictualProcesses["qsplot"] = _conflictualProcesses["qsplot"].Union(_conflictualProcesses["qstopdwgviewer"]).ToList();
                    _conflictualProcesses["common"] = _conflictualProcesses["common"].Union(_conflictualProcesses["qstopdwgviewer"]).ToList();
                }

                if (appName == "ded")
                {
                    _conflictualProcesses["common"] = _conflictualProcesses["common"].Union(_conflictualProcesses["ded"]).ToList();
                }

                if (appName == "configuratore")
                {
                    _conflictualProcesses["common"] = _conflictualProcesses["common"].Union(_conflictualProcesses["configuratore"]).ToList();
                }

                if (appName == "qsplot")
                {
                    _conflictualProcesses["common"] = _conflictualProcesses["common"].Union(_conflictualProcesses["qsplot"]).ToList();
                }

                if (appName == "handshake")
                {
                    _conflictualProcesses["common"] = _conflictualProcesses["common"].Union(_conflictualProcesses["handshake"]).ToList();
                }

                #endregion
            }
        }

        /// <summary>
        /// Returns true as soon as any hotfix item has a non-empty AppVer lower than
        /// _lastVerClient; items with empty AppVer are ignored, and an empty list gives false.
        /// </summary>
        private bool CheckNeedUpdate()
        {
            foreach (var htfItem in _htfToDwnl)
            {
                if (!string.IsNullOrEmpty(htfItem.AppVer) && CompareVersions(htfItem.AppVer, _lastVerClient) < 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares numerically when both strings parse as System.Version, for example "24.10"
        /// against "24.9" gives a positive result because 10 &gt; 9. If either string fails to
        /// parse, it falls back to a case-insensitive ordinal-style string comparison under the
        /// invariant culture, where "24.10" would sort before "24.9".
        /// </summary>
        private static int CompareVersions(string a, string b)
        {
            Version va, vb;
            if (Version.TryParse(a, out va) && Version.TryParse(b, out vb))
                return va.CompareTo(vb);
            return string.Compare(a, b, StringComparison.InvariantCultureIgnoreCase);
        }

        #endregion

        #region BACKGROUNDWORKER DOWNLOAD HOTFIX

        /// <summary>
        /// Runs in order: download every hotfix, ask for the involved processes to be closed, then
        /// install and clean up. The install happens only when the processes are stopped. Any
        /// exception is turned into the _exception message read by the completion handler.
        /// </summary>
        void backgroundWorkerDownload_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Cleared at the start so a message left by an earlier run cannot be mistaken for
                // a failure of this one.
                _exception = string.Empty;
                DownloadAllHotfixes();

                var stopped = EnsureInvolvedProcessesAreClosed(false);

                if ( stopped )
                {
                    InstallHotfixes();
                    RemoveTemporaryFiles();
                }        
                else
                {
                    // When the processes were not closed, nothing is installed, and the downloaded
                    // flags are reset so the grid no longer shows those items as downloaded.
                    RestoreToDownloadState();
                }
            }
            catch (Exception ex)
            {
                _exception = ex.Message;
            }
        }

        /// <summary>
        /// Clears Downloaded on every item, then asks the UI thread to redraw the grid. BeginInvoke
        /// is needed because this runs on the worker thread, and it does not wait for the redraw.
        /// </summary>
        private void RestoreToDownloadState()
        {
            for (int i = 0; i < _htfToDwnl.Count; i++)
            {
                var hd = _htfToDwnl[i];
                if (hd.Downloaded)
                {
                    hd.Downloaded = false;
                    
                }
            }
            gridView1.GridControl.BeginInvoke(
            new MethodInvoker(() =>
            {
                gridView1.RefreshData();
            }));
        }

        /// <summary>
        /// Shows the exception when there is one. Otherwise it re-evaluates AllHotfixInstalled: the
        /// download button stays enabled while any hotfix is still missing, and the outcome goes to
        /// the control panel.
        /// </summary>
        void backgroundWorkerDownload_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_exception))
            {
                EndProgressBarMarquee();
                tsImage.Glyph = Properties.Resources.Warning;
                tsLabel.Caption = _exception;

                return;
            }

            EndProgressBarMarquee();

            var isHotfixUpdated = AllHotfixInstalled();
            btnDownload.Enabled = !isHotfixUpdated;
            if (isHotfixUpdated)
            {
                tsLabel.Caption = Properties.Resources.Installazionehotfixcompletata;
            }
            else
            {
                tsImage.Glyph = Properties.Resources.Warning;
                tsLabel.Caption = Properties.Resources.Installazionehotfixnoncompletata;
            }

            NotifyToControlPanel(btnDownLoadUpdate.Enabled||btnInstallUpdate.Enabled, btnDownload.Enabled);
        }

        #endregion

        #region BACKGROUNDWORKER DOWNLOAD UPDATE

        /// <summary>
        /// Fetches the application installer into _updateDownloadPath, creating the folder if
        /// needed. In client-server mode it copies the file from the shared repository; otherwise
        /// it downloads it from the web repository.
        /// </summary>
        void backgroundWorkerDownloadUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                _exception = string.Empty;
                if (!Directory.Exists(_updateDownloadPath))
                {
                    Directory.CreateDirectory(_updateDownloadPath);
                }

                if (_clientServer)
                {
                    string fullName = string.Format("{0}{1}.{2}", "update", _lastVerClient, "exe");
                    File.Copy(string.Format(@"{0}{1}\{2}", _updateRepository, _majorver, fullName), _updateFullFileName);
                }
                else
                {
                    var fi = new FileInfo(_updateFullFileName);
                    if (fi.Exists)
                    {
                        // A zero-length target is treated as an unfinished download and recorded
                        // with the Downloadincorsodaaltrapostazione message; a non-empty one
                        // clears the message.
                        if (fi.Length == 0)
                        {
                            _exception = Properties.Resources.Downloadincorsodaaltrapostazione;
                        }
                        else
                        {
                            _exception = string.Empty;
                        }
                    }

                    string name = string.Format("{0}{1}.{2}", "update", _lastVerClient, "exe");
                    // Web paths use forward slashes, unlike the backslashed share paths, for
                    // example _updaterep + "24/update24.2.1.exe".
                    string updateServPath = string.Format("{0}{1}/{2}", _updaterep, _majorver, name);
                    DownloadFile(updateServPath, null, _updateFullFileName, null);
                }
            }
            catch (Exception ex)
            {
                // The partial file is removed so the completion handler, which enables Install
                // purely on File.Exists, cannot offer a broken installer.
                if (File.Exists(_updateFullFileName))
                {
                    File.Delete(_updateFullFileName);
                }
                _exception = Properties.Resources.Downloadfallito__ + ex.Message;
            }
        }

        /// <summary>
        /// Button states come from the disk, not from the outcome: Install is enabled when the
        /// installer file exists, and Download is enabled otherwise, even after a failure.
        /// </summary>
        void backgroundWorkerDownloadUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnInstallUpdate.Enabled = File.Exists(_updateFullFileName);
            btnDownLoadUpdate.Enabled = !btnInstallUpdate.Enabled;
            EndProgressBarMarquee();

            if (!string.IsNullOrEmpty(_exception))
            {
                tsLabel.Caption = _exception;
                tsImage.Glyph = Properties.Resources.Warning;
                return;
            }

            tsLabel.Caption = Properties.Resources.Aggiornamentoscaricatoconsuccesso;
        }

        #endregion

        #region BACKGROUNDWORKER INSTALL UPDATE

        /// <summary>
        /// Runs the pre-install check, makes sure the involved processes are closed, then starts
        /// the installer silently and blocks this worker thread until it exits. A refusal or any
        /// exception ends up in _exception.
        /// </summary>
        private void backgroundWorkerInstallUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                _exception = string.Empty;

                CheckInventor2022();

                if (EnsureInvolvedProcessesAreClosed( true))
                {
                    // These switches ask the installer to run without UI, reboot or message boxes.
                    // WaitForExit keeps RunWorkerCompleted from firing until the installer has
                    // finished.
                    var proc = Process.Start(_updateFullFileName, "/VERYSILENT /NORESTART /SUPPRESSMSGBOXES");
                    proc.WaitForExit();
                    int exitCode = proc.ExitCode;
                }
                else
                {
                    // Refusing to close the processes is reported the same way as an error, so the
                    // completion handler re-enables Install.
                    throw new Exception(Properties.Resources.OperazioneAnnullataUtente);
                }
            }
            catch (Exception ex)
            {
                _exception = ex.Message;
            }
        }

        /// <summary>
        /// Does nothing unless isInv2022Installed is set. For a latest client version with Major 24
        /// and Minor of 2 or more, it reads the InstalledUpdates string array from a registry
        /// subkey under HKLM and asks the user to confirm when no entry is at least "2022.2".
        /// </summary>
        private void CheckInventor2022()
        {
            if (!isInv2022Installed)
            {
                return;
            }

            // new Version throws when _lastVerClient does not parse; the exception propagates to
            // the DoWork catch and becomes the status message.
            var lastVappl = new Version(_lastVerClient);

            if(lastVappl.Major == 24 && lastVappl.Minor >= 2 )
            {
                var update2022_2Installed = false;

                var regKey = Registry.LocalMachine;
                var key = regKey.OpenSubKey(@"SOFTWARE\Autodesk\Inventor\RegistryVersion26.0");
                if (key != null )
                {
                    var updates = key.GetValue("InstalledUpdates") as string[];
                    if (updates != null)
                    {
                        foreach (var item in updates)
                        {
                            // Entries are compared as strings with culture-sensitive ordering, not
                            // as versions; for example "2022.3" passes and "2022.1" does not.
                            if (item.CompareTo("2022.2") >= 0)
                            {
                                update2022_2Installed = true;
                                break;
                            }
                        }
                    }
                }
                
                if (!update2022_2Installed)
                {
                    var text = Properties.Resources.RequestInv2022_2;


                    // The message box is shown through Invoke because this runs on the worker
                    // thread. Invoke blocks until the user answers and returns the DialogResult
                    // boxed as object.
                    if (DialogResult.No == (DialogResult)Invoke(new ShowMessageBoxHandler(DevExpress.XtraEditors.XtraMessageBox.Show), this, text, "Northwind Software", MessageBoxButtons.YesNo))
                    {
                        throw new Exception(Properties.Resources.OperazioneAnnullataUtente);
                    }
                }

            }

        }

        /// <summary>
        /// On failure it shows the message and re-enables Install so the user can retry. On success
        /// it restarts the client check with the marquee running, so versions, buttons and the
        /// hotfix grid are recomputed against the new installation.
        /// </summary>
        private void backgroundWorkerInstallUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            EndProgressBarMarquee();

            if (!string.IsNullOrEmpty(_exception))
            {
                tsLabel.Caption = _exception;
                tsImage.Glyph = Properties.Resources.Warning;
                btnInstallUpdate.Enabled = true;
                return;
            }

            tsLabel.Caption = Properties.Resources.Aggiornamentoinstallatoconsuccesso;
            StartProgressBarMarquee(Properties.Resources.ControlloaggiornamentiehotfixdisponibiliAttendere);
            backgroundWorkerCheck.RunWorkerAsync();
        }

        #endregion

        #region BACKGROUNDWORKER DOWNLOAD SERVER

        /// <summary>
        /// Processes each server hotfix that is not yet Installed. It backs up the local
        /// hotfix.txt, downloads a new one, then fetches the matching executable unless a complete
        /// copy is already there. A failure restores the previous hotfix.txt. Per-item errors are
        /// kept in hd.Error; only exceptions set _exceptionServer, and the loop continues with the
        /// next item either way.
        /// </summary>
        private void backgroundWorkerDownLoadHotfixServer_DoWork(object sender, DoWorkEventArgs e)
        {
            _exceptionServer = string.Empty;
            for (int i = 0; i < _htfToDwnlServer.Count; i++)
            {
                var hd = _htfToDwnlServer[i];
                if (hd.Installed)
                    continue;

                // For example AppName "ded" and AppVer "24.2" give _hotfixrep +
                // "ded/24.2/hotfix.txt" on the web and _hotfixRepository + "ded\24.2\hotfix.txt"
                // locally; the second string is the log request sent along with the download.
                string webservicesPath = string.Format(_hotfixrep + @"{0}/{1}/hotfix.txt", hd.AppName, hd.AppVer);
                string websLogRequest = string.Format(_webServicesHotfix, hd.AppName, hd.AppVer);

                string localFile = string.Format(_hotfixRepository + @"{0}\{1}\hotfix.txt", hd.AppName, hd.AppVer);
                string localFileTemp = string.Format(_hotfixRepository + @"{0}\{1}\hotfixTemp.txt", hd.AppName, hd.AppVer);

                bool exist = File.Exists(localFile);

                try
                {
                    // The backup copy lets RipristinaTxt put back the previous index if any later
                    // step fails.
                    if (exist)
                        File.Copy(localFile, localFileTemp, true);

                    // Downloading is set before the refresh so the grid shows the item as in
                    // progress while DownloadFile runs.
                    hd.Downloading = true;
                    gridView2.GridControl.BeginInvoke(
                        new MethodInvoker(() =>
                        {
                            gridView2.RefreshData();
                        }));

                    DownloadFile(webservicesPath, websLogRequest, localFile, hd);
               

                    if (string.IsNullOrEmpty(hd.Error))
                    {
                        // With AppVer "24.2" and Hvd "3", the executable name is
                        // "QsHotFix_24.2.3.exe".
                        string pathToCheck = string.Format(_hotfixrep + @"{0}/{1}/QsHotFix_{2}.{3}.exe", hd.AppName, hd.AppVer, hd.AppVer, hd.Hvd);
                        string localServerFile = string.Format(_hotfixRepository + @"{0}\{1}\QsHotFix_{2}.{3}.exe", hd.AppName, hd.AppVer, hd.AppVer, hd.Hvd);

                        var fi = new FileInfo(localServerFile);
                        if (fi.Exists)
                        {
                            // A zero-length executable is left alone and marked with an error. The
                            // continue still passes through the finally block, so the temp file is
                            // deleted and the grid refreshed; however, the new hotfix.txt is kept
                            // rather than restored.
                            if (fi.Length == 0)
                            {
                                hd.Error = Properties.Resources.Downloadincorsodaaltrapostazione;
                                continue;
                            }

                            // A complete executable already on disk counts as installed without
                            // downloading it again.
                            hd.HotfixVer = hd.Hvd;
                            hd.Downloading = false;
                            hd.Installed = true;
                            hd.Error = string.Empty;
                        }
                        else
                        {
                            DownloadFile(pathToCheck, null, localServerFile, hd);
                            hd.HotfixVer = hd.Hvd;
                            hd.Downloading = false;
                            // Installed follows the result of the executable download; on error
                            // the index is rolled back so it does not advertise a hotfix that is
                            // missing.
                            hd.Installed = string.IsNullOrEmpty(hd.Error);

                            if (!string.IsNullOrEmpty(hd.Error))
                            {
                                RipristinaTxt(localFileTemp,localFile);
                            }
                        }
                    }
                    else
                    {
                        RipristinaTxt(localFileTemp, localFile);
                    }

                }
                catch (Exception ex)
                {
                    RipristinaTxt(localFileTemp, localFile);
                    _exceptionServer = ex.Message;
                }
                finally
                {
                    // Runs for every processed item, including errors and continue: the temp
                    // backup never outlives one iteration, and the grid is refreshed on the UI
                    // thread.
                    if (File.Exists(localFileTemp))
                        File.Delete(localFileTemp);

                    gridView2.GridControl.BeginInvoke(
                       new MethodInvoker(() =>
                       {
                           gridView2.RefreshData();
                       }));
                }

            }
        }

        /// <summary>
        /// Restores an index file from its temp backup. If localFile exists and a backup exists,
        /// the backup is copied over it and deleted. If there is no backup, no earlier version
        /// existed, so the newly written file is deleted. If localFile is absent, nothing is done
        /// and any backup is left for the caller to remove.
        /// </summary>
        private void RipristinaTxt(string localFileTemp, string localFile)
        {
            bool exist = File.Exists(localFileTemp);

            if (File.Exists(localFile))
            {
                if (exist)
                {
                    File.Copy(localFileTemp, localFile, true);
                    File.Delete(localFileTemp);
                }
                else
                    File.Delete(localFile);
            }
        }

        /// <summary>
        /// On an exception it only shows the message. Otherwise the button stays enabled while any
        /// server hotfix is missing, and a full success starts the client check so the client grid
        /// sees the new hotfixes.
        /// </summary>
        private void backgroundWorkerDownLoadHotfixServer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_exceptionServer))
            {
                EndProgressBarServerMarquee();
                tsImageServer.Glyph = Properties.Resources.Warning;
                tsLabelServer.Caption = _exceptionServer;
            }
            else
            {
                EndProgressBarServerMarquee();

                var isHotfixUpdated = AllHotfixInstalledServer();
                btnDownLoadHotfixServer.Enabled = !isHotfixUpdated;

                if (isHotfixUpdated)
                {
                    tsLabelServer.Caption = Properties.Resources.Downloadhotfixcompletato;
                    backgroundWorkerCheck.RunWorkerAsync();
                }
                else
                {
                    tsImageServer.Glyph = Properties.Resources.Warning;
                    tsLabelServer.Caption = Properties.Resources.Downloadhotfixnoncompletato;
                }               
            }            
        }

        #endregion

        #region BACKGROUNDWORKER CHECK SERVER (ON BEGIN)

        /// <summary>
        /// Fills the server's latest online version and the server hotfix list; any exception is
        /// kept in _exceptionServer for the completion handler.
        /// </summary>
        private void backgroundWorkerCheckServer_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                _exceptionServer = string.Empty;
                UpdateToDownLoadServer();
                HotfixListToDownloadServer();
            }
            catch (Exception ex)
            {
                _exceptionServer = ex.Message;
            }
        }

        /// <summary>
        /// Compares the version held on the server with the one available online. When the server
        /// is behind, the download button is enabled only if the matching installer is not already
        /// in the repository folder. It then shows errors or binds the server hotfix grid,
        /// mirroring the client handler.
        /// </summary>
        private void backgroundWorkerCheckServer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            pctUpdateServer.Visible = true;
            if (CompareVersions(_lastVerServer, _lastVerServerOnLine) < 0)
            {
          
                string fullName = string.Format("{0}{1}.{2}", "update", _lastVerServerOnLine, "exe");
                if (File.Exists(Path.Combine(_updateRepository + _majorver + @"\", fullName)))
                {
                    btnDownloadUpdateServer.Enabled = false;
                }
                else
                {
                    btnDownloadUpdateServer.Enabled = true;
                }

                pctUpdateServer.Image = Properties.Resources.toupdate;
                pctUpdateServer.ToolTip = Properties.Resources.Disponibilenuovaversione___;
            }
            else
            {
                pctUpdateServer.Image = Properties.Resources.ok;
                pctUpdateServer.ToolTip = Properties.Resources.Aggiornatoultimaversione___;
            }

            // As on the client side, an error still fills both version boxes but skips binding the
            // grid and updating the hotfix button.
            if (!string.IsNullOrEmpty(_exceptionServer))
            {
                EndProgressBarServerMarquee();
                tsImageServer.Glyph = Properties.Resources.Warning;
                tsLabelServer.Caption = _exceptionServer;
                txtDownloadVerServer.Text = _lastVerServer;
                txtLastVerServer.Text = _lastVerServerOnLine;

                return;
            }
            txtDownloadVerServer.Text = _lastVerServer;
            txtLastVerServer.Text = _lastVerServerOnLine;

            EndProgressBarServerMarquee();

            var isNotHotfixUpdated = !AllHotfixInstalledServer();
            gridControl2.DataSource = _htfToDwnlServer;
            gridView2.ExpandAllGroups();


            if (!isNotHotfixUpdated)
            {
                tsLabelServer.Caption = Properties.Resources.Noncisononuovihotfixdisponibili;
                btnDownLoadHotfixServer.Enabled = false;
            }
            else
            {
                tsLabelServer.Caption = Properties.Resources.Sonodisponibilinuovihotfix;
                btnDownLoadHotfixServer.Enabled = true;
            }

        }

        /// <summary>
        /// Downloads update.txt and the installer for the online version into the server repository
        /// folder. An existing zero-length installer, or a leftover updateTemp.txt, is treated as a
        /// download in progress elsewhere, and the method returns without touching any file.
        /// </summary>
        private void backgroundWorkerDownloadUpdateServer_DoWork(object sender, DoWorkEventArgs e)
        {
            _exceptionServer = string.Empty;
            string fullName = string.Format("{0}{1}.{2}", "update", _lastVerServerOnLine, "exe");

            var serverPath = _updateRepository + _majorver + @"\";
            var fullFilename = Path.Combine(serverPath, fullName);
            var localFileTxt = Path.Combine(serverPath, "update.txt");
            var localFileTxtTemp = Path.Combine(serverPath, "updateTemp.txt");

            string webServerFile = string.Format("{0}{1}/{2}", _updaterep, _majorver, "update.txt");
            string webServerLog = string.Format(_webServicesUpdate, _majorver);

            // In test mode TESTMODE is appended to the log request URL only; the file URLs are
            // unchanged.
            if (_test)
                webServerLog += TESTMODE;

            string updateServPath = string.Format("{0}{1}/{2}", _updaterep, _majorver, fullName);

            var fi = new FileInfo(fullFilename);
            if (fi.Exists)
            {
                if (fi.Length == 0)
                {
                    _exceptionServer = Properties.Resources.Downloadincorsodaaltrapostazione;
                    return;
                }
                else
                {
                    _exceptionServer = string.Empty;
                }
            }

            var fileLocalExits = File.Exists(localFileTxt);

            // The temp copy exists only while a download is running, because the finally block
            // removes it, so its presence stops a second concurrent download on the shared folder.
            if (File.Exists(localFileTxtTemp))
            {
                _exceptionServer = Properties.Resources.Downloadincorsodaaltrapostazione;
                return;
            }

            try
            {
                if (!Directory.Exists(serverPath))
                    Directory.CreateDirectory(serverPath);

                if (fileLocalExits)
                    File.Copy(localFileTxt, localFileTxtTemp, true);

                // The index is fetched before the installer. If the installer then fails, the
                // catch restores the old index and deletes the partial installer, so the two stay
                // consistent.
                DownloadFile(webServerFile, webServerLog, localFileTxt, null);
                DownloadFile(updateServPath, null, fullFilename, null);
            }
            catch (Exception ex)
            {
                RipristinaTxt(localFileTxtTemp, localFileTxt);
                if (File.Exists(fullFilename))
                {
                    File.Delete(fullFilename);
                }
                _exceptionServer = Properties.Resources.Downloadfallito__ + ex.Message;               
            }
            finally
            {
                if (File.Exists(localFileTxtTemp)) File.Delete(localFileTxtTemp);
            }
        }

        /// <summary>
        /// Download stays enabled only while the installer for the online version is missing. On
        /// success _lastVerServer is set to the online version, and both checks restart; the IsBusy
        /// tests avoid the InvalidOperationException that RunWorkerAsync throws on a busy worker.
        /// </summary>
        private void backgroundWorkerDownloadUpdateServer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string fullName = string.Format("{0}{1}.{2}", "update", _lastVerServerOnLine, "exe");
            string fullFilename = Path.Combine(_updateRepository + _majorver + @"\", fullName);
            btnDownloadUpdateServer.Enabled = !File.Exists(fullFilename);

            EndProgressBarServerMarquee();
            if (!string.IsNullOrEmpty(_exceptionServer))
            {
                tsLabelServer.Caption = _exceptionServer;
                tsImageServer.Glyph = Properties.Resources.Warning;
                return;
            }

            _lastVerServer = _lastVerServerOnLine;
            tsLabelServer.Caption = Properties.Resources.Aggiornamentoscaricatoconsuccesso;
            if (!backgroundWorkerCheckServer.IsBusy)
                backgroundWorkerCheckServer.RunWorkerAsync();
            if (!backgroundWorkerCheck.IsBusy)
                backgroundWorkerCheck.RunWorkerAsync();

        }

        #endregion

        #region ASINCRONO E SINCRONO

        /// <summary>
        /// Starts the server check only for the button captioned "Aggiorna" and only when that
        /// worker is idle; repeated clicks while it runs are ignored.
        /// </summary>
        private void groupControl7_CustomButtonClick(object sender, BaseButtonEventArgs e)
        {
            if (e.Button.Properties.Caption == "Aggiorna" && !backgroundWorkerCheckServer.IsBusy)
            {
                StartProgressBarServerMarquee(Properties.Resources.ControlloaggiornamentiehotfixdisponibiliAttendere);
                backgroundWorkerCheckServer.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Same as the server handler, for the client check and its own marquee.
        /// </summary>
        private void groupControl2_CustomButtonClick(object sender, BaseButtonEventArgs e)
        {
            if (e.Button.Properties.Caption == "Aggiorna" && !backgroundWorkerCheck.IsBusy)
            {
                StartProgressBarMarquee(Properties.Resources.ControlloaggiornamentiehotfixdisponibiliAttendere);
                backgroundWorkerCheck.RunWorkerAsync();
            }
        }

        #endregion

        /// <summary>
        /// Colors the installed-version cell when the row's AppVer differs from _lastVerClient,
        /// ignoring case. Rows that do not cast to HtfToDwnl give null and are drawn normally.
        /// </summary>
        private void gridView1_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            var wf = gridView1.GetRow(e.RowHandle) as HtfToDwnl;
   
           
            
            if (wf != null && e.Column == colVerInstalled)
            {
                if (string.Compare(wf.AppVer, _lastVerClient, StringComparison.InvariantCultureIgnoreCase) != 0)
                    e.Appearance.BackColor = System.Drawing.Color.DarkSalmon;
            }
        }

        /// <summary> 
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components and is released only when disposing is
            // true, before the base class releases the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }



}
