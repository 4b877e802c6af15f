using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace VideoOS.Tools.DBUpdate
{
    /// <summary>
    /// Tools class for performing script database update.
    /// </summary>
    public class ScriptTools: ScriptToolsBase, IScriptToolsTestSupport, IScriptTools
    {
        /// <summary>
        /// Query IDP scripts
        /// </summary>
        /// <param name="scriptFolder">The sript folder.</param>
        /// <returns>The IDP scripts</returns>
        public IReadOnlyList<string> QueryIdpScripts(string scriptFolder)
        {
            List<string> scripts = new List<string>();

            // Each name is searched in all subfolders; several matches for one name are all
            // returned, in folder-search order, and the four groups keep this fixed order.
            scripts.AddRange(Directory.GetFiles(scriptFolder, "ApplicationDbScript.sql", SearchOption.AllDirectories));
            scripts.AddRange(Directory.GetFiles(scriptFolder, "ConfigurationDbScript.sql", SearchOption.AllDirectories));
            scripts.AddRange(Directory.GetFiles(scriptFolder, "PersistedGrantDbScript.sql", SearchOption.AllDirectories));
            scripts.AddRange(Directory.GetFiles(scriptFolder, "SIDToString.sql", SearchOption.AllDirectories));
            
            // Null rather than an empty list when nothing is found; callers must check for it.
            if (scripts.Count == 0)
            {
                return null;
            }

            return scripts;
        }

        /// <summary>
        /// Query scripts for IM-Functions
        /// </summary>
        /// <param name="scriptFolder">The sript folder.</param>
        /// <returns>The scripts</returns>
        public IReadOnlyList<string> QueryIMFunctionsScripts(string scriptFolder)
        {
            List<string> scripts = new List<string>();

            scripts.AddRange(Directory.GetFiles(scriptFolder, "SIDToString.sql", SearchOption.AllDirectories));
            if (scripts.Count == 0)
            {
                return null;
            }

            return scripts;
        }

        /// <summary>
        /// Query scripts
        /// </summary>
        /// <param name="scriptFolder">The sript folder.</param>
        /// <param name="currentVersion">The current version.</param>
        /// <param name="targetVersion">The target version.</param>
        /// <returns>All scripts</returns>
        public IReadOnlyList<string> QueryScripts(string scriptFolder, string currentVersion, string targetVersion)
        {
            List<string> files = new List<string>();
            files.AddRange(Directory.GetFiles(scriptFolder, "*.sql"));
            // Sort before filtering because FilterVersionScriptsFile relies on ascending order. A
            // non-matching .sql name throws here.
            files.Sort(CompareScriptVersion);

            // Null, not empty, when the folder has no scripts; an empty result after filtering is
            // still returned as a list.
            if (files.Count == 0)
            {
                return null;
            }

            FilterVersionScriptsFile(files, currentVersion, targetVersion);

            // check for ga_devel scripts...
            string tempFolder = Path.Combine(scriptFolder, "temp");

            if (Directory.Exists(tempFolder))
            {
                List<string> devTemp = new List<string>();
                // Scripts numbered 0.0.x in the temp subfolder are appended after the versioned
                // ones without range filtering, so they always run last.
                devTemp.AddRange(Directory.GetFiles(tempFolder, "0.0.*.sql"));
                if (devTemp.Count > 0)
                {
                    devTemp.Sort(CompareScriptVersion);
                    files.AddRange(devTemp);
                }
            }

            // filter out incorrect scripts
            return files.FindAll(SurveillanceScripts);
        }

        /// <summary>
        /// Query stored procedures for IM.
        /// </summary>
        /// <param name="scriptFolder">The sript folder.</param>
        /// <returns>All stored procedure scripts</returns>
        public IReadOnlyList<string> QueryStoredProcedures(string scriptFolder)
        {
            List<string> files = new List<string>();
            string storedProcedureFolder = Path.Combine(scriptFolder, "StoredProcedures");
            // Functions come first so procedures that use them are created after them; throws
            // DirectoryNotFoundException if the Functions folder is missing.
            string[] functions = Directory.GetFiles(Path.Combine(storedProcedureFolder, "Functions"), "*.sql", SearchOption.AllDirectories);
            string[] allStoredProcedures = Directory.GetFiles(storedProcedureFolder, "*.sql", SearchOption.AllDirectories);
            files.AddRange(functions);
            // Except removes the function files already added; it also removes duplicate paths
            // from the rest.
            files.AddRange(new List<string>(allStoredProcedures).Except(new List<string>(functions)));

            if (files.Count == 0)
            {
                return null;
            }

            // filter out incorrect scripts
            return files.FindAll(SurveillanceScripts);
        }

        /// <summary>
        /// Query unit test files
        /// </summary>
        /// <remarks>All test directories unconditionally.  Script may check whether test is meaningful to run.</remarks>
        /// <param name="scriptFolder">The sript folder.</param>
        /// <returns>All unit test file</returns>
        public IReadOnlyCollection<string> QueryUnitTests(string scriptFolder)
        {
            List<string> files = new List<string>();
            
            string testFolder = Path.Combine(scriptFolder, "StoredProcedures");
            // Same folder as the stored procedures; the TARGET header decides which files count as
            // tests.
            files.AddRange(Directory.GetFiles(testFolder, "*.sql", SearchOption.AllDirectories));

            if (files.Count == 0)
            {
                return null;
            }

            // filter out incorrect scripts
            return files.FindAll(UnitTestScripts);
        }

        /// <summary>
        /// Query unit test installation file
        /// </summary>
        /// <param name="scriptFolder">The sript folder.</param>
        /// <returns>TSQLT framework installation file</returns>
        public string QueryUnitTestInstallation(string scriptFolder)
        {
            string unitTestFolder = Path.Combine(scriptFolder, "TSQLT");
            return unitTestFolder + "\\InstallFramework.sql";
        }

        /// <summary>
        /// Query unit test class file
        /// </summary>
        /// <param name="scriptFolder">The sript folder.</param>
        /// <returns>TSQLT test classes installation file</returns>
        public string QueryUnitTestClasses(string scriptFolder)
        {
            string unitTestFolder = Path.Combine(scriptFolder, "TSQLT");
            return unitTestFolder + "\\TestClasses.sql";
        }
        
        // only really support surveillance database.
        private bool SurveillanceScripts(string scriptFile)
        {
            // A file whose target is something else is dropped; one without a target throws in
            // GetScriptFileTarget.
            return GetScriptFileTarget(scriptFile).Equals("Surveillance", StringComparison.OrdinalIgnoreCase);
        }

        // only really support surveillance unit test.
        private bool UnitTestScripts(string scriptFile)
        {
            return GetScriptFileTarget(scriptFile).Equals("Test", StringComparison.OrdinalIgnoreCase);
        }

        // get target for surveillance scripts
        private string GetScriptFileTarget(string scriptFile)
        {
            string target = string.Empty;

            // get header
            try
            {
                using (StreamReader reader = new StreamReader(scriptFile))
                {
                    target = GetScriptFileTarget(reader);
                }
            }
            catch (IOException ex)
            {
                // Only IOException is wrapped; other failures such as access denied propagate
                // unchanged.
                throw new FailedOperationException(string.Format(CultureInfo.InvariantCulture, VideoOS.Tools.DBUpdateCmd.Properties.Resources.ErrorReadingScriptFile, scriptFile, ex.Message));
            }

            if (string.IsNullOrEmpty(target))
            {
                throw new FailedOperationException(string.Format(CultureInfo.InvariantCulture, VideoOS.Tools.DBUpdateCmd.Properties.Resources.InvalidScriptHeader, scriptFile));
            }

            return target;
        }
        
        /// <summary>
        /// Check whether script file is using sql transaction.
        /// </summary>
        /// <param name="scriptFile">Script file name.</param>
        /// <returns>True if transaction, false if non-transaction.</returns>
        public bool IsScriptTransactional(string scriptFile)
        {
            try
            {
                using (StreamReader reader = new StreamReader(scriptFile))
                {
                    return IsScriptTransactional(reader);
                }
            }
            catch (IOException ex)
            {
                throw new FailedOperationException(string.Format(CultureInfo.InvariantCulture, VideoOS.Tools.DBUpdateCmd.Properties.Resources.ErrorReadingScriptFile, scriptFile, ex.Message));
            }
        }

        /// <summary>
        /// Get the statements to execute on the database based on the script parameter.
        /// </summary>
        /// <param name="scriptFile">The script file to read from.</param>
        /// <param name="replaceTable">Optional search and replace table to replace strings before assigning them to commands.</param>
        /// <param name="databaseName">The name of the database.</param>
        /// <param name="masterEncryptionKey">The master encryption key.</param>
        /// <param name="encryptedMasterEncryptionKey">The encrypted master encryption key.</param>
        /// <returns>The commands for the database.</returns>
        public IReadOnlyList<string> GetScriptStatements(string scriptFile, Dictionary<string, string> replaceTable, string databaseName, string masterEncryptionKey, string encryptedMasterEncryptionKey)
        {
            try
            {                
                using (StreamReader reader = new StreamReader(scriptFile))
                {
                    return GetStatementsFromReader(reader, replaceTable, databaseName, masterEncryptionKey, encryptedMasterEncryptionKey);
                }                
            }
            catch (IOException ex)
            {
                throw new FailedOperationException(string.Format(CultureInfo.InvariantCulture, VideoOS.Tools.DBUpdateCmd.Properties.Resources.ErrorReadingScriptFile, scriptFile, ex.Message));
            }
        }

        /// <summary>
        /// Filter given filename.  Environment specific...
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <returns>Modified filename if needed.</returns>
        protected override string FilterFileName(string fileName)
        {
            // Only the file name is matched against the version pattern, so folder names
            // containing dots do not affect it.
            return Path.GetFileName(fileName);
        }
    }
}
