using System.Linq;
using EventServerTaskPlugin.Annotations;
using VideoOS.Utilities.Validation;

namespace EventServerTaskPlugin.AccessControlSources
{
    /// <summary>
    /// A fresh installation has no stored credentials to move; otherwise the move is needed while any
    /// password of an access-control system is still in the old format.
    /// </summary>
    internal sealed class AccessControlCredentialsMigrationProvider : IAccessControlCredentialsMigrationProvider
    {
        private readonly bool _isFreshInstallation;
        [NotNull] private readonly IAccessControlCredentialsProvider _accessControlCredentialsProvider;

        private AccessControlCredentialsMigrationProvider(bool isFreshInstallation, IAccessControlCredentialsProvider accessControlCredentialsProvider)
        {
            _isFreshInstallation = isFreshInstallation;
            _accessControlCredentialsProvider = accessControlCredentialsProvider;
        }

        [NotNull]
        public static IAccessControlCredentialsMigrationProvider Instance(bool isFreshInstallation, [NotNull] IAccessControlCredentialsProvider accessControlCredentialsProvider) =>
            new AccessControlCredentialsMigrationProvider(isFreshInstallation, accessControlCredentialsProvider.NullCheck(nameof(accessControlCredentialsProvider)));

        public bool IsMigrationRequired => !_isFreshInstallation && _accessControlCredentialsProvider.AccessControlSystemCredentialsToBeMigrated.Any();
    }
}
