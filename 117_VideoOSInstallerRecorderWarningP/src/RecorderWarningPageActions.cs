/*
 * Decides whether the recorder warning page appears, using installer global data and queries
 * against the configuration database named by the stored connection string. The checks run in a
 * fixed order, and the first one that settles the answer returns. A discarded or newly created
 * database hides the page, and so does a database version of 12.2 or later. More than one
 * recording server shows the page, and none hides it. A single server on the management server's
 * own host also hides it. Each query opens its own connection, and each step maps a database
 * failure to hide or show in its own way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VideoOS.Installer.Common;
using VideoOS.Installer.UI.Framework;
using VideoOS.Utilities.Database;

namespace VideoOS.Installer.RecorderWarningPlugin
{
    /// <summary>
    /// Wizard page setup is a two-phased process. First, the start page is set up. Next a page is set up for each page in the path.
    /// </summary>
    /// <seealso cref="VideoOS.Installer.UI.Framework.PageSetupActionsBase" />
    public class RecorderWarningPageActions : PageSetupActionsBase
    {
        /// <summary>
        /// Name of page - must match page id used in path
        /// </summary>
        public override string PageName => "RecorderWarningPage";

        /// <summary>
        /// Setup page
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public override bool BeforeActivatePage(Dictionary<string, string> parameters)
        {
            // When existing data is not kept (value "No", in any letter case), there is no old
            // configuration to warn about, so the page is skipped. A missing key falls through to
            // the next check.
            String keepData;
            if (GlobalData.TryGetValue("SQL-KEEP-DATA", out keepData) &&
                String.Compare(keepData, "No", StringComparison.OrdinalIgnoreCase) == 0)
                return false;

            // In the same way, a newly created database has no recording servers yet, so "Yes"
            // here hides the page.
            String createDatabase;
            if (GlobalData.TryGetValue("SQL-CREATE-DATABASE", out createDatabase) &&
                String.Compare(createDatabase, "Yes", StringComparison.OrdinalIgnoreCase) == 0)
                return false;

            // Upgrade - check recording servers
            String connectionString;
            // Without a connection string none of the database checks run, and control reaches the
            // final return true, which shows the warning.
            if (GlobalData.TryGetValue("SQL_CONNECTION_STRING_MS", out connectionString))
            {
                // check version, if support evidence lock do not indicate driver update
                try
                {
                    using (DatabaseConnection databaseConnection = new DatabaseConnection(connectionString))
                    {
                        using (var databaseCommand = databaseConnection.CreateCommand("SELECT [version] FROM [SYSTEM]"))
                        {
                            databaseCommand.CommandType = CommandType.Text;
                            using (DatabaseDataReader tableItems = databaseCommand.ExecuteReader(CommandBehavior.SingleRow))
                            {
                                if (tableItems.Read())
                                {
                                    string version = tableItems.GetString(0);
                                    if (!String.IsNullOrEmpty(version))
                                    {
                                        // Version needs at least a major and a minor part, so a
                                        // value such as "12" or non-numeric text throws here, and
                                        // the catch below hides the page.
                                        Version ver = new Version(version);
                                        // For example, "12.2.0" or "13.0" returns false, while
                                        // "12.1" or "11.3" goes on to the server count.
                                        if (ver.Major == 12 && ver.Minor >= 2 
                                            || ver.Major > 12)
                                        {
                                            // Not a relevant upgrade
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // Any failure while connecting, reading or parsing the version hides the page.
                    return false;
                }

                try
                {
                    using (DatabaseConnection databaseConnection = new DatabaseConnection(connectionString))
                    {
                        using (var databaseCommand = databaseConnection.CreateCommand("SELECT COUNT(*) FROM [RecordingServerService]"))
                        {
                            databaseCommand.CommandType = CommandType.Text;
                            using (DatabaseDataReader tableItems = databaseCommand.ExecuteReader(CommandBehavior.SingleRow))
                            {
                                if (tableItems.Read())
                                {
                                    // Two or more servers always show the warning and zero hides
                                    // it. Exactly one server, or no row read, falls through to the
                                    // host-name check.
                                    int resultCount = tableItems.GetInt32(0);
                                    if (resultCount > 1)
                                    {
                                        return true;
                                    }
                                    else if (resultCount == 0)
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // Show warning
                    return true;
                }

                // Counts recording servers whose host_name equals the stored
                // ManagementServerHostName setting. When the total above was one, a count of
                // exactly one here means that server is on the management host, so the page is
                // hidden.
                try
                {
                    using (DatabaseConnection databaseConnection = new DatabaseConnection(connectionString))
                    {
                        using (var databaseCommand = databaseConnection.CreateCommand("SELECT COUNT(*) FROM RecordingServerService WHERE [host_name] IN (SELECT [SETTING] FROM SystemSettings WHERE [Name] = 'ManagementServerHostName')"))
                        {
                            databaseCommand.CommandType = CommandType.Text;
                            using (DatabaseDataReader tableItems = databaseCommand.ExecuteReader(CommandBehavior.SingleRow))
                            {
                                if (tableItems.Read() && tableItems.GetInt32(0) == 1)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
                catch
                {
                   // just show anyway - even though DB issues
                }

            }

            // Reached with no connection string, or when the host-name query matches no server or
            // fails; the warning is then shown.
            return true;
        }
    }
}
