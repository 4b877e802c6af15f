/*
 * Runs the Event Server installation step as an MSI installer task. Install captures the package
 * parameters as a dictionary, the assembly's product version and two configurators, and DoRun
 * depends on that state, so Install must be called before the task runs. DoRun runs the base MSI
 * work unless only the plugin runs or finalize mode is set, and it stops there in
 * hardware-manufacturer mode. Otherwise it creates a secured data folder, stores the SQL
 * connection string, places and applies certificates for the Event Server endpoints, sets the
 * system configuration password and upgrades the database. It may then rewrite configuration files
 * for the FIPS and access control credential migrations, start the tray application, create its
 * shortcuts and, outside Enterprise installs, add a user to the admin role, while a timer keeps
 * the progress bar moving.
 */
using EventServerDbUpdate;

using EventServerDbUpdate.SqlHelpers;

using EventServerTaskPlugin.AccessControlCategories;
using EventServerTaskPlugin.AccessControlSources;
using EventServerTaskPlugin.Annotations;

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Linq;
using System.Threading;

using VideoOS.Installer.Common;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.Configuration;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using VideoOS.Installer.MSI;
using VideoOS.Installer.ServerConfigurator;

using VideoOS.Server.Admin.Utilities;
using VideoOS.ServerConfigurator.Interfaces;

using VideoOS.SoftwareManager.Core.Task;

using VideoOS.Utilities;
using VideoOS.Utilities.Database;
using VideoOS.Utilities.KeyManagement;
using VideoOS.Utilities.OemResource;
using VideoOS.Utilities.Security;
using VideoOS.Utilities.Validation;

namespace EventServerTaskPlugin
{
    /// <summary>
    /// Event Server MSI Installer Task class.
    /// </summary>
    public class EventServerInstallerTask : MSIInstallerTask, IInstallationAdapter
    {
        /// <summary>
        /// Created in Install. DoRun initializes it with the original parameter list, an update
        /// provider factory and the assembly version before Execute performs the database work.
        /// </summary>
        private DatabaseConfigurator _databaseConfigurator;

        /// <summary>
        /// Upper bound assigned to MaximumProgress in DoRun. UpdateProgressBar wraps
        /// CurrentProgress back to 0 once it reaches this value.
        /// </summary>
        private const int MaxProgress = 100;

        /// <summary>
        /// Parameters keyed by Target, built in Install. DoRun and its helpers read INSTALLDIR,
        /// SERVICEACCOUNT, SYSTEMPASSWORD and SQL_CONNECTION_STRING_ES from it.
        /// </summary>
        private Dictionary<String, String> _installParameters;
        /// <summary>
        /// Ten seconds, used as both the due time and the period of the progress timer, so the bar
        /// advances one step every ten seconds.
        /// </summary>
        private TimeSpan _progressUpdateInterval = new TimeSpan(0, 0, 10);
        private IEventServerTrayApplicationConfigurator _trayApplicationConfigurator;
        /// <summary>
        /// The same list instance passed to Install, kept for DatabaseConfigurator.Init.
        /// </summary>
        private List<IPackageParameter> _installParametersOrg;
        /// <summary>
        /// Product version of this assembly's file. Its major and minor numbers feed the database
        /// version providers.
        /// </summary>
        private Version _assemblyVersion;

        /// <summary>
        /// Lets the task run in finalize mode. DoRun then skips the base MSI run but still performs
        /// the configuration steps.
        /// </summary>
        public override bool RunInFinalizeMode => true;

        /// <summary>
        /// Lets the task run in hardware-manufacturer mode. DoRun returns right after the MSI step
        /// in that mode.
        /// </summary>
        public override bool RunInHardwareManufacturerMode => true;

        /// <summary>
        /// Each access creates a new configurator for the Event server type. Being virtual, derived
        /// classes can return a different storage.
        /// </summary>
        protected virtual ISqlConnectionStorageConfigurator SqlConnectionStorage =>
            new SqlConnectionStorageConfigurator(SqlConnectionServerType.Event);

        /// <summary>
        /// Explicit interface implementation that forwards both get and set to the base
        /// DisplayName.
        /// </summary>
        string IInstallationAdapter.DisplayName
        {
            get => base.DisplayName;
            set => base.DisplayName = value;
        }

        /// <summary>
        /// Checks preconditions.
        /// </summary>
        /// <param name="fileName">The filename that should be checked for prerequisites.</param>
        /// <param name="installParameters">List of installer pamameters</param>
        /// <returns>Returns false.</returns>
        public bool CheckPrequisite(string fileName, List<IPackageParameter> installParameters) => false;

        /// <summary>
        /// Specify installer parameters
        /// </summary>
        /// <param name="installParameters">List of installer pamameters</param>
        public void Finalize(List<IPackageParameter> installParameters)
        {
        }

        /// <summary>
        /// Specify installer parameters
        /// </summary>
        /// <param name="installParameters">List of installer pamameters</param>
        public void Initialize(List<IPackageParameter> installParameters)
        {
            // Loads the signed OEM resource package so that later lookups of company and
            // application names return real values. An invalid signature throws a
            // SecurityException here.
            EventServerOemResources.LoadAndValidate();
        }

        /// <summary>
        /// Install
        /// </summary>
        /// <remarks>
        /// Stores the installer parameters and prepares the configurators used when the task runs.
        /// </remarks>
        /// <param name="fileName">Paths to MSI files</param>
        /// <param name="installParameters">List of all pamameters in the required parameters XML file</param>
        public void Install(string fileName, List<IPackageParameter> installParameters)
        {
            // _parameters is the base class field. DoRun later hands it to UpdateProviderFactory.
            _parameters = installParameters;
            // ToDictionary throws ArgumentException if two parameters share the same Target.
            _installParameters = _parameters.ToDictionary(item => item.Target, item => item.Value);
            _installParametersOrg = installParameters;
            // Version.Parse throws if ProductVersion is not a parsable version string, for example
            // a value with a single component.
            _assemblyVersion = Version.Parse(FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).ProductVersion);
            _assemblyVersion.NullCheck();

            _databaseConfigurator = new DatabaseConfigurator();
            // Indexing INSTALLDIR throws KeyNotFoundException when that parameter is absent, so
            // Install fails before DoRun can run.
            _trayApplicationConfigurator = new EventServerTrayApplicationConfigurator(_installParameters["INSTALLDIR"]);
        }

        /// <summary>
        /// Specify installer parameters
        /// </summary>
        /// <param name="fileName">not used</param>
        /// <param name="installParameters">List of installer pamameters</param>
        public void Uninstall(string fileName, List<IPackageParameter> installParameters)
        {
        }

        /// <summary>
        /// Order matters here. The MSI step comes first. The connection string is written before
        /// certificates and the password. The database version is read both before and after
        /// Execute, so a fresh install can be told apart from an upgrade.
        /// </summary>
        protected override void DoRun()
        {
            // Built from the install parameters before any step runs. Its IsFipsMigrationRequired
            // flag is consulted only after the database upgrade.
            var fipsMigrationProvider = FipsMigrationProvider.Instance(new SqlExecuteHelper(_installParameters));

            var isFinalizeMode = GlobalData.GetValueAsBoolean("FINALIZE-MODE");
            var isHardwareManufacturerMode = GlobalData.GetValueAsBoolean("HARDWARE-MANUFACTURER-MODE");

            LogManager.Write(_dashes);
            LogManager.Write($"{_dashes}   {"Event server tasks started"}    {_dashes}");

            // When only the plugin runs or in finalize mode, the MSI itself is skipped and the
            // result is set to OK directly.
            if (RunOnlyPlugin || isFinalizeMode)
            {
                _result = TaskResult.OK;
            }
            else
            {
                base.DoRun();
            }

            // In hardware-manufacturer mode only the MSI step runs, and all configuration below is
            // skipped.
            if (isHardwareManufacturerMode)
            {
                return;
            }

            // Throws InvalidOperationException before anything else is configured if
            // SERVICEACCOUNT is missing or empty.
            CreateSecureProgramDataFolder();

            // The result of TryGetValue is ignored, so a missing entry passes null to the builder.
            _installParameters.TryGetValue("SQL_CONNECTION_STRING_ES", out var connectionstring);
            SqlConnectionStringBuilder cb = new SqlConnectionStringBuilder(connectionstring);
            SqlConnectionStorage.WriteConnectionString(cb);

            // All four endpoints get the install directory as their certificate location before
            // any certificates are applied. The two server endpoints are then applied, and the two
            // client endpoints registered, one at a time.
            ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.SetLocationOnEndpointToBeInstalled(
                ServerConfiguratorData.CALLED_EVENT_SERVER_CLIENT_ID, _installParameters["INSTALLDIR"]);

            ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.SetLocationOnEndpointToBeInstalled(
                ServerConfiguratorData.CALLED_EVENTS_AND_STATUS_SERVER_ID, _installParameters["INSTALLDIR"]);

            ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.SetLocationOnEndpointToBeInstalled(
                ServerConfiguratorData.CALLED_EVENT_SERVER_ID, _installParameters["INSTALLDIR"]);
          
            ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.SetLocationOnEndpointToBeInstalled(
                ServerConfiguratorData.CALLED_EVENT_SERVER_CLIENT_SRVTOSRV_ID, _installParameters["INSTALLDIR"]);

            // Each apply or register step throws EventServerCertificateRegistrationException on a
            // non-Ok result. This aborts the rest of DoRun, including the database upgrade.
            var applyStatus = ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.ApplyCertificatesForEndpointsToBeInstalled(new[] { ServerConfiguratorData.CALLED_EVENT_SERVER_ID });
            if (applyStatus.ResultType() != RegistrationResultType.Ok)
            {
                throw new EventServerCertificateRegistrationException(
                    FormattableString.Invariant($"Failed while applying certificates, error status code: {applyStatus} on server endpoint wirh id {ServerConfiguratorData.CALLED_EVENT_SERVER_ID}"));
            }

            applyStatus = ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.ApplyCertificatesForEndpointsToBeInstalled(new[] { ServerConfiguratorData.CALLED_EVENTS_AND_STATUS_SERVER_ID });
            if (applyStatus.ResultType() != RegistrationResultType.Ok)
            {
                throw new EventServerCertificateRegistrationException(
                    FormattableString.Invariant($"Failed while applying certificates, error status code: {applyStatus} on server endpoint wirh id {ServerConfiguratorData.CALLED_EVENTS_AND_STATUS_SERVER_ID}"));
            }
            
            // The Event Server client endpoint is registered first. The client-to-server endpoint
            // follows with the same check.
            var registrationResult = ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.ConfigureClientEndpointsToBeInstalled(
                new[] { ServerConfiguratorData.CALLED_EVENT_SERVER_CLIENT_ID }, false);
            
            if (registrationResult.ResultType != RegistrationResultType.Ok)
            {
                throw new EventServerCertificateRegistrationException(
                    FormattableString.Invariant($"Failed while registering client, error status code: {registrationResult}"));
            }

            registrationResult = ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.ConfigureClientEndpointsToBeInstalled(
                new[] { ServerConfiguratorData.CALLED_EVENT_SERVER_CLIENT_SRVTOSRV_ID }, false);
            
            if (registrationResult.ResultType != RegistrationResultType.Ok)
            {
                throw new EventServerCertificateRegistrationException(
                    FormattableString.Invariant($"Failed while registering client, error status code: {registrationResult}"));
            }

            // Runs before the database upgrade. When SYSTEMPASSWORD is absent it only logs and
            // keeps the existing password.
            SetSystemConfigurationPassword();

            // The factory receives the base parameter list and Init receives
            // _installParametersOrg. Install set both from the same list.
            var updateProviderFactory = new UpdateProviderFactory(_parameters, _assemblyVersion);
            _databaseConfigurator.Init(_installParametersOrg, updateProviderFactory, _assemblyVersion);

            MaximumProgress = MaxProgress;
            // The timer calls UpdateProgressBar on a thread-pool thread every ten seconds. Leaving
            // the using block disposes it, so no new ticks are scheduled.
            using (new Timer(UpdateProgressBar, null, (int)_progressUpdateInterval.TotalMilliseconds, (int)_progressUpdateInterval.TotalMilliseconds))
            {
                try
                {
                    Message = DefaultMessage;
                    NotifyObservers();

                    // A null version before the upgrade means no database existed, which is
                    // treated as a fresh installation.
                    var isFreshInstallation = GetCurrentDbVersion() == null;

                    // Creates or upgrades the database. The version is read again afterwards
                    // because Execute can change it.
                    _databaseConfigurator.Execute();

                    // Only when the FIPS provider reports a required migration are the
                    // configuration files rewritten through the hashing providers.
                    if (fipsMigrationProvider.IsFipsMigrationRequired)
                    {
                        UpdateConfigurationFile();
                    }

                    // update AC credentials storage mode
                    var currentDbVersion = GetCurrentDbVersion();
                    // If the version read back is still null, GetAccessControlCredentialsProvider
                    // falls back to the version provider's new version.
                    var accessControlCredentialsProvider = GetAccessControlCredentialsProvider(currentDbVersion);
                    var accessControlCredentialsMigrationProvider = GetAccessControlCredentialsMigrationProvider(isFreshInstallation, accessControlCredentialsProvider);

                    // The migration provider decides, from the fresh-install flag and the
                    // credentials provider, whether the configuration data file is rewritten.
                    if (accessControlCredentialsMigrationProvider.IsMigrationRequired)
                    {
                        UpdateAccessControlCredentialsConfigurationDataFile(accessControlCredentialsProvider);
                    }

                    // Throws ArgumentException if the tray executable is not in INSTALLDIR. That
                    // skips the shortcuts and the admin role step.
                    _trayApplicationConfigurator.LaunchApplication();
                    _trayApplicationConfigurator.CreateShortcuts();

                    // Enterprise installs return here and skip the admin role assignment. The
                    // finally block still fills the progress bar.
                    if (EventServerConfigurator.IsEnterprise(_installParameters))
                    {
                        return;
                    }

                    var managementConfiguration = ManagementConfigurationFactory.Create();
                    managementConfiguration.AddUserToAdminRole(_installParameters);
                }
                finally
                {
                    // Runs on success, on the early return and on exceptions alike, so the bar
                    // ends full in every case.
                    CurrentProgress = MaximumProgress;
                    NotifyObservers();
                }
            }
        }

        /// <summary>
        /// Requires a non-empty SERVICEACCOUNT and creates the security folder under the OEM data
        /// directory for that account. The method is internal virtual, so derived classes can
        /// replace it.
        /// </summary>
        internal virtual void CreateSecureProgramDataFolder()
        {
            if (!_installParameters.TryGetValue("SERVICEACCOUNT", out string account) || string.IsNullOrEmpty(account))
            {
                throw new InvalidOperationException(FormattableString.Invariant($"Expected installer parameter not found: {"SERVICEACCOUNT"}"));
            }

            var secureFolder = new SecureFolder();
            secureFolder.CreateSecureFolder(
                Path.Combine(EventServerOemResources.DataDirectory, "security"),
                account,
                false,
                true);
        }

        /// <summary>
        /// Decrypts SYSTEMPASSWORD and ensures it is the system password for SERVICEACCOUNT, using
        /// key storage reached over the Event Server SQL connection. When a password is given, both
        /// SQL_CONNECTION_STRING_ES and SERVICEACCOUNT must be non-empty, otherwise it throws
        /// InvalidOperationException.
        /// </summary>
        public void SetSystemConfigurationPassword()
        {
            // A present but empty SYSTEMPASSWORD does not count as absent and goes on to
            // decryption.
            if (!_installParameters.TryGetValue("SYSTEMPASSWORD", out string encodedPassword))
            {
                LogManager.Write($"No system configuration password was specified. Using existing password.");
                return;
            }

            if (!_installParameters.TryGetValue("SQL_CONNECTION_STRING_ES", out string connectionString) || string.IsNullOrEmpty(connectionString))
            {
                throw new InvalidOperationException(FormattableString.Invariant($"Expected installer parameter not found: {"SQL_CONNECTION_STRING_ES"}"));
            }

            if (!_installParameters.TryGetValue("SERVICEACCOUNT", out string account) || string.IsNullOrEmpty(account))
            {
                throw new InvalidOperationException(FormattableString.Invariant($"Expected installer parameter not found: {"SERVICEACCOUNT"}"));
            }
            
            // The connection string is kept in memory for this call only. It is not the stored
            // connection written earlier in DoRun.
            var secureConnectionStorage = new SqlConnectionInMemoryStorage(connectionString);
            var sqlConnectionManager = new SqlConnectionManager(secureConnectionStorage);
            var log = new LogWrapper();
            // The key storage is named by the OEM company short name, which is the real name only
            // after LoadAndValidate has succeeded.
            var keyStorage = KeyStorageFactory.CreateKeyStorage(EventServerOemResources.CompanyNameShort, sqlConnectionManager, log);

            var keyManagementHelper = new KeyManagementHelper(keyStorage, true, log);

            LogManager.Write(FormattableString.Invariant($"Setting system configuration password for account {account}."));
            // Only the account name is logged. The password is decrypted at the call and passed
            // straight to EnsureSystemPassword.
            keyManagementHelper.EnsureSystemPassword(VideoOS.Installer.Common.Utilities.EncryptHelper.DecryptPassword(encodedPassword, true), account);
        }

        /// <summary>
        /// Rewrites the XML configuration document and then the key-value configuration data. Both
        /// updaters share one category hashing provider, built with MD5 and SHA-1 creators, and one
        /// element hashing provider. Any failure is written to the installer log and rethrown, so
        /// DoRun stops.
        /// </summary>
        private void UpdateConfigurationFile()
        {
            var accessControlCategoriesProvider = new AccessControlCategoriesProvider(new AccessControlDrarivelPluginsProvider());
            var accessControlCategoriesHashingProvider = new AccessControlCategoriesGuidHashingProvider(accessControlCategoriesProvider, new Md5GuidHashingCreator(), new Sha1GuidHashingCreator());
            var accessControlElementsHashingProvider = new AccessControlElementsGuidHashingProviderFactory().CreateAccessControlElementsGuidHashingProvider(_installParameters);
            var xmlDocumentUpdateManager = new XmlDocumentUpdateManager(new LocalConfigurationDocumentRepository(), new ConfigurationDocumentUpdater(accessControlCategoriesHashingProvider, accessControlElementsHashingProvider));
            var keyValueDocumentUpdateManager = new KeyValueDocumentUpdateManager(new LocalConfigurationDataRepository(), new ConfigurationDataDocumentUpdater(accessControlCategoriesHashingProvider, accessControlElementsHashingProvider));

            try
            {
                // The XML document is updated first. If that throws, the key-value data is not
                // touched.
                xmlDocumentUpdateManager.Update();
                keyValueDocumentUpdateManager.Update();
            }
            catch (Exception ex)
            {
                var log = new InstallerLog();
                log.LogWrite(ex.Message, TraceEventType.Error);

                throw;
            }
        }

        /// <summary>
        /// Rewrites only the key-value configuration data, using the credentials provider chosen
        /// for the current database version. Errors are logged and rethrown.
        /// </summary>
        private static void UpdateAccessControlCredentialsConfigurationDataFile([NotNull] IAccessControlCredentialsProvider accessControlCredentialsProvider)
        {
            // Precondition: the provider must not be null.
            accessControlCredentialsProvider.NullCheck();

            try
            {
                var keyValueDocumentUpdateManager = new KeyValueDocumentUpdateManager(new LocalConfigurationDataRepository(), new ConfigurationDataAccessControlCredentialsDocumentUpdater(accessControlCredentialsProvider));
                keyValueDocumentUpdateManager.Update();
            }
            catch (Exception ex)
            {
                var log = new InstallerLog();
                log.LogWrite(ex.Message, TraceEventType.Error);

                throw;
            }
        }

        /// <summary>
        /// Wraps the static Instance factory in a virtual method so derived classes can substitute
        /// the migration provider.
        /// </summary>
        internal virtual IAccessControlCredentialsMigrationProvider GetAccessControlCredentialsMigrationProvider(bool isFreshInstallation, IAccessControlCredentialsProvider accessControlCredentialsProvider)
        {
            return AccessControlCredentialsMigrationProvider.Instance(isFreshInstallation, accessControlCredentialsProvider);
        }

        /// <summary>
        /// Uses the given version when it is known. For null, it falls back to GetNewVersion of a
        /// provider built with this assembly's major and minor numbers.
        /// </summary>
        internal virtual IAccessControlCredentialsProvider GetAccessControlCredentialsProvider(Version currentDbVersion)
        {
            var databaseVersionProvider = new DatabaseVersionProvider(new SqlExecuteHelper(_installParameters), _assemblyVersion.Major, _assemblyVersion.Minor);
            var dbVersion = currentDbVersion ?? databaseVersionProvider.GetNewVersion();
            var accessControlCredentialsProviderFactory = new AccessControlCredentialsProviderFactory(_installParameters);
            return accessControlCredentialsProviderFactory.Create(dbVersion);

        }

        /// <summary>
        /// Returns null when the version provider reports no version. DoRun treats a null read
        /// before Execute as a fresh installation.
        /// </summary>
        [CanBeNull]
        internal virtual Version GetCurrentDbVersion()
        {
            var databaseVersionProvider = new DatabaseVersionProvider(new SqlExecuteHelper(_installParameters), _assemblyVersion.Major, _assemblyVersion.Minor);
            return databaseVersionProvider.GetCurrentVersion();
        }

        /// <summary>
        /// Timer callback that advances CurrentProgress by one per tick and wraps to 0 at
        /// MaximumProgress. For example, 99 becomes 100 on one tick and 0 on the next, so the bar
        /// keeps cycling while the database work runs.
        /// </summary>
        private void UpdateProgressBar(object state)
        {
            if (CurrentProgress >= MaximumProgress)
            {
                CurrentProgress = 0;
            }
            else
            {
                CurrentProgress++;
            }

            NotifyObservers();
        }
    }
}
