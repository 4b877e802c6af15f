/*
 * Decides whether the FIPS migration must run and saves that decision as a row in the
 * Installer_Fips_Migration table. A single shared instance caches each database read in a
 * value-and-checked-flag pair, so each query runs at most once. IsFipsMigrationRequired first
 * looks for a saved decision; without one, it derives the decision from the database version and
 * inserts it. CreateIfNotExistsInstallerFipsMigrationTable must run before IsFipsMigrationRequired
 * is read, since both the lookup and the insert query that table.
 */
using System;
using System.Data;
using EventServerDbUpdate.SqlHelpers;
using VideoOS.Utilities.Database;

namespace EventServerDbUpdate
{
    /// <summary>
    /// Provides a consistent way to verify if the fips migration is still pending or not
    /// </summary>
    public sealed class FipsMigrationProvider : IFipsMigrationProvider
    {
        private static readonly object _locker = new object();
        private static FipsMigrationProvider _instance;
        /// <summary>
        /// This threshold is compared against major*10+minor. For example, version 20.3 gives 203
        /// and no longer needs migration.
        /// </summary>
        public const int StartingFipsSupportVersion = 203;

        private readonly ISqlExecuteHelper _sqlExecuteHelper;
        private bool? _isFipsMigrationStillPending;
        private bool _isFipsMigrationStillPendingChecked;
        private bool _isFipsMigrationRequired;
        private bool _isFipsMigrationRequiredChecked;
        private Version _originalCurrentVersion;
        private bool _originalCurrentVersionChecked;

        private FipsMigrationProvider(ISqlExecuteHelper sqlExecuteHelper)
        {
            _sqlExecuteHelper = sqlExecuteHelper;
        }

        /// <summary>
        /// The first call creates the instance from its helper; later calls return that instance
        /// and ignore their argument. The null check is repeated inside the lock, so two callers
        /// that race past the first check still create only one instance.
        /// </summary>
        public static FipsMigrationProvider Instance(ISqlExecuteHelper sqlExecuteHelper)
        {
            if (_instance == null)
            {
                lock (_locker)
                {
                    if (_instance == null)
                    {
                        _instance = new FipsMigrationProvider(sqlExecuteHelper);
                    }
                }
            }

            return _instance;
        }

        public bool IsFipsMigrationRequired
        {
            get
            {
                // A decision already saved in the table takes precedence over the version check,
                // and its true or false value is returned as is.
                if (IsFipsMigrationStillPending != null)
                {
                    return IsFipsMigrationStillPending.Value;
                }

                if (!_isFipsMigrationRequiredChecked)
                {
                    var version = OriginalCurrentVersion;

                    if (version != null)
                    {
                        // Example: 20.2 gives 202, which is below 203, so migration is required;
                        // 20.3 gives 203, so it is not. With no version at all, the flag keeps its
                        // default of false.
                        var currentVersion = version.Major * 10 + version.Minor;
                        _isFipsMigrationRequired = currentVersion < StartingFipsSupportVersion;
                    }

                    // Whenever no saved decision was found, the computed one is inserted, so a
                    // later read of the table finds it.
                    SaveMigrationPendingState(_isFipsMigrationRequired);
                    _isFipsMigrationRequiredChecked = true;
                }

                return _isFipsMigrationRequired;
            }
        }

        public void CreateIfNotExistsInstallerFipsMigrationTable()
        {
            using (var sqlConnection = _sqlExecuteHelper.GetSqlConnection())
            {
                // Table [Installer_Fips_Migration] is needed because only system admins would be able
                // to read [IsFipsMigrationStillPending] from one of the tables first traveled during the
                // upgrading sql statements. A second table i.e. [Installer_Fips_Migration] was created
                // for this purpose.


                var sqlStatement = @"
	                            IF OBJECT_ID(N'[dbo].[Installer_Fips_Migration]', N'U') IS NULL 
	                                BEGIN 
		                                CREATE TABLE [dbo].[Installer_Fips_Migration] 
		                                ( 
			                                [IsFipsMigrationStillPending] [bit] NULL DEFAULT NULL 
		                                ) 
	                                END";

                using (var cmd = sqlConnection.CreateCommand(sqlStatement))
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        private Version OriginalCurrentVersion
        {
            get
            {
                // The version is read at most once. When Version_Get is missing, the value stays
                // null and is cached as such.
                if (!_originalCurrentVersionChecked)
                {
                    if (_sqlExecuteHelper.ProcedureExists("Version_Get"))
                    {
                        using (var databaseConnection = _sqlExecuteHelper.GetSqlConnection())
                        {
                            _originalCurrentVersion = _sqlExecuteHelper.GetVersion(databaseConnection);
                        }

                        if (_originalCurrentVersion == null)
                        {
                            // When the procedure exists but yields no version, the checked flag is
                            // not set, so the next read queries the database again.
                            throw new NotSupportedException("The stored procedure [Version_Get] raised an error");
                        }
                    }

                    _originalCurrentVersionChecked = true;
                }

                return _originalCurrentVersion;
            }
        }

        private bool? IsFipsMigrationStillPending
        {
            get
            {
                if (!_isFipsMigrationStillPendingChecked)
                {
                    // The result is cached even when null, so the table is read only once per
                    // instance. A row inserted afterwards by SaveMigrationPendingState is not
                    // re-read.
                    _isFipsMigrationStillPending = GetIsFipsMigrationStillPending();
                    _isFipsMigrationStillPendingChecked = true;
                }

                return _isFipsMigrationStillPending;
            }
        }

        private void SaveMigrationPendingState(bool isFipsMigrationStillPending)
        {
            using (var sqlConnection = _sqlExecuteHelper.GetSqlConnection())
            {
                var sqlStatement = $"INSERT INTO [dbo].[Installer_Fips_Migration] VALUES (@isFipsMigrationStillPending)";

                using (var cmd = sqlConnection.CreateCommand(sqlStatement))
                {
                    cmd.CommandType = CommandType.Text;

                    var idListParams = new[] {
                        new DatabaseParameter("@isFipsMigrationStillPending", SqlDbType.Bit)
                        {
                            Value = isFipsMigrationStillPending
                        }
                    };
                    cmd.AddParameters(idListParams);

                    cmd.ExecuteNonQuery();
                }
            }
        }

        private bool? GetIsFipsMigrationStillPending()
        {
            bool? isFipsMigrationStillPending = null;

            using (var sqlConnection = _sqlExecuteHelper.GetSqlConnection())
            {
                var sqlStatement = $"SELECT TOP 1 [IsFipsMigrationStillPending] FROM [dbo].[Installer_Fips_Migration]";

                using (var cmd = sqlConnection.CreateCommand(sqlStatement))
                {
                    cmd.CommandType = CommandType.Text;

                    using (var reader = cmd.ExecuteReader())
                    {
                        // Reads at most one row. A NULL value or an empty table leaves the result
                        // null, which means no decision has been saved.
                        while (reader.Read())
                        {
                            if (reader.IsDBNull(reader.GetOrdinal("IsFipsMigrationStillPending")))
                            {
                                break;
                            }

                            isFipsMigrationStillPending = reader.GetBoolean(reader.GetOrdinal("IsFipsMigrationStillPending"));
                        }
                    }
                }
            }

            return isFipsMigrationStillPending;
        }
    }
}
