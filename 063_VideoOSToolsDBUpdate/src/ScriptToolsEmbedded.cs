using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace VideoOS.Tools.DBUpdate
{
    /// <summary>
    /// Tools class for performing script database update.
    /// </summary>
    public class ScriptToolsEmbedded: ScriptToolsBase, IScriptTools
    {
        /// <summary>
        /// Filter given filename.  Strips the embedded resource prefix.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <returns>Modified filename if needed.</returns>
        protected override string FilterFileName(string fileName)
        {
            // Only the Legacy prefix is removed; other resources such as the IDP ones keep their
            // full name and do not match the version pattern.
            return fileName?.Replace("VideoOS.Tools.DBUpdateCmd.Scripts.Legacy.", "");
        }

        /// <summary>
        /// Query IDP scripts
        /// </summary>
        /// <param name="scriptFolder">The sript folder.</param>
        /// <returns>The scripts</returns>
        public IReadOnlyList<string> QueryIdpScripts(string scriptFolder)
        {
            // The scriptFolder argument is unused; the list is fixed and points at embedded
            // resources, not files.
            return new List<string>
            {
                "VideoOS.Tools.DBUpdateCmd.Scripts.Legacy.IDP.ApplicationDbScript.sql",
                "VideoOS.Tools.DBUpdateCmd.Scripts.Legacy.IDP.ConfigurationDbScript.sql",
                "VideoOS.Tools.DBUpdateCmd.Scripts.Legacy.IDP.PersistedGrantDbScript.sql",
                "VideoOS.Tools.DBUpdateCmd.Scripts.SIDToString.sql"
            };
        }

        /// <summary>
        /// Query scripts for IM-Functions
        /// </summary>
        /// <param name="scriptFolder">The sript folder.</param>
        /// <returns>The scripts</returns>
        public IReadOnlyList<string> QueryIMFunctionsScripts(string scriptFolder)
        {
            // Fixed single resource; scriptFolder is ignored.
            return new List<string>
            {
                "VideoOS.Tools.DBUpdateCmd.Scripts.SIDToString.sql"
            };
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
            // currentVersion must not be null; CompareVersions throws ArgumentNullException for
            // it.
            List<string> scripts = new List<string>();
            // Only support compatible resource with current version in application
            if (CompareVersions(currentVersion, "20.3.20") > 0)
            {
                // Built-in scripts stop at 20.3.20, so a database already past that cannot be
                // moved further with them.
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "It is not possible to upgrade database with embedded script to more than version 20.3.20. Current version is: {0}", currentVersion));
            }

            // Embedded scripts must now only upgrade incrementally...
            List<string> embeddedScripts = Assembly.GetExecutingAssembly().GetManifestResourceNames().Where(s => (s.Contains("Scripts.Legacy") && !s.Contains("Scripts.Legacy.IDP."))).ToList();
            scripts.AddRange(embeddedScripts);

            // The list is not sorted first, so filtering and the duplicate check depend on the
            // order GetManifestResourceNames returns.
            FilterVersionScriptsFile(scripts, currentVersion, targetVersion);

            return scripts;
        }

        /// <summary>
        /// Query stored procedures for IM.
        /// </summary>
        /// <param name="scriptFolder">The sript folder.</param>
        /// <returns>All stored procedure scripts</returns>
        public IReadOnlyList<string> QueryStoredProcedures(string scriptFolder)
        {
            // No stored procedures are shipped built-in, so callers get an empty list, not null.
            return new List<string>();
        }

        /// <summary>
        /// Check whether script file is using sql transaction.
        /// </summary>
        /// <param name="scriptFile">Script file name.</param>
        /// <returns>True if transaction, false if non-transaction.</returns>
        public bool IsScriptTransactional(string scriptFile)
        {
            // scriptFile must be the full manifest resource name as returned by the query methods.
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(scriptFile);
            if (stream != null)
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    return IsScriptTransactional(reader);
                }
            }
            else
            {
                throw new FailedOperationException(string.Format(CultureInfo.InvariantCulture, VideoOS.Tools.DBUpdateCmd.Properties.Resources.ErrorReadingScriptFile, scriptFile, "Could not load embedded resource"));
            }
        }

        /// <summary>
        /// Gets the sql statement to execute on the database from the script itself for an embedded script
        /// </summary>   
        /// <param name="scriptFile">The script file name.</param>
        /// <param name="replaceTable">Optional search and replace table to replace strings before assigning them to commands.</param>
        /// <param name="databaseName">The name of the database, cannot be null or string.Empty.</param>
        /// <param name="masterEncryptionKey">The master encryption key.</param>
        /// <param name="encryptedMasterEncryptionKey">The encrypted master encryption key.</param>
        /// <returns>The commands for the database.</returns>
        public IReadOnlyList<string> GetScriptStatements(string scriptFile, Dictionary<string, string> replaceTable, string databaseName, string masterEncryptionKey, string encryptedMasterEncryptionKey)
        {
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(scriptFile);
            if (stream != null)
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    return GetStatementsFromReader(reader, replaceTable, databaseName, masterEncryptionKey, encryptedMasterEncryptionKey);
                }
            }
            else
            {
                throw new FailedOperationException(string.Format(CultureInfo.InvariantCulture, VideoOS.Tools.DBUpdateCmd.Properties.Resources.ErrorReadingScriptFile, scriptFile, "Could not load embedded resource"));
            }
        }
    }
}
