/*
 * Builds the update actions an installer runs against the Event Server database: creating it,
 * adding database users, running versioned scripts, and a series of migrations that swap
 * MD5-hashed GUIDs for SHA-1-hashed GUIDs across several tables and stored documents. The
 * constructor reduces the install parameters to a connection-related subset, creates one shared
 * SqlExecuteHelper and the shared hashing providers, and every factory method wires these into an
 * IUpdateAction. Most migration methods pass a lambda that builds the MD5-to-SHA-1 mapping
 * dictionaries, so the element lookups run only when the action invokes the delegate, not when the
 * factory method returns. GetSKU picks the product edition that script selection depends on, from
 * the BaseSystem parameter or by auto-detection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using EventServerDbUpdate;
using EventServerDbUpdate.ScriptHelpers;
using EventServerDbUpdate.SqlHelpers;
using EventServerDbUpdate.UpdateActions;
using EventServerInstallerCommon.XmlDocument;
using EventServerTaskPlugin.AccessControlCategories;
using EventServerTaskPlugin.AccessControlSources;
using EventServerTaskPlugin.Annotations;
using EventServerTaskPlugin.Resources;
using VideoOS.Installer.Logging;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.ServerConfigurator.AccessControl;
using VideoOS.Platform.AccessControl.Internal;
using VideoOS.Utilities.Validation;

namespace EventServerTaskPlugin
{
    public class UpdateProviderFactory : IUpdateProviderFactory
    {
        /// <summary>
        /// Name of the script folder that GetUpdateDatabaseAction looks for next to the executing
        /// assembly.
        /// </summary>
        private const string DbScriptRootFolder = "DB";

        private readonly IMd5GuidHashingCreator _md5GuidHashingCreator;
        private readonly ISha1GuidHashingCreator _sha1GuidHashingCreator;
        private readonly IAccessControlDrarivelPluginsProvider _accessControlDrarivelPluginsProvider;
        private readonly IAccessControlCategoriesGuidHashingProvider _accessControlCategoriesGuidHashingProvider;
        private readonly IAccessControlElementsGuidHashingProviderFactory _accessControlElementsGuidHashingProviderFactory;

        /// <summary>
        /// The full parameter list is kept because GetAddDatabaseUserAction and GetSKU each filter
        /// their own, different subsets from it.
        /// </summary>
        private readonly List<IPackageParameter> _installParameters;
        /// <summary>
        /// Connection-related subset reused by the shared SqlExecuteHelper and by every call to the
        /// elements hashing provider factory, so all actions target the same database.
        /// </summary>
        private readonly Dictionary<string, string> _createDbParametersDictionary;
        private readonly SqlExecuteHelper _sqlExecuteHelper;
        private readonly Version _assemblyVersion;

        public UpdateProviderFactory(List<IPackageParameter> installParameters, Version assemblyVersion)
        {
            _installParameters = installParameters;
            _assemblyVersion = assemblyVersion;
            // Only these five names survive FilterParameters; any other install parameter never
            // reaches the database helpers built from this dictionary.
            var createDbParameters = new List<string>
            {
                InstallParameterNames.ConnectionString,
                InstallParameterNames.DBServers,
                InstallParameterNames.SqlDataBaseName,
                InstallParameterNames.SqlConnectionStringEs,
                InstallParameterNames.IsExternallyManaged
            };

            _createDbParametersDictionary = InstallParameterHelper.FilterParameters(_installParameters, createDbParameters);
            // One helper shared by nearly all actions; GetUpdateMd5ToSha1ServerGroupKindTable is
            // the exception and builds its own from the same dictionary.
            _sqlExecuteHelper = new SqlExecuteHelper(_createDbParametersDictionary);
            _md5GuidHashingCreator = new Md5GuidHashingCreator();
            _sha1GuidHashingCreator = new Sha1GuidHashingCreator();
            _accessControlDrarivelPluginsProvider = new AccessControlDrarivelPluginsProvider();
            // The categories provider is created once and shared by every migration method,
            // whereas the elements provider is requested anew from the factory in each method.
            _accessControlCategoriesGuidHashingProvider = new AccessControlCategoriesGuidHashingProvider(new AccessControlCategoriesProvider(_accessControlDrarivelPluginsProvider), _md5GuidHashingCreator, _sha1GuidHashingCreator);
            _accessControlElementsGuidHashingProviderFactory = new AccessControlElementsGuidHashingProviderFactory();
        }

        /// <summary>
        /// The try covers only building the action; errors raised later, when the caller runs it,
        /// are not caught here. A caught exception is logged, then replaced by a plain Exception
        /// carrying a localized message, so the original type and stack survive only in the log.
        /// </summary>
        public IUpdateAction GetCreateDatabaseAction()
        {
            try
            {
                return new CreateDatabaseAction(_sqlExecuteHelper);
            }
            catch (Exception ex)
            {
                LogManager.Write(ex);
                throw new Exception(Resources.EventServerTaskPlugin.DatabaseInstallationFailed);
            }
        }

        public IUpdateAction GetAddDatabaseUserAction()
        {
            var parametersFromCreateDbList = new List<string>
            {
                InstallParameterNames.ConnectionString,
                InstallParameterNames.DBServers,
                InstallParameterNames.SqlDataBaseName,
                InstallParameterNames.UserAccount,
                InstallParameterNames.ServiceAccount,
                InstallParameterNames.SqlConnectionStringEs
            };

            var parametersDictionary = InstallParameterHelper.FilterParameters(_installParameters, parametersFromCreateDbList);

            // A missing UserAccount or ServiceAccount becomes an empty string instead of a
            // KeyNotFoundException, and AddDbUserAction receives that empty value.
            var userAccount = parametersDictionary.ContainsKey(InstallParameterNames.UserAccount) ? parametersDictionary[InstallParameterNames.UserAccount] : "";
            var serviceAccount = parametersDictionary.ContainsKey(InstallParameterNames.ServiceAccount) ? parametersDictionary[InstallParameterNames.ServiceAccount] : "";

            try
            {
                return new AddDbUserAction(_sqlExecuteHelper, userAccount, serviceAccount);
            }
            catch (Exception ex)
            {
                LogManager.Write(ex);
                throw new Exception(Resources.EventServerTaskPlugin.AddDbUserFailed);
            }
        }

        public IUpdateAction GetUpdateDatabaseAction()
        {
            // GetSKU runs outside the try below, so its own failures reach the caller with the
            // exception GetSKU throws rather than passing through this catch.
            var sku = GetSKU();
            // CodeBase is a file URI, so LocalPath turns it into a file system path; for an
            // assembly at <dir>\plugin.dll the scripts are looked up in <dir>\DB.
            string dbScriptFullRootPath = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath), DbScriptRootFolder);

            try
            {
                return new DatabaseUpdateAction(dbScriptFullRootPath, sku, _sqlExecuteHelper, new SqlScriptExecution(new SqlScriptFinder()), _assemblyVersion);
            }
            catch (Exception ex)
            {
                LogManager.Write(ex);
                throw new Exception(Resources.EventServerTaskPlugin.DatabaseUpdateFailed);
            }
        }

        /// <summary>
        /// Unlike the Get methods, this one has no try/catch, so any exception propagates
        /// unchanged, and all three lookups run eagerly at the moment this method is called.
        /// </summary>
        public IUpdateAction CreateTableForEventDataMd5ToSha1Migration()
        {
            var accessControlSourcesGuidHashingProvider = _accessControlElementsGuidHashingProviderFactory.CreateAccessControlElementsGuidHashingProvider(_createDbParametersDictionary);

            // Both sides are upper-cased; ToDictionary throws ArgumentException if two sources
            // share an MD5 GUID after upper-casing.
            var sourceHashesDictionary = accessControlSourcesGuidHashingProvider.GetAll().ToDictionary(x => x.Md5Guid.ToUpper(), y => y.Sha1Guid.ToUpper());

            var events = accessControlSourcesGuidHashingProvider.GetEvents();

            // Category keys and values arrive as strings and are parsed here; Guid.Parse throws
            // FormatException on any malformed entry.
            var categoryDictionary = _accessControlCategoriesGuidHashingProvider.GetCategories().ToDictionary(key => Guid.Parse(key.Key), key => Guid.Parse(key.Value));

            // The event entries must have Guid keys and values to concatenate with the category
            // map; the ToDictionary in the return statement throws if an event key equals a
            // category key.
            var catsAndEvents = categoryDictionary.Concat(
                    events.ToDictionary(
                    p => p.Key, p => p.Value));

            return new CreateTableForEventDataMd5ToSha1MigrationAction(_sqlExecuteHelper, _assemblyVersion, sourceHashesDictionary, catsAndEvents.ToDictionary(x => x.Key, x => x.Value));
        }

        public IUpdateAction GetUpdateMd5ToSha1RulesTable()
        {
            try
            {
                // The manager pairs a repository over the rules XML stored in the database with an
                // updater that receives both the categories provider and a fresh elements
                // provider.
                var dbRepositoryXmlDocumentUpdateManager = new XmlDocumentUpdateManager(new DatabaseRulesDocumentRepository(_sqlExecuteHelper, _assemblyVersion),
                    new RulesDocumentUpdater(_accessControlCategoriesGuidHashingProvider, _accessControlElementsGuidHashingProviderFactory.CreateAccessControlElementsGuidHashingProvider(_createDbParametersDictionary)));

                return new UpdateContentInXmlTableAction(dbRepositoryXmlDocumentUpdateManager);
            }
            catch (Exception ex)
            {
                LogManager.Write(ex);
                throw new Exception(Resources.EventServerTaskPlugin.DatabaseUpdateFailed);
            }
        }

        public IUpdateAction GetUpdateMd5ToSha1ConfigurationTable()
        {
            try
            {
                // Same wiring as the rules migration, but over the configuration document
                // repository and its matching updater.
                var dbRepositoryXmlDocumentUpdateManager = new XmlDocumentUpdateManager(new DatabaseConfigurationDocumentRepository(_sqlExecuteHelper, _assemblyVersion),
                    new ConfigurationDocumentUpdater(_accessControlCategoriesGuidHashingProvider, _accessControlElementsGuidHashingProviderFactory.CreateAccessControlElementsGuidHashingProvider(_createDbParametersDictionary)));

                return new UpdateContentInXmlTableAction(dbRepositoryXmlDocumentUpdateManager);
            }
            catch (Exception ex)
            {
                LogManager.Write(ex);
                throw new Exception(Resources.EventServerTaskPlugin.DatabaseUpdateFailed);
            }
        }

        public IUpdateAction GetUpdateMd5ToSha1ConfigurationDataTable()
        {
            try
            {
                // Configuration data is key-value rather than XML, so a
                // KeyValueDocumentUpdateManager is used, yet it is wrapped in the same
                // UpdateContentInXmlTableAction type.
                var dbRepositoryKeyValueDocumentUpdateManager = new KeyValueDocumentUpdateManager(new DatabaseConfigurationDataRepository(_sqlExecuteHelper, _assemblyVersion),
                    new ConfigurationDataDocumentUpdater(_accessControlCategoriesGuidHashingProvider, _accessControlElementsGuidHashingProviderFactory.CreateAccessControlElementsGuidHashingProvider(_createDbParametersDictionary)));
                return new UpdateContentInXmlTableAction(dbRepositoryKeyValueDocumentUpdateManager);
            }
            catch (Exception ex)
            {
                LogManager.Write(ex);
                throw new Exception(Resources.EventServerTaskPlugin.DatabaseUpdateFailed);
            }
        }

        public IUpdateAction GetUpdateMd5ToSha1ItemsTable()
        {
            try
            {
                var accessControlSourcesGuidHashingProvider = _accessControlElementsGuidHashingProviderFactory.CreateAccessControlElementsGuidHashingProvider(_createDbParametersDictionary);

                // The delegate yields one mapping dictionary; unlike the other table migrations,
                // neither keys nor values are case-normalized here, so they keep whatever case
                // GetAll returns.
                return new UpdateMd5ToSha1InTableAction(new DatabaseItemRepository(_sqlExecuteHelper, _assemblyVersion), () => new[]
                    {
                    accessControlSourcesGuidHashingProvider.GetAll().ToDictionary(x=>x.Md5Guid, y=>y.Sha1Guid)
                });
            }
            catch (Exception ex)
            {
                LogManager.Write(ex);
                throw new Exception(Resources.EventServerTaskPlugin.DatabaseUpdateFailed);
            }
        }

        public IUpdateAction GetUpdateMd5ToSha1ServerGroupTable()
        {
            try
            {
                var accessControlSourcesGuidHashingProvider = _accessControlElementsGuidHashingProviderFactory.CreateAccessControlElementsGuidHashingProvider(_createDbParametersDictionary);

                // Only group GUIDs are mapped for this table, both sides converted to string and
                // upper-cased.
                return new UpdateMd5ToSha1InTableAction(new DatabaseServerGroupRepository(_sqlExecuteHelper, _assemblyVersion), () => new[]
                {
                    accessControlSourcesGuidHashingProvider.GetGroups().ToDictionary(x=>x.Key.ToString().ToUpper(), y=>y.Value.ToString().ToUpper())
                });
            }
            catch (Exception ex)
            {
                LogManager.Write(ex);
                throw new Exception(Resources.EventServerTaskPlugin.DatabaseUpdateFailed);
            }
        }

        public IUpdateAction GetUpdateMd5ToSha1ServerGroupKindTable()
        {
            try
            {
                var accessControlSourcesGuidHashingProvider = _accessControlElementsGuidHashingProviderFactory.CreateAccessControlElementsGuidHashingProvider(_createDbParametersDictionary);

                // A separate SqlExecuteHelper built from the same filtered parameters, instead of
                // the shared _sqlExecuteHelper.
                var someSqlExecHelper = new SqlExecuteHelper(_createDbParametersDictionary);

                // The repository is told the event source kind name in lower case. Two mappings
                // are supplied with different casing: source GUIDs lower-cased, group GUIDs
                // upper-cased.
                return new UpdateMd5ToSha1InTableAction(
                    new DatabaseServerGroupKindRepository(someSqlExecHelper, _assemblyVersion, AccessControlKind.AccessControlEventSourceKind.ToString().ToLower()), () => new[]
                    {
                        accessControlSourcesGuidHashingProvider.GetAll().ToDictionary(x=>x.Md5Guid.ToLower(), y=>y.Sha1Guid.ToLower()),
                        accessControlSourcesGuidHashingProvider.GetGroups().ToDictionary(x=>x.Key.ToString().ToUpper(), y=>y.Value.ToString().ToUpper())
                    });
            }
            catch (Exception ex)
            {
                LogManager.Write(ex);
                throw new Exception(Resources.EventServerTaskPlugin.DatabaseUpdateFailed);
            }
        }

        public IUpdateAction GetUpdateMd5ToSha1VideoWallViewItemTable()
        {
            try
            {
                var accessControlSourcesGuidHashingProvider = _accessControlElementsGuidHashingProviderFactory.CreateAccessControlElementsGuidHashingProvider(_createDbParametersDictionary);

                // Source and category mappings are both lower-cased for the video wall view item
                // table.
                return new UpdateMd5ToSha1InTableAction(new DatabaseVideoWallViewItemRepository(_sqlExecuteHelper, _assemblyVersion), () => new[]
                {
                    accessControlSourcesGuidHashingProvider.GetAll().ToDictionary(x=>x.Md5Guid.ToLower(), y=>y.Sha1Guid.ToLower()),
                    _accessControlCategoriesGuidHashingProvider.GetCategories().ToDictionary(x=>x.Key.ToString().ToLower(), y=>y.Value.ToString().ToLower())
                });
            }
            catch (Exception ex)
            {
                LogManager.Write(ex);
                throw new Exception(Resources.EventServerTaskPlugin.DatabaseUpdateFailed);
            }
        }

        public IUpdateAction GetUpdateMd5ToSha1ServerGroupMembershipTable()
        {
            try
            {
                // This method builds its own element provider chain instead of asking the factory:
                // systems are read from the local configuration document, the database
                // configuration document and an XP config file reader.
                var systemsProvider = new AccessControlSystemsProvider(new LocalConfigurationDocumentRepository(), new DatabaseConfigurationDocumentRepository(_sqlExecuteHelper, _assemblyVersion), new XPconfigFileFileReader());
                var localRepository = new LocalConfigurationDataRepository();
                // This configuration data repository is constructed without a version, unlike the
                // versioned ones created elsewhere in this class.
                var databaseConfigurationDataRepository = new DatabaseConfigurationDataRepository(_sqlExecuteHelper);
                var accessControlElementsProvider = new AccessControlElementsProvider(new AccessControlSystemManagerProvider(_accessControlDrarivelPluginsProvider, systemsProvider, localRepository, databaseConfigurationDataRepository));

                // FirstOrDefault passes null to the door format factory when no built-in door
                // category exists.
                var accessControlSourcesGuidHashingProvider = new AccessControlElementsGuidHashingProvider(accessControlElementsProvider, _md5GuidHashingCreator, _sha1GuidHashingCreator,
                    new DoorGuidFormatProviderFactory(_accessControlCategoriesGuidHashingProvider.GetBuiltInDoorCategories().FirstOrDefault()));

                return new UpdateMd5ToSha1InTableAction(new DatabaseServerGroupMembershipRepository(_sqlExecuteHelper, _assemblyVersion), () => new[]
                {
                    accessControlSourcesGuidHashingProvider.GetAll().ToDictionary(x=>x.Md5Guid.ToString().ToUpper(), y=>y.Sha1Guid.ToString().ToUpper())
                });
            }
            catch (Exception ex)
            {
                LogManager.Write(ex);
                // This method alone rethrows as InvalidOperationException; the others throw a
                // plain Exception with the same message.
                throw new InvalidOperationException(Resources.EventServerTaskPlugin.DatabaseUpdateFailed);
            }
        }

        public IUpdateAction GetUpdateMd5ToSha1DrarivelObjectTable()
        {
            try
            {
                var accessControlSourcesGuidHashingProvider = _accessControlElementsGuidHashingProviderFactory.CreateAccessControlElementsGuidHashingProvider(_createDbParametersDictionary);

                // Both source GUIDs and sub-kind GUIDs are remapped in the DRARIVEL object table, each
                // keyed in upper case.
                return new UpdateMd5ToSha1InTableAction(new DatabaseDrarivelObjectDataRepository(_sqlExecuteHelper, _assemblyVersion, AccessControlKind.AccessControlEventSourceKind.ToString().ToLower()), () => new[]
                {
                    accessControlSourcesGuidHashingProvider.GetAll().ToDictionary(x=>x.Md5Guid.ToString().ToUpper(), y=>y.Sha1Guid.ToString().ToUpper()),
                    accessControlSourcesGuidHashingProvider.GetSubKinds().ToDictionary(x=>x.Key.ToString().ToUpper(), y=>y.Value.ToString().ToUpper())
                });
            }
            catch (Exception ex)
            {
                LogManager.Write(ex);
                throw new Exception(Resources.EventServerTaskPlugin.DatabaseUpdateFailed);
            }
        }

        /// <summary>
        /// Precedence: an explicit BaseSystem parameter wins; without it, the system is
        /// auto-detected from ServiceRegistrationServiceUri; with neither, the failure is logged
        /// and an exception thrown.
        /// </summary>
        private SKU GetSKU()
        {
            var parametersForSkuDetection = new List<string>
            {
                InstallParameterNames.BaseSystem,
                InstallParameterNames.ServiceRegistrationServiceUri,
            };
            var parametersDictionary = InstallParameterHelper.FilterParameters(_installParameters, parametersForSkuDetection);

            if (!parametersDictionary.TryGetValue(InstallParameterNames.BaseSystem, out var baseSystem))
            {
                if (parametersDictionary.ContainsKey(InstallParameterNames.ServiceRegistrationServiceUri))
                {
                    var autoDetect = new AutoDetectSystemAction();
                    // The handler forwards detection progress to the log; the finally block
                    // removes it whether detection returns or throws.
                    autoDetect.UpdateNotification += action_UpdateNotification;
                    try
                    {
                        return autoDetect.AutoDetectSystem(parametersDictionary[InstallParameterNames.ServiceRegistrationServiceUri]);
                    }
                    catch (Exception ex)
                    {
                        LogManager.Write(ex);
                        // Detection errors are logged and replaced by the generic update-failed
                        // message, like the factory methods.
                        throw new Exception(Resources.EventServerTaskPlugin.DatabaseUpdateFailed);
                    }
                    finally
                    {
                        autoDetect.UpdateNotification -= action_UpdateNotification;
                    }
                }
                LogManager.Write("UpdateProviderFactory, Missing ServiceRegistrationServiceUri installer parameter when doing auto detect of system");
                throw new Exception(Resources.EventServerTaskPlugin.DatabaseUpdateFailed);
            }
            // The comparison ignores case: "corporate" or "Corporate" both become CORPORATE and
            // give SKU.Corporate, while any other value, "abc" or an empty string included, gives
            // SKU.Professional.
            return baseSystem.ToUpperInvariant() == "CORPORATE" ? SKU.Corporate : SKU.Professional;
        }

        public IUpdateAction AcknowledgeMigrationCompleted()
        {
            // Built without try/catch, so constructor failures reach the caller unwrapped.
            return new AcknowledgeMigrationCompletedAction(_sqlExecuteHelper);
        }

        public IUpdateAction GetUpdateAccessControlCredentialsTable([NotNull] Version version)
        {
            // The argument check runs before the try, so a failure there is not logged by this
            // method's catch.
            version.NullCheck();
            try
            {
                // The credentials provider is chosen by the passed version, and the repository
                // below also uses that version rather than _assemblyVersion.
                var factory = new AccessControlCredentialsProviderFactory(_createDbParametersDictionary);
                var credentialsProvider = factory.Create(version);

                var dbRepositoryKeyValueDocumentUpdateManager = new KeyValueDocumentUpdateManager(
                    new DatabaseConfigurationDataRepository(_sqlExecuteHelper, version),
                    new ConfigurationDataAccessControlCredentialsDocumentUpdater(credentialsProvider));
                return new UpdateContentInXmlTableAction(dbRepositoryKeyValueDocumentUpdateManager);
            }
            catch (Exception ex)
            {
                LogManager.Write(ex);
                // A bare throw keeps the original exception and its stack trace, unlike the other
                // methods, which replace it with a new generic exception.
                throw;
            }
        }

        /// <summary>
        /// Attached only while GetSKU runs auto-detection, writing each notification message to the
        /// installer log.
        /// </summary>
        void action_UpdateNotification(object o, UpdateEventArgs e)
        {
            LogManager.Write(e.Message);
        }
    }
}
