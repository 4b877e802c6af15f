/*
 * Tests the event server database update helpers without a reachable SQL Server. It covers script
 * discovery and ordering, the create-database action's failure and notification, splitting a
 * script into batches at GO, and the connection-string checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EventServerDbUpdate.ScriptHelpers;
using EventServerDbUpdate.SqlHelpers;
using EventServerDbUpdate.UpdateActions;
using Xunit;

namespace EventServerDbUpdate.Tests
{
    public class EventServerDbUpdateTests
    {
        // No SQL Server runs here: the connection goes to this machine and fails there.
        private static Dictionary<string, string> Parameters(bool externallyManaged = false) => new Dictionary<string, string>
        {
            ["SQL_CONNECTION_STRING_ES"] = "Data Source=127.0.0.1;Initial Catalog=Surveillance_ES;Integrated Security=True;Connect Timeout=1",
            ["IS_EXTERNALLY_MANAGED"] = externallyManaged ? "TRUE" : "false"
        };

        [Fact]
        public void SqlScriptFinder_OrdersScriptsByTheirFileVersion()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(dir, "Upgrade"));
            // readme.sql has no version in its name, and 2.2.0 sits in a subfolder, so the
            // ordering covers both cases.
            foreach (var name in new[] { "2.10.0.Rules.sql", "Upgrade/2.2.0.Alarms.sql", "readme.sql" })
                File.WriteAllText(Path.Combine(dir, name), "SELECT 1");

            var scripts = new SqlScriptFinder().FindSQLResources(dir).ToList();

            // Paths come back relative to the searched folder, and ordering compares versions. So
            // 2.2.0 sorts before 2.10.0, although the string "2.10" sorts before "2.2", and a name
            // without a version gets 0.0.1 and comes first.
            Assert.Equal(new[] { "readme.sql", Path.Combine("Upgrade", "2.2.0.Alarms.sql"), "2.10.0.Rules.sql" }, scripts.Select(s => s.Item1));
            Assert.Equal(new Version(0, 0, 1), scripts[0].Item2);
            Assert.Equal(new Version(2, 10, 0), scripts[2].Item2);
        }

        [Fact]
        public void CreateDatabaseAction_RunsToTheConnection_AndRetriesOnce()
        {
            var notes = new List<string>();
            var action = new CreateDatabaseAction(new SqlExecuteHelper(Parameters()));
            action.UpdateNotification += (sender, e) => notes.Add(e.ToString());

            var error = Assert.Throws<Exception>(() => action.Update());

            Assert.StartsWith("AddDatabase(): Failed to add database", error.Message);
            // Exactly one notification is raised before the failure surfaces.
            Assert.Single(notes);
        }

        [Fact]
        public void ParseSqlScript_KeepsTheWholeBatch_WhenLinesEndInLineFeedsOnly()
        {
            // The script uses bare line feeds; the first batch must hold the statement alone,
            // without the GO line or a trailing line break.
            var batches = new SqlExecuteHelper(Parameters()).ParseSqlScript("CREATE TABLE [Central].[Note] (Id int)\nGO\nSELECT 1");

            Assert.Equal("CREATE TABLE [Central].[Note] (Id int)", batches[0]);
        }

        [Fact]
        public void ExternallyManagedDatabase_RefusesMaster_AndMissingConnectionStringIsRejected()
        {
            Assert.Throws<InvalidOperationException>(() => new SqlExecuteHelper(Parameters(true)).GetSqlConnectionMaster());
            // An empty parameter set is rejected already in the constructor.
            Assert.Throws<ArgumentException>(() => new SqlExecuteHelper(new Dictionary<string, string>()));
        }
    }
}
