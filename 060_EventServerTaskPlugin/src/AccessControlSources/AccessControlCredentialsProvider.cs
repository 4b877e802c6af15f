/*
 * Collects, for every configured access-control system whose plug-in is found, the password values
 * that the old encryption can read, and maps each old cipher text to the same password encrypted
 * the new way. The map is built on the first read of AccessControlSystemCredentialsToBeMigrated
 * and then kept, so this instance does not see later configuration changes. The migration provider
 * checks whether this map has any entry to decide if a move is needed.
 */
using System.Collections.Generic;
using System.Linq;
using EventServerTaskPlugin.AccessControlCategories;
using EventServerTaskPlugin.Annotations;
using EventServerTaskPlugin.Controllers.Encryptions;
using VideoOS.Utilities.Validation;

namespace EventServerTaskPlugin.AccessControlSources
{
    /// <summary>
    /// Finds the stored passwords of the configured access-control systems (the properties that their plug-in
    /// declares as passwords) that are still in the old format, and gives each with its re-encryption in the
    /// current format. Built once on first read.
    /// </summary>
    internal sealed class AccessControlCredentialsProvider : IAccessControlCredentialsProvider
    {
        [NotNull] private readonly IAccessControlSystemManagerProvider _accessControlSystemManagerProvider;
        [NotNull] private readonly IAccessControlDrarivelPluginsProvider _accessControlDrarivelPluginsProvider;
        [NotNull] private readonly IAccessControlPluginPropertyProvider _accessControlPluginPropertyProvider;
        [NotNull] private readonly IEncryptionController _oldEncryptionController;
        [NotNull] private readonly IEncryptionController _newEncryptionController;
        /// <summary>
        /// Null until the first read; a map built with no entries means nothing to move, and it
        /// stays cached as empty.
        /// </summary>
        [CanBeNull] private Dictionary<string, string> _credentialsToBeMigrated;

        public AccessControlCredentialsProvider(
            [NotNull] IAccessControlSystemManagerProvider accessControlSystemManagerProvider,
            [NotNull] IAccessControlDrarivelPluginsProvider accessControlDrarivelPluginsProvider,
            [NotNull] IAccessControlPluginPropertyProvider accessControlPluginPropertyProvider,
            [NotNull] IEncryptionController oldEncryptionController,
            [NotNull] IEncryptionController newEncryptionController)
        {
            _accessControlSystemManagerProvider = accessControlSystemManagerProvider.NullCheck(nameof(accessControlSystemManagerProvider));
            _accessControlDrarivelPluginsProvider = accessControlDrarivelPluginsProvider.NullCheck(nameof(accessControlDrarivelPluginsProvider));
            _accessControlPluginPropertyProvider = accessControlPluginPropertyProvider.NullCheck(nameof(accessControlPluginPropertyProvider));
            _oldEncryptionController = oldEncryptionController.NullCheck(nameof(oldEncryptionController));
            _newEncryptionController = newEncryptionController.NullCheck(nameof(newEncryptionController));
        }

        public IDictionary<string, string> AccessControlSystemCredentialsToBeMigrated =>
            _credentialsToBeMigrated ?? (_credentialsToBeMigrated = GetCredentialsToBeMigrated());

        private Dictionary<string, string> GetCredentialsToBeMigrated()
        {
            var result = new Dictionary<string, string>();
            // The plug-ins are listed once, so the lookup for each manager does not enumerate the
            // provider again.
            var plugins = _accessControlDrarivelPluginsProvider.GetDrarivelPlugins().ToList();
            foreach (var manager in _accessControlSystemManagerProvider.AccessControlSystemManagers)
            {
                // A manager whose PluginId matches no plug-in is skipped, so its passwords are
                // never moved.
                var plugin = plugins.FirstOrDefault(p => p.Id == manager.PluginId);
                if (plugin == null)
                    continue;
                var passwordNames = _accessControlPluginPropertyProvider.GetPasswordPropertiesName(plugin);
                foreach (var property in manager.GetAcConfiguration().ACProperties)
                {
                    // These values are skipped: properties not declared as passwords, empty
                    // values, a cipher text already in the map (the same old value under two
                    // systems is mapped once, so one entry covers both), and values the old
                    // controller's CanDecrypt rejects. The cheap checks come before CanDecrypt,
                    // which does a full decryption.
                    if (!passwordNames.Contains(property.Key) || string.IsNullOrEmpty(property.Value) || result.ContainsKey(property.Value)
                        || !_oldEncryptionController.CanDecrypt(property.Value))
                        continue;
                    // Decrypts again here because CanDecrypt discards its result; the key is the
                    // old cipher text exactly as stored.
                    result.Add(property.Value, _newEncryptionController.Encrypt(_oldEncryptionController.Decrypt(property.Value)));
                }
            }
            return result;
        }
    }
}
