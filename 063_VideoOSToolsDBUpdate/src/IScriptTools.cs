using System.Collections.Generic;

namespace VideoOS.Tools.DBUpdate
{
    /// <summary>
    /// Script tools to be implemented for script-based update of database.
    /// </summary>
    public interface IScriptTools
    {
        /// <summary>
        /// Query with folder parameter.
        /// </summary>
        /// <remarks>This tool is only good for ScriptSourceType.FileSystem based database update.</remarks>
        IReadOnlyList<string> QueryIdpScripts(string scriptFolder);
        /// <summary>
        /// Query with folder parameter.
        /// </summary>
        /// <remarks>This tool is only good for ScriptSourceType.FileSystem based database update.</remarks>
        IReadOnlyList<string> QueryIMFunctionsScripts(string scriptFolder);
        /// <summary>
        /// Query all the *.sql files in the scriptFolder.
        /// </summary>
        /// <param name="currentVersion">Current database version.</param>
        /// <param name="targetVersion">Target version to upgrade.</param>
        /// <returns>*.sql file names.</returns>
        /// <remarks>
        /// This method abstracts content of scriptFolder. The caller does not know, if it deals with file system or embedded resources.
        /// 
        /// This tool is only good for ScriptSourceType.FileSystem based database update.
        /// The method checks the scripfolder, whether or not IDP script is needed to run. For example, if databases have already reached idp requirement version, it happens to be none idp script needed.
        /// It returns list of *.sql files but in order Create_Basic.sql, Create_Logs.sql, Create_Update.sql, then the rest.
        /// </remarks>
        IReadOnlyList<string> QueryScripts(string scriptFolder, string currentVersion, string targetVersion);
        /// <summary>
        /// Query stored procedure sql files in the scriptFolder.
        /// </summary>
        /// <remarks>This tool is only good for ScriptSourceType.FileSystem based database update.</remarks>
        IReadOnlyList<string> QueryStoredProcedures(string scriptFolder);
        /// <summary>
        /// Detect script is in transaction.
        /// </summary>
        /// <returns>true, if script is transactional, false w/o beginning and ending of transaction.</returns>
        /// <remarks>Transaction and rollback only happen on SQL Server 2008, and this was a test implementation. If transaction does not handle the file correctly, please disable transaction for the script,  Note that all scripts have to work idempotently, if transaction is not enabled, e.g. create table has to test one already existing, if not exist (selet * from table..), create table...</remarks>
        bool IsScriptTransactional(string scriptFile);
        /// <summary>
        /// Detect script version in file name.  It is used to update Database to that version.
        /// </summary>
        /// <returns>Version or null. If null, the caller can not call IScriptTools.DetermineScriptVersion method. The caller does not need version for update database, if file is not related to update script.</returns>
        /// <remarks>
        /// Version is counting like this "1.0.0.0", from last to first, the numbers indicate, first: Configuration Tools, least important, then Data Base Version (ApplicationServices, LinkMap, and live database (used to be DataAccess), second: Management Server or Client number, third: Applications and AdOn number. This number is the least important one for database script update, because it mostly relates to Configuration Tools file changes. In normal circumstances, the data base script update goes with Management Server or Client update. Sometimes, however, for the last digits, i.e. third digit, Application or AdOn has been updated, but there is no change to data base.
        /// 
        /// This tool is only good for ScriptSourceType.FileSystem based database update.
        /// </remarks>
        string GetScriptVersion(string scriptFile);
        /// <summary>
        /// Read embedded script content.
        /// </summary>
        /// <param name="scriptName">(relative) path of script (file) starting right with filename (first char after the name separating "." from Video OS.Services.DatabaseScripts.) Example: "BasicDatabase.V10_0_0.10_0_0_0__execute_when_not_exists_sprocSessionReportDeletedData.sql"</param>
        /// <returns>Script content of file.</returns>
        /// <remarks>This tool is only good for ScriptSourceType.Embedded based database update.</remarks>
        string GetEmbeddedScriptByName(string scriptName);
        /// <summary>
        /// Get a list of statements in the scriptFile. This is not mainly for the caller, but facilitates statement preparation for both FileSystem and Embedded scriptsource.
        /// </summary>
        IReadOnlyList<string> GetScriptStatements(string scriptFile, Dictionary<string,string> replaceTable, string databaseName, string masterEncryptionKey, string encryptedMasterEncryptionKey);
        /// <summary>
        /// Compare versions.
        /// </summary>
        int CompareVersions(string firstVersion, string secondVersion);
    }

    /// <summary>
    /// Support for unit test.
    /// </summary>
    public interface IScriptToolsTestSupport : IScriptTools
    {
        /// <summary>
        /// Query unit test scripts.
        /// </summary>
        IReadOnlyCollection<string> QueryUnitTests(string scriptFolder);
        /// <summary>
        /// Query unit test installation scripts.
        /// </summary>
        string QueryUnitTestInstallation(string scriptFolder);
        /// <summary>
        /// Query unit test classes CLR assembly script.
        /// </summary>
        string QueryUnitTestClasses(string scriptFolder);
    }
}
