/*
 * Builds, on each call to Create, a new object graph that yields an access control credentials
 * provider for one database version. The install parameters given at construction feed every SQL
 * helper and the master key lookup. The dictionary is stored by reference, so later edits to it
 * are seen by later Create calls. One Drarivel plugins provider instance is shared by the system
 * manager provider and the credentials provider. Both a triple DES controller and a
 * master-key-based controller are handed to the result.
 */
using System;
using System.Collections.Generic;
using EventServerInstallerCommon.MsiUtility.PasswordManager.PasswordDecryptors;
using EventServerTaskPlugin.AccessControlCategories;
using EventServerTaskPlugin.Annotations;
using EventServerTaskPlugin.Controllers.Encryptions.MasterKeyBased;
using EventServerTaskPlugin.Controllers.Encryptions.TripleDES;
using EventServerDbUpdate;
using EventServerDbUpdate.SqlHelpers;
using VideoOS.EventServer.Cryptography;
using VideoOS.Installer.Common;
using VideoOS.Utilities.Database;
using VideoOS.Utilities.KeyManagement;
using VideoOS.Utilities.Validation;

namespace EventServerTaskPlugin.AccessControlSources
{
    internal sealed class AccessControlCredentialsProviderFactory : IAccessControlCredentialsProviderFactory
    {
        [NotNull]
        private Dictionary<string, string> InstallParameters { get; }

        public AccessControlCredentialsProviderFactory([NotNull] Dictionary<string, string> installParameters)
        {
            _ = installParameters.NullCheck(nameof(installParameters));
            InstallParameters = installParameters;
        }

        [NotNull]
        public IAccessControlCredentialsProvider Create([NotNull] Version version)
        {
            _ = version.NullCheck(nameof(version));

            var accessControlDrarivelPluginsProvider = new AccessControlDrarivelPluginsProvider();
            var localConfigurationDocumentRepository = new LocalConfigurationDataRepository();
            // The Data repositories built here feed the system manager provider directly. Separate
            // Document repositories, each with its own SqlExecuteHelper over the same parameters
            // and version, feed the systems provider below.
            var databaseConfigurationDocumentRepository =
                new DatabaseConfigurationDataRepository(new SqlExecuteHelper(InstallParameters), version);

            var accessControlSystemsProvider = new AccessControlSystemsProvider(
                new LocalConfigurationDocumentRepository(),
                new DatabaseConfigurationDocumentRepository(new SqlExecuteHelper(InstallParameters), version),
                new XPconfigFileFileReader());

            var accessControlSystemManagerProvider = new AccessControlSystemManagerProvider(
                accessControlDrarivelPluginsProvider,
                accessControlSystemsProvider,
                localConfigurationDocumentRepository,
                databaseConfigurationDocumentRepository);

            var accessControlPluginPropertyProvider = new AccessControlPluginPropertyProvider();

            var tripleDesController = new TripleDESBasedController();

            var logWrapper = new LogWrapper();
            // The dictionary indexer throws KeyNotFoundException when the install parameters lack
            // this key, so Create fails before any key storage is built.
            var sqlConnectionInMemoryStorage = new SqlConnectionInMemoryStorage(InstallParameters["SQL_CONNECTION_STRING_ES"]);
            var sqlConnectionManager = new SqlConnectionManager(sqlConnectionInMemoryStorage);
            var keyStorage = KeyStorageFactory.CreateKeyStorage(EventServerOemResources.CompanyNameShort, sqlConnectionManager, logWrapper);
            var keyManager = EventServerTaskPlugin.Controllers.Encryptions.MasterKeyBased.KeyManager.Instance(keyStorage, logWrapper);
            // The key manager's master key bytes are Base64-encoded and passed to the symmetric
            // encryption as text. Convert.ToBase64String throws ArgumentNullException if those
            // bytes are null.
            var masterKeyEncryption = new EventServerEncryptionSymmetric(Convert.ToBase64String(keyManager.UnencryptedMasterKey));
            var masterKeyBasedController = new MasterKeyBasedController(masterKeyEncryption);

            var accessControlCredentialsProvider = new AccessControlCredentialsProvider(
                accessControlSystemManagerProvider,
                accessControlDrarivelPluginsProvider,
                accessControlPluginPropertyProvider,
                tripleDesController,
                masterKeyBasedController);

            return accessControlCredentialsProvider;
        }
    }
}
