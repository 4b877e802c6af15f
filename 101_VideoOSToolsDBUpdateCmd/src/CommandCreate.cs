/*
 * Command that creates the main database and its "_IDP" companion, then brings the main database
 * up to the requested or latest script version and records its database type. All option values
 * are read first, so argument errors such as a missing script folder or a version below the
 * minimum are raised before any server change. Server-level steps use the master connection; the
 * script update runs on a connection whose catalog is the newly created database.
 */
using System;
using System.Collections.Generic;
using VideoOS.Tools.DBUpdate;

namespace VideoOS.Tools.DBUpdateCmd
{
    internal class CommandCreate : DBUpdateCommand
    {
        internal static Options.ID[] OptionIDs
        {
            get
            {
                return _optionIDs;
            }
        }

        public CommandCreate(Arguments arguments)
            : base(arguments)
        {
        }

        public static Command Create(Arguments arguments)
        {
            return new CommandCreate(arguments);
        }

        public override void Run()
        {
            // Uses the master catalog because the target database does not exist yet.
            string connectionString = GetConnectionString();
            DatabaseType dbType = GetXpDbType();
            string scriptFolder = GetScriptFolder();
            bool allowOverwrite = GetAllowOverwrite();
            Dictionary<string, string> replaceTable = GetReplaceTable();
            // Empty when /version is absent, which the messages below and UpdateDatabase treat as
            // the latest version.
            string version = GetVersion();
            var masterEncryptionKey = GetMasterEncryptionKey();
            var encryptedMasterEncryptionKey = GetEncryptedMasterEncryptionKey();

            VideoOS.Tools.DBUpdate.SqlTools.CheckServerRoleMember(connectionString, "sysadmin");

            WriteLine(Properties.Resources.CreatingDatabase);
            string databaseName = GetDatabaseName();
            // allowOverwrite comes from /allowoverwrite and is also passed on for the IDP database
            // below.
            SqlTools.CreateDatabase(connectionString, databaseName, allowOverwrite);
            WriteLine(Properties.Resources.CreatedDatabase, databaseName);

            CreateIdpDatabase(connectionString, allowOverwrite);

            if (string.IsNullOrEmpty(version))
            {
                WriteLine(Properties.Resources.UpdatingDatabaseLatestVersion);
            }
            else
            {
               WriteLine(Properties.Resources.UpdatingDatabase, version);
            }

            // Switches to a connection string whose catalog is the new database, so the scripts
            // and the type run inside it.
            string dbConnectionString = GetConnectionString(databaseName);
            string updatedVersion = SqlTools.UpdateDatabase(dbConnectionString, scriptFolder, version, replaceTable, masterEncryptionKey, encryptedMasterEncryptionKey, GetScriptTool());
            // Runs only if UpdateDatabase returned without throwing.
            SqlTools.SetDatabaseType(dbConnectionString, dbType);

            // An empty result means no script was applied, so the version already stored in the
            // database is read back and shown instead.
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
            Options.ID.AllowOverwrite,
            Options.ID.Replace,
            Options.ID.DatabaseType,
            Options.ID.RunTests,
            Options.ID.MasterEncryptionKey,
            Options.ID.EncryptedMasterEncryptionKey
        };
    }
}
