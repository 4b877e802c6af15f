/*
 * Supplies IUpdateAction instances for database upgrade steps: creating the database, adding a
 * database user, and updating it. It also supplies the MD5-to-SHA-1 update of each named table, a
 * table for the event data migration, acknowledging that the migration is completed, and the
 * credentials table update for a given Version. Each getter returns one action, and the interface
 * leaves the order of the actions to its caller.
 */
using EventServerDbUpdate.UpdateActions;

namespace EventServerTaskPlugin
{
    public interface IUpdateProviderFactory
    {
        IUpdateAction GetCreateDatabaseAction();

        IUpdateAction GetAddDatabaseUserAction();

        IUpdateAction GetUpdateDatabaseAction();

        IUpdateAction GetUpdateMd5ToSha1RulesTable();

        IUpdateAction GetUpdateMd5ToSha1ConfigurationTable();

        IUpdateAction GetUpdateMd5ToSha1ConfigurationDataTable();

        IUpdateAction GetUpdateMd5ToSha1ItemsTable();

        IUpdateAction GetUpdateMd5ToSha1ServerGroupTable();

        IUpdateAction GetUpdateMd5ToSha1ServerGroupMembershipTable();

        IUpdateAction GetUpdateMd5ToSha1ServerGroupKindTable();

        IUpdateAction GetUpdateMd5ToSha1DrarivelObjectTable();

        IUpdateAction GetUpdateMd5ToSha1VideoWallViewItemTable();

        IUpdateAction CreateTableForEventDataMd5ToSha1Migration();

        IUpdateAction AcknowledgeMigrationCompleted();

        IUpdateAction GetUpdateAccessControlCredentialsTable([EventServerTaskPlugin.Annotations.NotNull] System.Version version);
    }
}
