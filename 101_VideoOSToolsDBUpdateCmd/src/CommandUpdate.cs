/*
 * Command that upgrades an existing main database: it checks sysadmin membership, refuses to move
 * the database to a type that compares lower than the one it has, creates the "_IDP" companion
 * database if it is absent, applies update scripts up to the requested or latest version and then
 * records the new database type. Option values are read before any server call, so argument errors
 * surface first. Both a target-database connection string and a master connection string are
 * built, for database-level and server-level steps respectively.
 */
using System;
using System.Collections.Generic;
using VideoOS.Tools.DBUpdate;

namespace VideoOS.Tools.DBUpdateCmd
{
    internal class CommandUpdate : DBUpdateCommand
    {
        internal static Options.ID[] OptionIDs
        {
            get
            {
                return _optionIDs;
            }
        }

        public CommandUpdate(Arguments arguments)
            : base(arguments)
        {
        }

        public static Command Create(Arguments arguments)
        {
            return new CommandUpdate(arguments);
        }

        public override void Run()
        {
            string databaseName = GetDatabaseName();
            string idpDatabaseName = GetIdpDatabaseName();
            string dbConnectionString = GetConnectionString(databaseName);
            string connectionString = GetConnectionString();
            DatabaseType dbType = GetXpDbType();
            string scriptFolder = GetScriptFolder();
            Dictionary<string, string> replaceTable = GetReplaceTable();
            string version = GetVersion();
            var masterEncryptionKey = GetMasterEncryptionKey();
            var encryptedMasterEncryptionKey = GetEncryptedMasterEncryptionKey();

            // Unlike CommandCreate, the role check runs on the target database's connection, which
            // requires that database to exist.
            VideoOS.Tools.DBUpdate.SqlTools.CheckServerRoleMember(dbConnectionString, "sysadmin");

            DatabaseType existingDatabaseType = SqlTools.GetDatabaseType(dbConnectionString);
            // Compares the enum values; with /databasetype omitted dbType is XPCO, so an existing
            // database whose type compares greater than XPCO stops the update with
            // DatabaseMismatch.
            if (dbType < existingDatabaseType)
            {
                throw new VideoOS.Tools.DBUpdate.FailedOperationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, Properties.Resources.DatabaseMismatch, existingDatabaseType, dbType));
            }

            // Checked over the master connection; an existing IDP database is left untouched and
            // never overwritten.
            if(!SqlTools.DatabaseExist(connectionString, idpDatabaseName))
            {
                CreateIdpDatabase(connectionString, false);
            }

            if (string.IsNullOrEmpty(version))
            {
                WriteLine(Properties.Resources.UpdatingDatabaseLatestVersion);
            }
            else
            {
                WriteLine(Properties.Resources.UpdatingDatabase, version);
            }

            // The master key values are empty strings when their options are absent.
            string updatedVersion = SqlTools.UpdateDatabase(dbConnectionString, scriptFolder, version, replaceTable, masterEncryptionKey, encryptedMasterEncryptionKey, GetScriptTool());
            // Runs only if UpdateDatabase returned without throwing, so a failed update leaves the
            // stored type as it was.
            SqlTools.SetDatabaseType(dbConnectionString, dbType);

            // An empty result means nothing was applied, so the stored version is read back and
            // reported.
            if (string.IsNullOrEmpty(updatedVersion))
            {
                string currentVersion = SqlTools.GetDatabaseVersion(dbConnectionString);
                WriteLine(Properties.Resources.DatabaseNoUpdates, currentVersion);
            }
            else
            {
                WriteLine(Properties.Resources.UpdatedDatabase, updatedVersion);
            }
        }
        internal static Options.ID[] _optionIDs =
        {
            Options.ID.Database,
            Options.ID.ScriptFolder,
            Options.ID.Version,
            Options.ID.Replace,
            Options.ID.DatabaseType,
            Options.ID.RunTests,
            Options.ID.MasterEncryptionKey,
            Options.ID.EncryptedMasterEncryptionKey
        };
    }
}
