/*
 * Creates the event database on the SQL Server when it is missing, through the helper's master
 * connection, and reports whether it was added or already there. Update runs CreateDatabase in a
 * loop of at most two attempts with a 10 second pause between them. Error 5170 and non-database
 * exceptions end the loop at once. Every failure leaves Update as a plain Exception that includes
 * the original message.
 */
using EventServerDbUpdate.SqlHelpers;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;

namespace EventServerDbUpdate.UpdateActions
{
    public class CreateDatabaseAction : IUpdateAction
    {
        private readonly ISqlExecuteHelper _helper;
        public event UpdateEventHandler UpdateNotification = (e, k) => { };
        public CreateDatabaseAction(ISqlExecuteHelper sqlExecuteHelper)
        {
            _helper = sqlExecuteHelper;
        }

        public void Update()
        {
            // A DatabaseException with any number other than 5170 uses up one of the two attempts,
            // whatever that number is.
            int retries = 2;
            while (retries > 0)
            {
                try
                {
                    if (CreateDatabase())
                        OnNotification(string.Format(CultureInfo.InvariantCulture, "AddDatabase(): Database {0} successfully added", _helper.GetDatabaseName()));
                    else
                        OnNotification(string.Format(CultureInfo.InvariantCulture, "AddDatabase(): Database {0} allready exists, skipping", _helper.GetDatabaseName()));
                }
                catch (VideoOS.Utilities.Database.DatabaseException ex)
                {
                    if (ex.Number == 5170)
                    {
                        //err code SqlException.Number = 5170, has a message containing the file name as the first thing in a single quoted string
                        var errorMessage = "Unknown";
                        // The greedy pattern captures from the first to the last single quote in
                        // the message. With one quoted file name it yields that name; with no
                        // quotes the text stays Unknown.
                        var match = Regex.Match(ex.Message, @"'(.+)'");
                        if (match.Success)
                        {
                            errorMessage = match.Groups[1].Value;
                        }
                        throw new Exception(string.Format(CultureInfo.InvariantCulture, "AddDatabase(): Error installing database. Cannot create file '{0}' because it already exists. Exception: {1}", errorMessage, ex.Message));
                    }
                    --retries;
                    if (retries == 0)
                    {
                         throw new Exception(string.Format(CultureInfo.InvariantCulture, "AddDatabase(): Failed to add database to database engine with error message: {0}", ex.Message)); 
                    }
                    OnNotification(string.Format(CultureInfo.InvariantCulture, "AddDatabase(): Failed to add database to database engine with error message: {0}, will retry", ex.Message));
                    Thread.Sleep(10000);    //prevent immediate retry attempt since it probably will fail again
                    continue;
                }
                catch (Exception ex)
                {
                    throw new Exception(string.Format(CultureInfo.InvariantCulture, "AddDatabase(): Failed to add database to database engine with error message: {0}", ex.Message));
                }
                break;
            }
        }

        public string Name { get { return "CreateDatabaseAction"; } }

        /// <summary>
        /// Returns true when it ran CREATE DATABASE and false when sysdatabases already had a row
        /// with that name. The name is quote-escaped for the lookup and bracket-escaped for CREATE.
        /// The collation is fixed to SQL_Latin1_General_CP1_CI_AS, whatever the server default is.
        /// </summary>
        private bool CreateDatabase()
        {
            using (var masterConnection = _helper.GetSqlConnectionMaster())
            {
                bool exists = false;
                var sql = string.Format(CultureInfo.InvariantCulture, "SELECT * FROM master.dbo.sysdatabases WHERE [name] = '{0}'", _helper.GetDatabaseName()?.Replace("'", "''"));
                using (var cmd = _helper.GetSqlCommand(masterConnection, sql))
                using (var reader = cmd.ExecuteReader())
                {
                    // The reader is disposed at the end of this block, so the connection has no
                    // open reader when the CREATE command uses it.
                    if (reader.HasRows)
                    {
                        exists = true;
                    }
                }

                if (!exists)
                {
                    var createSql = string.Format(CultureInfo.InvariantCulture, "CREATE DATABASE [{0}] COLLATE SQL_Latin1_General_CP1_CI_AS", _helper.GetDatabaseName()?.Replace("]", "]]"));
                    using (var createCmd = _helper.GetSqlCommand(masterConnection, createSql))
                    {
                        createCmd.ExecuteNonQuery();
                    }
                }

                return !exists;
            }
        }

        private void OnNotification(String message)
        {
            UpdateNotification(this, new UpdateEventArgs(message));
        }
    }
}
