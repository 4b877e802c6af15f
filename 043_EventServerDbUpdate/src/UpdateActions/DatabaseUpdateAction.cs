/*
 * Brings the event database schema up to date by running script folders under one root path in a
 * fixed order: initial schema, Version, Tables, Functions and Procedures. It then raises the
 * stored version to the assembly's major.minor.1. All steps of one attempt share a single
 * connection, and the SKU goes only to the function and procedure steps. Update retries the whole
 * sequence once, after 10 seconds, when a DatabaseException carries number 904. Any other failure
 * ends it as a plain Exception.
 */
using EventServerDbUpdate.ScriptHelpers;
using EventServerDbUpdate.SqlHelpers;
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using VideoOS.Utilities.Database;

namespace EventServerDbUpdate.UpdateActions
{
    public class DatabaseUpdateAction : IUpdateAction
    {
        private readonly string _updatePath;
        private readonly ISqlScriptExecution _sqlExecuter;
        private readonly ISqlExecuteHelper _sqlHelper;
        private readonly SKU _sku;
        private readonly Version _assemblyVersion;
        public event UpdateEventHandler UpdateNotification = (e, k) => { };
        public DatabaseUpdateAction(string updateRootPath, SKU sku, ISqlExecuteHelper helper, ISqlScriptExecution sqlExecuter, Version assemblyVersion)
        {
            _updatePath = updateRootPath;
            _sku = sku;
            _sqlHelper = helper;
            _sqlExecuter = sqlExecuter;
            _assemblyVersion = new Version(assemblyVersion.Major, assemblyVersion.Minor, 1);
        }

        public void Update()
        {
            // A second attempt reruns every step from the initial schema onward on a new
            // connection, so the scripts are applied again from the start.
            int retries = 2;
            OnNotification(string.Format(CultureInfo.InvariantCulture, "DatabaseUpdateAction(): DataSource = {0}, DatabaseName = {1}", _sqlHelper.GetDatabaseServer(), _sqlHelper.GetDatabaseName()));
            while (retries > 0)
            {
                try
                {
                    using (var sqlConnection = _sqlHelper.GetSqlConnection())
                    {
                        CreateInitialSchema(_updatePath, sqlConnection, _sqlExecuter, _sqlHelper);
                        CreateVersion(_updatePath, sqlConnection, _sqlExecuter, _sqlHelper);
                        CreateTables(_updatePath, sqlConnection, _sqlExecuter, _sqlHelper);
                        CreateFunctions(_updatePath, _sku, sqlConnection, _sqlExecuter, _sqlHelper);
                        CreateProcedures(_updatePath, _sku, sqlConnection, _sqlExecuter, _sqlHelper);
                        // Runs last, so the version is raised only after every script step has
                        // succeeded; an exception in an earlier step skips it.
                        UpdateVersion(sqlConnection, _sqlHelper, _assemblyVersion);
                    }
                }
                catch (VideoOS.Utilities.Database.DatabaseException ex)
                {
                    if (ex.Number == 904)
                    {
                        --retries;
                        if (retries == 0)
                            throw new Exception(string.Format(CultureInfo.InvariantCulture, "DatabaseUpdateAction(): Failed to update database with error message: {0}", ex.Message));
                        OnNotification(string.Format(CultureInfo.InvariantCulture, "DatabaseUpdateAction(): Failed to update database with error message: {0}, will retry", ex.Message));
                        Thread.Sleep(10000); //prevent immediate retry attempt since it probably will fail again
                    }
                    else
                        throw new Exception(string.Format(CultureInfo.InvariantCulture, "DatabaseUpdateAction(): Failed to update database with error message: {0}", ex.Message));
                    continue;
                }
                break;
            }
        }

        public string Name { get { return "DatabaseUpdateAction"; } }
        
        private void CreateVersion(string rootPath, DatabaseConnection sqlConnection, ISqlScriptExecution sqlExecuter, ISqlExecuteHelper helper)
        {
            OnNotification("DatabaseUpdateAction(): Creating version info");
            var path = Path.Combine(rootPath, "Version");
            // A DatabaseException is rethrown unchanged so Update can still check its number for
            // 904. Any other exception is wrapped with the step name, which takes it out of
            // Update's retry handling.
            try
            {
                sqlExecuter.CreateVersion(path, sqlConnection, helper);
            }
            catch(DatabaseException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format(CultureInfo.InvariantCulture, "Failed to execute database sql statement {0} with message: {1}", "Version", ex.Message));
            }
        }

        private void CreateInitialSchema(string rootPath, DatabaseConnection sqlConnection, ISqlScriptExecution sqlExecuter, ISqlExecuteHelper helper)
        {
            OnNotification("DatabaseUpdateAction(): Creating initial schema");
            var path = Path.Combine(rootPath, "CommonDbScripts");
            // Same split as CreateVersion: database errors pass through for the retry check, and
            // others are wrapped with CreateInitialSchema as the step name.
            try
            {
                sqlExecuter.CreateInitialSchema(path, sqlConnection, helper);
            }
            catch (DatabaseException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format(CultureInfo.InvariantCulture, "Failed to execute database sql statement {0} with message: {1}", "CreateInitialSchema", ex.Message));
            }
        }

        /// <summary>
        /// The procedure, function and table steps do not catch anything, so their exceptions reach
        /// Update unwrapped.
        /// </summary>
        private void CreateProcedures(string rootPath, SKU sku, DatabaseConnection sqlConnection, ISqlScriptExecution sqlExecution, ISqlExecuteHelper helper)
        {
            OnNotification("DatabaseUpdateAction(): Creating stored procedures");
            var path = Path.Combine(rootPath, "Procedures");
            sqlExecution.CreateProcedures(path, sku, sqlConnection, helper);
        }

        private void CreateFunctions(string rootPath, SKU sku, DatabaseConnection sqlConnection, ISqlScriptExecution sqlExecution, ISqlExecuteHelper helper)
        {
            OnNotification("DatabaseUpdateAction(): Creating functions");
            var path = Path.Combine(rootPath, "Functions");
            sqlExecution.CreateFunctions(path, sku, sqlConnection, helper);
        }

        private void CreateTables(string rootPath, DatabaseConnection sqlConnection, ISqlScriptExecution sqlExecuter, ISqlExecuteHelper helper)
        {
            OnNotification("DatabaseUpdateAction(): Creating tables");
            var path = Path.Combine(rootPath, "Tables");
            sqlExecuter.CreateTables(path, sqlConnection, helper);
        }

        /// <summary>
        /// Only raises the version. Nothing is written when the stored version is null or already
        /// at least assemblyVersion. For example, stored 23.1.1 with target 23.2.1 is updated, but
        /// stored 23.3.1 is left alone. The write has its own transaction, which is rolled back and
        /// rethrown on failure.
        /// </summary>
        private void UpdateVersion(DatabaseConnection sqlConnection, ISqlExecuteHelper sqlHelper, Version assemblyVersion)
        {
            OnNotification("DatabaseUpdateAction(): Updating version");
            var sqlVersion = sqlHelper.GetVersion(sqlConnection);
            if (sqlVersion == null || sqlVersion >= assemblyVersion)
            {
                return;
            }
            using (var transaction = sqlConnection.BeginTransaction())
            {
                try
                {
                    sqlHelper.SetVersion(assemblyVersion, sqlConnection, transaction);
                    transaction.Commit();
                }
                catch (Exception)
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }

        private void OnNotification(String message)
        {
            UpdateNotification(this, new UpdateEventArgs(message));
        }
    }
}
