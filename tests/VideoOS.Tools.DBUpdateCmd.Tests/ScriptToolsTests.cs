/*
 * Tests ScriptTools on .sql files written into a fresh temp folder for each test. Each file name
 * starts with a dotted version, and a script without a "-- TARGET:" header is refused.
 * QueryScripts keeps Surveillance scripts above the current version and up to an optional target
 * version, in numeric order. GetScriptStatements splits a script at GO lines and fills its
 * placeholders; the other methods read the transaction flag and the version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VideoOS.Tools.DBUpdate;
using Xunit;

namespace VideoOS.Tools.DBUpdateCmd.Tests
{
    // Script discovery and parsing of the engine (063) on script files the test writes.
    public class ScriptToolsTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "dbupdate-scripts-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// One ScriptTools instance serves every call in a test.
        /// </summary>
        private readonly ScriptTools _tools = new ScriptTools();

        public ScriptToolsTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private string Write(string name, string text)
        {
            string path = Path.Combine(_folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void QueryScriptsOrdersByVersionAndKeepsSurveillanceScriptsInRange()
        {
            Write("2.0.0.Old.sql", "-- TARGET: Surveillance\nGO\n");
            Write("2.0.10.Tenth.sql", "-- TARGET: Surveillance\nGO\n");
            Write("2.0.2.Second.sql", "-- TARGET: Surveillance\nGO\n");
            Write("2.0.3.TestOnly.sql", "-- TARGET: Test\nGO\n");
            Write("2.0.11.Later.sql", "-- TARGET: Surveillance\nGO\n");

            // Traced with current 2.0.1 and target 2.0.10: 2.0.0 is too old, 2.0.3 targets Test,
            // and 2.0.11 is past the target. That leaves 2.0.2 then 2.0.10, in numeric order where
            // text order would put 2.0.10 first.
            var scripts = _tools.QueryScripts(_folder, "2.0.1", "2.0.10").Select(Path.GetFileName);

            Assert.Equal(new[] { "2.0.2.Second.sql", "2.0.10.Tenth.sql" }, scripts);
        }

        [Fact]
        public void ScriptsWithTheSameNumberAreRefused()
        {
            Write("2.0.2.One.sql", "-- TARGET: Surveillance\nGO\n");
            Write("2.0.2.Two.sql", "-- TARGET: Surveillance\nGO\n");

            // Two files with version 2.0.2 make the query throw; a null target means no upper
            // bound.
            Assert.Throws<InvalidOperationException>(() => _tools.QueryScripts(_folder, "2.0.1", null));
        }

        [Fact]
        public void ScriptNumberedAsTheCurrentVersionIsDroppedAndANewDatabaseGetsAll()
        {
            Write("2.0.1.First.sql", "-- TARGET: Surveillance\nGO\n");
            Write("2.0.2.Second.sql", "-- TARGET: Surveillance\nGO\n");

            Assert.Equal(new[] { "2.0.2.Second.sql" }, _tools.QueryScripts(_folder, "2.0.1", null).Select(Path.GetFileName));
            // A script with exactly the current version is skipped, and a null current version, as
            // for a new database, keeps every script.
            Assert.Equal(new[] { "2.0.1.First.sql", "2.0.2.Second.sql" }, _tools.QueryScripts(_folder, null, null).Select(Path.GetFileName));
        }

        [Fact]
        public void ScriptWithoutTargetHeaderIsRefused()
        {
            string path = Write("2.0.2.NoHeader.sql", "SELECT 1\nGO\n");

            var ex = Assert.Throws<FailedOperationException>(() => _tools.QueryScripts(_folder, "2.0.1", null));
            // The message names the script by its full path.
            Assert.Equal("Script " + path + " has an invalid script header.", ex.Message);
        }

        [Fact]
        public void StatementsAreSplitAtGoWithPlaceholdersReplaced()
        {
            // The body has both header lines, a USE with the database placeholder, an upper-case
            // GO, a SELECT with two placeholders, a lower-case go, and a last SELECT with no GO
            // after it.
            string path = Write("2.0.5.Body.sql",
                "-- TARGET: Surveillance\n-- SUPPORTS_TRANSACTION: FALSE\nUSE [{DatabaseName}]\nGO\nSELECT '{MasterEncryptionKey}', '{Owner}'\ngo\nSELECT 'not run'\n");

            // "{Owner}" comes from the dictionary, the database name fills "{DatabaseName}" and
            // "mk" fills "{MasterEncryptionKey}"; this text has no placeholder for "emk".
            var statements = _tools.GetScriptStatements(path, new Dictionary<string, string> { { "{Owner}", "dbo" } }, "Surveillance", "mk", "emk");

            // Two statements, not three: text after the last GO is not returned, and GO is matched
            // regardless of case.
            Assert.Equal(2, statements.Count);
            // EndsWith because the first statement also carries the header comment lines before
            // the USE; each statement ends with Environment.NewLine.
            Assert.EndsWith("USE [Surveillance]" + Environment.NewLine, statements[0]);
            Assert.Equal("SELECT 'mk', 'dbo'" + Environment.NewLine, statements[1]);
            // "SUPPORTS_TRANSACTION: FALSE" makes the script non-transactional, and the version
            // comes from the file name.
            Assert.False(_tools.IsScriptTransactional(path));
            Assert.Equal("2.0.5", _tools.GetScriptVersion(path));
        }

        [Fact]
        public void VersionsCompareNumericallyAndOldScriptsHaveNoVersion()
        {
            Assert.True(_tools.CompareVersions("5.10.0", "5.9.0") > 0);
            Assert.True(_tools.CompareVersions("1.5.1", "1.5.2") < 0);
            Assert.Equal(0, _tools.CompareVersions("2.0.1.7", "2.0.1"));
            Assert.Null(_tools.GetScriptVersion("1.9.0.Old.sql"));
        }
    }
}
