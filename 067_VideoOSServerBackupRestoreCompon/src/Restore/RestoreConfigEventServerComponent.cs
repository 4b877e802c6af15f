using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Xml;
using VideoOS.Common.Services;
using VideoOS.Management.Common;
using VideoOS.Server.BackupRestoreComponent.EventServer.Intercommunication;
using VideoOS.Utilities.Network;
using VideoOS.Vms.BackupRestore;
using VideoOS.Vms.Utilities;

namespace VideoOS.Server.BackupRestoreComponent.EventServer.Restore
{
    /// <summary>
    /// Restore component for the event server configuration.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Reviewed. Suppression is OK here.")]
    public class RestoreConfigEventServerComponent : IConfigRestore
    {
        /// <summary>
        /// Also the root element name expected in the custom data XML, for example
        /// &lt;EventServer&gt;&lt;Version&gt;12.3a&lt;/Version&gt;&lt;/EventServer&gt;.
        /// </summary>
        private const string _componentName = "EventServer";
        private RegisteredService _registeredService;
        private IntercommunicationCommandAgent _intercommunicationCommandAgent;
        private string[] _serviceUsers;

        /// <summary>
        /// Restore component for configuration of Event Server
        /// </summary>
        public RestoreConfigEventServerComponent()
        {
            // The agent constructor imports a certificate into the current user's certificate
            // store, so creating this component has that side effect.
            _intercommunicationCommandAgent = new IntercommunicationCommandAgent(ComponentName);
        }

        /// <summary>
        /// Extract version parameter from custom data. The version parameter represents the 
        /// event server version at backup or restore time.
        /// </summary>
        /// <param name="customData">Xml representation of custom data</param>
        /// <returns>Version parameter of custom data Xml</returns>
        private static string ExtractVersionFromCustomData(string customData)
        {
            // Returns null for a null or empty string, malformed XML, a missing root or Version
            // element, or an empty Version element. The caller treats null as version 0.
            string version = null;

            if (!String.IsNullOrEmpty(customData))
            {
                try
                {
                    System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
                    xmlDocument.LoadXml(customData);

                    System.Xml.XmlNode rootElement = xmlDocument[_componentName];
                    if (rootElement != null && rootElement.HasChildNodes)
                    {
                        System.Xml.XmlNode versionElement = rootElement["Version"];
                        if (versionElement != null && versionElement.HasChildNodes)
                        {
                            version = versionElement.InnerText;
                        }
                    }
                }
                catch (System.Xml.XmlException)
                { }
            }

            return version;
        }

        /// <summary>
        /// Fetch event server registration from registered services
        /// </summary>
        /// <param name="registeredServices">Registered services</param>
        /// <returns>Event server registration</returns>
        private static RegisteredService GetRegisteredService(IList<RegisteredService> registeredServices)
        {
            if (registeredServices != null)
            {
                foreach (RegisteredService registeredService in registeredServices)
                {
                    // Only an enabled registration counts. A disabled event server is handled as
                    // if none were registered.
                    if (registeredService.TypeId.Equals(ServiceTypes.ServiceType_EventServerService) && registeredService.Enabled)
                    {
                        return registeredService;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Name of component. Used for messaging the user.
        /// </summary>
        public string ComponentName
        {
            get
            {
                return _componentName;
            }
        }

        /// <summary>
        /// Check that this component is able to validate for restore. 
        /// Compare the backup version with the installed event server version
        /// and fetch the service account needed when a restore is actually performed.
        /// </summary>
        /// <param name="configData">Configuration component's exported data.</param>
        /// <param name="registeredServices">Registered services</param>
        /// <param name="reportStatus">Report back operation status</param>
        /// <param name="abortRequested">Accessor to check for operation cancel</param>
        /// <returns>Was validation for restore successful?</returns>
        public RestoreValidationResult ValidateForRestore(string configData, IList<RegisteredService> registeredServices, ReportComponentStatus reportStatus, AbortRequested abortRequested)
        {
            if (reportStatus == null) throw new ArgumentNullException("reportStatus");
            reportStatus(ComponentName, 0);

            // StartServices reads this field to decide whether to send a reload, so
            // ValidateForRestore must run before it.
            _registeredService = GetRegisteredService(registeredServices);

            // With no enabled registration, the version check and the account lookup are skipped
            // and validation succeeds. _serviceUsers is then left as it was.
            if (_registeredService != null)
            {
                int versionMajorCurrent = 0;
                int versionMinorCurrent = 0;

                int versionMajorBackup = 0;
                int versionMinorBackup = 0;

                string versionCurrent = ExtractVersionFromCustomData(_registeredService.CustomData);
                string versionBackup = ExtractVersionFromCustomData(configData);
                // Needs a letter right after the minor number. For example, "12.3a" gives major 12
                // and minor 3. The revision letter is captured but never compared.
                Regex versionRegex = new Regex(@"(?<majorversion>\d*).(?<minorversion>\d*)(?<revision>[A-Za-z])");

                if (!String.IsNullOrEmpty(versionCurrent))
                {
                    var match = versionRegex.Match(versionCurrent);
                    // If the text does not match, the groups are empty and int.Parse throws a
                    // FormatException.
                    versionMajorCurrent = int.Parse(match.Groups["majorversion"].Value.Trim(), CultureInfo.InvariantCulture);
                    versionMinorCurrent = int.Parse(match.Groups["minorversion"].Value.Trim(), CultureInfo.InvariantCulture);
                }

                if (!String.IsNullOrEmpty(versionBackup))
                {
                    var match = versionRegex.Match(versionBackup);
                    versionMajorBackup = int.Parse(match.Groups["majorversion"].Value.Trim(), CultureInfo.InvariantCulture);
                    versionMinorBackup = int.Parse(match.Groups["minorversion"].Value.Trim(), CultureInfo.InvariantCulture);
                }

                // Rejects a backup with no readable version (major 0) or one newer than the
                // installed server. For example, with 12.3 installed, a 12.4 backup is rejected
                // and an 11.9 backup is accepted. If the installed version cannot be read, it
                // counts as 0.0, so every versioned backup is rejected.
                if (versionMajorBackup == 0 || versionMajorBackup > versionMajorCurrent || (versionMajorBackup == versionMajorCurrent && versionMinorBackup > versionMinorCurrent))
                {
                    return RestoreValidationResult.CreateErrorResult
                        ((RestoreConfigError)PlatformErrorCode.Event_Restore_InvalidBackupData,
                        "Event server validation failed because the backup data is incompatible.",
                        null);
                }

                reportStatus(ComponentName, 50);
                // A null or empty result means no address returned a usable account. That is
                // reported as the server being unreachable.
                string serviceAccount = _intercommunicationCommandAgent.GetServiceAccount(_registeredService.Addresses);
                if (!String.IsNullOrEmpty(serviceAccount)) 
                {
                    _serviceUsers = new string[] { serviceAccount };
                }
                else
                {
                    return RestoreValidationResult.CreateErrorResult
                        ((RestoreConfigError)PlatformErrorCode.Event_Restore_CommunicationDown,
                        "Error communicating with the event server, make sure it is running.",
                        null);
                }
           }

            reportStatus(ComponentName, 100);

            return RestoreValidationResult.CreateSuccessResult(); // done
        }

        /// <summary>
        /// Restore step; the event server has no data of its own to restore
        /// </summary>
        /// <param name="path">Folder to backup to and restore from.</param>
        /// <param name="reportStatus">Callback to report status and cancellation.</param>
        /// <param name="abortRequested">Callback to check if the user cancelled the operation.</param>
        /// <returns>What was the result of the operation?</returns>
        /// <exception cref="ArgumentNullException">reportStatus cannot be null</exception>
        public RestoreComponentResult Restore(string path, ReportComponentStatus reportStatus, AbortRequested abortRequested)
        {
            if (reportStatus == null) throw new ArgumentNullException("reportStatus");
            reportStatus(ComponentName, 100);
            return RestoreComponentResult.CreateSuccessResult();
        }

        /// <summary>
        /// When server only requires a minimum configuration (which it must have for this component to be called in a backup restore scenario and have registered for the the Restore interface), then this function can be implemented to stop services.
        /// </summary>
        /// <param name="reportStatus">Callback for progress and messages.</param>
        /// <returns>Was the configuration successfully stopped?</returns>
        public bool StopServices(ReportComponentStatus reportStatus)
        {
            if (reportStatus == null) throw new ArgumentNullException("reportStatus");
            reportStatus(ComponentName, 100);
            return true;
        }

        /// <summary>
        /// Start the component out again (Called after restore or after it has been stopped).
        /// </summary>
        /// <param name="reportStatus">Callback for progress and messages</param>
        /// <returns>Was the restored component back up running?</returns>
        public bool StartServices(ReportComponentStatus reportStatus)
        {
            if (reportStatus == null) throw new ArgumentNullException("reportStatus");
            reportStatus(ComponentName, 0);
            // Short-circuits. The reload is sent only when a registration exists and none of its
            // addresses resolves to this machine. A local or unregistered server counts as
            // restarted.
            bool successfulRestart = IsEventServerNotRegisteredOrOnLocalMachine || _intercommunicationCommandAgent.SendReloadConfiguration(_registeredService.Addresses, reportStatus);
            reportStatus(ComponentName, 100);
            return successfulRestart;
        }

        private bool IsEventServerNotRegisteredOrOnLocalMachine
        {
            get
            {
                if (this._registeredService != null)
                {
                    // One address that resolves to this machine is enough.
                    return this._registeredService.Addresses.Any(address => IsAddressOnThisMachine(address.URL));
                }

                return true;
            }
        }

        private static bool IsAddressOnThisMachine(string url)
        {
            var uri = new Uri(url);
            // Compares resolved DNS host names without regard to case. An empty string resolves
            // the local host.
            return IPHelper.DnsGetHostEntry(uri.Host).HostName.Equals(Dns.GetHostEntry(string.Empty).HostName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Get the service accounts that are required for the Event Server component to execute.
        /// </summary>
        /// <param name="registeredServices">RegisteredService</param>
		/// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "This is an extension method and should not be validated")]
        public string[] GetServiceAccounts(IList<RegisteredService> registeredServices)
        {
            // The argument is ignored. This returns what ValidateForRestore stored, or null if no
            // account was fetched.
            return _serviceUsers;
        }
    }
}
