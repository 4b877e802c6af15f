/*
 * Runs the post-scan configuration steps against the server on a background thread and mirrors
 * each step's progress into the inherited Header and progress properties. The configured hardware
 * arrives through SetConfiguredHardware. InitStartConfiguringHardware then enables and renames
 * devices, creates view groups for enabled cameras, creates the operator role and publishes the
 * role names into GlobalData, and finally attempts online activation. Every plugin and API client
 * is built with the server port that was read from GlobalData when the object was constructed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using VideoOS.ConfigurationAPI;
using VideoOS.Installer.Common;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.Logging;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Viewmodel to configure hardware
    /// </summary>
    public class ConfigureHardwareViewModel : ProgressViewModel
    {
        #region Private variables
        /// <summary>
        /// Used for every plugin and API connection. The value stays 80 unless GlobalData holds a
        /// parsable ServerPort.
        /// </summary>
        private int _port = 80;
        /// <summary>
        /// Starts empty. If SetConfiguredHardware is never called, the steps run over no hardware
        /// and online activation is skipped.
        /// </summary>
        private HardwareConfigurations _configuredHardwareConfigurations = new HardwareConfigurations();
        #endregion

        #region Properties
        private HardwareConfigurations ConfiguredHardwareConfigurations
        {
            get => _configuredHardwareConfigurations;
            set => _configuredHardwareConfigurations = value;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigureHardwareViewModel()
        {
            // The port is read only here, so a ServerPort changed in GlobalData after construction
            // is not seen.
            InitServerPort();
        }
        #endregion
        /// <summary>
        /// Set the configured hardware 
        /// </summary>
        /// <param name="hardwareCollection">The hardware collection.</param>
        public void SetConfiguredHardware(HardwareConfigurations hardwareCollection)
        {
            ConfiguredHardwareConfigurations = hardwareCollection;
        }

        /// <summary>
        /// Start the BackgroundWorker async
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Potential Code Quality Issues", "RECS0165:Asynchronous methods should return a Task instead of void", Justification = "Better design when False")]
        public void InitStartConfiguringHardware(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread in this fixed order. An exception from any step skips the
            // remaining steps and leaves the DoWork handler.
            EnableAndRenameDevices();
            CreateViewGroups();
            CreateAndGetRoles();
            OnlineActivate();
        }

        /// <summary>
        /// Is it possible to stop the Install operation?
        /// </summary>
        public static bool OperationCanBeStopped => false;

        #region Private methods
        private void OnlineActivate()
        {
            // Skips activation when the configured list is empty. Otherwise the outcome of
            // DoOnlineActivation is only logged, never thrown.
            if (ConfiguredHardwareConfigurations.ToArray().Length == 0)
            {
                return;
            }
            LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Starting online activation..."), System.Diagnostics.TraceEventType.Information);
            ActivateLicensePlugin activateLicensePlugin = new ActivateLicensePlugin(_port);
            activateLicensePlugin.ProgressChanged += ActivateLicensePlugin_ProgressChanged;
            if (activateLicensePlugin.DoOnlineActivation())
            {
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Online activation succeeded"), System.Diagnostics.TraceEventType.Information);
            }
            else
            {
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Online activation failed"), System.Diagnostics.TraceEventType.Information);
            }

            activateLicensePlugin.ProgressChanged -= ActivateLicensePlugin_ProgressChanged;
        }

        private void CreateAndGetRoles()
        {
            var operatorRolePlugin = new RolePlugin(_port);
            // The role plugin and this API client use the same port. The client is disposed when
            // the block ends.
            using (var cfgApi = new ConfigurationApiServiceManager(_port))
            {
                operatorRolePlugin.ProgressChanged += OperatorRolePlugin_ProgressChanged;
                // A failed role creation is only logged, and the existing roles are still read
                // below.
                if (operatorRolePlugin.DoCreateOperatorRole(cfgApi))
                {
                    LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Operator role created."), System.Diagnostics.TraceEventType.Information);
                }
                else
                {
                    LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Create Operator role failed."), System.Diagnostics.TraceEventType.Information);
                }

                ConfigurationItem[] roleResults = operatorRolePlugin.GetRoles(cfgApi);
                if (roleResults != null)
                {
                    // Each role must carry exactly one property keyed "Name", otherwise Single
                    // throws InvalidOperationException and the step fails. For example, roles
                    // named Operators and Viewers are joined by ConvertCollectionToCsvString and
                    // stored under the Roles key.
                    string roles = SystemConfigurationHelper.ConvertCollectionToCsvString(roleResults.Select(f => f.Properties.Single(p => p.Key.Equals("Name")).Value));
                    GlobalData.SetValue(ServerParameters.Roles.ToString(), roles, "SystemConfigurationPlugin.InitStartConfiguringHardware");
                }
                else
                {
                    LogManager.Write(string.Format(CultureInfo.InvariantCulture, "No roles where found."), System.Diagnostics.TraceEventType.Information);
                }

                operatorRolePlugin.ProgressChanged -= OperatorRolePlugin_ProgressChanged;
                operatorRolePlugin = null;
            }
        }

        private void CreateViewGroups()
        {
            CreateViewPlugin cameraViewPlugin = new CreateViewPlugin(_port);
            cameraViewPlugin.ProgressChanged += CameraViewPlugin_ProgressChanged;
            // Only devices whose runtime type is exactly CameraConfiguration (not a subclass) and
            // whose Enabled flag is set are passed, taken across all configured hardware.
            cameraViewPlugin.Start(ConfiguredHardwareConfigurations.SelectMany(hardware => hardware.Devices.Where(device => device.GetType() == typeof(CameraConfiguration) && device.Enabled)));
            LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Adding view finished."), System.Diagnostics.TraceEventType.Information);
            cameraViewPlugin.ProgressChanged -= CameraViewPlugin_ProgressChanged;
        }
        private void EnableAndRenameDevices()
        {
            AddHardwarePlugin plugin = new AddHardwarePlugin(_port);
            plugin.ProgressChanged += HardwarePlugin_ProgressChanged;
            using (ConfigurationApiServiceManager cfgApi = new ConfigurationApiServiceManager(_port))
            {
                // The API client lives only for this call and is disposed before the progress
                // handler is detached.
                plugin.EnableAndRenameDevices(cfgApi, ConfiguredHardwareConfigurations);
            }
            plugin.ProgressChanged -= HardwarePlugin_ProgressChanged;
            plugin = null;
        }
        private void InitServerPort()
        {
            // An absent key keeps 80. A present but unparsable value such as "abc" makes
            // int.TryParse write 0 into _port, so it is reset to 80. A value of "8080" gives 8080.
            if (GlobalData.TryGetValue(ServerParameters.ServerPort.ToString(), out string serverPortInput) && !int.TryParse(serverPortInput, out _port))
            {
                _port = 80;
            }
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// All four progress handlers do the same thing, so the bar and header show whatever the
        /// currently running step last reported.
        /// </summary>
        private void HardwarePlugin_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            SetProgress(e.Progress);
            Header = e.Message;
        }
        private void ActivateLicensePlugin_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            SetProgress(e.Progress);
            Header = e.Message;
        }
        private void OperatorRolePlugin_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            SetProgress(e.Progress);
            Header = e.Message;
        }
        private void CameraViewPlugin_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            SetProgress(e.Progress);
            Header = e.Message;
        }
        #endregion
    }
}
