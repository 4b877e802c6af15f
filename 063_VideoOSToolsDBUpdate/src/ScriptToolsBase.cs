using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace VideoOS.Tools.DBUpdate
{
    /// <summary>
    /// Base class for tools supporting database update.
    /// </summary>
    public abstract class ScriptToolsBase 
    {
        // the pattern to match the version in a script file name
        private Regex versionExpression = new Regex(@"^(\d*)\.(\d*)\.(\d*)\.(.*)");

        /// <summary>
        /// Filter given filename.  Environment specific...
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <returns>Modified filename if needed.</returns>
        protected abstract string FilterFileName(string fileName);
        
        /// <summary>
        /// Filter script file names according to the given version range.
        /// </summary>
        /// <param name="files">The script files.</param>
        /// <param name="currentVersion">The current version.</param>
        /// <param name="targetVersion">The target version.</param>
        protected void FilterVersionScriptsFile(List<string> files, string currentVersion, string targetVersion)
        {
            // Expects files already sorted ascending by version; filtering and the duplicate check
            // both rely on neighbours being adjacent. Files whose name does not match the version
            // pattern are left in the list untouched.
            if (files != null && files.Count > 0)
            {
                // Holds the previous matching script version; null until the first match, so the
                // duplicate check only compares neighbouring scripts.
                string scriptVersion = null; 
                for (int i = 0; i < files.Count; i++)
                {
                    // The pattern is matched against the filtered name, so a path or resource
                    // prefix must be stripped first or no file would match.
                    string file = FilterFileName(files[i]);

                    // match the version in the file name (e.g. 5.4.0.15)
                    Match match = versionExpression.Match(file);
                    if (match.Success)
                    {
                        // release id the XXX portion in the major.minor.XXX, only version should be include in the file name
                        string completeVersion = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", match.Groups[1].Value, match.Groups[2].Value, match.Groups[3].Value);

                        // Same script number?  Should never really happen as developers should ensure no scripts with same version
                        if (scriptVersion != null && CompareVersions(completeVersion, scriptVersion) == 0)
                        {
                            // Two scripts with the same major.minor.script cannot be ordered
                            // reliably, so the whole query fails rather than running one of them.
                            throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "There are scripts with the same script number. This is not allowed. Script number: {0}", completeVersion));
                        }

                        // check if the file should not be included
                        // current version need not be included, may have been a partial update
                        // these are required to be ignored if filtering (testing)
                        if ((currentVersion != null && CompareVersions(completeVersion, currentVersion) <= 0) ||
                            (targetVersion != null && CompareVersions(completeVersion, targetVersion) > 0))
                        {
                            // Drops scripts at or below the current version and above the target.
                            // With current "5.4.0" and target "5.4.2", 5.4.0.x and 5.4.3.x go,
                            // 5.4.1.x and 5.4.2.x stay.
                            files.RemoveAt(i);
                            // Stepping back keeps the index on the element that slid into position
                            // i after the removal; without it that element would be skipped.
                            i--; // schema change in list, need to decrement
                        }

                        // next time around
                        scriptVersion = completeVersion;
                    }
                }
            }
        }

        /// <summary>
        /// Get script target from TextReader
        /// </summary>
        /// <param name="reader">The textReader.</param>
        /// <returns>The target.</returns>
        protected string GetScriptFileTarget(TextReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            // get header
            string target = string.Empty;
            // Scans every line until the marker is found, so the header may sit anywhere in the
            // file; only the first occurrence counts.
            string tmp = reader.ReadLine();
            while (tmp != null)
            {
                if (tmp.StartsWith("-- TARGET: ", StringComparison.Ordinal))
                {
                    int index = tmp.IndexOf(':');
                    // Skips the colon and the single space after it. For "-- TARGET:
                    // Surveillance", index is 9, so the value starts at 11 and spans the rest of
                    // the line.
                    int length = tmp.Length - (index + 2);
                    target = tmp.Substring(index + 2, length);
                    break;
                }
                tmp = reader.ReadLine();
            }

            // Empty when no marker exists; callers treat empty as an invalid header.
            return target;
        }

        /// <summary>
        /// Get script version
        /// </summary>
        /// <param name="scriptFile">The script file.</param>
        /// <returns>Version of script without release id. (e.g. 5.4.465)</returns>
        public string GetScriptVersion(string scriptFile)
        {
            if (scriptFile == null)
                throw new ArgumentNullException("scriptFile");

            string fileName = FilterFileName(scriptFile);

            // match the version in the file name (e.g. 5.4.0.15)
            Match versionMatch = versionExpression.Match(fileName);
            if (versionMatch.Success)
            {
                // release id the XXX portion in the major.minor.XXX, only version should be include in the file name
                string completeVersion = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", versionMatch.Groups[1].Value, versionMatch.Groups[2].Value, versionMatch.Groups[3].Value);
                // Scripts whose major version is below 2 yield null, as do names that do not match
                // the pattern; callers must handle null.
                if (Convert.ToInt32(versionMatch.Groups[1].Value, CultureInfo.InvariantCulture) < 2)
                {
                    return null;
                }
                return completeVersion;
            }

            return null;
        }

        /// <summary>
        /// Check whether script file is using sql transaction.
        /// </summary>
        /// <param name="reader">The textReader.</param>
        /// <returns>True if transaction, false if non-transaction.</returns>
        protected bool IsScriptTransactional(TextReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            // get header
            bool isTransaction = true;
            string tmp = reader.ReadLine();
            while (tmp != null)
            {
                if (tmp.StartsWith("-- SUPPORTS_TRANSACTION: ", StringComparison.Ordinal))
                {
                    int index = tmp.IndexOf(':');
                    int length = tmp.Length - (index + 2);
                    isTransaction = !tmp.Substring(index + 2, length).Equals("FALSE", StringComparison.OrdinalIgnoreCase);
                    break;
                }
                tmp = reader.ReadLine();
            }

            return isTransaction;
        }

        /// <summary>
        /// Gets the sql statement to execute on the database from the script itself.
        /// </summary>   
        /// <param name="reader">The script file reader.</param>
        /// <param name="replaceTable">Optional search and replace table to replace strings before assigning them to commands.</param>
        /// <param name="databaseName">The name of the database, cannot be null or string.Empty.</param>
        /// <param name="masterEncryptionKey">The master encryption key.</param>
        /// <param name="encryptedMasterEncryptionKey">The encrypted master encryption key.</param>
        /// <returns>The commands for the database.</returns>
        protected IReadOnlyList<string> GetStatementsFromReader(TextReader reader, Dictionary<string, string> replaceTable, string databaseName, string masterEncryptionKey, string encryptedMasterEncryptionKey)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");       

            List<string> statements = new List<string>(); 
            StringBuilder sbStatement = new StringBuilder();

            var tmp = reader.ReadLine();
            while (tmp != null)
            {
                // A batch separator must be the whole line; "GO" with surrounding spaces or a
                // trailing comment is kept as SQL text. Text after the last GO is never returned,
                // so a script must end with GO.
                if (string.Equals(tmp, "GO", StringComparison.OrdinalIgnoreCase))
                {
                    // perform search/replace (planned to use this for database name only...)
                    if (replaceTable != null && replaceTable.Count > 0)
                    {
                        foreach (string search in replaceTable.Keys)
                        {
                            string replacement = replaceTable[search];
                            // Custom replacements run before the built-in placeholders, so a table
                            // entry can itself produce "{DatabaseName}" and still get substituted.
                            sbStatement.Replace(search, replacement);
                        }
                    }                 
                    // replace database name
                    sbStatement.Replace("{DatabaseName}", databaseName);
                    // replace Encryption keys
                    sbStatement.Replace("{MasterEncryptionKey}", masterEncryptionKey);
                    sbStatement.Replace("{EncryptedMasterEncryptionKey}", encryptedMasterEncryptionKey);
                    statements.Add(sbStatement.ToString());
                    // Fresh builder per batch so each statement holds only the lines since the
                    // previous GO; consecutive GO lines yield empty statements.
                    sbStatement = new StringBuilder();
                }
                else
                {
                    sbStatement.AppendLine(tmp);
                }

                tmp = reader.ReadLine();
            }

            return statements;
        }

        /// <summary>
        /// Compare two versions
        /// </summary>
        /// <param name="firstVersion">The first version.</param>
        /// <param name="secondVersion">The second version.</param>
        /// <returns>Compare value.</returns>
        public int CompareVersions(string firstVersion, string secondVersion)
        {
            if (firstVersion == null)
                throw new ArgumentNullException("firstVersion");
            if (secondVersion == null)
                throw new ArgumentNullException("secondVersion");

            // Each part must be an integer or Convert.ToInt32 throws FormatException; a four-part
            // version uses only its first three parts.
            string[] first = firstVersion.Split('.');
            string[] second = secondVersion.Split('.');
            int firstMajor, firstMinor, firstScript;
            SplitAndConvertVersion(first, out firstMajor, out firstMinor, out firstScript);

            int secondMajor, secondMinor, secondScript;
            SplitAndConvertVersion(second, out secondMajor, out secondMinor, out secondScript);

            // Compare major 
            if (firstMajor > secondMajor)
                return 1;
            if (firstMajor.Equals(secondMajor))
            {
                // Compare minor  
                if (firstMinor > secondMinor)
                    return 1;
                if (firstMinor.Equals(secondMinor))
                {
                    // Compare build
                    if (firstScript > secondScript)
                    {
                        return 1;
                    }
                    if (firstScript.Equals(secondScript))
                    {
                        return 0;
                    }
                }
            }

            // Reached for every "less than" case at any level, including a smaller major.
            return -1;
        }

        /// <summary>
        /// Compare script versions
        /// </summary>
        /// <param name="x">The first script file.</param>
        /// <param name="y">The second script file.</param>
        /// <returns>Compare value.</returns>
        protected int CompareScriptVersion(string x, string y)
        {
            if (x == null) 
                throw new ArgumentNullException("x"); 
            if (y == null) 
                throw new ArgumentNullException("y"); 
            
            // match the version in the file name (e.g. 20.1.93.15)
            Match matchX = versionExpression.Match(FilterFileName(x));
            Match matchY = versionExpression.Match(FilterFileName(y));

            int compare = 0;
            if (matchX.Success && matchY.Success)
            {
                // only compare major.minor.script sequence and not build.
                for (int i = 1; i <= 3 && compare == 0; i++)
                {
                    // Compares numerically so 5.10 sorts after 5.9, which a string compare would
                    // reverse.
                    compare = Convert.ToInt32(matchX.Groups[i].Value, CultureInfo.InvariantCulture) - Convert.ToInt32(matchY.Groups[i].Value, CultureInfo.InvariantCulture);
                }

                if (compare == 0)
                {
                    // Same major.minor.script falls back to the rest of the name,
                    // case-insensitively, to give a stable order.
                    compare = string.Compare(matchX.Groups[4].Value, matchY.Groups[4].Value, StringComparison.OrdinalIgnoreCase);
                }
            }
            else
            {
                // A non-matching name makes the comparison, and so the whole sort, fail with
                // FailedOperationException.
                if (!matchX.Success)
                {
                    throw new FailedOperationException(string.Format(CultureInfo.InvariantCulture, VideoOS.Tools.DBUpdateCmd.Properties.Resources.InvalidScriptFilename, x));
                }
                if (!matchY.Success)
                {
                    throw new FailedOperationException(string.Format(CultureInfo.InvariantCulture, VideoOS.Tools.DBUpdateCmd.Properties.Resources.InvalidScriptFilename, y));
                }
            }

            return compare;
        }

        /// <summary>
        /// Split version and convert to integer value
        /// </summary>
        /// <param name="version">The version.</param>
        /// <param name="major">The major version</param>
        /// <param name="minor">The minor version</param>
        /// <param name="script">The script version</param>
        private static void SplitAndConvertVersion(string[] version, out int major, out int minor, out int script)
        {
            // handle case where empty string "" is supplied as version. In that case "1.0.1" is greater.
            if (version.Length == 1 && string.IsNullOrEmpty(version[0]))
            {
                version = new string[0];
            }

            // Missing parts count as int.MaxValue, so "" or "5" compares greater than any full
            // version; "5" vs "5.4.1" gives 1.
            major = version.Length > 0 ? Convert.ToInt32(version[0], CultureInfo.InvariantCulture) : int.MaxValue; // max, 1.5 < 2.1 < MAX
            minor = version.Length > 1 ? Convert.ToInt32(version[1], CultureInfo.InvariantCulture) : int.MaxValue; // max, 1.1 < 1.2 < MAX
            script = version.Length > 2 ? Convert.ToInt32(version[2], CultureInfo.InvariantCulture) : int.MaxValue; // max, 1.1.1 < 1.1.2 < MAX
        }

        /// <summary>
        /// Get embedded script from executable.
        /// </summary>
        /// <param name="scriptName">The script name.</param>
        /// <returns></returns>
        public string GetEmbeddedScriptByName(string scriptName)
        {
            string resourceName = string.Format(CultureInfo.InvariantCulture, "VideoOS.Tools.DBUpdateCmd.Scripts.{0}.sql", scriptName);
            string content = string.Empty;
            try
            {
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                // An unknown resource name returns an empty string rather than throwing.
                if (stream != null)
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        content = reader.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                // Wraps any read failure; the inner exception text is embedded in the message
                // instead of kept as InnerException.
                throw new FailedOperationException(string.Format(CultureInfo.InvariantCulture, "Unable to get script {0} Exception: {1}", scriptName, ex));
            }
            return content;
        }
    }
}
