/*
 * Scans the network for cameras through the recording server and exposes the result as XML plus an
 * error code, while reporting progress and header text to a bound WPF control.
 * InitStartHardwareScan runs as a BackgroundWorker DoWork handler. It reads the credential and
 * HTTPS options from GlobalData and calls StartHardwareScan. The scan only runs if the recording
 * server reports online; otherwise, and on most failures, an empty camera list with the Generic
 * error code is stored. StopScan, reached through StopCommand, cancels the token the scan was
 * given and flips the Stopping and OperationCanBeStopped flags.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Input;
using VideoOS.Installer.Common;
using VideoOS.Installer.Logging;
using VideoOS.Installer.SystemConfigurationPlugin.Properties;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;
using VideoOS.Installer.Common.Utilities;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Viewmodel to scan for cameras
    /// </summary>
    public class ScanHardwareViewModel : ProgressViewModel, IDisposable
    {
        #region Private variables

        /// <summary>
        /// Stays 80 unless GlobalData holds a parsable ServerPort. The value is read again before
        /// each scan.
        /// </summary>
        private int _port = 80;
        /// <summary>
        /// Empty until a scan finishes. It then holds the scan's result XML or an empty
        /// CameraConfigurations element.
        /// </summary>
        private string _foundCamerasXml;
        /// <summary>
        /// Null until the first scan completes, then the text form of the scan's error code.
        /// </summary>
        private string _scanErrorNumber;
        /// <summary>
        /// Replaced before each scan so that a cancel from an earlier StopScan does not carry over.
        /// </summary>
        private CancellationTokenSource _cancelTokenSource;
        private ICommand _stopCommand;
        private bool _stopping;
        private bool _operationCanBeStopped;

        #endregion

        #region Constructor
        /// <summary> Constructor. </summary>
        public ScanHardwareViewModel()
        {
            _foundCamerasXml = string.Empty;
            _cancelTokenSource = new CancellationTokenSource();
            // The command ignores its parameter and always calls StopScan.
            StopCommand = new DelegateCommand(_ => StopScan());
            InitServerPort();
        }
        #endregion

        #region Private methods
        private void InitServerPort()
        {
            // An absent key keeps the current value. An unparsable value makes int.TryParse write
            // 0, so it is reset to 80. For example, "8080" gives 8080 and "abc" gives 80.
            if (GlobalData.TryGetValue(ServerParameters.ServerPort.ToString(), out string serverPortInput) && !int.TryParse(serverPortInput, out _port))
            {
                _port = 80;
            }
        }
        #endregion

        #region Public properties

        ///<summary> Found Cameras as xml data </summary>
        public string FoundCamerasXml => _foundCamerasXml;

        /// <summary>
        /// Gets or sets the stop command.
        /// </summary>
        public ICommand StopCommand
        {
            get => _stopCommand;
            set
            {
                _stopCommand = value;
                OnPropertyChanged(nameof(StopCommand));
            }
        }

        /// <summary>
        /// Gets the stopping.
        /// </summary>
        public bool Stopping
        {
            // These setters raise PropertyChanged on whichever thread sets them, including the
            // worker thread during a scan.
            get => _stopping;
            set
            {
                _stopping = value;
                OnPropertyChanged(nameof(Stopping));
            }
        }

        /// <summary>
        /// Is it possible to stop the Install operation?
        /// </summary>
        public bool OperationCanBeStopped
        {
            get => _operationCanBeStopped;
            set
            {
                _operationCanBeStopped = value;
                OnPropertyChanged(nameof(OperationCanBeStopped));
            }
        }

        /// <summary>
        /// Returns the findings of the scan, included if the scan fails
        /// </summary>
        public string ScanErrorNumber => _scanErrorNumber;

        /// <summary>
        /// Start the BackgroundWorker async
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <exception cref="System.ArgumentNullException"></exception>
        [SuppressMessage("Potential Code Quality Issues", "RECS0165:Asynchronous methods should return a Task instead of void", Justification = "Better design when False")]
        public void InitStartHardwareScan(object sender, DoWorkEventArgs e)
        {
            // Starts empty and stays empty when GlobalData has no ScanDataUserNamePassword entry.
            ObservableCollection<IUserInformation> userInformation = new ObservableCollection<IUserInformation>();
            bool useDefaultCameraCredential = true;
            // Defaults to true. A present but unparsable value makes bool.TryParse write false, so
            // it is put back to true. A value of "False" turns default credentials off.
            if (GlobalData.TryGetValue(ServerParameters.UseDefaultCameraCredential.ToString(), out string defaultCredentialsInput) && !bool.TryParse(defaultCredentialsInput, out useDefaultCameraCredential))
            {
                useDefaultCameraCredential = true;
            }

            if (GlobalData.TryGetValue(ServerParameters.ScanDataUserNamePassword.ToString(), out string userNamePasswordListInput))
            {
                userInformation = CameraUserNamePasswordWizard.GetUserInfoFromXml(userNamePasswordListInput);
            }

            bool useHttpsScan = false;
            // Defaults to false. Unparsable text is also treated as false, and "True" enables the
            // HTTPS scan.
            if (GlobalData.TryGetValue(ServerParameters.UseHttps.ToString(), out string useHttpsInput) && !(bool.TryParse(useHttpsInput, out useHttpsScan)))
            {
                useHttpsScan = false;
            }

            StartHardwareScan(useDefaultCameraCredential, userInformation, useHttpsScan);
        }

        /// <summary>
        /// Start scanning for cameras
        /// </summary>
        /// <param name="useDefaultCredentials">if set to <c>true</c> [use default credentials].</param>
        /// <param name="userInformation">The user information.</param>
        /// <param name="useHttpsScan">if set to <c>true</c> [use HTTPS Scan].</param>
        /// <exception cref="System.ArgumentNullException">userInformation</exception>
        public void StartHardwareScan(bool useDefaultCredentials, ObservableCollection<IUserInformation> userInformation, bool useHttpsScan)
        {
            // This ArgumentNullException is thrown before the try block, so it reaches the caller
            // without being logged.
            if (userInformation == null)
            {
                throw new ArgumentNullException(nameof(userInformation));
            }

            // Reads the port again so that a ServerPort set in GlobalData after construction is
            // used for this scan.
            InitServerPort();
            ScanResults results = new ScanResults();
            using (ConfigurationApiServiceManager cfgApi = new ConfigurationApiServiceManager(_port))
            {
                RecorderOnlinePlugin recorderOnlinePlugin = new RecorderOnlinePlugin(_port);
                try
                {
                    recorderOnlinePlugin.ProgressChanged += RecorderPlugin_ProgressChanged;
                    // The online check runs first and reports its progress through the same header
                    // and bar.
                    var recorderOnline = recorderOnlinePlugin.RecorderOnline();
                    LogManager.Write("Recorder online: " + recorderOnline.ToString());
                    recorderOnlinePlugin.ProgressChanged -= RecorderPlugin_ProgressChanged;
                    recorderOnlinePlugin = null;
                    if (recorderOnline)
                    {
                        LogManager.Write("Scanning Hardware started ");
                        Header = Resources.HardwareScanInfo;
                        HardwareScanPlugin scanPlugin = new HardwareScanPlugin(_port);
                        // The stop flags are reset, and stopping is enabled only once the scan
                        // itself is about to start.
                        Stopping = false;
                        OperationCanBeStopped = true;
                        _cancelTokenSource = new CancellationTokenSource();
                        scanPlugin.ProgressChanged += ScanPlugin_ProgressChanged;
                        // Needs at least three credential entries (indexes 0 to 2). Fewer throws
                        // ArgumentOutOfRangeException, which the general catch logs and reports as a
                        // Generic scan error.
                        results = scanPlugin.DoHardwareScan(useDefaultCredentials, userInformation[0].UserName, userInformation[0].Password.ConvertToUnsecureString(), userInformation[1].UserName, userInformation[1].Password.ConvertToUnsecureString(), userInformation[2].UserName, userInformation[2].Password.ConvertToUnsecureString(), useHttpsScan, cfgApi, _cancelTokenSource.Token);
                        // The result XML is parsed once more here only to log how many cameras
                        // were found.
                        LogManager.Write(FormattableString.Invariant($"Scanning Hardware ended, found {HardwareConfigurations.GetFromXml(results.Result).Count} Cameras"));
                        scanPlugin.ProgressChanged -= ScanPlugin_ProgressChanged;
                        scanPlugin = null;
                    }
                    else
                    {
                        // When the recording server is offline there is no scan, and an empty
                        // camera list with the Generic code is stored.
                        results = new ScanResults(ScanErrorCode.Generic,
                        "<CameraConfigurations></CameraConfigurations>");
                        LogManager.Write("Scanning Hardware failed because recording server was not online ");
                    }
                    // Both outputs are written here after a scan or the offline branch. The
                    // general catch below writes its own values instead.
                    _foundCamerasXml = results.Result;
                    _scanErrorNumber = results.ErrorCode.ToString();
                }
                catch (ArgumentNullException ex)
                {
                    // The exception is logged and rethrown, so it escapes DoWork and skips the
                    // final SetProgress(100). The worker's completion then carries it as the
                    // error.
                    LogManager.Write("Scanning Hardware failed " + ex.Message);
                    throw;
                }
                catch (Exception ex)
                {
                    // Any other exception is logged and turned into an empty camera list with the
                    // Generic code, and the method still goes on to set progress to 100.
                    LogManager.Write(ex);
                    _foundCamerasXml = "<CameraConfigurations></CameraConfigurations>";
                    _scanErrorNumber = ScanErrorCode.Generic.ToString();
                }
            }

            // Reached after a completed scan, an offline recorder or a general failure.
            SetProgress(100);
        }

        /// <summary> Method to stop the scan. </summary>
        public void StopScan()
        {
            // Runs on the thread that executes StopCommand while the scan may still be running on
            // the worker. It only signals the token, and how soon the scan ends depends on
            // DoHardwareScan.
            Header = Resources.HardwareScanStopping;
            Stopping = true;
            OperationCanBeStopped = false;
            _cancelTokenSource.Cancel();
        }
        #endregion

        #region Event handlers
        private void RecorderPlugin_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            SetProgress(e.Progress);
            Header = e.Message;
        }
        private void ScanPlugin_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            SetProgress(e.Progress);
            Header = e.Message;
        }
        #endregion

        #region IDisposable Support
        private bool disposedValue;
        /// <summary> Releases the cancellation token source. </summary>
        protected virtual void Dispose(bool disposing)
        {
            // disposedValue turns repeated Dispose calls into no-ops, so the current token source
            // is disposed at most once.
            if (!disposedValue)
            {
                if (disposing)
                {
                    _cancelTokenSource.Dispose();
                }

                disposedValue = true;
            }
        }

        /// <summary> Releases the cancellation token source. </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
