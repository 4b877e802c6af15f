/*
 * Exposes one read-only flag that tells callers whether migration is required.
 */
namespace EventServerTaskPlugin.AccessControlSources
{
    internal interface IAccessControlCredentialsMigrationProvider
    {
        bool IsMigrationRequired { get; }
    }
}
