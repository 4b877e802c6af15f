// The database checks and settings the installer's pages and the server configurator use (parts 052, 125): turning
// on CLR for a SQL Server, checking a chosen database, the compliance check of a remote server, and the connection
// strings stored by an earlier installation. CLR is turned on through the database tool's engine (part 063), as its
// enableclr verb does.
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using VideoOS.Tools.DBUpdate;

namespace VideoOS.Utilities.Database
{
    public static class DatabaseCommon
    {
        /// <summary>
        /// Turns on 'clr enabled' and off 'clr strict security' on the server (Windows authentication), keeping the
        /// original settings in the registry, and checks CLR works. False when the server can't be reached or CLR does not work yet.
        /// </summary>
        public static bool ClrEnable(string serverName)
        {
            try
            {
                string connectionString = SqlConnectionUtilities.GenerateConnectionString(serverName, "master").ConnectionString;
                var clrEnabled = SqlTools.GetServerOptionStatus(Constants.ClrEnabledSqlSetting, connectionString);
                var strictSecurity = SqlTools.GetServerOptionStatus(Constants.ClrStrictSecuritySqlSetting, connectionString);
                if (clrEnabled == SqlTools.ServerOptionStatus.Disabled)
                {
                    SqlTools.ChangeServerConfig(Constants.ClrEnabledSqlSetting, true, connectionString);
                    SqlTools.UpdateRegistrySetting(Constants.ClrEnabledRegistrySetting, clrEnabled.ToString("G"));
                }
                if (strictSecurity == SqlTools.ServerOptionStatus.Enabled)
                {
                    SqlTools.ChangeServerConfig(Constants.ClrStrictSecuritySqlSetting, false, connectionString);
                    SqlTools.UpdateRegistrySetting(Constants.ClrStrictSecurityRegistrySetting, strictSecurity.ToString("G"));
                }
                var check = SqlTools.IsClrFunctional(connectionString);
                if (check != SqlErrorCode.NoError)
                    Trace.TraceError("CLR on {0} is not functional yet: {1}", serverName, check);
                return check == SqlErrorCode.NoError;
            }
            catch (Exception ex) when (ex is SqlException || ex is ArgumentException || ex is InvalidOperationException)
            {
                Trace.TraceError("Enabling CLR on {0} failed: {1}", serverName, ex.Message);
                return false;
            }
        }
    }

    /// <summary>What is wrong with a chosen database, if anything.</summary>
    public enum DataBaseErrorString
    {
        None = 0,
        CannotConnect,
        DatabaseNotFound,
        NotManagementServerDatabase
    }

    public static class DatabaseErrorCheckHelper
    {
        /// <summary>Connects to the database and checks it is a management server database (has its version table).</summary>
        public static DataBaseErrorString CheckSelectedDB(ISqlConnectionManager sqlConnectionManager)
        {
            try
            {
                using (var connection = sqlConnectionManager.GetSqlConnection())
                using (var command = connection.CreateCommand("SELECT CASE WHEN DB_ID(@database) IS NULL THEN 0 WHEN OBJECT_ID(N'[dbo].[System]') IS NULL THEN 1 ELSE 2 END"))
                {
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = "@database";
                    parameter.Value = sqlConnectionManager.DatabaseName ?? string.Empty;
                    command.Parameters.Add(parameter);
                    using (var reader = command.ExecuteReader())
                    {
                        int state = reader.Read() ? reader.GetInt32(0) : 0;
                        return state == 2 ? DataBaseErrorString.None : state == 1 ? DataBaseErrorString.NotManagementServerDatabase : DataBaseErrorString.DatabaseNotFound;
                    }
                }
            }
            catch (DatabaseException ex)
            {
                Trace.TraceError("Checking database {0} on {1} failed: {2}", sqlConnectionManager.DatabaseName, sqlConnectionManager.ServerName, ex.Message);
                return DataBaseErrorString.CannotConnect;
            }
        }
    }

    /// <summary>The check that a database on another machine is on a supported SQL Server (2016, version 13, or later).</summary>
    public static class DatabaseComplianceCheck
    {
        public const int MinimumMajorVersion = 13;

        public static bool NeedsDatabaseComplianceCheck { get; set; } = true;

        public static void DoDatabaseComplianceCheck(ISqlConnectionManager sqlConnectionManager)
        {
            string version;
            using (var connection = sqlConnectionManager.GetSqlConnection())
            using (var command = connection.CreateCommand("SELECT CAST(SERVERPROPERTY('ProductVersion') AS nvarchar(128))"))
            using (var reader = command.ExecuteReader())
            {
                version = reader.Read() ? reader.GetString(0) : null;
            }
            if (!Version.TryParse(version, out Version parsed) || parsed.Major < MinimumMajorVersion)
                throw new NotSupportedException("SQL Server " + (version ?? "(unknown)") + " on " + sqlConnectionManager.ServerName + " is not supported.");
        }
    }

    /// <summary>The management server's connection string stored by an earlier installation.</summary>
    public class RegistrySqlConnectionStorage : SqlConnectionSecureStorage
    {
        public RegistrySqlConnectionStorage() : base(SqlConnectionServerType.ManagementServer)
        {
        }
    }

    /// <summary>The identity provider's connection string stored by an earlier installation.</summary>
    public class IdpRegistrySqlConnectionStorage : SqlConnectionSecureStorage
    {
        public IdpRegistrySqlConnectionStorage() : base(SqlConnectionServerType.IdentityProvider)
        {
        }
    }

    public static class InstallerConnectionStringHelper
    {
        /// <summary>The stored connection string of a database (from the given storage, else the registry's), or empty when none is stored.</summary>
        public static string GetConnectionString(SqlConnectionServerType serverType, ISqlConnectionSecureStorage storage)
        {
            try
            {
                return (storage ?? new SqlConnectionSecureStorage(serverType)).RetrieveConnectionString() ?? string.Empty;
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is FormatException || ex is System.Security.Cryptography.CryptographicException || ex is PlatformNotSupportedException)
            {
                return string.Empty;
            }
        }

        /// <summary>The connection string without a saved password unless it is needed (SQL authentication keeps it).</summary>
        public static string ReadAndSecureConnectionString(this ISqlConnectionSecureStorage storage)
        {
            var builder = new SqlConnectionStringBuilder(storage.RetrieveConnectionString()) { PersistSecurityInfo = false };
            return builder.ConnectionString;
        }
    }
}
