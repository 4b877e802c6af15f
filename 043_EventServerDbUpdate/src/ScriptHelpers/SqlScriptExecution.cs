/*
 * Runs SQL script files from disk against a database through an ISqlExecuteHelper, with an
 * ISqlScriptFinder listing and ordering the files of each folder. The version script, the initial
 * schema and the procedure and function folders run without a version. The helper therefore runs
 * them with no transaction and leaves the stored version as it is. Table scripts run only when
 * their file-name version is above the database's current version. Each goes through the helper's
 * versioned path, so its statements and its new version are committed together.
 */
using System;
using System.IO;
using System.Linq;
using EventServerDbUpdate.SqlHelpers;
using EventServerDbUpdate.UpdateActions;
using VideoOS.Utilities.Database;

namespace EventServerDbUpdate.ScriptHelpers
{
    public interface ISqlScriptExecution
    {
        void CreateVersion(string dir, DatabaseConnection sqlConnection, ISqlExecuteHelper helper);
        void CreateProcedures(string dir, SKU sku, DatabaseConnection sqlConnection, ISqlExecuteHelper helper);
        void CreateFunctions(string dir, SKU sku, DatabaseConnection sqlConnection, ISqlExecuteHelper helper);
        void CreateTables(string dir, DatabaseConnection sqlConnection, ISqlExecuteHelper helper);
        void CreateInitialSchema(string dir, DatabaseConnection sqlConnection, ISqlExecuteHelper helper);
    }

    public class SqlScriptExecution : ISqlScriptExecution
    {
        private readonly ISqlScriptFinder _finder;

        public SqlScriptExecution(ISqlScriptFinder finder)
        {
            _finder = finder;
        }

        public void CreateVersion(string dir, DatabaseConnection sqlConnection, ISqlExecuteHelper helper)
        {
            string versionsql = Path.Combine(dir, "0.0.1.Version.sql");
            ExecuteSQLScriptFromFile(versionsql, sqlConnection, helper);
        }
        
        /// <summary>
        /// Runs the Common folder, then the XPE or XPCO folder chosen by sku, then Migration, each
        /// in the finder's version order. A failing script stops the run and is rethrown with its
        /// relative file name and the original error as inner exception. Scripts that already ran
        /// are not undone here, since none of these runs opens a transaction.
        /// </summary>
        public void CreateProcedures(string dir, SKU sku, DatabaseConnection sqlConnection, ISqlExecuteHelper helper)
        {
            // Common
            string commonDir = Path.Combine(dir, "Common");
            _finder.FindSQLResources(commonDir).ToList().ForEach(x =>
            {
                try
                {
                    ExecuteSQLScriptFromFile(Path.Combine(commonDir, x.Item1), sqlConnection, helper);
                }
                catch (Exception e)
                {
                    throw new Exception("Broken script name: " + x.Item1, e);
                }
            });

            // Corporate and Professional are the same values as XPCO and XPE, so they take these
            // branches too. The else is reached only by a numeric SKU outside the enum, and by
            // then the Common scripts have already run.
            if (sku == SKU.XPE)
            {
                string xpeDir = Path.Combine(dir, "XPE");
                _finder.FindSQLResources(xpeDir).ToList().ForEach(x =>
                {
                    try
                    {
                        ExecuteSQLScriptFromFile(Path.Combine(xpeDir, x.Item1), sqlConnection, helper);
                    }
                    catch (Exception e)
                    {
                        throw new Exception("Broken script name: " + x.Item1, e);
                    }
                });
            }
            else if (sku == SKU.XPCO)
            {
                string xpcoDir = Path.Combine(dir, "XPCO");
                _finder.FindSQLResources(xpcoDir).ToList().ForEach(x =>
                {
                    try
                    {
                        ExecuteSQLScriptFromFile(Path.Combine(xpcoDir, x.Item1), sqlConnection, helper);
                    }
                    catch (Exception e)
                    {
                        throw new Exception("Broken script name: " + x.Item1, e);
                    }
                });
            }
            else
            {
                throw new ArgumentException("DatabaseUpdateAction, Error calling server specific functions, unknown server type");
            }

            // Migration
            string migrationDir = Path.Combine(dir, "Migration");
            // Migration runs for either SKU, and only once the SKU folder has finished, because
            // any failure above has already thrown.
            _finder.FindSQLResources(migrationDir).ToList().ForEach(x =>
            {
                try
                {
                    ExecuteSQLScriptFromFile(Path.Combine(migrationDir, x.Item1), sqlConnection, helper);
                }
                catch (Exception e)
                {
                    throw new Exception("Broken script name: " + x.Item1, e);
                }
            });
        }
        
        /// <summary>
        /// Uses the same Common-then-SKU order as CreateProcedures, but has no Migration folder and
        /// does not wrap errors, so a failure surfaces without the script name.
        /// </summary>
        public void CreateFunctions(string dir, SKU sku, DatabaseConnection sqlConnection, ISqlExecuteHelper helper)
        {
            // Common
            string commonDir = Path.Combine(dir, "Common");
            _finder.FindSQLResources(commonDir).ToList().ForEach(x =>
            {
                ExecuteSQLScriptFromFile(Path.Combine(commonDir, x.Item1), sqlConnection, helper);
            });

            if (sku == SKU.XPE)
            {
                string xpeDir = Path.Combine(dir, "XPE");
                _finder.FindSQLResources(xpeDir).ToList().ForEach(x =>
                {
                    ExecuteSQLScriptFromFile(Path.Combine(xpeDir, x.Item1), sqlConnection, helper);
                });
            }
            else if (sku == SKU.XPCO)
            {
                string xpcoDir = Path.Combine(dir, "XPCO");
                _finder.FindSQLResources(xpcoDir).ToList().ForEach(x =>
                {
                    ExecuteSQLScriptFromFile(Path.Combine(xpcoDir, x.Item1), sqlConnection, helper);
                });
            }
            else
            {
                throw new ArgumentException("DatabaseUpdateAction, Error calling server specific functions, unknown server type");
            }
        }

        /// <summary>
        /// Reads the stored version once, then runs every script whose file-name version is
        /// strictly greater, in ascending order, each committed together with its own version.
        /// Example: with stored 1.2.0 and files 1.2.0.A.sql, 1.3.0.B.sql and 2.0.0.C.sql, A is
        /// skipped and B runs and stores 1.3.0. C then runs and stores 2.0.0; if C fails, its
        /// version is never committed and 1.3.0 remains.
        /// </summary>
        public void CreateTables(string dir, DatabaseConnection sqlConnection, ISqlExecuteHelper helper)
        {
            var currentVersion = helper.GetVersion(sqlConnection);
            if (currentVersion == null)
            {
                // The finder also gives 0.0.1 to files without a numeric prefix, so with this
                // fallback the strict comparison below never picks them.
                currentVersion = new Version(0,0,1);
            }

            _finder.FindSQLResources(dir).Where(v => v.Item2 > currentVersion).ToList().ForEach(x =>
            {
                ExecuteSQLScriptFromFileWithVersion(x.Item2, Path.Combine(dir, x.Item1), sqlConnection, helper);
            });
        }

        public void CreateInitialSchema(string dir, DatabaseConnection sqlConnection, ISqlExecuteHelper helper)
        {
            string filePath = Path.Combine(dir, "CreateInitialSchema.sql");
            ExecuteSQLScriptFromFile(filePath, sqlConnection, helper);
        }

        /// <summary>
        /// Reads the whole file into memory and passes it on without a version, so it runs with no
        /// transaction and no version update.
        /// </summary>
        private void ExecuteSQLScriptFromFile(string filePath, DatabaseConnection sqlConnection, ISqlExecuteHelper helper)
        {
            using (StreamReader sr = new StreamReader(filePath))
            {
                helper.ExecuteSQLScript(sr.ReadToEnd(), sqlConnection);
            }
        }

        /// <summary>
        /// Passes the file's version along, so the helper stores that version in the same
        /// transaction as the script's statements.
        /// </summary>
        private void ExecuteSQLScriptFromFileWithVersion(Version version, string filePath, DatabaseConnection sqlConnection, ISqlExecuteHelper helper)
        {
            using (StreamReader sr = new StreamReader(filePath))
            {
                helper.ExecuteSQLScriptWithVersion(version, sr.ReadToEnd(), sqlConnection);
            }
        }
    }
}
