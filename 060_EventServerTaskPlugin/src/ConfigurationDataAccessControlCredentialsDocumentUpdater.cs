/*
 * Rewrites the text of one key/value document by replacing each credential string that the
 * provider lists for migration with its new value. The dictionary is read from the provider again
 * on every Update call.
 */
using EventServerInstallerCommon.XmlDocument;
using VideoOS.Utilities.Validation;

namespace EventServerTaskPlugin
{
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using Annotations;
    using AccessControlSources;

    internal sealed class ConfigurationDataAccessControlCredentialsDocumentUpdater : IKeyValuePairDocumentUpdater
    {
        [NotNull]
        private IAccessControlCredentialsProvider AccessControlCredentialsProvider { get; }

        public ConfigurationDataAccessControlCredentialsDocumentUpdater(
            [NotNull] IAccessControlCredentialsProvider accessControlCredentialsProvider)
        {
            accessControlCredentialsProvider.NullCheck();
            AccessControlCredentialsProvider = accessControlCredentialsProvider;
        }

        [NotNull]
        public string Update(KeyValuePair<string, string> xmlDocument)
        {
            var result = xmlDocument.Value;
            IDictionary<string, string> passwordsToBeReplaced = AccessControlCredentialsProvider.AccessControlSystemCredentialsToBeMigrated;

            foreach (var keyValuePair in passwordsToBeReplaced)
            {
                // Escape makes the old value match literally, and doubling "$" keeps the new value
                // literal, so "a$1" is written as "a$1" rather than read as group 1. Matching
                // ignores case.
                result = Regex.Replace(result, Regex.Escape(keyValuePair.Key), keyValuePair.Value.Replace("$", "$$"), RegexOptions.IgnoreCase);
            }
            return result;
        }
    }
}
