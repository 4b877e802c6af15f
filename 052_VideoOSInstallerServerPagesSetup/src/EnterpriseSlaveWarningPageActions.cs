/*
 * Decides whether the enterprise server warning page is shown during setup. BeforeActivatePage
 * reads installer flags from GlobalData. Only for an upgrade that keeps the existing SQL data and
 * creates no new database does it query the management server database. The page is shown only if
 * that query finds a row in EnterpriseServers.
 */
using System;
using System.Collections.Generic;
using System.Data;

using VideoOS.Installer.Common;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.UI.Framework;
using VideoOS.Utilities.Database;

namespace VideoOS.Installer.ServerPagesSetupPlugin
{
    public class EnterpriseSlaveWarningPageActions : PageSetupActionsBase
    {
        /// <summary>
        /// Property used to identify these page actions with a page
        /// </summary>
        public override string PageName
        {
            get
            {
                return "EnterpriseSlaveWarningPage";
            }
        }

        public override bool BeforeActivatePage(Dictionary<string, string> parameters)
        {
            if (parameters == null) throw new ArgumentNullException("parameters");

            // These defaults apply when a key is missing from GlobalData: treat the run as an
            // upgrade that keeps data and creates no database. The comparisons ignore case, so
            // "TRUE" counts but "1" does not.
            bool isUpgrade = true;
            bool SQLKeepData = true;
            bool installNewDatabase = false;
            string value;

            if (GlobalData.TryGetValue("IS_UPGRADE", out value))
                isUpgrade = string.Equals("true", value, StringComparison.OrdinalIgnoreCase);

            if (GlobalData.TryGetValue("SQL-KEEP-DATA", out value))
                SQLKeepData = string.Equals("yes", value, StringComparison.OrdinalIgnoreCase);

            if (GlobalData.TryGetValue("SQL-CREATE-DATABASE", out value))
                installNewDatabase = string.Equals("yes", value, StringComparison.OrdinalIgnoreCase);

            // && evaluates left to right, so the database is queried only after all three flags
            // pass.
            return isUpgrade && !installNewDatabase && SQLKeepData && CheckIfExistsEnterpriseSlaves();
        }

        /// <summary>
        /// Returns false without touching the database when no SQL_CONNECTION_STRING_MS is stored.
        /// A DatabaseException is rethrown as InstallationAdapterException, and other exceptions
        /// pass through.
        /// </summary>
        private static bool CheckIfExistsEnterpriseSlaves()
        {
            string connectionString;

            if (GlobalData.TryGetValue("SQL_CONNECTION_STRING_MS", out connectionString))
            {
                try
                {
                    return QueryAnyEnterpriseSlaveConfigured(connectionString);
                }
                catch (DatabaseException exception)
                {
                    throw new InstallationAdapterException("Failed while checking the database for Enterprise servers.", exception);
                }
            }

            return false;
        }

        private static bool QueryAnyEnterpriseSlaveConfigured(string connectionString)
        {
            // The EXISTS guard keeps the batch from failing on a database without the
            // EnterpriseServers table; then no rows come back and the method returns false.
            string query = @"IF (EXISTS (SELECT TOP 1 * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = 'dbo' AND  TABLE_NAME = 'EnterpriseServers'))
BEGIN
  SELECT TOP 1 * FROM [EnterpriseServers]
END";

            using (var databaseConnection = new DatabaseConnection(connectionString))
            {
                using (var command = databaseConnection.CreateCommand(query.ToString()))
                {
                    command.CommandType = CommandType.Text;

                    // SingleRow is enough because only whether a row exists matters, not its
                    // contents.
                    using (var reader = command.ExecuteReader(CommandBehavior.SingleRow))
                    {
                        if (reader.HasRows == true)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
