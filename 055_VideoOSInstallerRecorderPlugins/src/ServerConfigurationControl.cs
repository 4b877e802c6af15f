/*
 * Implements a wizard page that collects the recording server's name, the management server
 * address, the media database folder and the retention days. SetParameters keeps the flow's
 * dictionary. On the first visit it fills in defaults from the command line, the registry, DNS and
 * the local drives. On later visits it restores what CollectParameters saved from the previous
 * visit. OnBeforeContinue validates the fields, writes SUPPORTSCONFIGURATION to GlobalData and
 * probes the management server, checking the failover licence where needed. CollectParameters then
 * builds the output dictionary. SetParameters must run before ValidateInput, TryLoginToServer or
 * CollectParameters, because they read _parameters without a null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using VideoOS.Common.Integration;
using VideoOS.IdentityServer.Common;
using VideoOS.IdentityServer.Common.Handlers;
using VideoOS.IdentityServer.Common.Handlers.IdentityServerToken;
using VideoOS.Installer.Common;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.Logging;
using VideoOS.Installer.Manager;
using VideoOS.Installer.UI.Framework;
using VideoOS.Management.VmoClient;

namespace VideoOS.Installer.RecorderPlugins
{
    /// <summary>
    /// ServerConfigurationControl
    /// </summary>
    public class ServerConfigurationControl : WizardPageBase
    {
        /// <summary>
        /// The dictionary passed to SetParameters, kept by reference. Writes made by ValidateInput,
        /// GetRecorderName, GetMediaDBFolder and GetServerUri therefore land in the caller's
        /// dictionary.
        /// </summary>
        private Dictionary<string, string> _parameters;
        /// <summary>
        /// True when TRECK_ID equals "failover" in any letter case. A failover install gets no
        /// offer to continue without a connection, and needs the RecordingServerFailover licence
        /// feature.
        /// </summary>
        private bool _isFaiolver;
        /// <summary>
        /// Snapshot taken by CollectParameters and written back into _parameters by the next
        /// SetParameters, so that returning to the page keeps the user's entry.
        /// </summary>
        private string _enteredMediaDbPath;
        /// <summary>
        /// Set by GetServerUri on the first visit and by CollectParameters afterwards. In
        /// stand-alone mode this is the value shown in textBoxHostName.
        /// </summary>
        private string _enteredManServer;
        private string _enteredRecServerName;
        /// <summary>
        /// False until CollectParameters has run once. SetParameters uses it to choose between
        /// deriving defaults and restoring the snapshot fields.
        /// </summary>
        private bool _uiParams = false;
        /// <summary>
        /// Set from LOCKMANAGEMENTSERVER being exactly "true". While set, the address box is
        /// disabled.
        /// </summary>
        private bool _serverUrlLocked;
        /// <summary>
        /// Filled by the probe in TryLoginToServer. CollectParameters reads its HTTP, HTTPS and IDP
        /// addresses, and IsSupportedByLicense uses its IDP address.
        /// </summary>
        private ManagementServerInfo _managementServerInfo;
        /// <summary>
        /// Assigned on a successful login, or in CollectParameters after the user chose to continue
        /// unconnected. When non-null it is emitted as MANAGEMENTSERVERURI.
        /// </summary>
        private Uri _managementServerAddress;
        /// <summary>
        /// Caches for the two default properties below; null means not yet computed.
        /// </summary>
        private string _defaultRecorderName = null;
        private string _defaultMediaPath = null;

        /// <summary>
        /// Result of the server probe in TryLoginToServer. The two Running values mean the entered
        /// scheme (http/https) differs from the scheme of the server's IDP address.
        /// </summary>
        private enum ManagementServerConnectionStatus
        {
            ServerRunningUnsecure,
            ServerRunningSecure,
            LoginFailed,
            NotConnected
        }

        /// <summary>
        /// This method will generate a default RecorderName
        /// </summary>
        private string DefaultRecorderName
        {
            // Computed on first read and cached, so the stand-alone choice made at that moment
            // sticks even if _isStandAlone changes later. A stand-alone install uses the DNS host
            // name of the local machine, falling back to Environment.MachineName if resolution
            // throws. The corporate installer uses the machine name directly.
            get
            {
                if (_defaultRecorderName != null)
                    return _defaultRecorderName;

                string DefaultName;
                if (_isStandAlone)
                {
                    try
                    {
                        // Dns.GetHostEntry with an empty string resolves the local host, so
                        // HostName may be a fully qualified name such as "rec01.domain.local".
                        DefaultName = System.Net.Dns.GetHostEntry("").HostName;
                        LogManager.Write(string.Format(CultureInfo.CurrentCulture, "Default Recorder name defined={0}", DefaultName));
                    }
                    catch (Exception ex)
                    {
                        LogManager.Write(ex.Message);
                        // Use the machine name if the host name could not be found
                        DefaultName = Environment.MachineName;
                    }
                }
                else
                {
                    DefaultName = Environment.MachineName;
                    LogManager.Write(string.Format(CultureInfo.CurrentCulture, "Main installer detected, setting Recorder name to machine name={0}", DefaultName));
                }
                _defaultRecorderName = DefaultName;
                return DefaultName;
            }
        }

        /// <summary>
        /// This method will build the default media database location on the fixed drive with the most free space
        /// </summary>
        private string DefaultMediaDbPath
        {
            // Cached on first read. The constructor already triggers that read through
            // ReloadResources, so the drive scan happens when the page is created.
            get
            {
                if (_defaultMediaPath != null)
                    return _defaultMediaPath;

                DriveInfo localDrive = GetLocalDriveWithMostAvailableFreeSpace;
                // DriveInfo.Name ends in a backslash, so drive "D:\" gives "D:\MediaDatabase".
                // When no ready fixed drive is found, the result is "c:\MediaDatabase".
                string mosFreeSpaceDrive = string.Format(CultureInfo.CurrentCulture, "{0}{1}", localDrive == null ? @"c:\" : localDrive.Name, "MediaDatabase");
                LogManager.Write(string.Format(CultureInfo.CurrentCulture, "Default MediaDbPath defined = {0}", mosFreeSpaceDrive));

                _defaultMediaPath = mosFreeSpaceDrive;
                return mosFreeSpaceDrive;
            }
        }

        /// <summary>
        /// Gets a value indicating whether it is ok for the flow to execute this control in quiet mode
        /// </summary>
        public override bool ExecSetParametersInQuiet
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Scans all drives and keeps the ready fixed drive with the largest AvailableFreeSpace.
        /// Returns null if none qualifies. An UnauthorizedAccessException or IOException ends the
        /// scan early and returns the best drive seen so far, which may also be null.
        /// </summary>
        private static DriveInfo GetLocalDriveWithMostAvailableFreeSpace
        {
            get
            {
                DriveInfo StartPath = null;
                try
                {
                    foreach (DriveInfo drive in DriveInfo.GetDrives())
                    {
                        // Ensure that we process only FIXED drivetype, and the drive is ready
                        if (drive.IsReady && (drive.DriveType == DriveType.Fixed))
                        {
                            // The strict comparison keeps the first drive found when two report
                            // equal free space.
                            if (StartPath == null || (drive.AvailableFreeSpace > StartPath.AvailableFreeSpace))
                            {
                                StartPath = drive;
                            }
                        }
                    }
                }
                catch (UnauthorizedAccessException) { }
                catch (IOException) { }
                return StartPath;
            }
        }
        /// <summary>
        /// Defaults to stand-alone. SetParameters clears it only when ISCORPORATEINSTALLER is
        /// exactly "true", so "True" still counts as stand-alone.
        /// </summary>
        private bool _isStandAlone = true;

        /// <summary>
        /// Initializes a new instance of the ServerConfigurationControl class
        /// </summary>
        public ServerConfigurationControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so this name replaces the PageName set there.
            PageName = "ServerConfigurationPage";
            // The designer controls must exist before their texts are replaced, hence this order.
            ReloadResources();
        }

        /// <summary>
        /// Reloads the resources in the specified CultureInfo.
        /// </summary>
        /// <param name="culture">The CultureInfo</param>
        public override void ReloadResources(CultureInfo culture)
        {
            // The base class reloads its own resources first, then this page's labels are
            // refreshed.
            base.ReloadResources(culture);

            ReloadResources();
        }

        /// <summary>
        /// Copies localized strings onto every label and button. It also recomputes the space label
        /// for DefaultMediaDbPath, not for the text currently in textBoxMediaDB.
        /// </summary>
        private void ReloadResources()
        {
            labelHeadLine.Text = global::VideoOS.Installer.RecorderPlugins.Properties.Resources.ServerConfig_HeadLine;
            labelMediaDB.Text = global::VideoOS.Installer.RecorderPlugins.Properties.Resources.ServerConfig_MediaDb;
            labelMServerExample.Text = global::VideoOS.Installer.RecorderPlugins.Properties.Resources.ServerConfig_ManagementServerExample;
            labelRecServerName.Text = global::VideoOS.Installer.RecorderPlugins.Properties.Resources.ServerConfig_ServerName;
            labelMServerName.Text = global::VideoOS.Installer.RecorderPlugins.Properties.Resources.ServerConfig_ManagementServerURL;
            labelMServerNameInfo.Text = global::VideoOS.Installer.RecorderPlugins.Properties.Resources.ServerConfig_ManagementServerURLInfo;
            labelRetentionTime.Text = global::VideoOS.Installer.RecorderPlugins.Properties.Resources.ServerConfig_RetentionTimeLabel;

            textBoxMediaDatabaseInfo.Text = global::VideoOS.Installer.RecorderPlugins.Properties.Resources.ServerConfig_MediaDbInfo;
            labelDays.Text = global::VideoOS.Installer.RecorderPlugins.Properties.Resources.ServerConfig_RetentionDaysLabel;
            buttonBrowseDatebaseLocation.Text = global::VideoOS.Installer.RecorderPlugins.Properties.Resources.ServerConfig_BrowseButton;
            UpdateSpaceAvailable(DefaultMediaDbPath);
        }

        /// <summary>
        /// Collect parameters from the page
        /// </summary>
        /// <returns>Dictionary with the collected parameters</returns>
        public override Dictionary<string, string> CollectParameters()
        {
            // Builds the outgoing values from the text boxes and the probe results, and saves the
            // entered values for a later SetParameters. It reads
            // _parameters["MANAGEMENTSERVERURI"], so that key must exist, as ValidateInput ensures
            // in stand-alone mode.
            Dictionary<string, string> dict = new Dictionary<string, string>();

            // CONNECTEDTOSERVER is false after HandleNotConnected got Yes. No login set the
            // address in that case, so it is taken from the URI that ValidateInput stored.
            if (GlobalData.HasParameter("CONNECTEDTOSERVER") && !GlobalData.GetValueAsBoolean("CONNECTEDTOSERVER"))
            {
                _managementServerAddress = new Uri(_parameters["MANAGEMENTSERVERURI"]);
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "CONNECTEDTOSERVER set to false, setting server address to {0}", _managementServerAddress.AbsoluteUri), System.Diagnostics.TraceEventType.Information);
            }

            // Present only after the probe succeeded. A failed or skipped probe leaves the three
            // address keys out of the result.
            if (_managementServerInfo != null)
            {
                dict["MANAGEMENTAPPNAME"] = _managementServerInfo.HttpAddress.AbsoluteUri;
                dict["MANAGEMENTAPPNAMESECURE"] = _managementServerInfo.HttpsAddress.AbsoluteUri;
                dict["IDPADDRESS"] = _managementServerInfo.IDPAddress.AbsoluteUri;
            }
            if (_managementServerAddress != null)
            {
                dict["MANAGEMENTSERVERURI"] = _managementServerAddress.AbsoluteUri;
            }
            dict["RECORDERNAME"] = textBoxRecServerName.Text;
            dict["MEDIADBPATH"] = textBoxMediaDB.Text;
            // Invariant formatting gives plain digits, e.g. a value of 30 becomes "30".
            dict["STORAGERETENTIONTIME"] = retentionTimeUpDown.Value.ToString(CultureInfo.InvariantCulture);
            _uiParams = true;
            _enteredRecServerName = textBoxRecServerName.Text;
            _enteredMediaDbPath = textBoxMediaDB.Text;
            // Saves the normalised URI that ValidateInput wrote, not the raw text of
            // textBoxHostName.
            _enteredManServer = _parameters["MANAGEMENTSERVERURI"];

            // Taken from PluginUtilities' failover flag, independent of the TRECK_ID test behind
            // _isFaiolver.
            if (PluginUtilities.Instance.FailoverInstallation)
            {
                dict["ISFAILOVER"] = bool.TrueString;
            }
            else
            {
                dict["ISFAILOVER"] = bool.FalseString;
            }

            return dict;
        }

        /// <summary>
        /// Sets parameters for this control
        /// </summary>
        /// <param name="parameters">Dictionary with parameters</param>
        public override void SetParameters(Dictionary<string, string> parameters)
        {
            // Fills the page from the flow's dictionary. It derives defaults on the first call, or
            // restores the previous entries on later calls. It then sets enabled and visible
            // states for the stand-alone or corporate case, upgrades and failover.
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }
            _parameters = parameters;

            if (_parameters.ContainsKey("ISCORPORATEINSTALLER") && _parameters["ISCORPORATEINSTALLER"] == "true")
            {
                _isStandAlone = false;
            }
            else
            {
                _isStandAlone = true;
            }

            // First visit: SetServerInfo computes the name, address and media path. Later visits
            // overwrite the incoming values with the saved ones, so going Back and Next keeps the
            // user's edits.
            if (_uiParams == false)
            {
                SetServerInfo();
            }
            else
            {
                _parameters["RECORDERNAME"] = _enteredRecServerName;
                _parameters["MANAGEMENTSERVERURI"] = _enteredManServer;
                _parameters["MEDIADBPATH"] = _enteredMediaDbPath;
            }

            if (_parameters.ContainsKey("RECORDERNAME"))
            {
                textBoxRecServerName.Text = _parameters["RECORDERNAME"];
            }

            if (_parameters.ContainsKey("MEDIADBPATH"))
            {
                textBoxMediaDB.Text = _parameters["MEDIADBPATH"];
            }

            if (_parameters.ContainsKey("TRECK_ID"))
            {
                // Lower-casing with the UI culture lets "Failover" or "FAILOVER" match as well.
                _isFaiolver = _parameters["TRECK_ID"].ToLower(CultureInfo.CurrentUICulture) == "failover";
            }

            if (_isStandAlone)
            {
                // On a first visit with no usable command-line address this is null, and the box
                // shows no text.
                textBoxHostName.Text = _enteredManServer;
                // The lock is read from the parameters argument, not from a saved value, so each
                // call re-evaluates it.
                _serverUrlLocked = parameters.TryGetValue("LOCKMANAGEMENTSERVER", out string lockManagementServer) && lockManagementServer == "true";
                textBoxHostName.Enabled = !_serverUrlLocked;

            }
            else
            {
                // The corporate installer always targets this machine. ValidateInput skips the
                // address checks, and TryLoginToServer returns true without connecting, so the box
                // is shown read-only.
                textBoxHostName.Text = System.Net.Dns.GetHostEntry("").HostName;
                textBoxHostName.Enabled = false;
            }

            SetRetentionTimeVisibility(parameters);
            UpdateSpaceAvailable(textBoxMediaDB.Text);
            // Parsed as an integer in the current culture: "30" gives 30, while "7.5" fails and
            // leaves the previous value. NumericUpDown throws ArgumentOutOfRangeException for
            // values outside its 1 to 365000 range.
            if ((_parameters.ContainsKey("STORAGERETENTIONTIME")) && (decimal.TryParse(_parameters["STORAGERETENTIONTIME"], NumberStyles.Integer, CultureInfo.CurrentCulture, out decimal retention)))
            {
                retentionTimeUpDown.Value = retention;
            }

            // Runs last so an upgrade can disable controls that earlier steps left enabled.
            DisableControlsIfUpgrade();
        }

        /// <summary>
        /// Locks the name, media path, browse button and retention fields during an upgrade. It
        /// never re-enables them, and it leaves the address box alone.
        /// </summary>
        private void DisableControlsIfUpgrade()
        {
            if (!IsNotUpgrade())
            {
                textBoxRecServerName.Enabled = false;
                textBoxMediaDB.Enabled = false;
                buttonBrowseDatebaseLocation.Enabled = false;
                retentionTimeUpDown.Enabled = false;
            }
        }

        /// <summary>
        /// Validate the inputs
        /// </summary>
        /// <returns>True if inputs are valid</returns>
        public override bool OnBeforeContinue()
        {
            // The wait cursor is disposed on every return path. Validation failures return false
            // before any network access.
            using (new ShowWaitCursor())
            {
                if (ValidateInput())
                {
                    // SUPPORTSCONFIGURATION is recorded before the connection attempt, so it is
                    // set even when the login then fails.
                    string globalDataKey = "SUPPORTSCONFIGURATION";
                    bool supportsConfiguration = SupportsConfiguration();
                    GlobalData.SetValue(globalDataKey, supportsConfiguration.ToString(), "ServerConfigurationControl.OnBeforeContinue()");
                    try
                    {
                        bool connected = TryLoginToServer();
                        // The licence is checked only for failover installs and only when
                        // TryLoginToServer returned true.
                        if (connected && _isFaiolver && !IsSupportedByLicense())
                        {
                            MessageHelper.ShowInstallerMessageBox(Properties.Resources.ErrorMessage_Caption, Properties.Resources.ServerConfig_FailoverLicenseNotSupported, InstallerMessageBoxIcon.Error);
                            return false;
                        }

                        return connected;
                    }
                    catch (WebException wex)
                    {
                        MessageHelper.ShowInstallerMessageBox(Properties.Resources.ErrorMessage_Caption, wex.Message, InstallerMessageBoxIcon.Error);
                        return false;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Asks the management server whether RecordingServerFailover is licensed. It gets a token
        /// from the IDP with the process's Windows credentials, then opens a connection on the
        /// host, port and scheme of _managementServerAddress. It needs both
        /// _managementServerAddress and _managementServerInfo to be set, as they are after a
        /// successful login. The nested usings dispose the client, connection, cache and handler in
        /// reverse order.
        /// </summary>
        private bool IsSupportedByLicense()
        {
            bool useSSL = _managementServerAddress.Scheme == Uri.UriSchemeHttps;
            Uri idpIdentityServerAddress = _managementServerInfo.IDPAddress;
            var settings = new IdentityServerClientSettings(idpIdentityServerAddress, "GrantValidatorClient", "windows_credentials");
            using (IdentityServerWindowsTokenHandler tokenHandler = new IdentityServerWindowsTokenHandler((NetworkCredential)CredentialCache.DefaultCredentials, settings))
            {
                using (SimpleTokenCache tokenManager = new SimpleTokenCache(tokenHandler))
                {
                    using (ServerConnection serverConnection = new ServerConnection(_managementServerAddress.Host, useSSL, tokenManager))
                    {
                        serverConnection.ServerPort = _managementServerAddress.Port;
                        using (VmoClient vmoClient = new VmoClient(serverConnection))
                        {
                            return vmoClient.ManagementServer.IsFeatureLicensed("RecordingServerFailover");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True only in Typical mode, and only if the recorder is installed in hardware
        /// manufacturer mode or this is a fresh install. A fresh install means not an upgrade and
        /// no RecorderName in the registry. Example: Typical, no IS_UPGRADE, empty registry gives
        /// true; any other mode gives false.
        /// </summary>
        private static bool SupportsConfiguration()
        {
            return IsTypicalInstallationMode()
                   && (PluginUtilities.Instance.IsRecorderInstalledInHWMM() || (IsNotUpgrade() && RecorderNeverInstalled()));
        }

        private static bool IsTypicalInstallationMode()
        {
            string installationMode = null;

            // A missing or empty INSTALLATION_MODE gives false. The comparison ignores case, so
            // "typical" also matches.
            return GlobalData.TryGetValue("INSTALLATION_MODE", out installationMode) &&
                   !string.IsNullOrEmpty(installationMode) &&
                   installationMode.Equals("Typical", StringComparison.OrdinalIgnoreCase);
        }

        private static bool RecorderNeverInstalled()
        {
            // Reads the 64-bit registry view explicitly. An empty or missing RecorderName counts
            // as never installed.
            return string.IsNullOrEmpty(RegistryHelper.GetRegistryValue("SOFTWARE\\VideoOS\\Recorder\\Installation",
                                        "RecorderName", Microsoft.Win32.RegistryView.Registry64));
        }

        private static bool IsNotUpgrade()
        {
            // Only an IS_UPGRADE value of exactly "true" in InstallerManager's parameters counts
            // as an upgrade.
            return !(InstallerManager.Instance.Parameters.ContainsKey("IS_UPGRADE") && InstallerManager.Instance.Parameters["IS_UPGRADE"] == "true");
        }

        /// <summary>
        /// Hides the retention label, box and unit when a recorder is already registered, when
        /// IS_UPGRADE is "true", or when TRECK_ID is failover in any letter case. Otherwise all
        /// three are shown, so the visibility follows each SetParameters call.
        /// </summary>
        private void SetRetentionTimeVisibility(Dictionary<string, string> parameters)
        {
            if ((!string.IsNullOrEmpty(PluginUtilities.Instance.GetValueFromRegistry("SOFTWARE\\VideoOS\\Recorder\\Installation",
             "RecorderName"))) || ((parameters.ContainsKey("IS_UPGRADE") && parameters["IS_UPGRADE"] == "true") || (parameters.ContainsKey("TRECK_ID") && parameters["TRECK_ID"].ToLower(CultureInfo.CurrentUICulture) == "failover")))
            {
                labelRetentionTime.Visible = false;
                retentionTimeUpDown.Visible = false;
                labelDays.Visible = false;
                return;
            }
            labelRetentionTime.Visible = true;
            retentionTimeUpDown.Visible = true;
            labelDays.Visible = true;
        }

        /// <summary>
        /// Probes the entered address and tries to log in. Returns true on success, or when the
        /// user agrees to continue unconnected. Returns false for failover or when the user
        /// declines. A scheme mismatch and any unexpected error are raised as
        /// UIFrameworkErrorException.
        /// </summary>
        private bool TryLoginToServer()
        {
            // The corporate installer does no network check at all.
            if (!_isStandAlone)
            {
                return true;
            }

            ManagementServerConnectionStatus status = ManagementServerConnectionStatus.NotConnected;

            // Uses the URI that ValidateInput just stored, so ValidateInput must run first.
            Uri enteredManagementServerAddress = new Uri(_parameters["MANAGEMENTSERVERURI"]);

            try
            {
                try
                {
                    var serverHelper = new ServerHelper();
                    if (serverHelper.TryGetManagementServerInfo(enteredManagementServerAddress, out _managementServerInfo))
                    {
                        if (enteredManagementServerAddress.Scheme != _managementServerInfo.IDPAddress.Scheme)
                        {
                            if (_managementServerInfo.IDPAddress.Scheme == Uri.UriSchemeHttp)
                            {
                                LogManager.Write("Change to usecure server address, server is running unsecure", System.Diagnostics.TraceEventType.Warning);
                                status = ManagementServerConnectionStatus.ServerRunningUnsecure;
                            }
                            else
                            {
                                LogManager.Write("Change to secure server address, server is running secure", System.Diagnostics.TraceEventType.Warning);
                                status = ManagementServerConnectionStatus.ServerRunningSecure;
                            }
                        }
                        else
                        {
                            if (ServerHelper.TryLoginToCorporate(enteredManagementServerAddress, _managementServerInfo.IDPAddress))
                            {
                                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Login succeeded to server at {0}", enteredManagementServerAddress.AbsoluteUri), System.Diagnostics.TraceEventType.Information);
                                // This is the only place in this method that sets
                                // _managementServerAddress.
                                _managementServerAddress = enteredManagementServerAddress;
                                // Here the server has been validated and Login information found
                                return true;
                            }
                            else
                            {
                                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Login failed to server at {0}", enteredManagementServerAddress.AbsoluteUri), System.Diagnostics.TraceEventType.Warning);
                                status = ManagementServerConnectionStatus.LoginFailed;
                            }
                        }
                    }
                    else
                    {
                        status = ManagementServerConnectionStatus.NotConnected;
                    }
                }
                catch (Exception ex) when (ex is WebException || ex is SocketException)
                {
                    status = ManagementServerConnectionStatus.NotConnected;
                }

                // Every non-success outcome on a failover install ends here, including a scheme
                // mismatch. The user gets a warning and no option to continue.
                if (_isFaiolver)
                {
                    MessageHelper.ShowInstallerMessageBox(VideoOS.Installer.RecorderPlugins.Properties.Resources.ErrorMessage_Caption, VideoOS.Installer.RecorderPlugins.Properties.Resources.ErrorMessage_ConnectionFailed, InstallerMessageBoxIcon.Warning, InstallerMessageBoxButtons.OK);
                    return false;
                }
                else if (_isStandAlone)
                {
                    // Evaluate the status of the connection
                    switch (status)
                    {
                        case ManagementServerConnectionStatus.ServerRunningUnsecure:
                            // These exceptions are caught by the enclosing catch, logged, and
                            // wrapped again in a new UIFrameworkErrorException.
                            throw new UIFrameworkErrorException(VideoOS.Installer.UI.Properties.Resources.ErrorMessage_ServerIsRunningUnsecure, true);
                        case ManagementServerConnectionStatus.ServerRunningSecure:
                            throw new UIFrameworkErrorException(VideoOS.Installer.UI.Properties.Resources.ErrorMessage_ServerIsRunningSecure, true);
                        case ManagementServerConnectionStatus.LoginFailed:
                        case ManagementServerConnectionStatus.NotConnected:
                            // A rejected login and an unreachable server both let the user choose
                            // whether to continue without a connection.
                            return HandleNotConnected();
                    }
                }
            }
            catch (Exception loginException)
            {
                LogManager.Write(loginException.Message, System.Diagnostics.TraceEventType.Warning);
                throw new UIFrameworkErrorException(loginException, true);
            }
            return false;
        }

        /// <summary>
        /// Connection failed, user may choose to continue without a connection.
        /// </summary>
        private static bool HandleNotConnected()
        {
            // Yes stores CONNECTEDTOSERVER=false in GlobalData, which CollectParameters reads to
            // take the address from the parameters. No, or any other dialog result, keeps the user
            // on the page.
            DialogResult dialogResult = MessageHelper.ShowInstallerMessageBox(Properties.Resources.ErrorMessage_Caption, Properties.Resources.WarningMessage_ConnectionFailed, InstallerMessageBoxIcon.Warning, InstallerMessageBoxButtons.YesNo);
            if (dialogResult == DialogResult.No)
            {
                LogManager.Write("HandleNotConnected(): Dialog result = No, do not continue and return to the ServerConfigurationDlg");
                return false;
            }
            if (dialogResult == DialogResult.Yes)
            {
                GlobalData.SetValue("CONNECTEDTOSERVER", "false", "ServerConfigurationControl.HandleNotConnected()");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Validate the inputted data
        /// </summary>
        /// <returns>false is something is wrong (and shows a messagebox),true if everything is ok.</returns>
        public bool ValidateInput()
        {
            // Checks fields in a fixed order: address (stand-alone only), then recorder name, then
            // media path. It stops at the first failure after showing its message. On success in
            // stand-alone mode it writes the normalised address into _parameters for
            // TryLoginToServer and CollectParameters.
            Uri uriResult = null;
            string recorderName = null;
            string hostname = null;
            string _targetDir = null;

            try
            {
                hostname = textBoxHostName.Text;
                recorderName = textBoxRecServerName.Text;
                _targetDir = textBoxMediaDB.Text;

                if (_isStandAlone)
                {
                    // Validate the address
                    if (string.IsNullOrEmpty(hostname))
                    {
                        MessageHelper.ShowInstallerMessageBox(VideoOS.Installer.RecorderPlugins.Properties.Resources.ErrorMessage_Caption, VideoOS.Installer.RecorderPlugins.Properties.Resources.ErrorMessage_ServerAddressEmpty, InstallerMessageBoxIcon.Error);
                        return false;
                    }

                    if (!HostHelper.ValidateAddress(hostname, out uriResult))
                    {
                        LogManager.Write(string.Format(CultureInfo.CurrentCulture, "The Address: {0} to the Management Server is invalid", hostname));
                        MessageHelper.ShowInstallerMessageBox(Properties.Resources.ErrorMessage_Caption, string.Format(CultureInfo.CurrentCulture, VideoOS.Installer.RecorderPlugins.Properties.Resources.ErrorMessage_InvalidServerURL, OemResources.Instance.Server.ApplicationName), InstallerMessageBoxIcon.Error);
                        return false;
                    }
                    // The normalised address replaces the raw entry, so later code always parses a
                    // full URI.
                    _parameters["MANAGEMENTSERVERURI"] = uriResult.ToString();
                }
            }
            catch (ArgumentNullException anex)
            {
                MessageHelper.ShowInstallerMessageBox(Properties.Resources.ErrorMessage_Caption, anex.Message, InstallerMessageBoxIcon.Error);
                return false;
            }

            if (string.IsNullOrEmpty(recorderName))
            {
                MessageHelper.ShowInstallerMessageBox(Properties.Resources.ErrorMessage_Caption, VideoOS.Installer.RecorderPlugins.Properties.Resources.ErrorMessage_ServerNameEmpty, InstallerMessageBoxIcon.Error);
                return false;
            }

            // Validate the MediaDatabase path
            try
            {
                if (string.IsNullOrEmpty(_targetDir))
                {
                    MessageHelper.ShowInstallerMessageBox(Properties.Resources.ErrorMessage_Caption, VideoOS.Installer.RecorderPlugins.Properties.Resources.ErrorMessage_EmptyMediaDBPath, InstallerMessageBoxIcon.Error);
                    return false;
                }

                if (!IsValidPath(_targetDir))
                {
                    MessageHelper.ShowInstallerMessageBox(Properties.Resources.ErrorMessage_Caption, VideoOS.Installer.RecorderPlugins.Properties.Resources.ErrorMessage_InvalidMediaDBPath, InstallerMessageBoxIcon.Error);
                    return false;
                }

                // Rejects paths whose root is shorter than a drive root. "\Media" passes the
                // pattern, but its root "\" has length 1, so it is refused. "C:\Media" has root
                // "C:\" of length 3 and passes.
                if ((Path.GetPathRoot(_targetDir.Trim()).Length < 3) && (Path.GetPathRoot(_targetDir.Trim()) != @"\\"))
                {
                    MessageHelper.ShowInstallerMessageBox(Properties.Resources.ErrorMessage_Caption, VideoOS.Installer.RecorderPlugins.Properties.Resources.ErrorMessage_InvalidMediaDBPath, InstallerMessageBoxIcon.Error);
                    return false;
                }
            }
            catch (ArgumentException aex)
            {
                MessageHelper.ShowInstallerMessageBox(Properties.Resources.ErrorMessage_Caption, aex.Message, InstallerMessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts a drive letter with a colon, or a leading backslash, followed by a lone
        /// backslash or by backslash-led segments free of / : * ? &lt; &gt; " and |. Paths over 90
        /// characters are refused. Examples: "C:\" and "D:\Media DB" pass, "C:" and "C:\a:b" fail,
        /// and a 91-character path fails.
        /// </summary>
        private static bool IsValidPath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return false;

            Regex driveCheck = new Regex(@"^(([a-zA-Z]\:)|(\\))(\\{1}|((\\{1})[^\\]([^/:*?<>""|]*))+)$");
            if (!driveCheck.IsMatch(path))
                return false;

            if (path.Length > 90)
                return false;

            return true;
        }

        /// <summary>
        /// This method will continue to initialize the parameters if they were not already specified.
        /// </summary>
        public void SetServerInfo()
        {
            GetRecorderName();
            GetServerUri();
            GetMediaDBFolder();
        }

        /// <summary>
        /// This method will get the recorder name from the local machine
        /// </summary>
        public void GetRecorderName()
        {
            string recorderName = DefaultRecorderName;

            if (_parameters.ContainsKey("RECORDERNAME") && !string.IsNullOrEmpty(_parameters["RECORDERNAME"]))
            {
                recorderName = _parameters["RECORDERNAME"];
            }
            // A supplied name equal to the default is treated like no name, so the registry still
            // gets a chance to replace it.
            if (string.Compare(recorderName, DefaultRecorderName, StringComparison.OrdinalIgnoreCase) != 0)
            {
                LogManager.Write(string.Format(CultureInfo.CurrentCulture, "RecorderName was owerwritten from commandline/arguments.xml:{0}", recorderName));
                return;
            }

            try
            {
                LogManager.Write("Getting recorder name from Registry");

                string regstryRecorderName = PluginUtilities.Instance.GetValueFromRegistry("SOFTWARE\\VideoOS\\Recorder\\Installation", "RecorderName");
                if (!string.IsNullOrEmpty(regstryRecorderName))
                {
                    recorderName = regstryRecorderName;
                }

                LogManager.Write(string.Format(CultureInfo.CurrentCulture, "Setting recorder name from registry:{0}", recorderName));
                _parameters["RECORDERNAME"] = recorderName;
            }
            catch (Exception e)
            {
                LogManager.Write(e);
            }
        }

        /// <summary>
        /// This method will get the media database folder from the local machine
        /// </summary>
        public void GetMediaDBFolder()
        {
            // Same precedence as GetRecorderName: a differing MEDIADBPATH parameter, then the
            // registry, then the default drive path. If the registry read throws, the key is left
            // as it was. SetParameters then keeps the text box's current value.
            try
            {
                string mediaDBFolder = DefaultMediaDbPath;
                if (_parameters.ContainsKey("MEDIADBPATH") && !string.IsNullOrEmpty(_parameters["MEDIADBPATH"]))
                {
                    mediaDBFolder = _parameters["MEDIADBPATH"];
                }
                if (string.Compare(mediaDBFolder, DefaultMediaDbPath, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    LogManager.Write(string.Format(CultureInfo.CurrentCulture, "MediaDbPath was owerwritten from commandline/arguments.xml:{0}", mediaDBFolder));
                    return;
                }

                try
                {
                    LogManager.Write("Getting MediaDBFolder from Registry");

                    // Fill in parameters from registry if a previous installation is detected.
                    string registryMDBFolder = PluginUtilities.Instance.GetValueFromRegistry("SOFTWARE\\VideoOS\\Recorder\\Installation", "MediaDBFolder");

                    if (!string.IsNullOrEmpty(registryMDBFolder))
                    {
                        mediaDBFolder = registryMDBFolder;
                        LogManager.Write(string.Format(CultureInfo.CurrentCulture, "Setting MediaDBFolder from Registry:{0}", mediaDBFolder));
                    }
                }
                catch (Exception e)
                {
                    LogManager.Write(string.Format(CultureInfo.CurrentCulture, "GetMediaDBFolder failed: {0}", e.ToString()));
                    return;
                }

                // Written only when no differing command-line value was found, whether the result
                // came from the registry or the default.
                _parameters["MEDIADBPATH"] = mediaDBFolder;
            }
            catch (Exception e)
            {
                LogManager.Write(e);
            }
        }

        /// <summary>
        /// This method will continue to find the URI's from the MANAGEMENTSERVERURI or the MANAGEMENTAPPNAME.
        /// </summary>
        public void GetServerUri()
        {
            if (GlobalData.GetValueAsBoolean("HARDWARE-MANUFACTURER-MODE"))
            {
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Installing in {0}, setting {1} to 'localhost'", "HARDWARE-MANUFACTURER-MODE", "MANAGEMENTSERVERURI"));
                _parameters["MANAGEMENTSERVERURI"] = "localhost";
                return;
            }

            string foundManServer = null;
            Uri uriResult;

            // First priority MANAGEMENTSERVERURI from command line
            if ((_parameters.ContainsKey("MANAGEMENTSERVERURI")) && (HostHelper.ValidateAddress(_parameters["MANAGEMENTSERVERURI"], out uriResult)))
            {
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Found {0}={1} ", "MANAGEMENTSERVERURI", _parameters["MANAGEMENTSERVERURI"]));
                foundManServer = _parameters["MANAGEMENTSERVERURI"];
            }

            // Second priority MANAGEMENTAPPNAME
            if (foundManServer == null && _parameters.ContainsKey("MANAGEMENTAPPNAME") && HostHelper.ValidateAddress(_parameters["MANAGEMENTAPPNAME"], out uriResult))
            {
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Found {0}={1} ", "MANAGEMENTAPPNAME", _parameters["MANAGEMENTAPPNAME"]));
                foundManServer = _parameters["MANAGEMENTAPPNAME"];
            }

            // Add entered value as default to textboxes.
            _enteredManServer = foundManServer;

        }

        /// <summary>
        /// Opens at the current path. On OK the space label and the text box follow the chosen
        /// folder. Cancel changes nothing.
        /// </summary>
        private void buttonBrowseDatabaseLocation_Click(object sender, EventArgs e)
        {
            using (var dlg = new FolderBrowserDialog())
            {
                dlg.SelectedPath = textBoxMediaDB.Text;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    UpdateSpaceAvailable(dlg.SelectedPath);
                    textBoxMediaDB.Text = dlg.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Refreshes the space label for a typed path once focus leaves the box.
        /// </summary>
        private void textBoxMediaDB_Leave(object sender, EventArgs e)
        {
            UpdateSpaceAvailable(textBoxMediaDB.Text);
        }

        /// <summary>
        ///This method will show above label depending on the location
        /// </summary>
        private void UpdateSpaceAvailable(string _targetDir)
        {
            int kilo = 1024;
            if (CommonHelper.IsValidPath(_targetDir))
            {
                try
                {
                    // Dividing by 1024*1024 gives megabytes; every band below is tested against
                    // this MB figure.
                    double spaceAvailable = (InstallerManager.Instance.GetFreeSpaceBytes(_targetDir)) / (kilo * kilo);
                    int decimals = 1;
                    string dispString = Properties.Resources.MediaDatabaseLocation_LabelSpaceAvailable;
                    double divider = 2;
                    // Below 1024 MB the value is shown in MB with no decimals, e.g. 700 MB shows
                    // "700".
                    if (spaceAvailable < kilo)
                    {
                        dispString = Properties.Resources.MediaDatabaseLocation_LabelSpaceAvailableMb;
                        decimals = 0;
                        divider = 1;
                    }
                    else if (kilo <= spaceAvailable && spaceAvailable <= 10 * kilo)
                    {
                        dispString = Properties.Resources.MediaDatabaseLocation_LabelSpaceAvailable;
                        decimals = 2;
                        divider = kilo;
                    }
                    else if (10 * kilo <= spaceAvailable && spaceAvailable <= kilo * kilo)
                    {
                        dispString = Properties.Resources.MediaDatabaseLocation_LabelSpaceAvailable;
                        decimals = 0;
                        divider = kilo;
                    }
                    else if (kilo * kilo <= spaceAvailable && spaceAvailable <= 10 * kilo * kilo)
                    {
                        dispString = Properties.Resources.MediaDatabaseLocation_LabelSpaceAvailableTb;
                        decimals = 2;
                        divider = ((long)Math.Pow(kilo, 2));
                    }
                    else if (10 * kilo * kilo <= spaceAvailable)
                    {
                        dispString = Properties.Resources.MediaDatabaseLocation_LabelSpaceAvailableTb;
                        decimals = 0;
                        divider = ((long)Math.Pow(kilo, 2));
                    }
                    // Rounding happens before formatting, and the current culture supplies the
                    // decimal separator, e.g. "2,5" in cultures that use a comma.
                    labelSpaceAvailable.Text = string.Format(CultureInfo.CurrentCulture, dispString, Math.Round(spaceAvailable / divider, decimals).ToString(CultureInfo.CurrentCulture));
                }
                catch (Win32Exception)
                {
                    labelSpaceAvailable.Text = string.Format(CultureInfo.CurrentCulture, Properties.Resources.MediaDatabaseLocation_LabelSpaceAvailable, "-");
                }
            }
            else
            {
                labelSpaceAvailable.Text = string.Format(CultureInfo.CurrentCulture, Properties.Resources.MediaDatabaseLocation_LabelSpaceAvailable, "-");
            }
        }

        /// <summary>
        /// Each time the page is shown, Back and Next are made visible and Cancel gets its
        /// localized text. When Back sits exactly on Next, Back is moved left by its own width plus
        /// 2 pixels, e.g. from X=500 to 423 when 75 pixels wide.
        /// </summary>
        private void WizardPage_PageActivated(object sender, PageEventArgs e)
        {
            Wizard.BackButton.Show();
            Wizard.BackButton.Enabled = true;
            Wizard.NextButton.Show();

            Wizard.CancelButton.Text = VideoOS.Installer.UI.Properties.Resources.btn_Cancel;
            if (Wizard.BackButton.Location == Wizard.NextButton.Location)
            {
                Wizard.BackButton.Location = new Point(Wizard.BackButton.Location.X - Wizard.BackButton.Width - 2, Wizard.BackButton.Location.Y);
            }
        }

        #region InitializeComponent
        /// <summary>
        /// Disposes the designer container when one exists, then lets the base class release the
        /// rest.
        /// </summary>
        override protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        System.ComponentModel.IContainer components;

        private TextBox textBoxRecServerName;

        private System.Windows.Forms.Label labelRecServerName;

        private System.Windows.Forms.Label labelMServerName;

        private System.Windows.Forms.Label labelHeadLine;

        /// <summary>
        /// The management server address entry. It is disabled when the URL is locked or the
        /// corporate installer is running.
        /// </summary>
        private TextBox textBoxHostName;

        private TextBox textBoxMediaDB;

        private System.Windows.Forms.Label labelMediaDB;

        private System.Windows.Forms.Label labelMServerExample;

        /// <summary>
        /// A Label, despite its name, holding the media database hint text.
        /// </summary>
        private System.Windows.Forms.Label textBoxMediaDatabaseInfo;

        private System.Windows.Forms.Label labelRetentionTime;

        /// <summary>
        /// Retention in days; the designer limits it to 1 through 365000 and starts it at 7.
        /// </summary>
        private System.Windows.Forms.NumericUpDown retentionTimeUpDown;

        private System.Windows.Forms.Label labelDays;

        private System.Windows.Forms.Button buttonBrowseDatebaseLocation;

        /// <summary>
        /// Its format string receives the rounded free-space figure from UpdateSpaceAvailable.
        /// </summary>
        private System.Windows.Forms.Label labelSpaceAvailable;

        private System.Windows.Forms.Label labelMServerNameInfo;

        /// <summary>
        /// Builds every control, places them on WizardPage, and wires PageActivated, the media
        /// box's Leave event and the browse button's Click. It sets PageName to
        /// "RecorderConfigurationPage", which the constructor then replaces. The designer texts are
        /// overwritten by ReloadResources right after this runs.
        /// </summary>
        private void InitializeComponent()
        {
            textBoxRecServerName = new TextBox();
            labelRecServerName = new Label();
            labelMServerName = new Label();
            labelHeadLine = new Label();
            textBoxHostName = new TextBox();
            textBoxMediaDB = new TextBox();
            labelMediaDB = new Label();
            labelMServerExample = new Label();
            textBoxMediaDatabaseInfo = new Label();
            labelRetentionTime = new Label();
            retentionTimeUpDown = new NumericUpDown();
            labelDays = new Label();
            buttonBrowseDatebaseLocation = new Button();
            labelSpaceAvailable = new Label();
            labelMServerNameInfo = new Label();
            WizardPage.SuspendLayout();
            SuspendLayout();
            // 
            // WizardPage
            // 
            WizardPage.AutoScaleDimensions = new System.Drawing.SizeF(0F, 0F);
            WizardPage.AutoScaleMode = AutoScaleMode.None;
            WizardPage.BackColor = Color.Transparent;
            WizardPage.Controls.Add(labelDays);
            WizardPage.Controls.Add(textBoxMediaDatabaseInfo);
            WizardPage.Controls.Add(textBoxMediaDB);
            WizardPage.Controls.Add(labelRetentionTime);
            WizardPage.Controls.Add(retentionTimeUpDown);
            WizardPage.Controls.Add(textBoxRecServerName);
            WizardPage.Controls.Add(labelRecServerName);
            WizardPage.Controls.Add(labelMServerName);
            WizardPage.Controls.Add(labelMServerNameInfo);
            WizardPage.Controls.Add(labelHeadLine);
            WizardPage.Controls.Add(textBoxHostName);
            WizardPage.Controls.Add(labelMediaDB);
            WizardPage.Controls.Add(labelMServerExample);
            WizardPage.Controls.Add(labelSpaceAvailable);
            WizardPage.Controls.Add(buttonBrowseDatebaseLocation);
            WizardPage.Dock = DockStyle.Fill;
            WizardPage.FinishPage = false;
            WizardPage.FlowId = new System.Guid("45984772-2c05-466c-adb8-fbca0067e62e");
            WizardPage.Location = new System.Drawing.Point(0, 0);
            WizardPage.Name = "WizardPage";
            WizardPage.Size = new System.Drawing.Size(634, 492);
            WizardPage.TabIndex = 0;
            WizardPage.PageActivated += WizardPage_PageActivated;
            // 
            // textBoxRecServerName
            // 
            textBoxRecServerName.Font = new Font("Microsoft Sans Serif", 9.75F);
            textBoxRecServerName.Location = new System.Drawing.Point(43, 109);
            textBoxRecServerName.Name = "textBoxRecServerName";
            textBoxRecServerName.Size = new System.Drawing.Size(550, 22);
            textBoxRecServerName.TabIndex = 3;
            // 
            // labelRecServerName
            // 
            labelRecServerName.AutoSize = true;
            labelRecServerName.Font = new Font("Tahoma", 9F);
            labelRecServerName.ImeMode = ImeMode.NoControl;
            labelRecServerName.Location = new System.Drawing.Point(40, 92);
            labelRecServerName.Name = "labelRecServerName";
            labelRecServerName.Size = new System.Drawing.Size(136, 14);
            labelRecServerName.TabIndex = 2;
            labelRecServerName.Tag = "";
            labelRecServerName.Text = "&Recording server name:";
            // 
            // labelMServerName
            // 
            labelMServerName.AutoSize = true;
            labelMServerName.Font = new Font("Tahoma", 9F);
            labelMServerName.ImeMode = ImeMode.NoControl;
            labelMServerName.Location = new System.Drawing.Point(40, 156);
            labelMServerName.Name = "labelMServerName";
            labelMServerName.Size = new System.Drawing.Size(164, 14);
            labelMServerName.TabIndex = 4;
            labelMServerName.Tag = "";
            labelMServerName.Text = "&Management server address:";
            //
            // labelHeadLine
            //
            labelHeadLine.AutoSize = true;
            labelHeadLine.Font = new Font("Arial", 16F);
            labelHeadLine.Location = new System.Drawing.Point(38, 40);
            labelHeadLine.MaximumSize = new System.Drawing.Size(550, 60);
            labelHeadLine.Name = "labelHeadLine";
            labelHeadLine.Size = new System.Drawing.Size(327, 25);
            labelHeadLine.TabIndex = 0;
            labelHeadLine.Text = "Specify recording server settings";
            //
            // textBoxHostName
            //
            textBoxHostName.Font = new Font("Microsoft Sans Serif", 9.75F);
            textBoxHostName.Location = new System.Drawing.Point(43, 191);
            textBoxHostName.Name = "textBoxHostName";
            textBoxHostName.Size = new System.Drawing.Size(550, 22);
            textBoxHostName.TabIndex = 5;
            textBoxHostName.Text = "localhost";
            //
            // textBoxMediaDB
            //
            textBoxMediaDB.Font = new Font("Microsoft Sans Serif", 9.75F);
            textBoxMediaDB.Location = new System.Drawing.Point(43, 313);
            textBoxMediaDB.Name = "textBoxMediaDB";
            textBoxMediaDB.Size = new System.Drawing.Size(414, 22);
            textBoxMediaDB.TabIndex = 7;
            textBoxMediaDB.Text = "C:\\MediaDatabase";
            textBoxMediaDB.Leave += textBoxMediaDB_Leave;
            //
            // labelMediaDB
            //
            labelMediaDB.AutoSize = true;
            labelMediaDB.Font = new Font("Tahoma", 9F);
            labelMediaDB.ImeMode = ImeMode.NoControl;
            labelMediaDB.Location = new System.Drawing.Point(40, 261);
            labelMediaDB.Name = "labelMediaDB";
            labelMediaDB.Size = new System.Drawing.Size(207, 14);
            labelMediaDB.TabIndex = 6;
            labelMediaDB.Tag = "";
            labelMediaDB.Text = "Select your Media &database location:";
            //
            // labelMServerExample
            //
            labelMServerExample.AutoSize = true;
            labelMServerExample.Font = new Font("Tahoma", 9F);
            labelMServerExample.ImeMode = ImeMode.NoControl;
            labelMServerExample.Location = new System.Drawing.Point(40, 217);
            labelMServerExample.MaximumSize = new System.Drawing.Size(553, 40);
            labelMServerExample.Name = "labelMServerExample";
            labelMServerExample.Size = new System.Drawing.Size(536, 14);
            labelMServerExample.TabIndex = 8;
            labelMServerExample.Tag = "";
            labelMServerExample.Text = "Examples: Localhost, Managementserver.domain.com, http://Managementserver.domain.com:81";
            // 
            // textBoxMediaDatabaseInfo
            // 
            textBoxMediaDatabaseInfo.BackColor = Color.Transparent;
            textBoxMediaDatabaseInfo.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBoxMediaDatabaseInfo.ForeColor = SystemColors.ControlText;
            textBoxMediaDatabaseInfo.Location = new System.Drawing.Point(40, 279);
            textBoxMediaDatabaseInfo.Margin = new Padding(0);
            textBoxMediaDatabaseInfo.Name = "textBoxMediaDatabaseInfo";
            textBoxMediaDatabaseInfo.Size = new System.Drawing.Size(553, 32);
            textBoxMediaDatabaseInfo.TabIndex = 10;
            textBoxMediaDatabaseInfo.Text = "It is recommended that you save your video recordings in a drive different from where you install the program.";
            // 
            // labelRetentionTime
            // 
            labelRetentionTime.AutoSize = true;
            labelRetentionTime.BackColor = Color.Transparent;
            labelRetentionTime.Font = new Font("Tahoma", 9F);
            labelRetentionTime.Location = new System.Drawing.Point(40, 371);
            labelRetentionTime.Name = "labelRetentionTime";
            labelRetentionTime.Size = new System.Drawing.Size(172, 14);
            labelRetentionTime.TabIndex = 11;
            labelRetentionTime.Text = "Retention time for recordings:";
            // 
            // retentionTimeUpDown
            // 
            retentionTimeUpDown.Location = new System.Drawing.Point(43, 390);
            retentionTimeUpDown.Maximum = new decimal(new int[] {
            365000,
            0,
            0,
            0});
            retentionTimeUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            retentionTimeUpDown.Name = "retentionTimeUpDown";
            retentionTimeUpDown.Size = new System.Drawing.Size(64, 20);
            retentionTimeUpDown.TabIndex = 12;
            retentionTimeUpDown.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
            // 
            // labelDays
            // 
            labelDays.AutoSize = true;
            labelDays.BackColor = Color.Transparent;
            labelDays.Font = new Font("Tahoma", 9F);
            labelDays.Location = new System.Drawing.Point(112, 393);
            labelDays.Name = "labelDays";
            labelDays.Size = new System.Drawing.Size(31, 14);
            labelDays.TabIndex = 12;
            labelDays.Text = "days";
            // 
            // buttonBrowseDatebaseLocation
            // 
            buttonBrowseDatebaseLocation.FlatStyle = FlatStyle.System;
            buttonBrowseDatebaseLocation.Font = new Font("Tahoma", 9F);
            buttonBrowseDatebaseLocation.ImeMode = ImeMode.NoControl;
            buttonBrowseDatebaseLocation.Location = new System.Drawing.Point(463, 313);
            buttonBrowseDatebaseLocation.Name = "buttonBrowseDatebaseLocation";
            buttonBrowseDatebaseLocation.Size = new System.Drawing.Size(130, 22);
            buttonBrowseDatebaseLocation.TabIndex = 8;
            buttonBrowseDatebaseLocation.Text = "&Browse...";
            buttonBrowseDatebaseLocation.UseVisualStyleBackColor = true;
            buttonBrowseDatebaseLocation.Click += new System.EventHandler(buttonBrowseDatabaseLocation_Click);
            // 
            // labelSpaceAvailable
            // 
            labelSpaceAvailable.AutoSize = true;
            labelSpaceAvailable.Font = new Font("Tahoma", 9F);
            labelSpaceAvailable.ImeMode = ImeMode.NoControl;
            labelSpaceAvailable.Location = new System.Drawing.Point(40, 339);
            labelSpaceAvailable.Name = "labelSpaceAvailable";
            labelSpaceAvailable.Size = new System.Drawing.Size(182, 14);
            labelSpaceAvailable.TabIndex = 10;
            labelSpaceAvailable.Text = "Space available on drive: {0} GB";
            //
            // labelMServerNameInfo
            //
            labelMServerNameInfo.AutoSize = true;
            labelMServerNameInfo.Font = new Font("Tahoma", 9F);
            labelMServerNameInfo.ImeMode = ImeMode.NoControl;
            labelMServerNameInfo.Location = new System.Drawing.Point(40, 174);
            labelMServerNameInfo.Name = "labelMServerNameInfo";
            labelMServerNameInfo.Size = new System.Drawing.Size(366, 14);
            labelMServerNameInfo.TabIndex = 5;
            labelMServerNameInfo.Tag = "";
            labelMServerNameInfo.Text = "Use HTTPS if the management server is configured to be secure.";
            //
            // ServerConfigurationControl
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ServerConfigurationControl";
            PageName = "RecorderConfigurationPage";
            WizardPage.ResumeLayout(false);
            WizardPage.PerformLayout();
            ResumeLayout(false);
        }
        #endregion
    }
}
