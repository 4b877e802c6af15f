/*
 * Tests the SqlResourceComponent base class through a small derived component that prepares a
 * stored procedure call, binds typed parameters and runs it. The connection string names port 1 on
 * the loopback address, so preparing and binding work without a server, while execution fails at
 * the connection. MapException is overridden to record each failure message, so the test can count
 * them. The logging and tracing overrides do nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VideoOS.Utilities.Database;
using Xunit;

namespace VideoOS.Database.Common.DataAccess.Tests
{
    public class SqlResourceComponentTests
    {
        /// <summary>A data-access component as the parts derive them, against a SQL Server port where none listens.</summary>
        private class RecorderComponent : SqlResourceComponent
        {
            /// <summary>
            /// Holds each message passed to MapException, in order.
            /// </summary>
            public readonly List<string> Mapped = new List<string>();

            /// <summary>
            /// The connection string points at a loopback port where no server listens, and Connect
            /// Timeout=2 makes the failing call return within seconds.
            /// </summary>
            public RecorderComponent() : base(new SqlConnectionManager(new SqlConnectionInMemoryStorage("Data Source=127.0.0.1,1;Initial Catalog=Surveillance;Integrated Security=false;User ID=report;Password=x;Connect Timeout=2")), 0, 0)
            {
            }

            public DatabaseCommand Prepared(Guid recorderId, IEnumerable<Guid> devices)
            {
                // Prepared stops after binding and returns the base class's Command, so the test
                // can inspect the parameters without executing anything.
                PrepareStoredProcedure("reporting_web_device_overview_by_recorder_id");
                BindGuidType("@recorder_id", recorderId);
                // The device ids are bound as one parameter. The test checks only that it exists.
                BindIdTable("@devices", devices);
                return Command;
            }

            public int Run(Guid recorderId)
            {
                try
                {
                    PrepareStoredProcedure("reporting_web_device_overview_by_recorder_id");
                    BindGuidType("@recorder_id", recorderId);
                    return ExecuteNonQuery();
                }
                catch (DatabaseException ex)
                {
                    // MapException runs before the rethrow, so each failed call is recorded once
                    // and the caller still sees the DatabaseException.
                    MapException(ex);
                    throw;
                }
            }

            protected override void MapException(DatabaseException ex) => Mapped.Add(ex.Message);
            protected override bool IsDebugEnabled => false;
            protected override void AddLogEntryDatabaseConnectionLost() { }
            protected override void LogDebug(string entry) { }
            protected override void LogWarning(string entryFormat, params object[] args) { }
            protected override void Trace(string entry) { }
            protected override void Trace(Exception ex) { }
        }

        [Fact]
        public void A_stored_procedure_is_bound_by_type_and_runs_up_to_the_connection()
        {
            var recorder = Guid.NewGuid();
            using (var component = new RecorderComponent())
            {
                var command = component.Prepared(recorder, new[] { Guid.NewGuid(), Guid.NewGuid() });
                // Parameters are keyed by name, so each binding is checked regardless of the order
                // it was added in.
                var parameters = command.Parameters.Cast<IDataParameter>().ToDictionary(p => p.ParameterName);
                Assert.Equal(CommandType.StoredProcedure, command.CommandType);
                // The value is compared as a string, since its CLR type is not part of the
                // assertion.
                Assert.Equal(recorder.ToString(), parameters["@recorder_id"].Value.ToString());
                Assert.True(parameters.ContainsKey("@devices"));

                // Execution needs the connection, which fails at the unused port. The failure
                // arrives as a DatabaseException or a subtype, and Mapped receives exactly one
                // message.
                Assert.ThrowsAny<DatabaseException>(() => component.Run(recorder));
                Assert.Single(component.Mapped);
            }
        }
    }
}
