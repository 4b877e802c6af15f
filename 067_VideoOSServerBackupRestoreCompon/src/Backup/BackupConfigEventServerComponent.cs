using System;
using System.Diagnostics.CodeAnalysis;
using VideoOS.Common.Integration.Configuration;
using VideoOS.Common.Services;
using VideoOS.Vms.BackupRestore;

namespace VideoOS.Server.BackupRestoreComponent.EventServer.Backup
{
    /// <summary>
    /// Backup component for the event server configuration
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Reviewed. Suppression is OK here.")]
    public class BackupConfigEventServerComponent : IConfigBackup
    {
        private readonly IConfigurationDataSetLoader _configurationDataSetLoader;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configurationDataSetLoader"></param>
        public BackupConfigEventServerComponent(IConfigurationDataSetLoader configurationDataSetLoader)
        {
            this._configurationDataSetLoader = configurationDataSetLoader ?? throw new ArgumentNullException("configurationDataSetLoader");            
        }

        /// <summary>
        /// Each read opens and disposes a new ConfigurationManager. Nothing is cached between
        /// calls.
        /// </summary>
        private RegisteredServer EventServerRegistration
        {
            get
            {
                RegisteredServer registeredService = null;
                using (var cm = new ConfigurationManager(_configurationDataSetLoader))
                {
                    // Takes the first registration of the event server type and ignores any
                    // others. The result stays null when none exists.
                    foreach (RegisteredServer server in cm.RegisteredServers.Values)
                    {
                        if (server.Type.Equals(ServiceTypes.ServiceType_EventServerService))
                        {
                            registeredService = server;
                            break;
                        }
                    }
                }                
                return registeredService;
            }
        }

        /// <summary>
        /// "EventServer"
        /// </summary>
        public string ComponentName
        {
            get
            {                
                return "EventServer";
            }
        }

        /// <summary>
        /// Validate that the event server backup can be executed
        /// </summary>
        /// <param name="reportStatus">Callback for progress and cancellation.</param>
        /// <param name="abortRequested">callback to poll if user aborted.</param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Exceptions are handled in validation result")]
        public BackupValidationResult ValidateForBackup(ReportComponentStatus reportStatus, AbortRequested abortRequested)
        {
            if (reportStatus == null) throw new ArgumentNullException("reportStatus");
            // Nothing is checked, so validation always reports full progress and succeeds.
            reportStatus(ComponentName, 100);
            return BackupValidationResult.CreateSuccessResult();
        }

        /// <summary>
        /// Backup step; no files are written for the event server
        /// </summary>
        /// <param name="folderPath">Folder to backup to and restore from.</param>
        /// <param name="reportStatus">Callback to report status and cancellation.</param>
        /// <param name="abortRequested">Callback to check if the user cancelled the operation.</param>
        /// <returns>What was the result of the operation?</returns>
        /// <exception cref="ArgumentNullException">reportStatus cannot be null</exception>
        public BackupComponentResult Backup(string folderPath, ReportComponentStatus reportStatus, AbortRequested abortRequested)
        {
            if (reportStatus == null) throw new ArgumentNullException("reportStatus");
            reportStatus(ComponentName, 100);
            // The file list is empty because this component writes nothing into folderPath. Its
            // data is exported through ConfigData instead.
            return BackupComponentResult.CreateSuccessResult(new string[] { });
        }

        /// <summary>
        /// Returns the event server registration data to store as part of the export.
        /// </summary>
        /// <returns>Custom data of the event server registration, or an empty string if none is registered.</returns>        
        public string ConfigData()
        {
            var registeredService = this.EventServerRegistration;
            // Gives an empty string rather than null when no event server is registered, so the
            // export always receives a value.
            return registeredService != null ? registeredService.CustomData : string.Empty;
        }
    }
}
