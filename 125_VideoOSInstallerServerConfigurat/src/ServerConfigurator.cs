/*
 * Runs the server-side configuration step of an installer package. The constructor turns the
 * package parameters into a keyed settings dictionary, and the install and uninstall steps later
 * read that dictionary with the indexer, so a parameter that was never supplied shows up as a
 * KeyNotFoundException in the step that needs it. RunInstall registers the download site, waits
 * for SQL Server, enables CLR, writes connection strings and config files, then calls
 * ServerConfigure. ServerConfigure sets up databases, keys, accounts and IIS, and passes
 * RegisterManagementServer on as a callback for certificate registration. RunUninstall undoes
 * shortcuts, IIS, the site registration and registry values. Both paths report their steps through
 * UpdateProgress, which raises OnProgressChanged with a count capped at MaxProgress.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.XPath;
using Microsoft.Win32;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.Integration;
using VideoOS.Common.Services;
using VideoOS.Installer.Common;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Interfaces.Content;
using VideoOS.Installer.Logging;
using VideoOS.Installer.Manager;
using VideoOS.Installer.ServerConfigurator;
using VideoOS.Installer.UI.Framework;
using VideoOS.Server.Admin;
using VideoOS.Server.Admin.Tasks;
using VideoOS.Server.Admin.Utilities;
using VideoOS.Server.ConfigTool;
using VideoOS.ServerConfigurator.Interfaces;
using VideoOS.Utilities.Database;
using VideoOS.Utilities.Formatting;
using VideoOS.Utilities.KeyManagement;
using VideoOS.Utilities.Network;
using VideoOS.Utilities.Security;
using VideoOS.Utilities.Windows.Http;

namespace VideoOS.Installer.ServerConfiguratorPlugin
{
    /// <summary>
    /// Holds the parameters and progress for one run. An instance serves either an install or an
    /// uninstall, and the mode passed to the constructor fixes MaxProgress at 11 or 4.
    /// </summary>
    public class ServerConfigurator
    {

        

        /// <summary>
        /// Joined to the plugin assembly's own folder (_curDir), not to the install location, to
        /// find the SQL scripts handed to SetupDatabaseTask.
        /// </summary>
        private const string SqlFilesFolderName = "Database";
        /// <summary>
        /// Joined to DestinationDir to give the IIS content root. The download-site registration
        /// also builds the httpdocs and httpdocs\admin paths under this folder.
        /// </summary>
        private const string IisFolderName = "IIS";
        /// <summary>
        /// Relative to DestinationDir. The issuer executable path and key path built from these two
        /// constants go to CreateMediaDatabaseCertificateTask.
        /// </summary>
        private const string CertificateIssuerPath = "Tools\\CertificateIssuer\\CertificateIssuer.exe";
        private const string CertificateIssuerKey = "Tools\\CertificateIssuer\\PublicKey.xml";
        /// <summary>
        /// Read from the 32-bit registry view under HKLM. When the key or its InstalledPath value
        /// is missing, site registration and unregistration only log and return.
        /// </summary>
        private const string Registry_SCCM_PrimaryRegistryKey = @"Software\VideoOS\SSCM";
        private const string VideoOSServerSubkeyName = @"SOFTWARE\\VideoOS\\Server";
        /// <summary>
        /// Names of the registry values that uninstall deletes from the server subkey. Nothing in
        /// this class writes them.
        /// </summary>
        private const string ClrEnabledRegistrySetting = "ClrEnabledOriginalSetting";
        private const string ClrStrictSecurityRegistrySetting = "ClrStrictSecurityOriginalSetting";
        private const string Registry_SCCM_InstalledPath = "InstalledPath";

        /// <summary>
        /// Shared state filled once by InitParams and read by the install and uninstall steps. It
        /// holds entries only for parameters that were supplied, plus the derived folder and
        /// certificate paths when DestinationDir is known.
        /// </summary>
        private Dictionary<ServerParameters, string> _serverParameters;
        private readonly string _curDir;
        /// <summary>
        /// Upper bounds for the progress counter. UpdateProgress clamps to these values, so any
        /// calls beyond the bound keep reporting the same number.
        /// </summary>
        private const int _numbTasksInstallation = 11;
        private const int _numbTasksUninstallation = 4;
        /// <summary>
        /// Step counter that UpdateProgress advances. It starts at 0 for each instance and is set
        /// straight to the maximum on the HWMM path.
        /// </summary>
        private int _progress;

        private int _maxProgress;

        internal delegate void ProgressChangedEventHandler(object sender, ProgressChangedEventArgs e);

        /// <summary>
        /// Raised by each UpdateProgress call with the clamped step count. Subscribers can compare
        /// that count against MaxProgress.
        /// </summary>
        internal event ProgressChangedEventHandler OnProgressChanged;
        internal int MaxProgress => _maxProgress;
        /// <summary>
        /// Constructor for runs that have a product SKU. The SKU is stored only when it is
        /// non-empty, and ServerConfigure reads ProductSku with the indexer, so an install that
        /// reaches database setup needs this overload with a real SKU.
        /// </summary>
        public ServerConfigurator(List<IPackageParameter> installParameters, bool installation, string productSku)
        {
            // _curDir is the folder of the running plugin assembly. The Database scripts folder is
            // looked up there.
            _curDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            InitParams(installParameters, productSku, installation);
            _maxProgress = installation ? _numbTasksInstallation : _numbTasksUninstallation;
        }
        
        /// <summary>
        /// Like the other constructor but without a SKU, so ProductSku stays absent from the
        /// dictionary.
        /// </summary>
        public ServerConfigurator(List<IPackageParameter> installParameters, bool installation)
        {
            _curDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            InitParams(installParameters, installation);
            _maxProgress = installation ? _numbTasksInstallation : _numbTasksUninstallation;
        }


        private void InitParams(List<IPackageParameter> installParameters, bool installation)
        {
            InitParams(installParameters, null, installation);
        }

        /// <summary>
        /// Maps each package parameter's Target onto a ServerParameters key. Unknown targets are
        /// ignored, and a repeated target overwrites the earlier value because assignment goes
        /// through the indexer.
        /// </summary>
        private void InitParams(List<IPackageParameter> installParameters, string productSku, bool installation)
        {
            _serverParameters = new Dictionary<ServerParameters, string>();
            foreach (IPackageParameter parameter in installParameters)
            {
                // Targets are matched exactly, case included, so a lower-case 'installlocation'
                // would be ignored.
                switch (parameter.Target)
                {
                    case "INSTALLLOCATION":
                        _serverParameters[ServerParameters.DestinationDir] = parameter.Value;
                        break;

                    case "SQL-KEEP-DATA":
                        // The meaning is inverted here. Only the exact value 'no' (discard data)
                        // gives DbOverwrite 'true'; 'yes' or any other text gives 'false'.
                        _serverParameters[ServerParameters.DbOverwrite] = parameter.Value == "no" ? "true" : "false";
                        break;
                    case "SQL-CREATE-DATABASE":
                        // Only the exact text 'yes' maps to 'true'. This value is overwritten
                        // further down whenever DbOverwrite was set.
                        _serverParameters[ServerParameters.CreateDatabase] = parameter.Value == "yes" ? "true" : "false";
                        break;

                    case "IS_EXTERNALLY_MANAGED":
                        _serverParameters[ServerParameters.IsExternallyManaged] = parameter.Value;
                        break;

                    case "SQL_CONNECTION_STRING_MS":
                        _serverParameters[ServerParameters.SqlConnectionStringMs] = parameter.Value;
                        break;

                    case "SQL_CONNECTION_STRING_IDP":
                        _serverParameters[ServerParameters.SqlConnectionStringIdp] = parameter.Value;
                        break;

                    case "SQL_CONNECTION_STRING_IM":
                        _serverParameters[ServerParameters.SqlConnectionStringIm] = parameter.Value;
                        break;

                    case "SQL_CONNECTION_STRING_ES":
                        _serverParameters[ServerParameters.SqlConnectionStringEs] = parameter.Value;
                        break;

                    case "SQL_CONNECTION_STRING_LOG":
                        _serverParameters[ServerParameters.SqlConnectionStringLog] = parameter.Value;
                        break;
                    
                    case "WebSiteId":
                        _serverParameters[ServerParameters.WebSiteId] = parameter.Value;
                        break;
                    case "MANAGEMENTAPPNAME":
                        _serverParameters[ServerParameters.WebSiteAddress] = parameter.Value;
                        break;
                    case "USERACCOUNT":
                        _serverParameters[ServerParameters.UserAccount] = parameter.Value;
                        break;

                    case "ACCOUNTNAME":
                        _serverParameters[ServerParameters.AccountName] = parameter.Value;
                        break;
                    case "ENCRYPTEDPASSWORD":
                        // Only in install mode is the password encrypted and needs to be decrypted before use.
                        if (!installation) break;
                        // In uninstall mode AccountPassword never enters the dictionary, so
                        // uninstall code cannot read it.
                        _serverParameters[ServerParameters.AccountPassword] = EncryptHelper.DecryptPassword(parameter.Value, true);
                        break;
                    case "SYSTEMPASSWORD":
                        // Stored still encrypted. ServerConfigure decrypts it only when it checks
                        // the system password.
                        _serverParameters[ServerParameters.SystemPassword] = parameter.Value;
                        break;
                    case "LICENSE":
                        // Keeps only the part after the last backslash, e.g. C:\lic\site.lic gives
                        // site.lic. With no backslash, LastIndexOf returns -1, the +1 gives 0, and
                        // the whole value is kept.
                        var tempString = parameter.Value.Substring(parameter.Value.LastIndexOf(@"\", StringComparison.OrdinalIgnoreCase) + 1);
                        _serverParameters[ServerParameters.LicenseKey] = tempString;
                        break;

                    case "USAGEDATA":
                        _serverParameters[ServerParameters.CollectUsageData] = parameter.Value;
                        break;
                }
            }
            // Derived paths are set only when INSTALLLOCATION was supplied. Otherwise the error is
            // just logged, and later reads of IisFolder, SqlScriptsFolder or the certificate paths
            // throw KeyNotFoundException.
            if (_serverParameters.ContainsKey(ServerParameters.DestinationDir))
            {
                // SQL scripts come from beside this assembly, while IIS content and the
                // certificate issuer files live under DestinationDir.
                _serverParameters[ServerParameters.SqlScriptsFolder] = Path.Combine(_curDir, SqlFilesFolderName);
                _serverParameters[ServerParameters.IisFolder] = Path.Combine(_serverParameters[ServerParameters.DestinationDir], IisFolderName);
                _serverParameters[ServerParameters.CertificatePathIssuer] = Path.Combine(_serverParameters[ServerParameters.DestinationDir], CertificateIssuerPath);
                _serverParameters[ServerParameters.CertificatePathKey] = Path.Combine(_serverParameters[ServerParameters.DestinationDir], CertificateIssuerKey);
            }
            else
            {
                LogManager.Write("Error ServerConfigurator: Management Server Destination dir is not found!");
            }
            // Read with the indexer, so SQL-KEEP-DATA must have been supplied. Because DbOverwrite
            // is only ever 'true' or 'false', these two checks always leave CreateDatabase equal
            // to DbOverwrite, whatever SQL-CREATE-DATABASE said. For example, SQL-KEEP-DATA=no
            // with SQL-CREATE-DATABASE=no still ends with CreateDatabase=true.
            if (_serverParameters[ServerParameters.DbOverwrite] == "true")
            {
                _serverParameters[ServerParameters.CreateDatabase] = "true";
                LogManager.Write("Reseting CreateDatabase to 'true' because DbOwerwrite was selected.");
            }

            if (_serverParameters[ServerParameters.DbOverwrite] == "false")
            {
                _serverParameters[ServerParameters.CreateDatabase] = "false";
                LogManager.Write("Reseting CreateDatabase to 'false' because DbOwerwrite was false.");
            }

            if (!string.IsNullOrEmpty(productSku))
            {
                _serverParameters[ServerParameters.ProductSku] = productSku;
            }
            

            // Write to log
            LogManager.Write("Parameters Configurator will run with");
            // Logs every entry. Values are masked as '*' when the key name contains 'password' or
            // 'ConnectionString', ignoring case, which covers the account and system passwords and
            // the five SQL connection strings.
            foreach (var keyValue in _serverParameters)
            {
                if (keyValue.Key.ToString().IndexOf("password", StringComparison.OrdinalIgnoreCase) >= 0
                    || keyValue.Key.ToString().IndexOf("ConnectionString", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    LogManager.Write(string.Format(CultureInfo.InvariantCulture, "{0}={1}", keyValue.Key, "*"));
                }
                else
                {
                    LogManager.Write(string.Format(CultureInfo.InvariantCulture, "{0}={1}", keyValue.Key, keyValue.Value));
                }
            }
        }

        /// <summary>
        /// Install entry point. isFinalizedMode skips the download-site registration, and isHWMM
        /// returns right after that registration, jumping progress to the maximum without touching
        /// SQL, IIS or certificates.
        /// </summary>
        internal void RunInstall(bool isHWMM, bool isFinalizedMode)
        {
            if (!isFinalizedMode)
            {
                LogManager.Write("Calling RegisterDownloadManagerSite");
                // Runs before the isHWMM check, so a HWMM run that is not in finalized mode still
                // registers the site. Tool failures inside are logged, not thrown.
                RegisterDownloadManagerSite(_serverParameters[ServerParameters.DestinationDir]);
            }

            if (isHWMM)
            {
                // _progress is set to MaxProgress first, so UpdateProgress raises it to Max+1,
                // clamps it back, and reports exactly MaxProgress, for example 11 on an install.
                _progress = MaxProgress;
                UpdateProgress();
                return;
            }

            UpdateProgress();
            // ConfiguratorI.log sits in the MSI log folder. ServerConfigure names this path in the
            // exception it throws on failure.
            var configuratorLogPath = Path.Combine(LogManager.GetMsiLogPath(), "ConfiguratorI.log");
            ILog logComponent = new LogComponent(configuratorLogPath);
            UpdateProgress();
            var webSitePort = new Uri(_serverParameters[ServerParameters.WebSiteAddress]).Port;
            // This connection manager backs the key storage and, when the database is reused, the
            // version query in GetCurrentDbVersion.
            SqlConnectionManager managementServerSqlConnectionManager =
                new SqlConnectionManager(new SqlConnectionInMemoryStorage(_serverParameters[ServerParameters.SqlConnectionStringMs]));
            // Applies only to locally managed SQL; an externally managed setup skips the recovery
            // wait and CLR enabling. Any value other than 'true' (ignoring case) counts as locally
            // managed, and a missing IS_EXTERNALLY_MANAGED throws.
            if (!_serverParameters[ServerParameters.IsExternallyManaged].Equals("true", StringComparison.OrdinalIgnoreCase))
            {
                // The no-argument builder targets the master catalog of the management server's
                // SQL instance, so the wait checks master rather than the product database.
                var sqlBuilder = GetSqlConnectionStringBuilder();
                WaitForSqlServer(sqlBuilder.ConnectionString);
                var clrEnableDone = false;
                // ClrEnable is retried up to 10 times, 3 seconds apart, like the wait above. If it
                // never succeeds, the install stops with an error.
                var clrEnableTries = 10;
                // Post-decrement check: 10 passes the test and becomes 9 before the first call, so
                // at most 10 calls run. The sleep is skipped after the last call because the
                // counter is then 0, which gives at most 9 pauses of 3 seconds.
                while (!clrEnableDone && clrEnableTries-- > 0)
                {
                    // ClrEnable targets the SQL instance named by the DataSource of the
                    // master-catalog builder. A false result leads to another try.
                    clrEnableDone = DatabaseCommon.ClrEnable(sqlBuilder.DataSource);
                    if (!clrEnableDone && clrEnableTries > 0)
                        Thread.Sleep(TimeSpan.FromSeconds(3));
                }
                // After ten failed tries the install stops here, before any connection string or
                // config file is written.
                if (!clrEnableDone)
                    throw new ServerConfiguratorFailedException("Could not enable CLR on the SQL server.");
            }
            // Connection strings for all seven server types are written only after the SQL server
            // answers. Each one needs its SQL_CONNECTION_STRING_* parameter, and MS_UCK and
            // MS_ADMIN reuse the management string.
            WriteConnectionStrings();

            // The old plugin location lies under the 32-bit Program Files folder, built from the
            // company name and the old default install folder. Its contents are merged into the
            // new ExternalPlugins folder further down.
            var oldExternalPluginsDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), Path.Combine(Path.Combine(OemResources.Instance.App.CompanyName, OemResources.Instance.Server.OldDefaultInstallDir), "ExternalPlugins"));
            LogManager.Write("Calling CreateUpdateConfigFile");
            // The config file updater receives the whole parameter dictionary, after the
            // connection strings are already stored.
            ServerConfigFileUpdater.CreateUpdateConfigFile(_serverParameters);

            UpdateProgress();
            LogManager.Write("Calling StartServerServiceTrayController");
            ServerConfiguratorTrayController.StartServerServiceTrayController(_serverParameters);

            UpdateProgress();
            LogManager.Write("Calling CreateShortcuts");
            ServerConfiguratorShortcuts.CreateShortcuts(_serverParameters);

            UpdateProgress();
            LogManager.Write("Calling CopyOldExternalPlugins");
            var externalPluginsSourceDir = Path.Combine(_serverParameters[ServerParameters.DestinationDir], "ExternalPlugins");
            // Files already in the new folder are kept, so an old plugin never replaces one
            // shipped with this install.
            CopyOldExternalPlugins(oldExternalPluginsDir, externalPluginsSourceDir);
            
            IdpConfigUpdater.EnsureOldIdpAppSettingsValues(_serverParameters[ServerParameters.DestinationDir]);
            // The management server URI from the certificate query model feeds the IDP settings.
            // ServerConfigure queries it again for the service registrations.
            var managementServerUri = ServerConfigurationDataModelProvider.Instance.CertificateQueryModel.GetManagementServer();
            IdpConfigUpdater.EnsureOldIdpAppSettingsValues(_serverParameters[ServerParameters.DestinationDir]);
            IdpConfigUpdater.ConfigureIdpSettings(_serverParameters, managementServerUri);

            // Key storage is backed by the management server SQL connection. ServerConfigure hands
            // it to KeyManagementHelper for the system password and master keys.
            IKeyStorage secureStorage = KeyStorageFactory.CreateKeyStorage(OemResources.Instance.App.CompanyName, managementServerSqlConnectionManager, new LoggerWrapper(LogManager.InnerLog));
            // Creates the IDP and incident manager log folders under the common application data
            // folder, secured for the service account, before those services are configured.
            SecureLogFolder("IDP");
            SecureLogFolder(OemResources.Instance.IncidentManagerResources.IncidentManagerApplicationName);
            // RegisterManagementServer is passed as a delegate and forwarded to
            // SetupIisTask.Install. Any failure inside ServerConfigure arrives here as a
            // ServerConfiguratorFailedException.
            ServerConfigure(logComponent, webSitePort, configuratorLogPath, secureStorage, RegisterManagementServer, managementServerSqlConnectionManager);

            UpdateProgress();
            LogManager.Write("Configuration is done");
        }

        /// <summary>
        /// Builds CommonApplicationData\&lt;company name&gt;\&lt;applicationFolderName&gt; and
        /// passes it, with ACCOUNTNAME, to SecureFolder. ACCOUNTNAME must have been supplied.
        /// </summary>
        private void SecureLogFolder(string applicationFolderName)
        {
            var secureFolder = new SecureFolder();
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), OemResources.Instance.App.CompanyName, applicationFolderName);
            secureFolder.CreateSecureFolder(path, _serverParameters[ServerParameters.AccountName]);
        }

        /// <summary>
        /// Walks the certificate command model through fixed endpoint IDs in this order: commit the
        /// management server configuration element, apply certificates to the management server,
        /// configure its client, apply certificates to the report server, configure the download
        /// manager client, then apply and configure the incident manager server and client. Any
        /// stage whose status is not Success stops the method with a
        /// ServerConfiguratorFailedException.
        /// </summary>
        private void RegisterManagementServer()
        {
            // The install location serves as the endpoint location for every ID except the
            // incident manager pair, which use the IIS IncidentManager\bin folder.
            var downloadManagerPath = _serverParameters[ServerParameters.DestinationDir];
            var certificateRepository = ServerConfigurationDataModelProvider.Instance.CertificateCmdModel;
            
            // Add the installation path value to the Management Server configuration element. (This will be persisted and added to the system configuration).
            certificateRepository.SetLocationOnEndpointToBeInstalled(ServerConfiguratorData.ManagementServerConfigurationElementId, downloadManagerPath);

            {
                // Commit the Management Server configuration element.
                var status = certificateRepository.CommitConfigurationElementsToBeInstalled(new[] { ServerConfiguratorData.ManagementServerConfigurationElementId });
                // The status is embedded in the message through its ToString, so the log shows the
                // failing code.
                if (status.ResultType() != RegistrationResultType.Success)
                {
                    throw new ServerConfiguratorFailedException(FormattableString.Invariant($"Failed while committing System configuration, error status code: {status}"));
                }
            }

            // Apply server certificate.
            certificateRepository.SetLocationOnEndpointToBeInstalled(ServerConfiguratorData.ManagementServerId, downloadManagerPath);
            {
                // Apply certificates to Management server endpoint.
                var status = certificateRepository.ApplyCertificatesForEndpointsToBeInstalled(new[] { ServerConfiguratorData.ManagementServerId });
                if (status.ResultType() != RegistrationResultType.Success)
                {
                    throw new ServerConfiguratorFailedException(FormattableString.Invariant($"Failed while applying certificates, error status code: {status}"));
                }
            }

            // Register the Management Server client.
            certificateRepository.SetLocationOnEndpointToBeInstalled(ServerConfiguratorData.ManagementServerClientId, downloadManagerPath);
            {
                // Configure client endpoints.
                var status = certificateRepository.ConfigureClientEndpointsToBeInstalled(new[] { ServerConfiguratorData.ManagementServerClientId }, false);
                if (status.ResultType != RegistrationResultType.Success)
                {
                    throw new ServerConfiguratorFailedException(FormattableString.Invariant($"Failed while registering client, error status code: {status}"));
                }
            }

            //Handle ReportServer secure communication.
            certificateRepository.SetLocationOnEndpointToBeInstalled(ServerConfiguratorData.ReportServerId, downloadManagerPath);
            {
                // Apply certificates to Report server endpoint.
                var status = certificateRepository.ApplyCertificatesForEndpointsToBeInstalled(new[] { ServerConfiguratorData.ReportServerId });
                if (status.ResultType() != RegistrationResultType.Success)
                {
                    throw new ServerConfiguratorFailedException(FormattableString.Invariant($"Failed while applying certificates, error status code: {status}"));
                }
            }

            // Register the DownloadManager client.
            certificateRepository.SetLocationOnEndpointToBeInstalled(ServerConfiguratorData.DownloadManagerClientId, downloadManagerPath);
            {
                // Configure client endpoints.
                var status = certificateRepository.ConfigureClientEndpointsToBeInstalled(new[] { ServerConfiguratorData.DownloadManagerClientId }, false);
                if (status.ResultType != RegistrationResultType.Success)
                {
                    throw new ServerConfiguratorFailedException(FormattableString.Invariant($"Failed while registering client, error status code: {status}"));
                }
            }

            // IisFolder\IncidentManager\bin. Both incident manager IDs get this location before
            // either one is applied.
            var incidentManagerBinPath = Path.Combine(_serverParameters[ServerParameters.IisFolder], "IncidentManager", "bin");
            certificateRepository.SetLocationOnEndpointToBeInstalled(ServerConfiguratorData.IncidentManagerServerId, incidentManagerBinPath);
            certificateRepository.SetLocationOnEndpointToBeInstalled(ServerConfiguratorData.IncidentManagerClientId, incidentManagerBinPath);
            
            // Handle IncidentManager secure communication.
            {
                // Apply certificates to IncidentManager server endpoint.
                var status = certificateRepository.ApplyCertificatesForEndpointsToBeInstalled(new[] { ServerConfiguratorData.IncidentManagerServerId });
                if (status.ResultType() != RegistrationResultType.Success)
                {
                    throw new ServerConfiguratorFailedException(FormattableString.Invariant($"Failed while applying certificates, error status code: {status}"));
                }
            }
            // Register the IncidentManager client.
            {
                // Configure client endpoints.
                var status = certificateRepository.ConfigureClientEndpointsToBeInstalled(new[] { ServerConfiguratorData.IncidentManagerClientId }, false);
                if (status.ResultType != RegistrationResultType.Success)
                {
                    throw new ServerConfiguratorFailedException(FormattableString.Invariant($"Failed while registering client, error status code: {status}"));
                }
            }
        }

        /// <summary>
        /// Falls back to 9000 when the config file or its Port node is absent.
        /// </summary>
        private static ushort ReadWebApiPortFromConfig()
        {
            return ReadWebApiPortFromConfigIfAny() ?? 9000;
        }

        /// <summary>
        /// Returns null when the server config file is missing or has no /server/WebApiConfig/Port
        /// node; otherwise it returns that node's integer value.
        /// </summary>
        private static ushort? ReadWebApiPortFromConfigIfAny()
        {
            var configPath = OemResources.Instance.Server.ConfigFilePath;
            if (!File.Exists(configPath))
                // Default not configured.
                return null;
            
            // XmlDocument.Load throws on a malformed file, and this method does not catch that
            // exception.
            var xmlDoc = new XmlDocument();
            xmlDoc.Load(configPath);
            var navigator = xmlDoc.CreateNavigator().CreateNavigator();
            // This is an absolute path from the document root, so a Port element placed anywhere
            // else is not found. A non-numeric value makes ValueAsInt throw.
            var portNode = navigator.SelectSingleNode("/server/WebApiConfig/Port");
            return portNode == null
                ? (ushort?)null
                : (ushort)portNode.ValueAsInt;
        }

        /// <summary>
        /// Runs the database, account, IIS and service-registration tasks in a fixed order and
        /// reports progress after most of them. The order matters: master keys come before database
        /// setup and the key and certificate tasks, database accounts are set before IIS setup, and
        /// services are registered last. Any exception is logged to the configurator log and
        /// rethrown wrapped, with configuratorLogPath in its message.
        /// </summary>
        private void ServerConfigure(ILog logComponent, int webSitePort, string configuratorLogPath, IKeyStorage keyStorage, Action registerManagementServer, ISqlConnectionManager managementServerSqlConnectionManager)
        {
            try
            {
                // bool.Parse accepts only 'true' or 'false', in any case, which InitParams ensures
                // for both keys. Since InitParams makes CreateDatabase equal to DbOverwrite, this
                // is true exactly when DbOverwrite is 'false', that is, when data is kept.
                var reuseDatabase = !bool.Parse(_serverParameters[ServerParameters.CreateDatabase])
                                 && !bool.Parse(_serverParameters[ServerParameters.DbOverwrite]);
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, $"Use existing database: {reuseDatabase}"));
                var keyManagementHelper = new KeyManagementHelper(keyStorage, reuseDatabase, new LoggerWrapper(LogManager.InnerLog));
                
                LogManager.Write("Verifying System Password");
                // SYSTEMPASSWORD arrives encrypted and is decrypted only here. It is checked
                // together with the service account name.
                keyManagementHelper.EnsureSystemPassword(EncryptHelper.DecryptPassword(_serverParameters[ServerParameters.SystemPassword], true), _serverParameters[ServerParameters.AccountName]);
                LogManager.Write("Obtaining MasterKey");
                // Both master keys are passed to database setup. The first one also goes to the
                // license key task and the media certificate task.
                var (masterKey, masterKeyV2) = keyManagementHelper.ObtainMasterKeys();
                // Parsed here by text comparison rather than bool.Parse, so any value but 'true'
                // means locally managed.
                bool isExternallyManaged = _serverParameters[ServerParameters.IsExternallyManaged].Equals("true", StringComparison.OrdinalIgnoreCase);
                Version currentVersion = null;
                // Only a reused database needs its current version, which SetupDatabaseTask
                // receives. For a new database currentVersion stays null.
                if (reuseDatabase)
                {
                    LogManager.Write("Getting current DB version...");
                    // Get version from database if this is an update or repair
                    currentVersion = GetCurrentDbVersion(managementServerSqlConnectionManager);
                    // An externally managed database may yield no version and still proceed with
                    // null.
                    if (!isExternallyManaged && currentVersion == null)
                    {
                        throw new ServerConfiguratorFailedException("Could not retrieve database version.");
                    }
                    LogManager.Write(string.Format(CultureInfo.InvariantCulture, $"Current database version is: {currentVersion}, isExternallyManaged: {isExternallyManaged}"));
                }
                // Three separate in-memory connection holders for the management, IDP and incident
                // manager databases. The same management holder is used by all the later
                // management-database tasks.
                SqlConnectionInMemoryStorage msSecureStorage = new SqlConnectionInMemoryStorage(_serverParameters[ServerParameters.SqlConnectionStringMs]);
                SqlConnectionInMemoryStorage idpSecureStorage = new SqlConnectionInMemoryStorage(_serverParameters[ServerParameters.SqlConnectionStringIdp]);
                SqlConnectionInMemoryStorage imSecureStorage = new SqlConnectionInMemoryStorage(_serverParameters[ServerParameters.SqlConnectionStringIm]);
                LogManager.Write("Calling SetupDatabaseTask");
                // The last argument is true when a fresh database is wanted, the inverse of
                // reuseDatabase.
                new SetupDatabaseTask(logComponent).Install(
                    msSecureStorage
                    , idpSecureStorage
                    , imSecureStorage
                    , _serverParameters[ServerParameters.SqlScriptsFolder]
                    , _serverParameters[ServerParameters.ProductSku]
                    , masterKey
                    , masterKeyV2
                    , currentVersion
                    , isExternallyManaged
                    , !reuseDatabase);
                UpdateProgress();
                LogManager.Write("Calling SetPrivacyPolicyTask");
                new SetPrivacyPolicyTask(logComponent).Create(msSecureStorage
                    , _serverParameters[ServerParameters.CollectUsageData]);
                UpdateProgress();
                LogManager.Write("Calling CreateLicenseAsymmetricKeyTask");
                new CreateLicenseAsymmetricKeyTask(logComponent).Create(msSecureStorage, masterKey);
                UpdateProgress();
                // Requires ENCRYPTEDPASSWORD to have been decrypted in install mode. This account
                // is used for database rights, the IIS setup, the admin role and the web service
                // account.
                AccountInfo user = new AccountInfo(_serverParameters[ServerParameters.AccountName], _serverParameters[ServerParameters.AccountPassword], false);
                // Database logins are set only for locally managed SQL. Externally managed runs
                // skip these three progress steps.
                if (!isExternallyManaged)
                {
                    new ServerUtilities(logComponent).SetDatabaseAccount(user, msSecureStorage);
                    UpdateProgress();
                    new ServerUtilities(logComponent).SetDatabaseAccount(user, idpSecureStorage);
                    UpdateProgress();
                    new ServerUtilities(logComponent).SetDatabaseAccount(user, imSecureStorage);
                    UpdateProgress();
                }
                LogManager.Write("Calling SetupIisTask");
                // The registration delegate is the last argument, so a
                // ServerConfiguratorFailedException it throws while IIS setup runs surfaces
                // through this call.
                new SetupIisTask(logComponent).Install(_serverParameters[ServerParameters.IisFolder],
                    _serverParameters[ServerParameters.WebSiteId],
                    webSitePort,
                    user, false, string.Empty, registerManagementServer);
                UpdateProgress();
                LogManager.Write("Calling ServerUtilities SetAdminRoleAccount");
                // The service account and then the Windows user running the installer both get the
                // admin role. The installer user is added with an empty password.
                new ServerUtilities(logComponent).SetAdminRoleAccount(user, msSecureStorage);
                using (WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent())
                {
                    AccountInfo currentUser = new AccountInfo(currentIdentity.Name, "", false);
                    LogManager.Write("Calling ServerUtilities SetAdminRoleAccount to add the current user");
                    new ServerUtilities(logComponent).SetAdminRoleAccount(currentUser, msSecureStorage);
                }
                LogManager.Write("Calling ServerUtilities SetWebServiceAccount");
                new ServerUtilities(logComponent).SetWebServiceAccount(user, new Uri(_serverParameters[ServerParameters.WebSiteAddress]).Host, webSitePort, _serverParameters[ServerParameters.WebSiteId]);
                LogManager.Write("Calling CreateMediaDatabaseCertificateTask");
                // Uses the CertificateIssuer executable and key paths under DestinationDir,
                // together with the first master key.
                new CreateMediaDatabaseCertificateTask(logComponent).Create(msSecureStorage, _serverParameters[ServerParameters.CertificatePathIssuer], _serverParameters[ServerParameters.CertificatePathKey], masterKey);
                UpdateProgress();
                LogManager.Write("Calling SetupMiscTask");
                // Runs after the accounts and IIS are set. It receives the install folder, the web
                // port and the external-management flag.
                new SetupMiscTask(logComponent).Install(msSecureStorage, _serverParameters[ServerParameters.DestinationDir], webSitePort, isExternallyManaged);
                UpdateProgress();

                // Service registrations use the scheme and port of the management server URI from
                // the certificate model, not webSitePort.
                var uri = ServerConfigurationDataModelProvider.Instance.CertificateQueryModel.GetManagementServer();
                LogManager.Write("Calling RegisterReportServer");
                RegisterReportServer(logComponent, msSecureStorage, uri.Port, uri.Scheme);
                LogManager.Write("Calling RegisterIncidentManagerService");
                RegisterIncidentManagerService(logComponent, msSecureStorage, uri.Port, uri.Scheme);
                UpdateProgress();
            }
            catch (Exception ex)
            {
                // The message and stack of the exception, and of one level of inner exception, go
                // to the configurator log. Deeper inner exceptions are kept only inside the
                // wrapped exception.
                logComponent.WriteDebugLog(ex.Message);
                logComponent.WriteDebugLog(ex.StackTrace);
                if (ex.InnerException != null)
                {
                    logComponent.WriteDebugLog(ex.InnerException.Message);
                    logComponent.WriteDebugLog(ex.InnerException.StackTrace);
                }
                // A ServerConfiguratorFailedException thrown inside the try is wrapped again, so
                // callers see this generic message with the specific one as InnerException.
                throw new ServerConfiguratorFailedException(
                    string.Format(CultureInfo.InvariantCulture,
                        "Error occured while configuring the server. See log file at {0} for more information.", configuratorLogPath), ex);
            }
        }

        /// <summary>
        /// Recursively merges sourceDirName into destDirName. A missing source does nothing, the
        /// destination is created on demand, and files already present are skipped. For example,
        /// old\a.dll and old\sub\b.dll are copied to new\a.dll and new\sub\b.dll unless those files
        /// exist.
        /// </summary>
        private void CopyOldExternalPlugins(string sourceDirName, string destDirName)
        {
            LogManager.Write("CopyOldExternalPlugins: Started...");
            if (Directory.Exists(sourceDirName))
            {
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "CopyOldExternalPlugins: Found folder {0}", sourceDirName));
                DirectoryInfo dir = new DirectoryInfo(sourceDirName);
                // Subdirectories are listed before the files are copied, then recursed into
                // afterwards, each with the matching path under the destination.
                DirectoryInfo[] dirs = dir.GetDirectories();
                if (!Directory.Exists(destDirName))
                {
                    Directory.CreateDirectory(destDirName);
                    LogManager.Write(string.Format(CultureInfo.InvariantCulture, "CopyOldExternalPlugins: Folder {0} created", destDirName));
                }
                foreach (FileInfo file in dir.GetFiles())
                {
                    string tempPath = Path.Combine(destDirName, file.Name);
                    if (!File.Exists(tempPath))
                    {
                        // overwrite is false, and the File.Exists check before it means an
                        // existing file is skipped rather than raising an IOException.
                        file.CopyTo(tempPath, false);
                    }
                }
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "CopyOldExternalPlugins: Files copied from {0}", sourceDirName));
                foreach (DirectoryInfo subdir in dirs)
                {
                    string tempPath = Path.Combine(destDirName, subdir.Name);
                    CopyOldExternalPlugins(subdir.FullName, tempPath);
                }
            }
        }

        /// <summary>
        /// With no argument, returns the management server string with the catalog switched to
        /// master for server-level checks. With a type, returns that type's stored string
        /// unchanged. A type with no case here falls through to the ArgumentException.
        /// </summary>
        private SqlConnectionStringBuilder GetSqlConnectionStringBuilder(SqlConnectionServerType? serverType = null)
        {
            if (serverType != null)
            {
                switch (serverType.Value)
                {
                    case SqlConnectionServerType.MANAGEMENT_SERVER:
                    case SqlConnectionServerType.MS_UCK:
                    case SqlConnectionServerType.MS_ADMIN:
                        return new SqlConnectionStringBuilder(_serverParameters[ServerParameters.SqlConnectionStringMs]);
                    case SqlConnectionServerType.EVENT_SERVER:
                        return new SqlConnectionStringBuilder(_serverParameters[ServerParameters.SqlConnectionStringEs]);
                    case SqlConnectionServerType.IDENTITY_PROVIDER:
                        return new SqlConnectionStringBuilder(_serverParameters[ServerParameters.SqlConnectionStringIdp]);
                    case SqlConnectionServerType.INCIDENT_MANAGER:
                        return new SqlConnectionStringBuilder(_serverParameters[ServerParameters.SqlConnectionStringIm]);
                    case SqlConnectionServerType.LOG_SERVER:
                        return new SqlConnectionStringBuilder(_serverParameters[ServerParameters.SqlConnectionStringLog]);
                    default:
                        break;
                }
            }
            else
            {
                var builder = new SqlConnectionStringBuilder(_serverParameters[ServerParameters.SqlConnectionStringMs]);
                builder.InitialCatalog = "master";
                return builder;
            }
            
            throw new ArgumentException("Please specify server type or use null for master db connection string.");
        }

        /// <summary>
        /// Persists one connection string per server type through SqlConnectionStorageConfigurator,
        /// seven calls in all. The management string is written under three of those types.
        /// </summary>
        private void WriteConnectionStrings()
        {
            new SqlConnectionStorageConfigurator(SqlConnectionServerType.MANAGEMENT_SERVER)
                .WriteConnectionString(GetSqlConnectionStringBuilder(SqlConnectionServerType.MANAGEMENT_SERVER));
            new SqlConnectionStorageConfigurator(SqlConnectionServerType.MS_UCK)
                .WriteConnectionString(GetSqlConnectionStringBuilder(SqlConnectionServerType.MS_UCK));
            new SqlConnectionStorageConfigurator(SqlConnectionServerType.MS_ADMIN)
                .WriteConnectionString(GetSqlConnectionStringBuilder(SqlConnectionServerType.MS_ADMIN));
            new SqlConnectionStorageConfigurator(SqlConnectionServerType.IDENTITY_PROVIDER)
                .WriteConnectionString(GetSqlConnectionStringBuilder(SqlConnectionServerType.IDENTITY_PROVIDER));
            new SqlConnectionStorageConfigurator(SqlConnectionServerType.INCIDENT_MANAGER)
                .WriteConnectionString(GetSqlConnectionStringBuilder(SqlConnectionServerType.INCIDENT_MANAGER));
            new SqlConnectionStorageConfigurator(SqlConnectionServerType.EVENT_SERVER)
                .WriteConnectionString(GetSqlConnectionStringBuilder(SqlConnectionServerType.EVENT_SERVER));
            new SqlConnectionStorageConfigurator(SqlConnectionServerType.LOG_SERVER)
                .WriteConnectionString(GetSqlConnectionStringBuilder(SqlConnectionServerType.LOG_SERVER));
        }

        /// <summary>
        /// Polls DATABASEPROPERTY(..., 'IsInRecovery') on the connection's database until it
        /// returns 0, at most 10 times with 3-second pauses. For example, success on the third try
        /// leaves numTries at 8 and returns, while ten failures leave numTries at 0 and throw
        /// TimeoutException.
        /// </summary>
        private static void WaitForSqlServer(string connectionString)
        {
            // Waits 30 seconds (10 * 3) for sql server to be available i.e. "not in recovery".
            int isInRecovery = -1;
            int numTries = 10;
            string db = "";
            while (isInRecovery != 0 && numTries > 0)
            {
                Exception lastException = null;
                // A fresh connection is used for each attempt. Only a DatabaseException from the
                // query is caught and retried; errors raised outside the inner try propagate at
                // once.
                using (DatabaseConnection conn = new DatabaseConnection(connectionString))
                {
                    db = conn.Database;
                    try
                    {
                        using (DatabaseCommand cmd = conn.CreateCommand("SELECT DATABASEPROPERTY( @databaseName , 'IsInRecovery' )"))
                        {
                            cmd.CommandType = CommandType.Text;
                            var databaseNameParameter = cmd.CreateParameter();
                            databaseNameParameter.ParameterName = "@databaseName";
                            // The database name is sent as a parameter, and a null Database is
                            // sent as an empty string.
                            databaseNameParameter.Value = conn.Database ?? string.Empty;
                            cmd.Parameters.Add(databaseNameParameter);
                            using (DatabaseDataReader reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess))
                            {
                                // If no row comes back, isInRecovery keeps its previous value (-1
                                // on the first pass), which counts as not ready.
                                if (reader.Read())
                                    isInRecovery = reader.GetInt32(0);
                            }
                        }
                    }
                    catch (DatabaseException e)
                    {
                        lastException = e;
                    }
                }
                // Any value other than 0, including a failed query, logs, sleeps 3 seconds and
                // uses up one try.
                if (isInRecovery != 0)
                {
                    LogManager.Write("Waiting for SQL server to be online...");
                    if (lastException != null)
                        LogManager.Write(lastException);
                    Thread.Sleep(TimeSpan.FromSeconds(3));
                    numTries--;
                }
            }
            if (isInRecovery == 0)
                LogManager.Write("Connected to database " + db);
            // numTries reaches 0 only after ten failures, because a success ends the loop before
            // the decrement.
            if (numTries == 0)
                throw new TimeoutException("Timeout waiting for database.");
        }

        /// <summary>
        /// Runs SSCMRegister.exe from the InstalledPath registry value five times: startsuppress,
        /// installsystem, installpage for the Default site, installpage for the Admin site, and
        /// stopsuppresssilent. It then writes the default.htm redirect pages. A nonzero exit code
        /// or a run longer than 20 seconds is logged and ends the method at once, skipping every
        /// later run and the page creation; exit codes and timeouts are never thrown.
        /// </summary>
        private static void RegisterDownloadManagerSite(string installDir)
        {
            LogManager.Write("RegisterDownloadManagerSite: Started...");
            using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (RegistryKey registryKey = localKey.OpenSubKey(Registry_SCCM_PrimaryRegistryKey))
            {
                if (registryKey != null)
                {
                    string strSCCM_InstalledPath = (string)registryKey.GetValue(Registry_SCCM_InstalledPath);
                    if (strSCCM_InstalledPath != null)
                    {
                        LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Found SCCM_InstalledPath = {0}", strSCCM_InstalledPath));
                        string standardOutput = string.Empty;
                        // One ProcessStartInfo is reused for all five runs, and only Arguments
                        // changes between them. Redirecting output so it can be logged requires
                        // UseShellExecute false.
                        ProcessStartInfo startInfo = new ProcessStartInfo();
                        startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        startInfo.RedirectStandardOutput = true;
                        startInfo.UseShellExecute = false;
                        startInfo.FileName = Path.Combine(strSCCM_InstalledPath, "SSCMRegister.exe");

                        using (Process sscmStartSupressStatusCodeProcess = new Process())
                        {
                            // The same temp file argument is passed again to the closing
                            // stopsuppresssilent run.
                            startInfo.Arguments = @"startsuppress SSCMRegister.temp";
                            LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Executing {0} {1}", startInfo.FileName, startInfo.Arguments), TraceEventType.Information);
                            sscmStartSupressStatusCodeProcess.StartInfo = startInfo;
                            sscmStartSupressStatusCodeProcess.Start();
                            // Standard output is read to the end before WaitForExit, so the child
                            // cannot block on a full redirected pipe while this side waits.
                            // ReadToEnd returns once the child closes its output.
                            standardOutput = sscmStartSupressStatusCodeProcess.StandardOutput.ReadToEnd();
                            if (sscmStartSupressStatusCodeProcess.WaitForExit(20000))
                            {
                                if (sscmStartSupressStatusCodeProcess.ExitCode != 0)
                                {
                                    LogManager.Write(string.Format(CultureInfo.InvariantCulture, "SSCMRegister exited with code {0}{1}StandardOutput =  {2}", sscmStartSupressStatusCodeProcess.ExitCode, Environment.NewLine, standardOutput),
                                        TraceEventType.Error);
                                    return;
                                }
                            }
                            else
                            {
                                sscmStartSupressStatusCodeProcess.Kill();
                                LogManager.Write(
                                    string.Format(CultureInfo.InvariantCulture, "SSCMRegister did not exit after 20 sec's, killing process, StandardOutput =  {0}", standardOutput),
                                    TraceEventType.Error);
                                return;
                            }
                        }

                        using (Process sscmInstallSystemProcess = new Process())
                        {
                            //Register filehandler - create default file
                            startInfo.Arguments = string.Format(CultureInfo.InvariantCulture, "installsystem \"{0}\\{1}\\httpdocs\" \"VideoOS\" \"{2}\" ", installDir, IisFolderName, OemResources.Instance.Server.FullName);
                            LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Executing {0} {1}", startInfo.FileName, startInfo.Arguments), TraceEventType.Information);
                            sscmInstallSystemProcess.StartInfo = startInfo;
                            sscmInstallSystemProcess.Start();
                            standardOutput = null;
                            standardOutput = sscmInstallSystemProcess.StandardOutput.ReadToEnd();
                            if (sscmInstallSystemProcess.WaitForExit(20000))
                            {
                                if (sscmInstallSystemProcess.ExitCode != 0)
                                {
                                    LogManager.Write(string.Format(CultureInfo.InvariantCulture, "SSCMRegister exited with code {0}{1}StandardOutput =  {2}", sscmInstallSystemProcess.ExitCode, Environment.NewLine, standardOutput),
                                        TraceEventType.Error);
                                    return;
                                }
                            }
                            else
                            {
                                sscmInstallSystemProcess.Kill();
                                LogManager.Write(
                                    string.Format(CultureInfo.InvariantCulture, "SSCMRegister did not exit after 20 sec's, killing process, StandardOutput =  {0}", standardOutput),
                                    TraceEventType.Error);
                                return;
                            }
                        }

                        using (Process sscmInstallPageProcess = new Process())
                        {
                            //Register file for URI request
                            startInfo.Arguments = string.Format(CultureInfo.InvariantCulture, "installpage \"{0}\"", OemResources.Instance.Server.FullName) + @" ""VideoOS"" ""Default"" ""default-{0}.htm""" +
                                string.Format(CultureInfo.InvariantCulture, @" ""{0}\{1}\httpdocs"" ", installDir, IisFolderName);
                            LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Executing {0} {1}", startInfo.FileName, startInfo.Arguments), TraceEventType.Information);
                            sscmInstallPageProcess.StartInfo = startInfo;
                            sscmInstallPageProcess.Start();
                            standardOutput = null;
                            standardOutput = sscmInstallPageProcess.StandardOutput.ReadToEnd();
                            if (sscmInstallPageProcess.WaitForExit(20000))
                            {
                                if (sscmInstallPageProcess.ExitCode != 0)
                                {
                                    LogManager.Write(string.Format(CultureInfo.InvariantCulture, "SSCMRegister exited with code {0}{1}StandardOutput =  {2}", sscmInstallPageProcess.ExitCode, Environment.NewLine, standardOutput),
                                        TraceEventType.Error);
                                    return;
                                }
                            }
                            else
                            {
                                sscmInstallPageProcess.Kill();
                                LogManager.Write(
                                    string.Format(CultureInfo.InvariantCulture, "SSCMRegister did not exit after 20 sec's, killing process, StandardOutput =  {0}", standardOutput),
                                    TraceEventType.Error);
                                return;
                            }
                        }
                        using (Process sscmInstallAdminPageProcess = new Process())
                        {
                            //Register file for URI request
                            startInfo.Arguments = string.Format(CultureInfo.InvariantCulture, "installpage \"{0}\"", OemResources.Instance.Server.FullName) + @" ""VideoOS"" ""Admin"" ""default-{0}.htm""" +
                                string.Format(CultureInfo.InvariantCulture, @"  ""{0}\{1}\httpdocs\admin"" ", installDir, IisFolderName);
                            LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Executing {0} {1}", startInfo.FileName, startInfo.Arguments), TraceEventType.Information);
                            sscmInstallAdminPageProcess.StartInfo = startInfo;
                            sscmInstallAdminPageProcess.Start();
                            standardOutput = null;
                            standardOutput = sscmInstallAdminPageProcess.StandardOutput.ReadToEnd();
                            if (sscmInstallAdminPageProcess.WaitForExit(20000))
                            {
                                if (sscmInstallAdminPageProcess.ExitCode != 0)
                                {
                                    LogManager.Write(string.Format(CultureInfo.InvariantCulture, "SSCMRegister exited with code {0}{1}StandardOutput =  {2}", sscmInstallAdminPageProcess.ExitCode, Environment.NewLine, standardOutput),
                                        TraceEventType.Error);
                                    return;
                                }
                            }
                            else
                            {
                                sscmInstallAdminPageProcess.Kill();
                                LogManager.Write(
                                    string.Format(CultureInfo.InvariantCulture, "SSCMRegister did not exit after 20 sec's, killing process, StandardOutput =  {0}", standardOutput),
                                    TraceEventType.Error);
                                return;
                            }
                        }

                        using (Process sscmStopSupressStatusCodeSilentProcess = new Process())
                        {
                            // Stopping the Suppress with silent will (if needed) update the Manifest with new files added and do cleanup
                            startInfo.Arguments = @"stopsuppresssilent SSCMRegister.temp";
                            LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Executing {0} {1}", startInfo.FileName, startInfo.Arguments), TraceEventType.Information);
                            sscmStopSupressStatusCodeSilentProcess.StartInfo = startInfo;
                            sscmStopSupressStatusCodeSilentProcess.Start();
                            standardOutput = null;
                            standardOutput = sscmStopSupressStatusCodeSilentProcess.StandardOutput.ReadToEnd();
                            if (sscmStopSupressStatusCodeSilentProcess.WaitForExit(20000))
                            {
                                if (sscmStopSupressStatusCodeSilentProcess.ExitCode != 0)
                                {
                                    LogManager.Write(string.Format(CultureInfo.InvariantCulture, "SSCMRegister exited with code {0}{1}StandardOutput =  {2}", sscmStopSupressStatusCodeSilentProcess.ExitCode, Environment.NewLine, standardOutput),
                                        TraceEventType.Error);
                                    return;
                                }
                            }
                            else
                            {
                                sscmStopSupressStatusCodeSilentProcess.Kill();
                                LogManager.Write(
                                    string.Format(CultureInfo.InvariantCulture, "SSCMRegister did not exit after 20 sec's, killing process, StandardOutput =  {0}", standardOutput),
                                    TraceEventType.Error);
                                return;
                            }
                        }

                        // The trailing backslashes matter, because CreateDefaultHtmlPage appends
                        // 'default.htm' directly to these strings.
                        string httpdocsFolder = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}\httpdocs\", installDir, IisFolderName);
                        string adminFolder = httpdocsFolder + "admin\\";
                        // The admin folder is created here if it is absent, so that its redirect
                        // page can be written.
                        if (!Directory.Exists(adminFolder))
                        {
                            Directory.CreateDirectory(adminFolder);
                        }
                        CreateDefaultHtmlPage(httpdocsFolder);
                        CreateDefaultHtmlPage(adminFolder);

                        LogManager.Write("RegisterDownloadManagerSite Done.", TraceEventType.Information);
                        return;
                    }
                    else
                    {
                        LogManager.Write("Could not find SCCM_InstalledPath", TraceEventType.Error);
                        return;
                    }

                }
                else
                {
                    LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Could not open subkey = {0}", Registry_SCCM_PrimaryRegistryKey), TraceEventType.Error);
                    return;
                }
            }
        }

        /// <summary>
        /// Writes a one-line HTML page that redirects at once to default-&lt;language&gt;.htm. It
        /// does so only when default.htm does not already exist, so an existing page is never
        /// replaced.
        /// </summary>
        private static void CreateDefaultHtmlPage(string htmlFolderPath)
        {
            var defaultFilePath = htmlFolderPath + "default.htm";
            if (!File.Exists(defaultFilePath))
            {
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "File {0} does not exist", defaultFilePath), TraceEventType.Information);
                using (StreamWriter streamWriter = new StreamWriter(defaultFilePath))
                {
                    // The language comes from the files already in the folder. For example,
                    // 'de-DE' gives URL=default-de-DE.htm, and the fallback gives
                    // URL=default-en-US.htm.
                    streamWriter.WriteLine(string.Format(CultureInfo.InvariantCulture, "<html><head><META http-equiv=\"refresh\" content=\"0;URL=default-{0}.htm\"></head></html>", GetDefaultLanguageBasedOnOS(htmlFolderPath)));
                }
            }
        }

        /// <summary>
        /// Returns the OS install UI culture name, for example 'de-DE', only if the folder holds a
        /// matching default-de-DE.htm. Otherwise it returns 'en-US' without checking that an en-US
        /// page exists.
        /// </summary>
        private static string GetDefaultLanguageBasedOnOS(string htmlDirectoryPath)
        {
            string defaultLanguage = CultureInfo.InstalledUICulture.Name;
            var files = Directory.GetFiles(htmlDirectoryPath);
            foreach (var file in files)
            {
                // Matched against the full file path; for example ...\default-de-DE.htm captures
                // 'de-DE'. default.htm itself has no dash and does not match. The Equals below is
                // ordinal and case-sensitive, so 'de-de' would not match 'de-DE'.
                var match = Regex.Match(file, "default-(.+?).htm");
                if (match.Success && match.Groups.Count > 1)
                {
                    if (match.Groups[1].Value.Equals(defaultLanguage))
                    {
                        return defaultLanguage;
                    }
                }
            }
            return "en-US";
        }

        /// <summary>
        /// Reverses the site registration: startsuppress, removegroup for eight client groups,
        /// uninstallsystem and stopsuppresssilent, then deletes default*.htm and sscm.config.xml
        /// from httpdocs and httpdocs\admin. Unlike registration, a failed or timed-out tool run is
        /// logged and the next step still runs. Any exception is logged by the catch and ends the
        /// method without throwing.
        /// </summary>
        private static void UnRegisterDownloadManagerSite(string installDir)
        {
            using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (RegistryKey registryKey = localKey.OpenSubKey(Registry_SCCM_PrimaryRegistryKey))
            {
                if (registryKey != null)
                {
                    string strSCCM_InstalledPath = (string)registryKey.GetValue(Registry_SCCM_InstalledPath);
                    if (strSCCM_InstalledPath != null)
                    {
                        LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Found SCCM_InstalledPath = {0}", strSCCM_InstalledPath));
                        string standardOutput = string.Empty;
                        ProcessStartInfo startInfo = new ProcessStartInfo();
                        startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        startInfo.RedirectStandardOutput = true;
                        startInfo.UseShellExecute = false;
                        startInfo.FileName = Path.Combine(strSCCM_InstalledPath, "SSCMRegister.exe");

                        try
                        {
                            using (Process sscmStartSupressStatusCodeProcess = new Process())
                            {
                                startInfo.Arguments = @"startsuppress SSCMRegister.temp";
                                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Executing {0} {1}", startInfo.FileName, startInfo.Arguments), TraceEventType.Information);
                                sscmStartSupressStatusCodeProcess.StartInfo = startInfo;
                                sscmStartSupressStatusCodeProcess.Start();
                                standardOutput = sscmStartSupressStatusCodeProcess.StandardOutput.ReadToEnd();
                                if (sscmStartSupressStatusCodeProcess.WaitForExit(20000))
                                {
                                    if (sscmStartSupressStatusCodeProcess.ExitCode != 0)
                                    {
                                        LogManager.Write(string.Format(CultureInfo.InvariantCulture, "SSCMRegister exited with code {0}{1}StandardOutput =  {2}", sscmStartSupressStatusCodeProcess.ExitCode, Environment.NewLine, standardOutput),
                                            TraceEventType.Error);
                                    }
                                }
                                else
                                {
                                    sscmStartSupressStatusCodeProcess.Kill();
                                    LogManager.Write(
                                        string.Format(CultureInfo.InvariantCulture, "SSCMRegister did not exit after 20 sec's, killing process, StandardOutput =  {0}", standardOutput),
                                        TraceEventType.Error);
                                }
                            }

                            //Remove all registered groups! (AKA Client-Groups for UpdateManager/ConfigurationTool
                            string[] groupKeys = new string[] {"VideoOSRecorder", "VideoOSManager", "SCInstaller","VideoOSLogServer", "VideoOSEventServer",
                                                               "MobileServer", "DlnaServer", "GatewayService"};
                            // Each group is removed by its own tool run; a failure in one is
                            // logged and the loop continues.
                            foreach (string groupKey in groupKeys)
                            {
                                RemoveGroupFromDownloadManager(groupKey, strSCCM_InstalledPath);
                            }

                            using (Process sscmUnInstallSystemProcess = new Process())
                            {
                                //remove a registration with the file handler
                                startInfo.Arguments = string.Format(CultureInfo.InvariantCulture, "uninstallsystem \"{0}\" ", OemResources.Instance.Server.FullName);
                                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Executing {0} {1}", startInfo.FileName, startInfo.Arguments), TraceEventType.Information);
                                sscmUnInstallSystemProcess.StartInfo = startInfo;
                                sscmUnInstallSystemProcess.Start();
                                standardOutput = sscmUnInstallSystemProcess.StandardOutput.ReadToEnd();
                                if (sscmUnInstallSystemProcess.WaitForExit(20000))
                                {
                                    if (sscmUnInstallSystemProcess.ExitCode != 0)
                                    {
                                        LogManager.Write(string.Format(CultureInfo.InvariantCulture, "SSCMRegister exited with code {0}{1}StandardOutput =  {2}", sscmUnInstallSystemProcess.ExitCode, Environment.NewLine, standardOutput),
                                            TraceEventType.Error);
                                    }
                                }
                                else
                                {
                                    sscmUnInstallSystemProcess.Kill();
                                    LogManager.Write(
                                        string.Format(CultureInfo.InvariantCulture, "SSCMRegister did not exit after 20 sec's, killing process, StandardOutput =  {0}", standardOutput),
                                        TraceEventType.Error);
                                }
                            }

                            using (Process sscmStopSupressStatusCodeSilentProcess = new Process())
                            {
                                // Stopping the Suppress with silent will (if needed) update the Manifest with files being removed and do cleanup
                                startInfo.Arguments = @"stopsuppresssilent SSCMRegister.temp";
                                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Executing {0} {1}", startInfo.FileName, startInfo.Arguments), TraceEventType.Information);
                                sscmStopSupressStatusCodeSilentProcess.StartInfo = startInfo;
                                sscmStopSupressStatusCodeSilentProcess.Start();
                                standardOutput = sscmStopSupressStatusCodeSilentProcess.StandardOutput.ReadToEnd();
                                if (sscmStopSupressStatusCodeSilentProcess.WaitForExit(20000))
                                {
                                    if (sscmStopSupressStatusCodeSilentProcess.ExitCode != 0)
                                    {
                                        LogManager.Write(string.Format(CultureInfo.InvariantCulture, "SSCMRegister exited with code {0}{1}StandardOutput =  {2}", sscmStopSupressStatusCodeSilentProcess.ExitCode, Environment.NewLine, standardOutput),
                                            TraceEventType.Error);
                                    }
                                }
                                else
                                {
                                    sscmStopSupressStatusCodeSilentProcess.Kill();
                                    LogManager.Write(
                                        string.Format(CultureInfo.InvariantCulture, "SSCMRegister did not exit after 20 sec's, killing process, StandardOutput =  {0}", standardOutput),
                                        TraceEventType.Error);
                                }
                            }
                            //remove default htm
                            var directoryInfo = new DirectoryInfo(string.Format(CultureInfo.InvariantCulture, @"{0}\{1}\httpdocs", installDir, IisFolderName));
                            // The pattern 'default*.htm' removes both default.htm and every
                            // default-<language>.htm. GetFiles throws if the folder is missing,
                            // and the catch then skips the remaining deletions.
                            foreach (var hFile in directoryInfo.GetFiles("default*.htm"))
                            {
                                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Removing file = {0}", hFile.Name), TraceEventType.Information);
                                hFile.Delete();
                            }
                            directoryInfo = new DirectoryInfo(string.Format(CultureInfo.InvariantCulture, @"{0}\{1}\httpdocs\admin", installDir, IisFolderName));
                            foreach (var hFile in directoryInfo.GetFiles("default*.htm"))
                            {
                                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Removing file = {0}", hFile.Name), TraceEventType.Information);
                                hFile.Delete();
                            }

                            // The config file is deleted only when present, so its absence is not
                            // an error.
                            if (File.Exists(string.Format(CultureInfo.InvariantCulture, @"{0}\{1}\httpdocs\", installDir, IisFolderName) + "sscm.config.xml"))
                            {
                                File.Delete(string.Format(CultureInfo.InvariantCulture, @"{0}\{1}\httpdocs\", installDir, IisFolderName) + "sscm.config.xml");
                            }
                            if (File.Exists(string.Format(CultureInfo.InvariantCulture, @"{0}\{1}\httpdocs\admin\", installDir, IisFolderName) + "sscm.config.xml"))
                            {
                                File.Delete(string.Format(CultureInfo.InvariantCulture, @"{0}\{1}\httpdocs\admin\", installDir, IisFolderName) + "sscm.config.xml");
                            }
                            LogManager.Write("UnRegisterDownloadManagerSite Done.", TraceEventType.Information);
                            return;
                        }
                        catch (Exception ex)
                        {
                            LogManager.Write(string.Format(CultureInfo.InvariantCulture, "UnRegisterDownloadManagerSite: Exception occured: {0} {1} {2}", ex.Message, Environment.NewLine, ex.StackTrace), TraceEventType.Error);
                            return;
                        }
                    }
                    else
                    {
                        LogManager.Write("Could not find SCCM_InstalledPath", TraceEventType.Error);
                        return;
                    }

                }
                else
                {
                    LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Could not open subkey = {0}", Registry_SCCM_PrimaryRegistryKey), TraceEventType.Error);
                    return;
                }
            }
        }

        /// <summary>
        /// Runs 'removegroup &lt;groupName&gt;' with the same hidden, redirected setup as the other
        /// runs. A nonzero exit or a timeout after 20 seconds is only logged; an exception from
        /// Process.Start reaches the caller's catch.
        /// </summary>
        private static void RemoveGroupFromDownloadManager(string groupName, string installerPath)
        {
            using (Process process = new Process())
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.RedirectStandardOutput = true;
                startInfo.UseShellExecute = false;
                startInfo.FileName = Path.Combine(installerPath, "SSCMRegister.exe");
                startInfo.Arguments = string.Format(CultureInfo.InvariantCulture, "removegroup  {0} ", groupName);
                
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Executing {0} {1}", startInfo.FileName, startInfo.Arguments), TraceEventType.Information);
                process.StartInfo = startInfo;
                process.Start();
                string standardOutput = process.StandardOutput.ReadToEnd();
                if (process.WaitForExit(20000))
                {
                    if (process.ExitCode != 0)
                    {
                        LogManager.Write(string.Format(CultureInfo.InvariantCulture, "SSCMRegister exited with code {0}{1}StandardOutput =  {2}", process.ExitCode, Environment.NewLine, standardOutput), TraceEventType.Error);
                        return;
                    }
                }
                else
                {
                    process.Kill();
                    LogManager.Write(string.Format(CultureInfo.InvariantCulture, "SSCMRegister did not exit after 20 sec's, killing process, StandardOutput =  {0}", standardOutput), TraceEventType.Error);
                }
            }
        }

        /// <summary>
        /// Advances and clamps the counter, then notifies subscribers. For example, with
        /// MaxProgress at 4 a fifth call still reports 4, and on an install any call past the
        /// eleventh keeps reporting 11.
        /// </summary>
        private void UpdateProgress()
        {
            _progress++;
            if (_progress > MaxProgress)
                // Stay at max progress
                _progress = MaxProgress;
            OnProgressChanged?.Invoke(this, new ProgressChangedEventArgs(_progress));
        }

        /// <summary>
        /// Registers the incident manager in the management database under
        /// ServiceType_IncidentManagerService, with the URL &lt;scheme&gt;://&lt;full computer
        /// name&gt;:&lt;port&gt;/IncidentManager/. Uri text leaves out the port when it is the
        /// scheme default, such as 443 for https.
        /// </summary>
        private static void RegisterIncidentManagerService(ILog logComponent, ISqlConnectionSecureStorage sqlConnectionSecureStorageMs, int webServerPort, string scheme)
        {
            // Register incident manager service in registration database
            var uriBuilder = new UriBuilder()
            {
                Scheme = scheme,
                Host = IPHelper.GetFullCumputerName(),
                Port = webServerPort,
                Path = "IncidentManager/"
            };
            LogManager.Write("Calling RegisterServiceTask");
            new RegisterServiceTask(logComponent).Register(sqlConnectionSecureStorageMs, ServiceTypes.ServiceType_IncidentManagerService, "Incident Manager service", uriBuilder.Uri);
        }

        private static void RegisterReportServer(ILog logComponent, ISqlConnectionSecureStorage sqlConnectionSecureStorageMs, int webServerPort, string scheme)
        {
            var uriBuilder = new UriBuilder();
            uriBuilder.Scheme = scheme;
            uriBuilder.Host = IPHelper.GetFullCumputerName();
            uriBuilder.Port = webServerPort;
            uriBuilder.Path = "Reporting/";
            LogManager.Write("Calling RegisterServiceTask");
            new RegisterServiceTask(logComponent).Register(sqlConnectionSecureStorageMs, ServiceTypes.ServiceType_ReportService, "Report Server", uriBuilder.Uri);
        }

        /// <summary>
        /// Uninstall entry point. It removes shortcuts, the IIS setup for WebSiteId, the
        /// download-site registration and the saved SQL registry values; IDP secrets and the web
        /// API HTTP.sys setup are removed only for versions before 20.2. Errors are logged to
        /// ConfiguratorU.log and rethrown, which leaves the later steps undone.
        /// </summary>
        internal void RunUninstall()
        {
            var configuratorLogPath = Path.Combine(LogManager.GetMsiLogPath(), "ConfiguratorU.log");
            ILog logComponent = new LogComponent(configuratorLogPath);
            try
            {
                LogManager.Write("Calling RemoveShortcuts");
                // Shortcuts are removed first, and each completed step advances progress toward
                // the limit of 4.
                ServerConfiguratorShortcuts.RemoveShortcuts();
                UpdateProgress();
                
                // Remove the secret + certificates used for IDP if this is a goodbye version of this plugin.
                bool isVersionWithOldEncryption = IsVersionWithOldEncryptionImplementation();
                if (isVersionWithOldEncryption)
                {
                    LogManager.Write("Calling RemoveIDPSecret");
                    ServerConfiguratorClientRegistration.RemoveIDPSecrets();
                    UpdateProgress();
                }

                LogManager.Write("Calling SetupIisTask");
                // Requires WebSiteId to have been supplied; otherwise this throws
                // KeyNotFoundException and the later steps are skipped.
                new SetupIisTask(logComponent).Uninstall(_serverParameters[ServerParameters.WebSiteId]);
                UpdateProgress();

                if (isVersionWithOldEncryption)
                {
                    LogManager.Write("Calling RemoveSslConfigurationAndUrlReservation");
                    // Runs after the IIS uninstall. Unlike the other steps, it does not advance
                    // progress.
                    RemoveSslConfigurationAndUrlReservation();
                }

                LogManager.Write("Calling UnRegisterDownloadManagerSite");
                // Needs DestinationDir. Unregistration failures are logged inside and do not stop
                // the remaining steps.
                UnRegisterDownloadManagerSite(_serverParameters[ServerParameters.DestinationDir]);
                UpdateProgress();

                LogManager.Write("Calling RemoveSqlConfigurationFromRegistry");
                // Runs last. Its own errors are logged inside it and never reach the catch below.
                RemoveSqlConfigurationFromRegistry();
                UpdateProgress();

                LogManager.Write("Uninstalling configuration is done");
            }
            catch (Exception ex)
            {
                // Only the message and stack are logged, and 'throw;' then rethrows the original
                // exception with its stack intact.
                logComponent.WriteDebugLog(ex.Message);
                logComponent.WriteDebugLog(ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Deletes the two saved CLR setting values from HKLM under VideoOSServerSubkeyName, opened
        /// writable. DeleteValue throws when a value is absent, so if the first is missing the
        /// second is not tried; the error is logged and uninstall continues.
        /// </summary>
        private static void RemoveSqlConfigurationFromRegistry()
        {

            try
            {
                using (RegistryKey localMachine = Registry.LocalMachine)
                using (RegistryKey subKeyCompanyName = localMachine.OpenSubKey(VideoOSServerSubkeyName, true))
                {
                    if (subKeyCompanyName != null)
                    {
                        subKeyCompanyName.DeleteValue(ClrEnabledRegistrySetting);
                        subKeyCompanyName.DeleteValue(ClrStrictSecurityRegistrySetting);
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Write(string.Format(CultureInfo.InvariantCulture,
                    "RemoveSqlConfigurationFromRegistry(). Error occurred. {0}{1}", Environment.NewLine, ex));
            }
        }

        /// <summary>
        /// Uses the web API port from the server config file, or 9000 when none is configured, to
        /// remove the HTTP.sys configuration and URL reservation for that port.
        /// </summary>
        private static void RemoveSslConfigurationAndUrlReservation()
        {
            // Remove URL reservations.
            var webApiPort = ReadWebApiPortFromConfig();
            ServerHttpSysConfigurator.RemoveServerHttpSysConfigurationAndReservation(webApiPort);
        }

        /// <summary>
        /// Reports how the old web API endpoint was secured. It returns Empty when no port is
        /// configured, Unencrypted when the HTTP settings for that port carry no certificate hash,
        /// and Encrypted with the hash text otherwise. Unlike the uninstall path, it assumes no
        /// 9000 default.
        /// </summary>
        public static LegacyEncryption GetManagementServerLegacyEncryption()
        {
            var webApiPort = ReadWebApiPortFromConfigIfAny();

            if (!webApiPort.HasValue)
                return LegacyEncryption.Empty;

            // The settings for the server API app ID on that port supply the certificate hash
            // bytes.
            byte[] bytes = new HttpSysSettings(WellKnownAppIds.ServerApiService, webApiPort.Value).CertificateHash;
            // The null-conditional leaves hash null when there are no bytes, and the IsNullOrEmpty
            // check treats that like an empty hash.
            string hash = bytes?.AsString();
            if (string.IsNullOrEmpty(hash))
            {
                return LegacyEncryption.Unencrypted;
            }

            return LegacyEncryption.Encrypted(hash);
        }
        
        /// <summary>
        /// Removes the seven installed endpoint and configuration records that use the IDs
        /// registered during install. Because they share one try, the first failure is logged and
        /// the remaining removals are skipped.
        /// </summary>
        internal static void RemoveCertificateRegistrationAndPersistData()
        {
            try
            {
                ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.RemoveClientEndpointInstalled(ServerConfiguratorData.DownloadManagerClientId);
                ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.RemoveServerEndpointInstalled(ServerConfiguratorData.ManagementServerId);
                ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.RemoveServerEndpointInstalled(ServerConfiguratorData.ReportServerId);
                ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.RemoveClientEndpointInstalled(ServerConfiguratorData.ManagementServerClientId);
                ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.RemoveConfigurationElementInstalled(ServerConfiguratorData.ManagementServerConfigurationElementId);
                ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.RemoveClientEndpointInstalled(ServerConfiguratorData.IncidentManagerClientId);
                ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.RemoveServerEndpointInstalled(ServerConfiguratorData.IncidentManagerServerId);
            }
            catch (Exception ex)
            {
                LogManager.Write(string.Format(CultureInfo.InvariantCulture,
                    "RemoveCertificateRegistration(). Error occurred. {0}{1}", Environment.NewLine, ex));
            }
        }

        /// <summary>
        /// Check if the existing installed version + service is using the implementation originating from a version which is about to be removed.
        /// </summary>
        /// <returns></returns>
        private static bool IsVersionWithOldEncryptionImplementation()
        {
            // A failure to determine the version, or an unknown version, yields false, so the
            // older cleanup steps are skipped rather than stopping the uninstall.
            try
            {
                // Called without a connection manager, so only the previous install's recorded
                // version can be used. With no previous install info, the result is null.
                var existingVersion = GetCurrentDbVersion();
                if (existingVersion == null)
                {
                    LogManager.Write(string.Format(CultureInfo.InvariantCulture,
                        "IsVersionWithOldEncryptionImplementation. Unable to get existing version"));
                    return false;
                }

                // System.Version ranks a missing part lower than any present one. 20.1.9 is below
                // 20.2 and returns true, while 20.2.0 is above new Version(20, 2) because its
                // build 0 beats the undefined -1, so it returns false.
                return existingVersion < new Version(20, 2);
            }
            catch(Exception ex)
            {
                LogManager.Write(string.Format(CultureInfo.InvariantCulture,
                    "IsVersionWithOldEncryptionImplementation. Exception occurred.\r\nException: {0}", ex));
                return false;
            }
        }

        /// <summary>
        /// Reads the version column of the first row in dbo.System and parses it with Version, so
        /// '21.1.0' gives 21.1.0. No row, a non-text value or an unparsable string leads to null;
        /// exceptions are logged, not thrown.
        /// </summary>
        private static Version GetDatabaseVersion(ISqlConnectionManager managementServerSqlConnectionManager)
        {
            try
            {
                string sql = "SELECT [version] FROM [dbo].[System]";

                using (var connection = managementServerSqlConnectionManager.GetSqlConnection())
                using (var cmd = connection.CreateCommand(sql))
                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        return new Version(reader.GetString(0));
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Write(string.Format(CultureInfo.InvariantCulture,
                    "GetDatabaseVersion. Exception occurred.\r\nException: {0}", ex));
            }
            return null;
        }

        /// <summary>
        /// With previous install info, builds the version from its VERSION_MAJOR, VERSION_MINOR and
        /// VERSION_REVISION parameters, so 20, 1 and 3 give 20.1.3, with the revision landing in
        /// the Build slot. Otherwise it queries the database when a manager is given. Single throws
        /// on a missing or repeated key, and the catch turns that into null.
        /// </summary>
        private static Version GetCurrentDbVersion(ISqlConnectionManager managementServerSqlConnectionManager = null)
        {
            try
            {
                if (InstallerManager.Instance.OldInstallInfo == null)
                {
                    if (managementServerSqlConnectionManager == null)
                        return null;

                    return GetDatabaseVersion(managementServerSqlConnectionManager);
                }

                string major = InstallerManager.Instance.OldInstallInfo.InstallEnvironment.Parameters.Single(x => x.Key == "VERSION_MAJOR").Value;
                string minor = InstallerManager.Instance.OldInstallInfo.InstallEnvironment.Parameters.Single(x => x.Key == "VERSION_MINOR").Value;
                string revision = InstallerManager.Instance.OldInstallInfo.InstallEnvironment.Parameters.Single(x => x.Key == "VERSION_REVISION").Value;

                return new Version($"{major}.{minor}.{revision}");
            }
            catch (Exception ex)
            {
                LogManager.Write(string.Format(CultureInfo.InvariantCulture,
                    "Retrieving current database version has failed.\r\nException: {0}", ex));
            }
            return null;
        }
    }
}
