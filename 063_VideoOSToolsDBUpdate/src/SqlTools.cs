/*
 * Helpers that run T-SQL against SQL Server for a database update tool. Each public method opens
 * its own connection through GetSqlConnection and builds commands through GetSqlCommand, which
 * gives every command a 30-minute timeout. UpdateDatabase drives the main flow. It reads the
 * stored version, makes the current Windows user the database owner, and runs each versioned
 * script through ExecuteScript, which splits the script into statements, runs them (inside a
 * transaction when the script asks for one) and stamps the version with ApplyVersion. It then
 * records the version in the registry, restores CLR server options saved in the registry, runs
 * stored-procedure scripts, and updates the companion "_IDP" and "_IM" databases. The remaining
 * methods check roles and server options, create databases and install or run tSQLt unit tests.
 */
using System.Text;
using Microsoft.Win32;
using System.Data.SqlClient;
using System.Security;
using System.Security.Principal;
using VideoOS.Tools.DBUpdateCmd.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;

namespace VideoOS.Tools.DBUpdate
{
    /// <summary>
    /// Sql Helper class containing helper functions to manipulate Sql Server
    /// </summary>
    public static class SqlTools
    {
        /// <summary>
        /// Timeout in seconds for every command built by GetSqlCommand. 1800 seconds is 30 minutes,
        /// far above the ADO.NET default of 30 seconds, so long upgrade statements are not cut off.
        /// </summary>
        private const int SqlCommandTimeout = 1800;

        /// <summary>
        /// Status of a server option
        /// </summary>
        public enum ServerOptionStatus
        {
            /// <summary>
            /// Default value. UpdateDatabase skips restoring a CLR option whose saved registry
            /// value parses to Undefined, and GetServerOptionStatus returns it when the option name
            /// matches no row.
            /// </summary>
            Undefined = 0,
            Enabled = 1,
            Disabled = 2,
        }

        /// <summary>
        /// Check if user is member of the server role
        /// </summary>
        /// <param name="connectionString">Database connection string</param>
        /// <param name="serverRole">Server role</param>
        /// <returns>True if account is member of the server role</returns>
        public static bool IsServerRoleMember(string connectionString, string serverRole)
        {
            // The connection comes back already open and is disposed when the using block ends, so
            // each call uses its own session.
            using (SqlConnection sqlConnection = GetSqlConnection(connectionString))
            {
                // IS_SRVROLEMEMBER can return 1, 0 or NULL. Only 1 takes the first branch, so an
                // unknown role name (NULL) also selects 0 and the method returns false.
                string sqlCommandText = "IF IS_SRVROLEMEMBER(@serverRole) = 1 SELECT 1 ELSE SELECT 0";
                using (SqlCommand sqlCommand = GetSqlCommand(sqlConnection, sqlCommandText))
                {
                    // A null role is sent as an empty string so the parameter always carries a
                    // value.
                    sqlCommand.Parameters.AddWithValue("@serverRole", serverRole ?? string.Empty);
                    // The batch always yields a single int, so ExecuteScalar is cast directly to
                    // int and compared with zero.
                    return ((int)sqlCommand.ExecuteScalar() != 0);
                }
            }
        }

        /// <summary>
        /// Convert productSKU name to corresponding databasetype id
        /// </summary>
        /// <param name="productSku">ProductSKU name string</param>
        /// <returns>Databasetype id</returns>
        public static int GetDatabaseTypeFromString(string productSku)
        {
            DatabaseType databaseType;
            try
            {
                // Parsing ignores case and accepts either a member name or a numeric string. A
                // numeric string that matches no declared member still parses, for example "999"
                // becomes (DatabaseType)999.
                databaseType = (DatabaseType)Enum.Parse(typeof(DatabaseType), productSku, true);
            }
            catch (ArgumentException)
            {
                // This branch catches an empty or unmatched name, and a null argument too, because
                // ArgumentNullException derives from ArgumentException; each of these falls back
                // to XPCO.
                databaseType = DatabaseType.XPCO;
            }
            catch (OverflowException)
            {
                // Raised when a numeric string lies outside the enum's underlying range.
                databaseType = DatabaseType.XPCO;
            }
            return (int)databaseType;
        }

        /// <summary>
        /// Get current database type from the database. If product type id is missing return XPCO
        /// </summary>
        /// <param name="connectionString">Sql Connection string to database instance</param>
        /// <returns>Current Database type</returns>
        public static DatabaseType GetDatabaseType(string connectionString)
        {
            using (SqlConnection sqlConnection = GetSqlConnection(connectionString))
            {
                // The setting holds the integer id of the type as text, not the SKU name.
                string sqlCommandText = @"SELECT [Setting] FROM [SystemSettings] WHERE [Name] = 'DatabaseType'";
                try
                {
                    using (SqlCommand sqlCommand = GetSqlCommand(sqlConnection, sqlCommandText))
                    {
                        using (SqlDataReader sqlReader = sqlCommand.ExecuteReader())
                        {
                            // No DatabaseType row means the type was never written, so XPCO is
                            // assumed.
                            if (!sqlReader.HasRows)
                                return DatabaseType.XPCO;
                            if (sqlReader.Read())
                            {
                                string productSku = sqlReader.GetString(0);
                                int id = 100;
                                // Only numeric text is accepted, and it is cast without checking
                                // that it names a declared member. "3" gives (DatabaseType)3,
                                // while non-numeric text falls through to XPCO.
                                if (int.TryParse(productSku, out id))
                                    return (DatabaseType)id;
                            }
                            return DatabaseType.XPCO;
                        }
                    }
                }
                catch (SqlException exception)
                {
                    // Error 208 occurs when the SystemSettings table does not exist yet, such as
                    // in an empty database; that case is treated as XPCO and any other SQL error
                    // is rethrown.
                    if (exception.Number == 208) //  Invalid object name
                        return DatabaseType.XPCO;
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns true when SystemSettings has an IDSystemSetting column. SetDatabaseType uses the
        /// answer to pick the column layout for its INSERT.
        /// </summary>
        public static bool GetIsDatabaseBeforeVersion7(string connectionString)
        {
            using (SqlConnection sqlConnection = GetSqlConnection(connectionString))
            {
                // OBJECT_ID yields NULL for a missing table, so a database without SystemSettings
                // returns no rows and the method gives false.
                string sqlCommandText = @"SELECT * FROM sys.columns WHERE object_id = OBJECT_ID(N'[SystemSettings]') AND name = 'IDSystemSetting'";
                using (SqlCommand sqlCommand = GetSqlCommand(sqlConnection, sqlCommandText))
                {
                    using (SqlDataReader sqlReader = sqlCommand.ExecuteReader())
                    {
                        if (!sqlReader.HasRows)
                            return false;

                        return true;
                    }
                }
            }
        }


        /// <summary>
        /// Sets database type in database
        /// </summary>
        /// <param name="databaseType">Database type</param>
        /// <param name="connectionString">Sql Connection string to database instance</param>
        public static void SetDatabaseType(string connectionString, DatabaseType databaseType)
        {
            // Checked on a separate connection before the upsert text is built, because the INSERT
            // branch depends on the answer.
            bool beforeVersion7 = GetIsDatabaseBeforeVersion7(connectionString);

            using (SqlConnection sqlConnection = GetSqlConnection(connectionString))
            {
                // Builds an upsert: update the row if it exists, otherwise insert it. The ELSE
                // BEGIN is left open here and closed by the END appended below. The enum is
                // written as its invariant integer text, so type 2 produces SET [Setting] = '2'.
                string sqlCommandText = string.Format(CultureInfo.InvariantCulture, @"IF EXISTS(SELECT [Setting] FROM [SystemSettings] WHERE [Name] = 'DatabaseType')
BEGIN
   UPDATE [SystemSettings] SET [Setting] = '{0}' WHERE [Name] = 'DatabaseType'
END
ELSE
BEGIN
", ((int)databaseType).ToString(CultureInfo.InvariantCulture));

                // The INSERT has no column list, so the values must match the table's column
                // order. The older layout has four columns with a NEWID() value second; the newer
                // layout has three.
                if (beforeVersion7)
                    sqlCommandText += string.Format(CultureInfo.InvariantCulture, @" INSERT [SystemSettings] VALUES (GETUTCDATE(), NEWID(), 'DatabaseType', '{0}')
END", ((int)databaseType).ToString(CultureInfo.InvariantCulture));
                else
                    sqlCommandText += string.Format(CultureInfo.InvariantCulture, @" INSERT [SystemSettings] VALUES (GETUTCDATE(), 'DatabaseType', '{0}')
END", ((int)databaseType).ToString(CultureInfo.InvariantCulture));
                using (SqlCommand sqlCommand = GetSqlCommand(sqlConnection, sqlCommandText))
                {
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Check if logged on as member of specific rolew
        /// </summary>
        /// <param name="connectionString">Connectionstring to use for obtaining current user and role</param>
        /// <param name="serverRole">Server role</param>
        public static void CheckServerRoleMember(string connectionString, string serverRole)
        {
            // Turns a false role check into a SecurityException carrying the UserNotSysAdmin
            // resource text, whichever role was asked about.
            if (!IsServerRoleMember(connectionString, serverRole))
                throw new SecurityException(Resources.UserNotSysAdmin);
        }
        
        /// <summary>
        /// Add database login 
        /// </summary>
        /// <param name="connectionString">Sql Connection string to database instance</param>
        /// <param name="logOnName">login name to add</param>
        public static void AddDatabaseLogOn(string connectionString, string logOnName)
        {
            using (SqlConnection sqlConnection = GetSqlConnection(connectionString))
            {
                StringBuilder sqlCommandTextBuilder = new StringBuilder();

                // Looks the name up in sys.syslogins so an existing login is left untouched and
                // the call can be repeated.
                sqlCommandTextBuilder.Append("IF NOT EXISTS(SELECT name FROM sys.syslogins WHERE name = @logOnName) ");
                // CREATE LOGIN cannot take its name as a parameter, so the statement is built as
                // dynamic SQL. QUOTENAME brackets and escapes the name before sp_executesql runs
                // it; FROM WINDOWS makes it a Windows-authenticated login.
                sqlCommandTextBuilder.Append("BEGIN DECLARE @sqlString NVARCHAR(500) = N'CREATE LOGIN ' + QUOTENAME(@logOnName) + N' FROM WINDOWS'; EXEC sp_executesql @sqlString; END; ");

                using (SqlCommand sqlCommand = GetSqlCommand(sqlConnection, sqlCommandTextBuilder.ToString()))
                {
                    // A null name is sent as an empty string so the parameter always has a value.
                    sqlCommand.Parameters.AddWithValue("@logOnName", logOnName ?? string.Empty);
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Change database owner for current database
        /// </summary>
        /// <param name="connectionString">Sql Connection string to database instance</param>
        /// <param name="logOnName">login name for new owner</param>
        public static void ChangeDbOwner(string connectionString, string logOnName)
        {
            using (SqlConnection sqlConnection = GetSqlConnection(connectionString))
            {
                StringBuilder sqlCommandTextBuilder = new StringBuilder();

                sqlCommandTextBuilder.AppendLine("DECLARE @sqlString NVARCHAR(500)");
                // DB_NAME() is the database chosen by the connection string, so ownership changes
                // on that database only. The new owner's name passes through QUOTENAME inside the
                // dynamic statement.
                sqlCommandTextBuilder.AppendLine("SET @sqlString = 'ALTER AUTHORIZATION ON DATABASE::[' + DB_NAME() + '] TO ' + QUOTENAME(@logOnName)");
                sqlCommandTextBuilder.AppendLine("EXEC sp_executesql @sqlString");

                using (SqlCommand sqlCommand = GetSqlCommand(sqlConnection, sqlCommandTextBuilder.ToString()))
                {
                    sqlCommand.Parameters.AddWithValue("@logOnName", logOnName ?? string.Empty);
                    try
                    {
                        sqlCommand.ExecuteNonQuery();
                    }
                    catch (SqlException x)
                    {
                        // SQL error 15110 is ignored and the method returns normally; every other
                        // SQL error is rethrown.
                        if (x.Number == 15110)
                            return;
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Sets 'show advanced options' to 1 or 0 and runs RECONFIGURE so the change takes effect
        /// at once. Callers first read the original value with IsShowAdvancedOptionsEnabled, then
        /// pass it back here to put it back.
        /// </summary>
        private static void ConfigureAdvancedOptions(bool enable, string connectionString)
        {
            var enableString = "EXEC sp_configure 'show advanced options' , '1'; RECONFIGURE;";
            var disableString = "EXEC sp_configure 'show advanced options' , '0'; RECONFIGURE;";

            using (SqlConnection sqlConnection = GetSqlConnection(connectionString))
            {
                using (SqlCommand sqlCommand = GetSqlCommand(sqlConnection, enable ? enableString : disableString))
                {
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }
        
        /// <summary>
        /// Get server option to determine if it is enabled.
        /// </summary>
        /// <param name="optionName">Name of the server option to determine if it is enabled or disabled</param>
        /// <param name="connectionString">Sql Connection string to database instance</param>
        public static ServerOptionStatus GetServerOptionStatus(string optionName, string connectionString)
        {
            // value_in_use is the value the server is currently running with, which can differ
            // from the configured value until RECONFIGURE.
            var cmdString = "SELECT [value_in_use] FROM sys.configurations WHERE [name] = @optionName";
            // The original state is captured before the option is turned on so the finally block
            // can return it to that state.
            bool enabled = IsShowAdvancedOptionsEnabled(connectionString);
            ServerOptionStatus status = ServerOptionStatus.Undefined;
            ConfigureAdvancedOptions(true, connectionString);
            using (SqlConnection sqlConnection = GetSqlConnection(connectionString))
            {
                try
                {
                    using (SqlCommand sqlCommand = GetSqlCommand(sqlConnection, cmdString))
                    {
                        sqlCommand.Parameters.AddWithValue("@optionName", optionName ?? string.Empty);
                        var reader = sqlCommand.ExecuteReader();
                        // An option name with no row leaves the status as Undefined.
                        if (reader.Read())
                        {
                            var value = reader[0];
                            // The column is a sql_variant and is unboxed as int. Only 0 and 1 map
                            // to a status; any other value, such as 5, throws.
                            switch ((int)value)
                            {
                                case 0:
                                    status = ServerOptionStatus.Disabled;
                                    break;
                                case 1:
                                    status = ServerOptionStatus.Enabled;
                                    break;
                                default:
                                    throw new InvalidOperationException("Could not retrieve server option status");
                            }
                        }
                    }
                }
                finally
                {
                    // Runs even when the read throws, so 'show advanced options' goes back to what
                    // it was before this call.
                    ConfigureAdvancedOptions(enabled, connectionString);
                }
            }
            return status;
        }

        /// <summary>
        /// Sets a server option through sp_configure to 1 or 0. 'show advanced options' is switched
        /// on for the change and afterwards set back to the value read at the start.
        /// </summary>
        public static void ChangeServerConfig(string settingName, bool value, string connectionString)
        {
            string sqlCmdStr = "EXEC sp_configure @settingName, @value; RECONFIGURE;";
            var enabled = IsShowAdvancedOptionsEnabled(connectionString);
            using (SqlConnection sqlConnection = GetSqlConnection(connectionString))
            {
                ConfigureAdvancedOptions(true, connectionString);
                using (SqlCommand sqlCommand = GetSqlCommand(sqlConnection, sqlCmdStr))
                {
                    sqlCommand.Parameters.AddWithValue("@settingName", settingName ?? string.Empty);
                    // The bool is sent as 1 or 0, the form sp_configure expects for on/off
                    // options.
                    sqlCommand.Parameters.AddWithValue("@value", value ? 1 : 0);
                    sqlCommand.ExecuteNonQuery();
                }
                ConfigureAdvancedOptions(enabled, connectionString);
            }
        }

        /// <summary>
        /// Determine if CLR is operational.
        /// </summary>
        /// <param name="connectionString">Sql Connection string to database instance</param>
        public static SqlErrorCode IsClrFunctional(string connectionString)
        {
            // Probes CLR support by attempting to create an assembly. The answer comes only from
            // the error numbers the server reports.
            var sqlCommandText =
                "CREATE ASSEMBLY [ClrTest] AUTHORIZATION [dbo] FROM 0x0 WITH PERMISSION_SET = SAFE";
            using (SqlConnection sqlConnection = GetSqlConnection(connectionString))
            {
                using (SqlCommand sqlCommand = GetSqlCommand(sqlConnection, sqlCommandText))
                {
                    try
                    {
                        sqlCommand.ExecuteNonQuery();
                    }
                    catch (SqlException x)
                    {
                        // All errors in the exception are scanned. The first one numbered 5847
                        // returns RequiresRestart and the first numbered 6510 returns
                        // RequiresDotNetFramework.
                        foreach (SqlError error in x.Errors)
                        {
                            if (error.Number == 5847)
                            {
                                return SqlErrorCode.RequiresRestart;
                            }
                            if (error.Number == 6510)
                            {
                                return SqlErrorCode.RequiresDotNetFramework;
                            }
                        }
                    }
                }
            }
            // Reached on success and on any SQL error with neither number; non-SQL exceptions
            // propagate.
            return SqlErrorCode.NoError;
        }

        /// <summary>
        /// Check if 'show advanced options' is enabled.
        /// </summary>
        /// <param name="connectionString">Sql Server connection string</param>
        public static bool IsShowAdvancedOptionsEnabled(string connectionString)
        {
            // Reads the configured [value] rather than value_in_use, so a change not yet applied
            // by RECONFIGURE is still reported.
            var sqlCommandText =
                "SELECT [value] FROM sys.configurations WHERE [name] = 'show advanced options'";
            bool retVal = false;
            using (SqlConnection sqlConnection = GetSqlConnection(connectionString))
            {
                using (SqlCommand sqlCommand = GetSqlCommand(sqlConnection, sqlCommandText))
                {
                    // The int value is unboxed and any nonzero value counts as enabled.
                    retVal = Convert.ToBoolean((int)sqlCommand.ExecuteScalar());
                }
            }
            return retVal;
        }

        /// <summary>
        /// Create database
        /// </summary>
        /// <param name="connectionString">Sql Connection string to database instance</param>
        /// <param name="databaseName">Database name</param>
        /// <param name="allowOverwrite">Own database should be overwitten</param>
        public static void CreateDatabase(string connectionString, string databaseName, bool allowOverwrite)
        {
            // A closing bracket is doubled so the name stays inside a bracketed identifier; "a]b"
            // becomes [a]]b]. A null name stays null and formats as empty brackets.
            string escapedName = databaseName?.Replace("]", "]]");
            using (SqlConnection sqlConnection = GetSqlConnection(connectionString))
            {
                // The existing database is dropped only when overwrite is allowed. Otherwise
                // CREATE DATABASE below meets the existing name and the server's error propagates.
                if (allowOverwrite && DatabaseExist(sqlConnection, databaseName))
                {
                    // Set database in single user mode before deleting it.
                    string sqlCmdText1 = string.Format(CultureInfo.InvariantCulture, @"ALTER DATABASE [{0}] SET SINGLE_USER WITH ROLLBACK IMMEDIATE", escapedName);
                    // WITH ROLLBACK IMMEDIATE rolls back and disconnects other sessions so the
                    // DROP that follows is not blocked by open connections.
                    using (SqlCommand sqlCommand1 = GetSqlCommand(sqlConnection, sqlCmdText1))
                    {
                        sqlCommand1.ExecuteNonQuery();
                    }

                    string sqlCmdText2 = string.Format(CultureInfo.InvariantCulture, @"DROP DATABASE [{0}]", escapedName);
                    using (SqlCommand sqlCommand2 = GetSqlCommand(sqlConnection, sqlCmdText2))
                    {
                        sqlCommand2.ExecuteNonQuery();
                    }
                }

                // The collation is fixed, case-insensitive and accent-sensitive, whatever the
                // server default is.
                string sqlCommandText = string.Format(CultureInfo.InvariantCulture, @"CREATE DATABASE [{0}] COLLATE SQL_Latin1_General_CP1_CI_AS", escapedName);
                using (SqlCommand sqlCommand = GetSqlCommand(sqlConnection, sqlCommandText))
                {
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Runs on the caller's open connection so CreateDatabase can check and drop in the same
        /// session. The name is matched through a parameter.
        /// </summary>
        private static bool DatabaseExist(SqlConnection connection, string databaseName)
        {
            string sqlCommandText = string.Format(CultureInfo.InvariantCulture, @"SELECT * FROM sys.databases WHERE [name] = @databaseName");

            using (SqlCommand sqlCommand = GetSqlCommand(connection, sqlCommandText))
            {
                sqlCommand.Parameters.AddWithValue("@databaseName", databaseName);

                using (SqlDataReader sqlResult = sqlCommand.ExecuteReader())
                {
                    // Any matching row in sys.databases means the database exists.
                    if (sqlResult.HasRows)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Determine is database exist
        /// </summary>
        /// <param name="connectionString">Database connection string</param>
        /// <param name="databaseName">Database name</param>
        /// <returns>True if database exists</returns>
        public static bool DatabaseExist(string connectionString, string databaseName)
        {
            // Overload for callers without a connection; it opens one only for the check.
            using (SqlConnection sqlConnection = GetSqlConnection(connectionString))
            {
                return DatabaseExist(sqlConnection, databaseName);
            }
        }
        
        /// <summary>
        /// Update database
        /// </summary>
        /// <param name="connectionString">Sql Connection string to database instance</param>
        /// <param name="scriptFolder">Folder containing scriptfiles to update to current version</param>
        /// <param name="version">This version</param>
        /// <param name="replaceTable">Table of strings to replace in scripts with new value</param>
        /// <param name="masterEncryptionKey">Clear master key to use for encryption of MKs and to be used in SQL scripts.</param>
        /// <param name="encryptedMasterEncryptionKey">DAPI encrypted key in Base64 encoding.</param>
        /// <param name="scriptTools">For retrieving script functions</param>
        /// <returns>Version string for last script executed</returns>
        public static string UpdateDatabase(string connectionString, string scriptFolder, string version, Dictionary<string, string> replaceTable, string masterEncryptionKey, string encryptedMasterEncryptionKey, IScriptTools scriptTools)
        {
            // Only scriptTools is validated; the other arguments go on to the called methods as
            // they are.
            if (scriptTools == null)
                throw new ArgumentNullException("scriptTools");

            // Read before any script runs. It is the lower bound for choosing scripts and the
            // registry value used when no script counts as the last one.
            string databaseVersion = GetDatabaseVersion(connectionString);

            WindowsIdentity sqlUser = WindowsIdentity.GetCurrent();

            // The current Windows account becomes database owner before any script runs.
            ChangeDbOwner(connectionString, sqlUser.Name);

            string lastScript = string.Empty;

            // Scripts come back for the range from the stored version to the target version. A
            // null list skips the versioned section, including the compatibility-level step.
            IReadOnlyList<string> sqlFiles = scriptTools.QueryScripts(scriptFolder, databaseVersion, version);
            if (sqlFiles != null)
            {
                // The compatibility level is set only when there are scripts to run and the
                // embedded script is non-empty.
                string compatibilityLevelScript = scriptTools.GetEmbeddedScriptByName("set_compatibility_level");
                if (!string.IsNullOrEmpty(compatibilityLevelScript))
                {
                    SetCompatibilityLevel(connectionString, compatibilityLevelScript);
                }

                // Scripts run one by one in list order, each on its own connection. ExecuteScript
                // also stamps that script's version into the [System] table.
                foreach (string sqlFile in sqlFiles)
                {
                    try
                    {
                        ExecuteScript(connectionString, sqlFile, masterEncryptionKey, encryptedMasterEncryptionKey, scriptTools, replaceTable);
                        var legacyName = Path.GetFileName(sqlFile);
                        // The fixed prefix is removed from the file name so only the version part
                        // is compared.
                        legacyName = legacyName.Replace("VideoOS.Tools.DBUpdateCmd.Scripts.Legacy.", "");
                        if (scriptTools.CompareVersions("1.0.0.0", legacyName) < 0)
                        {
                            lastScript = sqlFile;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The first failing script stops the loop. The error reports that script's
                        // version, and scripts already run stay applied.
                        string scriptVersion = scriptTools.GetScriptVersion(sqlFile);
                        throw new FailedOperationException(string.Format(CultureInfo.InvariantCulture, Resources.ErrorsInScript, scriptVersion, ex.Message));
                    }
                }
            }

            string newVersion = string.Empty;
            
            // The registry value is the last counted script's version, or the version read at the
            // start when no script counted.
            if (!string.IsNullOrEmpty(lastScript))
            {
                newVersion = scriptTools.GetScriptVersion(lastScript);
                UpdateRegistrySetting("DatabaseScriptVersion", newVersion);
            }
            else
            {
                UpdateRegistrySetting("DatabaseScriptVersion", databaseVersion);
            }

            // If clr settings were enabled as the application started, reset it to original value 
            string clrEnabledOriginalSetting = GetRegistryValue("ClrEnabledOriginalSetting");
            if (clrEnabledOriginalSetting != null)
            {
                // The saved text must be an enum name or number. Enum.Parse is case-sensitive here
                // and throws on any other text.
                var value = (ServerOptionStatus)Enum.Parse(typeof(ServerOptionStatus), clrEnabledOriginalSetting);
                // Undefined means no original value was recorded, so the option is left as it is.
                if (value != ServerOptionStatus.Undefined)
                    ChangeServerConfig("clr enabled", value == ServerOptionStatus.Enabled, connectionString);
            }
            string clrStrictSecurityOriginalSetting = GetRegistryValue("ClrStrictSecurityOriginalSetting");
            if (clrStrictSecurityOriginalSetting != null)
            {
                var value = (ServerOptionStatus)Enum.Parse(typeof(ServerOptionStatus), clrStrictSecurityOriginalSetting);
                if (value != ServerOptionStatus.Undefined)
                    ChangeServerConfig("clr strict security", value == ServerOptionStatus.Enabled, connectionString);
            }

            // Stored-procedure scripts run on every update, whether or not any versioned script
            // ran, and after the CLR options are restored.
            var sqlStoredProceduresFolders = scriptTools.QueryStoredProcedures(scriptFolder);
            foreach (var sqlFile in sqlStoredProceduresFolders)
            {
                try
                {
                    ExecuteScript(connectionString, sqlFile, masterEncryptionKey, encryptedMasterEncryptionKey, scriptTools, replaceTable);
                    lastScript = sqlFile;
                }
                catch (Exception ex)
                {

                    // The first failure stops the run, and the error names the file.
                    throw new FailedOperationException(string.Format(CultureInfo.InvariantCulture, Resources.ErrorsInStoredProcedureScript, sqlFile, ex.Message));
                }
            }

            // The IDP database is updated before the IM database, and both run after the main
            // database is complete.
            UpdateAndMigrateIdpTables(connectionString, scriptFolder, masterEncryptionKey, encryptedMasterEncryptionKey, scriptTools);
            UpdateIMDb(connectionString, scriptFolder, masterEncryptionKey, encryptedMasterEncryptionKey, scriptTools);

            // The result is empty when no versioned script counted, even though the registry was
            // still written above.
            return newVersion;
        }


        /// <summary>
        /// Update and migrate the IDP tables to a *_IDP database.
        /// </summary>
        public static void UpdateAndMigrateIdpTables(string connectionString, string scriptFolder, string masterEncryptionKey, string encryptedMasterEncryptionKey, IScriptTools scriptTool)
        {
            if (scriptTool == null)
            {
                throw new ArgumentNullException(nameof(scriptTool));
            }

            // A null script list skips the work after the connection string and tokens are
            // prepared.
            IReadOnlyList<string> sqlFiles = scriptTool.QueryIdpScripts(scriptFolder);
            SqlConnectionStringBuilder sqlConnectionString = new SqlConnectionStringBuilder(connectionString);
            string source = sqlConnectionString.InitialCatalog;
            // The target name is the main catalog name plus "_IDP", so "MainDb" gives
            // "MainDb_IDP". The connection is pointed there; this method does not create that
            // database.
            string target = $"{source}_IDP";
            sqlConnectionString.InitialCatalog = target;
            // Scripts see these two tokens replaced by the target and source database names, which
            // lets them reference both databases.
            Dictionary<string, string> replaceTable = new Dictionary<string, string>
            {
                { "{target}", target },
                { "{source}", source },
            };
            if (sqlFiles != null)
            {
                ExecuteAllSQLFiles(sqlFiles, sqlConnectionString.ConnectionString, replaceTable, masterEncryptionKey, encryptedMasterEncryptionKey, scriptTool);
            }
        }

        /// <summary>
        /// Makes sure the "_IM" companion database exists, then runs the IM function scripts in it.
        /// No token table is used.
        /// </summary>
        private static void UpdateIMDb(string connectionString, string scriptFolder, string masterEncryptionKey,
            string encryptedMasterEncryptionKey, IScriptTools scriptTool)
        {
            SqlConnectionStringBuilder sqlConnectionString = new SqlConnectionStringBuilder(connectionString);
            string source = sqlConnectionString.InitialCatalog;
            string target = $"{source}_IM";
            sqlConnectionString.InitialCatalog = target;

            // The check and the creation use the original connection string, because the "_IM"
            // database may not exist yet for the rewritten one.
            if (!(DatabaseExist(connectionString, target)))
            {
                CreateDatabase(connectionString, target, false);
            }

            var imSqlFiles = scriptTool.QueryIMFunctionsScripts(scriptFolder);
            if (imSqlFiles != null)
            {
                ExecuteAllSQLFiles(imSqlFiles, sqlConnectionString.ConnectionString, null, masterEncryptionKey, encryptedMasterEncryptionKey, scriptTool);
            }
        }
        /// <summary>
        /// Runs the files in order through ExecuteScript. The first failure stops the loop and is
        /// rethrown with the file name.
        /// </summary>
        private static void ExecuteAllSQLFiles(IReadOnlyList<string> sqlFiles, string connectionString, Dictionary<string, string> replaceTable, 
            string masterEncryptionKey, string encryptedMasterEncryptionKey, IScriptTools scriptTools)
        {
            foreach (string sqlFile in sqlFiles)
            {
                try
                {
                    ExecuteScript(connectionString, sqlFile, masterEncryptionKey, encryptedMasterEncryptionKey, scriptTools, replaceTable);
                }
                catch (Exception ex)
                {
                    throw new FailedOperationException(string.Format(CultureInfo.InvariantCulture, Resources.ErrorsInScript, sqlFile, ex.Message));
                }
            }
        }

        /// <summary>
        /// Uses a plain connection instead of GetSqlConnection so that a failure to open is wrapped
        /// too. The command keeps the default timeout, not SqlCommandTimeout.
        /// </summary>
        private static void SetCompatibilityLevel(string connectionString, string compatibilityLevelScript)
        {
            using (SqlConnection sqlConnection = new SqlConnection(connectionString))
            {
                using (SqlCommand sqlCommand = new SqlCommand(compatibilityLevelScript, sqlConnection))
                {
                    try
                    {
                        sqlConnection.Open();
                        sqlCommand.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // The message carries the database name and the whole exception, not just
                        // its message.
                        throw new FailedOperationException(string.Format(CultureInfo.InvariantCulture, Resources.SettingCompatibilityLevelFailed, sqlConnection.Database, ex));
                    }
                }
            }
        }

        /// <summary>
        /// Determine if unit test framework is present in database
        /// </summary>
        /// <param name="connectionString">Sql Connection string to database instance</param>
        /// <returns>True if unit test framework is installed</returns>
        public static bool IsUnitTestFrameworkInstalled(string connectionString)
        {
            // OBJECT_ID returns NULL when tSQLt.Info does not exist.
            string sqlCommandText = string.Format(CultureInfo.InvariantCulture, @"SELECT OBJECT_ID('tSQLt.Info')");
            using (SqlConnection sqlConnection = GetSqlConnection(connectionString))
            {
                using (SqlCommand sqlCommand = GetSqlCommand(sqlConnection, sqlCommandText))
                {
                    // A null from ExecuteScalar (no rows) and a DBNull are both treated as "not
                    // installed"; any object id means installed.
                    return ((sqlCommand.ExecuteScalar() ?? DBNull.Value) != DBNull.Value);
                }
            }
        }

        /// <summary>
        /// Return the version of installed unit test framework
        /// </summary>
        /// <param name="connectionString">Sql Connection string to database instance</param>
        /// <returns>UnitTest framework version</returns>
        public static string GetUnitTestFrameworkVersion(string connectionString)
        {
            // Run and return the value of the info query
            string sqlCommandText = string.Format(CultureInfo.InvariantCulture, @"SELECT * FROM tSQLt.info()");
            using (SqlConnection sqlConnection = GetSqlConnection(connectionString))
            {
                using (SqlCommand sqlCommand = GetSqlCommand(sqlConnection, sqlCommandText))
                {
                    // Takes the first column of the first row as the version string.
                    return (string)sqlCommand.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Installing Unit test framework in database (tSQLt)
        /// </summary>
        /// <param name="connectionString">Sql Connection string to database instance</param>
        /// <param name="scriptFolder">Folder containing scriptfile to run to move unit test framework to current database</param>
        public static void InstallUnitTestFramework(string connectionString, string scriptFolder, IScriptToolsTestSupport scriptTools)
        {
            if (scriptTools == null)
                throw new ArgumentNullException("scriptTools");

            // Installation comes from a single file named by scriptTools.
            string unitTestInstallation = scriptTools.QueryUnitTestInstallation(scriptFolder);

            try
            {
                // Statements are produced with no token table and empty database name and keys.
                // They then run on one connection with no transaction and no version stamp.
                IReadOnlyList<string> statements = scriptTools.GetScriptStatements(unitTestInstallation, null, string.Empty, string.Empty, string.Empty);

                using (SqlConnection sqlConnection = GetSqlConnection(connectionString))
                    ExecuteStatements(statements, sqlConnection, null);
            }
            catch (Exception ex)
            {
                // Any failure, including statement splitting, is reported with the installation
                // file name.
                throw new FailedOperationException(string.Format(CultureInfo.InvariantCulture, Resources.ErrorsInStoredProcedureScript, unitTestInstallation, ex.Message));
            }
        }

        /// <summary>
        /// Installing Unit test classes in database
        /// </summary>
        /// <param name="connectionString">Sql Connection string to database instance</param>
        /// <param name="scriptFolder">Folder containing scriptfiles to run to create unit test classes in curremt database</param>
        public static void InstallUnitTestClasses(string connectionString, string scriptFolder, IScriptToolsTestSupport scriptTools)
        {
            if (scriptTools == null)
                throw new ArgumentNullException("scriptTools");

            // The test classes come from a single file, handled the same way as the framework
            // installation.
            string unitTestClasses = scriptTools.QueryUnitTestClasses(scriptFolder);

            try
            {
                IReadOnlyList<string> statements = scriptTools.GetScriptStatements(unitTestClasses, null, string.Empty, string.Empty, string.Empty);
                using (SqlConnection sqlConnection = GetSqlConnection(connectionString))
                    ExecuteStatements(statements, sqlConnection, null);
            }
            catch (Exception ex)
            {
                throw new FailedOperationException(string.Format(CultureInfo.InvariantCulture, Resources.ErrorsInStoredProcedureScript, unitTestClasses, ex.Message));
            }
        }

        /// <summary>
        /// Installing all unit tests from scriptfiles in folder in database
        /// </summary>
        /// <param name="connectionString">Sql Connection string to database instance</param>
        /// <param name="scriptFolder">Folder containing scriptfile to install the diagnostics</param>
        /// <param name="scriptTools">ScriptTools for ScriptToolTestSupport implementation</param>
        public static int InstallUnitTests(string connectionString, string scriptFolder, IScriptToolsTestSupport scriptTools)
        {
            // Empty strings are rejected as well as nulls, both with ArgumentNullException.
            if (string.IsNullOrEmpty(connectionString))
                throw new ArgumentNullException("connectionString");
            if (string.IsNullOrEmpty(scriptFolder))
                throw new ArgumentNullException("scriptFolder");
            if (scriptTools == null)
                throw new ArgumentNullException("scriptTools");

            IReadOnlyCollection<string> testFiles = scriptTools.QueryUnitTests(scriptFolder);
            foreach (var testFile in testFiles)
            {
                try
                {
                    // Each test file goes through ExecuteScript with empty keys and no token
                    // table, so ApplyVersion also runs for it. That writes the file's version
                    // whenever GetScriptVersion returns one.
                    ExecuteScript(connectionString, testFile, string.Empty, string.Empty, scriptTools);
                }
                catch (Exception ex)
                {
                    throw new FailedOperationException(string.Format(CultureInfo.InvariantCulture, Resources.ErrorsInStoredProcedureScript, testFile, ex.Message));
                }
            }

            // Reached only when every file was installed, so the count equals the number
            // installed.
            return testFiles.Count;
        }

        /// <summary>
        /// Executing unit tests in class in database
        /// </summary>
        /// <param name="connectionString">Sql Connection string to database instance</param>
        /// <param name="testClass">Name of unit test class</param>
        public static IReadOnlyList<Tuple<string, string, string>> ExecuteUnitTests(string connectionString, string testClass = null)
        {
            if (string.IsNullOrEmpty(connectionString))
                throw new ArgumentNullException("connectionString");

            string execCommand;
            // With no class name every test runs; otherwise only the named class runs, passed as a
            // parameter.
            if (string.IsNullOrEmpty(testClass))
                execCommand = @"EXEC tSQLt.RunAll";
            else
                execCommand = @"EXEC tSQLt.Run @TestClassName = @testClassName";

            string queryCommand = @"SELECT [Name], [Result], [Msg] FROM tSQLt.TestResult";

            var results = new List<Tuple<string, string, string>>();
            using (SqlConnection sqlConnection = GetSqlConnection(connectionString))
            {
                // Info messages raised during the run go to MessageHandler.
                sqlConnection.InfoMessage += MessageHandler;
                using (SqlCommand sqlCommand = GetSqlCommand(sqlConnection, execCommand))
                {
                    if (!string.IsNullOrEmpty(testClass))
                        sqlCommand.Parameters.AddWithValue("@testClassName", testClass);
                    // A SqlException from the run does not end the method. Results are still read
                    // from tSQLt.TestResult below, so failing tests are still returned.
                    try
                    {
                        sqlCommand.ExecuteNonQuery();
                    }
                    catch (SqlException e)
                    {
                        int errorNumber = e.Errors[0].Number;
                    }
                }

                using (SqlCommand sqlCommand = GetSqlCommand(sqlConnection, queryCommand))
                {
                    using (SqlDataReader sqlReader = sqlCommand.ExecuteReader())
                    {
                        // An empty result table raises FailedOperationException.
                        if (!sqlReader.HasRows)
                            throw new FailedOperationException("something went wrong");

                        while (sqlReader.Read())
                        {
                            // Each row becomes (name, result, message). A NULL column turns into
                            // an empty string through DBNull.ToString.
                            results.Add(new Tuple<string, string, string>(sqlReader["Name"].ToString(), sqlReader["Result"].ToString(), sqlReader["Msg"].ToString()));
                        }
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Handler attached in ExecuteUnitTests. Its empty body discards each info message.
        /// </summary>
        private static void MessageHandler(object sender, SqlInfoMessageEventArgs args)
        {
        }

        /// <summary>
        /// Update a setting in the registry
        /// </summary>
        /// <param name="settingName">Registry key to update</param>
        /// <param name="value">Value of registry key</param>
        public static void UpdateRegistrySetting(string settingName, string value)
        {
            // A null name does nothing; the value itself is passed to SetValue unchanged.
            if (settingName == null) return;

            using (RegistryKey localKey = Registry.LocalMachine)
            {
                // Opened writable, and created if missing, under HKEY_LOCAL_MACHINE, so the
                // process needs write access there.
                RegistryKey key = localKey.OpenSubKey(@"SOFTWARE\\VideoOS\\Server", true);
                if (key == null)
                    key = localKey.CreateSubKey(@"SOFTWARE\\VideoOS\\Server");
                if (key != null)
                {
                    // A string value is stored as a registry string. RegistryKey.SetValue throws
                    // ArgumentNullException for a null value.
                    key.SetValue(settingName, value);
                    // The subkey is not in a using block, so it is closed here explicitly.
                    key.Close();
                }
            }
        }

        /// <summary>
        /// Get setting value in registry for the product
        /// </summary>
        /// <param name="settingName">Registry key to retrieve</param>
        /// <returns>Value of registry key</returns>
        public static string GetRegistryValue(string settingName)
        {
            // A null name returns null, the same result as a missing key or value.
            if (settingName == null) return null;

            using (RegistryKey localKey = Registry.LocalMachine)
            {
                // Opened read-only. UpdateDatabase treats a null result as "no original setting
                // recorded".
                RegistryKey key = localKey.OpenSubKey(@"SOFTWARE\\VideoOS\\Server");
                if (key == null)
                    return null;
                // A missing value gives null. A value that is not a string, such as a DWORD, makes
                // the cast throw.
                return (string)key.GetValue(settingName);
            }
        }


        #region Internal & Private functions

        /// <summary>
        /// Apply target script version to database System table
        /// </summary>
        /// <param name="version">Target version to put in Install.version</param>
        /// <param name="connection">Sql Connection to database instance</param>
        /// <param name="transaction">Sql Transaction to database instance (can be null)</param>
        public static void ApplyVersion(string version, SqlConnection connection, SqlTransaction transaction)
        {
            // A null version leaves the table untouched.
            if (version != null)
            {
                // There is no WHERE clause, so every row of [System] receives the version. Given a
                // transaction, the stamp commits or rolls back together with the script's
                // statements.
                string sqlCommandText = @"UPDATE [System] SET [version] = @version";
                using (SqlCommand sqlCommand = GetSqlCommand(connection, transaction, sqlCommandText))
                {
                    sqlCommand.Parameters.AddWithValue("@version", version);
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Get current version stored in database
        /// </summary>
        /// <param name="connectionString">Sql Connection string to database instance</param>
        /// <returns>Version string for database</returns>
        public static string GetDatabaseVersion(string connectionString)
        {
            // Infers the version from the schema. The queries share one connection, and each
            // reader is disposed before the next command because a connection without MARS allows
            // only one open reader.
            using (SqlConnection sqlConnection = GetSqlConnection(connectionString))
            {
                string sqlCommandText = @"SELECT * FROM sys.objects WHERE [type] IN (N'U')";
                using (SqlCommand sqlCommand = GetSqlCommand(sqlConnection, sqlCommandText))
                {
                    using (SqlDataReader sqlReader = sqlCommand.ExecuteReader())
                    {
                        // No user tables means an empty database, reported as "0.0.0" so that all
                        // scripts apply.
                        if (!sqlReader.HasRows)
                            return "0.0.0";
                    }
                }

                sqlCommandText = @"SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[SystemSettings]') AND [type] IN (N'U')";
                using (SqlCommand sqlCommand = GetSqlCommand(sqlConnection, sqlCommandText))
                {
                    using (SqlDataReader sqlReader = sqlCommand.ExecuteReader())
                    {
                        // User tables without SystemSettings means this is not a database the tool
                        // recognizes.
                        if (!sqlReader.HasRows)
                            throw new FailedOperationException(Resources.InvalidDatabase);
                    }
                }

                sqlCommandText = @"SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[System]') AND [type] IN (N'U')";
                using (SqlCommand sqlCommand = GetSqlCommand(sqlConnection, sqlCommandText))
                {
                    using (SqlDataReader sqlReader = sqlCommand.ExecuteReader())
                    {
                        // SystemSettings without a [System] table is reported as version "1.5.2".
                        if (!sqlReader.HasRows)
                            return "1.5.2";
                    }
                }

                sqlCommandText = @"SELECT [version] FROM [System]";
                using (SqlCommand sqlCommand = GetSqlCommand(sqlConnection, sqlCommandText))
                {
                    using (SqlDataReader sqlReader = sqlCommand.ExecuteReader())
                    {
                        // The version comes from the first row; an empty [System] table raises
                        // ErrorsInDatabase.
                        if (sqlReader.Read())
                            return sqlReader.GetString(0);
                        throw new FailedOperationException(Resources.ErrorsInDatabase);
                    }
                }
            }
        }

        private static void ExecuteScript(string connectionString, string scriptFile, string masterEncryptionKey, string encryptedMasterEncryptionKey, IScriptTools scriptTools, Dictionary<string, string> replaceTable = null)
        {
            if (scriptTools == null)
                throw new ArgumentNullException("scriptTools");

            SqlConnectionStringBuilder sqlConnectionString = new SqlConnectionStringBuilder(connectionString);
            // The Initial Catalog of the connection string is the database name handed to the
            // statement builder.
            string databaseName = sqlConnectionString.InitialCatalog;

            bool hasTransaction = scriptTools.IsScriptTransactional(scriptFile);

            // Statements are split and tokens replaced before any connection is opened, so a
            // script that fails to parse changes nothing.
            IReadOnlyList<string> statements = scriptTools.GetScriptStatements(scriptFile, replaceTable, databaseName, masterEncryptionKey, encryptedMasterEncryptionKey);
            
            using (SqlConnection sqlConnection = GetSqlConnection(connectionString))
            {
                if (hasTransaction)
                {
                    // All statements and the version stamp share one transaction. If anything
                    // throws before Commit, disposing the transaction rolls it back, so the script
                    // applies fully or not at all.
                    using (SqlTransaction sqlTransaction = GetSqlTransaction(sqlConnection))
                    {
                        ExecuteStatements(statements, sqlConnection, sqlTransaction);
                        ApplyVersion(scriptTools.GetScriptVersion(scriptFile), sqlConnection, sqlTransaction);
                        sqlTransaction.Commit();
                    }
                }
                else
                {
                    // Without a transaction each statement takes effect on its own. A failure
                    // part-way leaves earlier statements applied and skips the version stamp.
                    ExecuteStatements(statements, sqlConnection, null);
                    ApplyVersion(scriptTools.GetScriptVersion(scriptFile), sqlConnection, null);
                }
            }
        }

        private static void ExecuteStatements(IReadOnlyList<string> statements, SqlConnection connection, SqlTransaction transaction)
        {
            // Statements run in order, one command each. The first failure throws and the rest are
            // skipped; an empty list does nothing.
            foreach (string statement in statements)
            {
                using (SqlCommand sqlCommand = GetSqlCommand(connection, transaction, statement))
                {
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }


        /// <summary>
        /// Returns an open connection; the caller owns it and must dispose it.
        /// </summary>
        private static SqlConnection GetSqlConnection(string connectionString)
        {
            var sqlConnection = new SqlConnection(connectionString);
            sqlConnection.Open();
            return sqlConnection;
        }

        private static SqlTransaction GetSqlTransaction(SqlConnection connection)
        {
            // Uses the default isolation level of SqlConnection.BeginTransaction, which is
            // ReadCommitted.
            return connection.BeginTransaction();
        }

        private static SqlCommand GetSqlCommand(SqlConnection connection, string sqlCommand)
        {
            // Overload for commands outside a transaction.
            return GetSqlCommand(connection, null, sqlCommand);
        }

        private static SqlCommand GetSqlCommand(SqlConnection connection, SqlTransaction transaction, string sqlCommand)
        {
            // The command is created on the given connection.
            SqlCommand command = connection.CreateCommand();
            if (transaction != null)
            {
                // A command on a connection with an open transaction must be enlisted in it, or
                // SqlClient refuses to execute it.
                command.Transaction = transaction;
            }
            command.CommandTimeout = SqlCommandTimeout;
            command.CommandText = sqlCommand;

            return command;
        }

        #endregion

    }
}
