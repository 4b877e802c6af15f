/*
 * Serves as the base for the reporting data components. It connects through
 * SqlConnectionManagerSingleton.Manager, and MapException throws each database exception as it
 * arrives. Debug is off and each logging and tracing hook is empty, so nothing is logged from this
 * layer.
 */
using System;
using VideoOS.Database.Common.DataAccess;
using VideoOS.Utilities.Database;

namespace VideoOS.Reporting.Web.Plugin.DataAccess
{
    internal class ReportingResourceComponent : SqlResourceComponent
    {
        public ReportingResourceComponent() : base(SqlConnectionManagerSingleton.Manager, 0, 0) { }

        protected override void MapException(DatabaseException ex)
        {
            throw ex;
        }

        protected override void AddLogEntryDatabaseConnectionLost()
        {
        }

        protected override bool IsDebugEnabled => false;

        protected override void LogDebug(string entry)
        {
        }

        protected override void LogWarning(string entryFormat, params object[] args)
        {
        }

        protected override void Trace(Exception ex)
        {
        }

        protected override void Trace(string entry)
        {
        }
    }
}
