/*
 * Provides installer page actions for the database install page, the existing-database page, the
 * IIS website page and the service account page. The framework calls BeforeActivatePage to decide
 * whether a page is shown and BeforeLeavePage to decide whether the user may move on. The actions
 * share state through GlobalData string keys such as INSTALLATION_MODE, SQL_CONNECTION_STRING_MS,
 * SQL-CREATE-DATABASE and SQL-KEEP-DATA, so later pages see what earlier ones wrote. The
 * existing-database actions can reuse a Management Server connection string found in the registry
 * and derive the related connection strings from it. They also block a database edition downgrade
 * and stop on duplicate devices by throwing RunActionException. Defining CODE_ANALYSIS keeps the
 * SuppressMessage attribute below, because that attribute is conditional on this symbol.
 */
#define CODE_ANALYSIS

namespace VideoOS.Installer.ServerPagesSetupPlugin
{
    using System.Data.SqlClient;
    using VideoOS.Installer.Manager;
    using VideoOS.Tools.DBUpdate;
    using VideoOS.Installer.ServerConfiguratorPlugin;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using VideoOS.Installer.Common;
    using VideoOS.Installer.Common.Utilities;
    using VideoOS.Utilities.Database;
    using VideoOS.Installer.Interfaces;
    using VideoOS.Installer.Interfaces.Content;
    using VideoOS.Installer.Logging;
    using Microsoft.Win32;
    using System.Security;
    using System.Security.Principal;
    using System.Windows.Forms;
    using VideoOS.Installer.UI.Framework;
    using VideoOS.Installer.UI.Framework.IISSetup;
    using VideoOS.Utilities.Network;
    using VideoOS.Vms.Utilities;
    using VideoOS.Vms.Utilities.Oem;
    using VideoOS.Common.Integration.LicenseInfo;

    /// <summary>
    /// Database install page action
    /// </summary>
    public class DbInstallSetupPageActions : DbInstallPageActions
    {


        /// <summary>
        /// Execute needed tasks before activate the page
        /// </summary>
        /// <param name="parameters">Page links paramters</param>
        public override bool BeforeActivatePage(System.Collections.Generic.Dictionary<string, string> parameters)
        {
            // The base result is discarded, so only the installation mode decides whether this
            // page is shown.
            base.BeforeActivatePage(parameters);
            string installationMode;
            // If INSTALLATION_MODE is unset, or set to any mode other than the two named below,
            // the page is shown.
            if (GlobalData.TryGetValue("INSTALLATION_MODE", out installationMode))
            {
                if (installationMode == "Typical" || installationMode == "HradwareMode")
                {
                    // Typical and HradwareMode hide the page by returning false.
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Execute needed tasks before leave the page
        /// </summary>
        /// <param name="parameters">Page links parameters</param>
        public override bool BeforeLeavePage(System.Collections.Generic.Dictionary<string, string> parameters)
        {
            // The base result is discarded, so leaving this page can only be refused by a false
            // result from ClrEnable.
            base.BeforeLeavePage(parameters);
            var g = GlobalData.ToDict();
            // SQL-SERVER-LOCAL is derived only when it is still unset: InstallNewServerChecked "1"
            // gives "yes", and any other value gives "no". When the key is missing,
            // InstallNewServerChecked must already be present, because the indexer reads it
            // directly.
            if (!g.ContainsKey("SQL-SERVER-LOCAL"))
            {
                GlobalData.SetValue("SQL-SERVER-LOCAL", g["InstallNewServerChecked"] == "1" ? "yes" : "no", "DbInstallSetupPageActions.BeforeLeavePage()");   
                // The snapshot is taken again after the write so that g includes SQL-SERVER-LOCAL.
                g = GlobalData.ToDict();
            }

            // A dependent client is one with InstallNewServerChecked equal to "1" but no
            // InstallNewServerText. Only this case is exempt from enabling CLR.
            bool isDependentClient = g.ContainsKey("InstallNewServerChecked") && string.Compare(g["InstallNewServerChecked"], "1", StringComparison.CurrentCultureIgnoreCase) == 0 && !g.ContainsKey("InstallNewServerText");

            // CLR is enabled only when the database is not externally managed, a new database is
            // being created, and the install is not a dependent client. SQL-CREATE-DATABASE is
            // read without a key check, so it must exist whenever IS_EXTERNALLY_MANAGED is
            // "false".
            if (g.ContainsKey("IS_EXTERNALLY_MANAGED") && g["IS_EXTERNALLY_MANAGED"].Equals("false", StringComparison.OrdinalIgnoreCase) && g["SQL-CREATE-DATABASE"] == "yes" && !isDependentClient)
            {
                // Only the server part of the Management Server connection string is passed, for
                // example "sql01\INST" from "Data Source=sql01\INST;Initial Catalog=Surveillance".
                return DatabaseCommon.ClrEnable((new SqlConnectionStringBuilder(g["SQL_CONNECTION_STRING_MS"]).DataSource));
            }

            return true;
        }

    }

    /// <summary>
    /// Database exist action
    /// </summary>
    public class DBExistingSetupActions : DbExistingPageActions
    {
        /// <summary>
        /// Name put on the location parameter when setting global parameters 
        /// </summary>
        private const string LocationName = "DbExistingSetupActions.BeforeActivatePage()";

        /// <summary>
        /// Execute needed tasks before activate the page 
        /// </summary>
        /// <param name="parameters">Page links parameters</param>
        /// <exception cref="T:System.ArgumentException">Thrown in inner method when the parameters dictionary is not null and does not contain the key SQL_CONNECTION_STRING_MS.</exception>
        /// <exception cref="T:VideoOS.Installer.UI.Framework.UIFrameworkErrorException">Thrown in inner method when an unhandled exception was detected.</exception>
        public override bool BeforeActivatePage(System.Collections.Generic.Dictionary<string, string> parameters)
        {
            // The page is shown unless the base class declines it or the mode is Typical.
            bool showPage = true;
            SqlConnectionInMemoryStorage sqlConnectionInMemoryStorage = null;
            ISqlConnectionManager sqlConnectionManager = null;
            string installationMode;
            // Without an installation mode no defaults, validation or reuse happen, and the page
            // is simply shown.
            if (!GlobalData.TryGetValue("INSTALLATION_MODE", out installationMode))
            {
                return true;
            }

            if (installationMode == "Typical")
            {
                // Typical mode starts from a fresh database, and these values stay unless a
                // reusable connection is accepted below.
                SetDefaultParameters();
            }

            // This must run before the base call and before the duplicate check, because both
            // depend on SQL_CONNECTION_STRING_MS being present in GlobalData.
            ValidateParameters(parameters);

            if (base.BeforeActivatePage(parameters))
            {
                // The registry is searched for a string only when the base class wants the page
                // shown. An empty result means there is nothing to reuse.
                string connString = InstallerConnectionStringHelper.GetConnectionString(SqlConnectionServerType.ManagementServer, new RegistrySqlConnectionStorage());
                if (!string.IsNullOrEmpty(connString))
                {
                    sqlConnectionInMemoryStorage = new SqlConnectionInMemoryStorage(connString);
                    sqlConnectionManager = new SqlConnectionManager(sqlConnectionInMemoryStorage);
                    using (new ShowWaitCursor())
                    {
                        try
                        {
                            // Any result other than DataBaseErrorString.None, or a
                            // UIFrameworkErrorException, drops the manager so that the registry
                            // string is ignored.
                            if (DatabaseErrorCheckHelper.CheckSelectedDB(sqlConnectionManager) != DataBaseErrorString.None)
                            {
                                LogManager.Write("Connection using string from the registry fails. " + WithoutPassword(connString));
                                sqlConnectionManager = null;
                            }
                        }
                        catch (UIFrameworkErrorException)
                        {
                            //If connection fails, don't use the connection string
                            sqlConnectionManager = null;
                        }
                    }
                }
            }
            else
            {
                // When the base class declines the page, a new empty database is assumed and the
                // page stays hidden.
                SetDefaultParameters();
                showPage = false;
            }

            if (installationMode == "Typical")
            {
                // Typical mode never shows the page, even if the base class accepted it.
                showPage = false;
            }


            if (sqlConnectionManager != null)
            {
                // In Typical mode a local server's string is reused without asking. A remote
                // server needs the user's Yes, and only then does it get a compliance check.
                if (installationMode == "Typical")
                {
                    //Ask the user what to do
                    bool isLocalHost = IsAddressThisMachine(sqlConnectionManager.ServerName);
                    if (isLocalHost || MessageHelper.ShowInstallerMessageBox(Properties.Resources.Database_ConnectionStringFoundCaption, String.Format(CultureInfo.CurrentCulture, Properties.Resources.Database_ConnectionStringFoundText, sqlConnectionManager.ServerName, sqlConnectionManager.DatabaseName), InstallerMessageBoxIcon.Question, InstallerMessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        if (!isLocalHost)
                        {
                            DatabaseComplianceCheck.DoDatabaseComplianceCheck(sqlConnectionManager);
                        }
                        LogManager.Write("Connection string from previous installation was found and is going to be reused.");
                        LogManager.Write(FormattableString.Invariant($"Connection string= '{WithoutPassword(sqlConnectionInMemoryStorage.ReadAndSecureConnectionString())}'"));
                        // Passing false saves the strings even if the server differs from the
                        // current SQL_CONNECTION_STRING_MS.
                        SaveParameters(sqlConnectionManager, sqlConnectionInMemoryStorage, false);
                    }
                    else
                    {
                        LogManager.Write("Connection string from previous installation was found but denied by user.");
                    }

                    // If the installed edition is higher than the one being installed, the error
                    // box has already been shown and the page is revealed by returning true. The
                    // duplicate-device check below is then skipped.
                    if (!CompareDbTypes(GlobalData.ToDict()))
                    {
                        return true;
                    }
                }
                else
                {
                    // Outside Typical mode the registry string is adopted only when it points at
                    // the same server as the current SQL_CONNECTION_STRING_MS.
                    SaveParameters(sqlConnectionManager, sqlConnectionInMemoryStorage, true);
                }
            }

            var g = GlobalData.ToDict();
            // A hidden page that keeps an existing database gets its duplicate-device check here.
            // The check can throw RunActionException. QUIET-MODE counts as quiet only when it
            // parses to true, so a missing or false value gives the interactive message.
            if (!showPage && g["SQL-KEEP-DATA"] == "yes" && g["SQL-CREATE-DATABASE"] == "no")
            {
                HandleDuplicateDevices(parameters.GetValueAsNullableBoolean("QUIET-MODE") == true);
            }

            return showPage;
        }

        /// <summary>
        /// Removes the Password keyword before logging. The builder writes keywords in its own
        /// form, so "Server=a;Database=b;Password=p" becomes "Data Source=a;Initial Catalog=b". A
        /// string the builder rejects is logged as an empty string.
        /// </summary>
        private static string WithoutPassword(string connectionString)
        {
            try
            {
                var builder = new SqlConnectionStringBuilder(connectionString);
                builder.Remove("Password");
                return builder.ConnectionString;
            }
            catch (ArgumentException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// A value already in GlobalData wins. Otherwise the value is copied from the page
        /// parameters, and if it is absent there too, an ArgumentException is thrown.
        /// </summary>
        private static void ValidateParameters(Dictionary<string, string> parameters)
        {
            if (!GlobalData.TryGetValue("SQL_CONNECTION_STRING_MS", out _))
            {
                if (parameters.ContainsKey("SQL_CONNECTION_STRING_MS"))
                {
                    GlobalData.SetValue("SQL_CONNECTION_STRING_MS", parameters["SQL_CONNECTION_STRING_MS"], LocationName);
                }
                else
                {
                    throw new ArgumentException(@"Parameters does not contain Params.SQL_CONNECTION_STRING_MS", nameof(parameters));
                }
            }
        }
        /// <summary>
        /// These defaults mean "create a new database and keep no data". SaveParameters writes the
        /// opposite pair.
        /// </summary>
        private static void SetDefaultParameters()
        {
            GlobalData.SetValue("SQL-CREATE-DATABASE", "yes", LocationName);
            GlobalData.SetValue("SQL-KEEP-DATA", "no", LocationName);
        }
        /// <summary>
        /// Fills every connection-string key from the reused Management Server string, and from the
        /// registry where another component's string is stored.
        /// </summary>
        private static void SaveParameters(ISqlConnectionManager sqlConnectionManager, SqlConnectionInMemoryStorage memoryStorage, bool considerSqlInstance)
        {
            // With considerSqlInstance set, nothing is written when the current Data Source
            // differs from the reused server. The comparison ignores case, so "SQL01\A" and
            // "sql01\a" match.
            if (considerSqlInstance && GlobalData.TryGetValue("SQL_CONNECTION_STRING_MS", out string msConnection) && !String.Equals(new SqlConnectionStringBuilder(msConnection).DataSource, sqlConnectionManager.ServerName, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            GlobalData.SetValue("SQL_CONNECTION_STRING_MS", memoryStorage.ReadAndSecureConnectionString(), LocationName);

            // The Identity Provider string is written only if the registry has one, so any earlier
            // value is otherwise left as it was.
            string idpStr = InstallerConnectionStringHelper.GetConnectionString(SqlConnectionServerType.IdentityProvider, new IdpRegistrySqlConnectionStorage());
            if (!String.IsNullOrEmpty(idpStr))
            {
                GlobalData.SetValue("SQL_CONNECTION_STRING_IDP", idpStr, LocationName);
            }

            string imConnection = InstallerConnectionStringHelper.GetConnectionString(SqlConnectionServerType.IncidentManager, null);
            if (!string.IsNullOrEmpty(imConnection))
            {
                GlobalData.SetValue("SQL_CONNECTION_STRING_IM", imConnection, LocationName);
            }
            else
            {
                // Without a stored Incident Manager string, one is derived from the Management
                // Server string with "_IM" appended to its catalog, for example "Surveillance"
                // becomes "Surveillance_IM".
                var builder = new SqlConnectionStringBuilder(memoryStorage.ReadAndSecureConnectionString());
                builder.InitialCatalog += "_IM";
                GlobalData.SetValue("SQL_CONNECTION_STRING_IM", builder.ConnectionString, LocationName);
            }

            string esConnection = InstallerConnectionStringHelper.GetConnectionString(SqlConnectionServerType.EventServer, new EventServerSqlConnectionStorage());
            if (!string.IsNullOrEmpty(esConnection))
            {
                GlobalData.SetValue("SQL_CONNECTION_STRING_ES", esConnection, LocationName);
            }
            else
            {
                // Without a stored Event Server string, the Event Server shares the Management
                // Server connection string.
                GlobalData.SetValue("SQL_CONNECTION_STRING_ES", memoryStorage.ReadAndSecureConnectionString(), LocationName);
            }

            // The Log Server string is written only when one is found. There is no fallback for
            // it.
            string lsTable = InstallerConnectionStringHelper.GetConnectionString(SqlConnectionServerType.LogServer, null);
            if (!string.IsNullOrEmpty(lsTable))
            {
                GlobalData.SetValue("SQL_CONNECTION_STRING_LOG", lsTable, LocationName);
            }
            // Reusing a connection always switches to "keep the existing database".
            GlobalData.SetValue("SQL-CREATE-DATABASE", "no", LocationName);
            GlobalData.SetValue("SQL-KEEP-DATA", "yes", LocationName);
        }


        /// <summary>
        /// Execute needed tasks before leave the page
        /// </summary>
        /// <param name="parameters">Page links parameters</param>
        /// <exception cref="T:System.ArgumentException">Thrown in inner method when the parameters dictionary is not null and does not contain the key SQL_CONNECTION_STRING_MS or key SQL-CREATE-DATABASE.</exception>
        /// <exception cref="T:VideoOS.Installer.UI.Framework.UIFrameworkErrorException">Thrown in inner method when an unexpected exception was detected.</exception>
        /// <exception cref="T:VideoOS.Installer.Manager.RunActionException">Thrown if certain, non unrecoverable, criteria are not met.</exception>
        public override bool BeforeLeavePage(Dictionary<string, string> parameters)
        {
            // A refusal from the base class stops here, before any database work.
            if (!base.BeforeLeavePage(parameters))
            {
                return false;
            }
            Dictionary<string, string> g = GlobalData.ToDict();
            using (new ShowWaitCursor())
            {
                // Only an existing database that is kept is checked for an edition downgrade.
                // CompareDbTypes shows the error itself, and a false result keeps the user on the
                // page.
                if (g["SQL-CREATE-DATABASE"] == "no" && !CompareDbTypes(g))
                {
                    return false;
                }

                string sqlServerName = new SqlConnectionStringBuilder(g["SQL_CONNECTION_STRING_MS"]).DataSource;
                // A remote server that keeps its data has its compliance checked against the
                // connection selected on the page.
                if (g["SQL-KEEP-DATA"] == "yes" && g["SQL-CREATE-DATABASE"] == "no" && !IsAddressThisMachine(sqlServerName) && DatabaseComplianceCheck.NeedsDatabaseComplianceCheck)
                {
                    // The compliance check uses a manager built from the connection string
                    // currently in GlobalData, not the one found in the registry.
                    DatabaseComplianceCheck.DoDatabaseComplianceCheck(new SqlConnectionManager(new SqlConnectionInMemoryStorage(g["SQL_CONNECTION_STRING_MS"])));
                }

                if (g["SQL-KEEP-DATA"] == "yes" && g["SQL-CREATE-DATABASE"] == "no")
                {
                    // When duplicate devices exist, this throws RunActionException, which stops
                    // leaving the page.
                    HandleDuplicateDevices(parameters.GetValueAsNullableBoolean("QUIET-MODE") == true);
                }

                var s = new SqlConnectionStringBuilder(g["SQL_CONNECTION_STRING_MS"]);
                string databaseName = s.InitialCatalog;
                // The Log Server database name is always derived from the Management Server
                // catalog, for example "Surveillance" becomes "SurveillanceLogServerV2".
                GlobalData.SetValue("LOG-SQL-DATABASE-NAME", databaseName + "LogServerV2", "DbExistingSetupActions.BeforeLeavePage()");


                // This rule differs from the one in CompareDbTypes: any InstallNewServerChecked
                // value other than "0" counts as a dependent client, and a missing key does not.
                bool isDependentClient = (g.ContainsKey("InstallNewServerChecked") ? g["InstallNewServerChecked"] == "0" ? false:true :false);

                // IS_EXTERNALLY_MANAGED is read without a key check here, so it must be set before
                // this page is left.
                if (g["IS_EXTERNALLY_MANAGED"].Equals("false", StringComparison.OrdinalIgnoreCase) && g["SQL-CREATE-DATABASE"] == "yes" && !isDependentClient)
                {
                    // When parameters is null, ClrEnable receives an empty server name instead of
                    // the Management Server's Data Source.
                    return DatabaseCommon.ClrEnable((parameters != null ? sqlServerName : ""));
                }
            }

            return true;
        }

        /// <summary>
        /// Returns quietly when the query failed or found no duplicates. Otherwise it logs a
        /// warning and throws RunActionException, so the caller's navigation is stopped. The quiet
        /// and interactive variants differ only in the message text.
        /// </summary>
        private static void HandleDuplicateDevices(bool isQuietInstall)
        {
            (bool success, bool duplicatesWithMacAddress, bool duplicatesWithoutMacAddress) = QueryDuplicateDevicesInfo();

            // Nothing to do if there are no duplicates
            if (!success || (!duplicatesWithMacAddress && !duplicatesWithoutMacAddress))
                return;
            
            LogManager.Write("Duplicate devices have been found in the devices table", System.Diagnostics.TraceEventType.Warning);

            // The caption and message are passed as delegates, so their resources are read when
            // DetailedErrorException uses them. The caption is also invoked once here to supply
            // the exception's message.
            Func<string> caption = () => Properties.Resources.Database_DuplicateDevices_Found;

            string supportUrl = OemResources.Instance.Manager.SupportPortalUrl;
            Func<ContentLinkText> msg = null;
            if (isQuietInstall)
            {
                // In quiet mode the support URL is formatted into plain text. With no URL
                // configured, the variant without a URL is used.
                msg = () => string.IsNullOrEmpty(supportUrl) ? new ContentLinkText(Properties.Resources.Database_UpdateFailed_DuplicateDevicesFound_QuietInstall_NoSupportUrl) : new ContentLinkText(string.Format(CultureInfo.InvariantCulture, Properties.Resources.Database_UpdateFailed_DuplicateDevicesFound_QuietInstall, new Uri(supportUrl).AbsoluteUri));
            }
            else
            {
                // The interactive message carries the URL as a clickable link labelled by
                // Database_UpdateFailed_SupportLink_Here. Like the quiet message, it falls back to
                // the no-URL text when the URL is empty.
                msg = () => string.IsNullOrEmpty(supportUrl) ? new ContentLinkText(Properties.Resources.Database_UpdateFailed_DuplicateDevicesFound_NoSupportUrl) : new ContentLinkText(Properties.Resources.Database_UpdateFailed_DuplicateDevicesFound,
                            ( Properties.Resources.Database_UpdateFailed_SupportLink_Here, new Uri(supportUrl) ));
            }

            throw new RunActionException(caption(), new DetailedErrorException(caption, msg, false));
        }

        /// <summary>
        /// Failure is reported as success false with both flags false, which HandleDuplicateDevices
        /// treats as "no duplicates". Exceptions other than ConfigurationDataException are not
        /// caught here.
        /// </summary>
        private static (bool success, bool duplicatesWithMacAddress, bool duplicatesWithoutMacAddress) QueryDuplicateDevicesInfo()
        {
            if (!GlobalData.TryGetValue("SQL_CONNECTION_STRING_MS", out var connectionString))
            {
                LogManager.Write("Failed to look up connection string when checking if database has duplicate devices.", System.Diagnostics.TraceEventType.Error);
                return (success: false, duplicatesWithMacAddress: false, duplicatesWithoutMacAddress: false);
            }

            ComponentFactory factory = new ComponentFactory();
            try
            {
                // The configuration component is disposed once the query returns.
                using (IConfigurationDataComponent configurationComponent = factory.CreateConfigurationComponent(connectionString))
                {
                    return configurationComponent.QueryDuplicateDevicesInfo();
                }
            }
            catch (ConfigurationDataException exception)
            {
                LogManager.Write("Error occurred while checking duplicate devices.");
                LogManager.Write(exception);
            }

            return (success: false, duplicatesWithMacAddress: false, duplicatesWithoutMacAddress: false);
        }

        /// <summary>
        /// Returns false only when the installed database type is higher than the type for
        /// PRODUCT-SKU, after it has shown an error box. Dependent clients and installs that keep
        /// no data pass without a database query.
        /// </summary>
        private static bool CompareDbTypes(Dictionary<string, string> settings)
        {
            if (settings.ContainsKey("InstallNewServerChecked") && string.Equals(settings["InstallNewServerChecked"], "1", StringComparison.CurrentCultureIgnoreCase) && !settings.ContainsKey("InstallNewServerText"))
            {
                return true;
            }
            
            // A missing SQL-KEEP-DATA key does not skip the check. The comparison below then runs
            // and needs SQL_CONNECTION_STRING_MS and PRODUCT-SKU.
            if (settings.ContainsKey("SQL-KEEP-DATA") && settings["SQL-KEEP-DATA"] == "no")
            {
                return true;
            }
            
            var dbInstalledType = GetDatabaseType(settings["SQL_CONNECTION_STRING_MS"]);
            LogManager.Write("Selected db type = "+ dbInstalledType.ToString(CultureInfo.CurrentCulture));
            var dbTypeToInstall = SqlTools.GetDatabaseTypeFromString(settings["PRODUCT-SKU"]);

            // Equal types, or an upgrade to a higher type, are allowed. Only installing a lower
            // type over a higher one is refused.
            if (dbInstalledType > dbTypeToInstall)
            {
                string licPath = null;
                VideoOS.Common.Interfaces.Licensing.ILicenseDocument licenseDoc = null;
                if (GlobalData.TryGetValue("LICENSEPATH", out licPath))
                {
                    // The license file only supplies the product name for the message. A
                    // LICENSEPATH that points to no file throws FileNotFoundException out of
                    // CompareDbTypes.
                    licenseDoc = LoadLicFile(licPath);
                }
                MessageHelper.ShowInstallerMessageBox(Properties.Resources.Database_ErrorOccurred, string.Format(CultureInfo.CurrentCulture, Properties.Resources.Database_UpdateDatabaseTypeFailed, (licenseDoc != null ? licenseDoc.ProductName : "")), InstallerMessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        private static VideoOS.Common.Interfaces.Licensing.ILicenseDocument LoadLicFile(string licensePath)
        {
            if (!System.IO.File.Exists(licensePath))
            {
                throw new System.IO.FileNotFoundException();
            }
            return LicenseFactory.CreateLicenseLoader().ImportLicenseFile(licensePath);
        }

        /// <summary>
        /// Any failure while reading the type is rethrown as UIFrameworkErrorException, which the
        /// framework handles as an installer error.
        /// </summary>
        private static int GetDatabaseType(string connectionString)
        {
            try
            {
                // The returned value is cast to an int so that CompareDbTypes can order it against
                // the type derived from PRODUCT-SKU.
                return (int)SqlTools.GetDatabaseType(connectionString);
            }
            catch (Exception e)
            {
                throw new UIFrameworkErrorException(e, true);
            }
        }


        /// <summary>
        /// Strips any instance name and port, so "sql01\INST,1433" becomes "sql01". It then
        /// resolves that name through DNS and compares the resolved host name, ignoring case, with
        /// the local host name that Dns.GetHostEntry("") returns. Resolution errors are not caught
        /// and propagate to the caller.
        /// </summary>
        private static bool IsAddressThisMachine(string address)
        {
            //Remove instance part
            address = address.Split(new[] { "\\", "," }, StringSplitOptions.RemoveEmptyEntries)[0];

            string resolvedAddress = IPHelper.DnsGetHostEntry(address).HostName;
            string localhostName = System.Net.Dns.GetHostEntry("").HostName;

            return resolvedAddress.Equals(localhostName, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// IIS corporate setup page action
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1709:Identifiers should be cased correctly", Scope = "member", Target = "VideoOS.Installer.ServerPagesSetupPlugin.#IISCorporateSetupActions", Justification = "IIS is the way it is used by Fabrikam")]
    public class IISCorporateSetupActions : IISSetupPageActions
    {
        /// <summary>
        /// Default website
        /// </summary>
        private SiteInfo _defaultSite;

        /// <summary>
        /// Gets the page name.
        /// </summary>
        /// <value>The name of the page.</value>
        public override string PageName => "IISSetupCorporatePage";
      
        /// <summary>
        /// Execute needed tasks before activate the page
        /// </summary>
        /// <param name="parameters">Page links parameters</param>
        /// <exception cref="T:System.ArgumentNullException">Thrown in inner method when parameters is null.</exception>
        /// <exception cref="T:System.ArgumentException">Thrown in inner method when the parameters dictionary does not contain and key expected (SERVER_INSTALLED, COMPONENT_TO_REMOVE).</exception>
        /// <exception cref="T:VideoOS.Installer.UI.Framework.UIFrameworkErrorException">Thrown in inner method when an unexpected exception is catched.</exception>
        public override bool BeforeActivatePage(Dictionary<string, string> parameters)
        {
            // A false result from the base class means the page is skipped. The registry entries
            // are still written from the current GlobalData before returning.
            var res = base.BeforeActivatePage(parameters);

            LogManager.Write($"IisSetupActions, base.BeforeActivatePage returned with result = {res}", System.Diagnostics.TraceEventType.Information);
            var g = GlobalData.ToDict();
            
            //temporary solution, for registry entries needed to detect installed component 
            if (res == false)
            {
                WebsiteHelper.CreateRegistryEntries(g);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Runs tasks after a site is selected.
        /// </summary>
        /// <param name="websiteToUse">The new website to use.</param>
        public override bool AfterWebSiteSelected(ref SiteInfo websiteToUse)
        {
            // A null selection is rejected before the base class or the app settings are touched.
            if(websiteToUse == null)
            {
                return false;
            }

            var bs = base.AfterWebSiteSelected(ref websiteToUse);

            // The ports are written to the management app settings even when the base result is
            // false, and that result is then passed on.
            WebsiteHelper.UpdateManagementAppSettings(websiteToUse.HttpPort, websiteToUse.HttpsPort, nameof(AfterWebSiteSelected));

            return bs;
        }

        /// <summary>
        /// Select the IIS website that should be used by default in the corporate-type setup scenario.
        /// </summary>
        /// <returns>The IIS website to use by default.</returns>
        protected override SiteInfo SelectWebsiteToUse()
        {
            SiteInfo defaultSite = null;

            // Lists the IIS websites and logs to iis.log in the MSI log folder. Only running sites
            // that also appear in Websites take part in the choice below.
            var sites = VideoOS.Server.Admin.Utilities.IisHelper.GetIisWebsites(new VideoOS.Server.Admin.LogComponent(Path.Combine(LogManager.GetMsiLogPath(), "iis.log")));
            SiteInfo[] siteInfos = GetConfiguredSiteInfos(sites);
            var installMode = string.Empty;
            bool isInstallModeCustom;
            // A missing INSTALLATION_MODE is treated like CustomMode.
            if (GlobalData.TryGetValue("INSTALLATION_MODE", out installMode))
            {
                isInstallModeCustom = installMode == "CustomMode";
            }
            else
            {
                isInstallModeCustom = true;
            }

            // Select the default website on port 80
            try
            {
                // Single requires exactly one configured site on HTTP port 80. If there are two
                // such sites, or none, _defaultSite is not assigned here and keeps its earlier
                // value, which starts as null.
                _defaultSite = siteInfos.Single(site => site.HttpPort == 80);
            }
            catch (InvalidOperationException)
            {
                // This happens if there are no IIS sites installed or none of them were
                // on port 80.
            }

            defaultSite = _defaultSite;

            if (_defaultSite == null)
            {
                LogManager.Write($"IISSetupAction.BeforeActivatePage() Default web site was not found or was not configured correctly");
                // Without a port-80 site, the first configured site is used, or null when no site
                // is configured.
                defaultSite = siteInfos.Length > 0 ? siteInfos[0] : null;
            }

            // Custom mode overrides the port-80 choice. If Websites holds more than one site,
            // nothing is preselected. Otherwise the first configured site is chosen, for example
            // the only site on port 8080.
            if (isInstallModeCustom)
            {
                if (Websites.Count() > 1)
                {
                    LogManager.Write($"IISSetupAction.BeforeActivatePage() More than one website was found");
                    defaultSite = null;
                }
                else
                {
                    LogManager.Write($"IISSetupAction.BeforeActivatePage() First website on the list was selected");
                    defaultSite = siteInfos.Length > 0 ? siteInfos[0] : null;
                }
            } 

            return defaultSite;
        }


        /// <summary>
        /// Keeps each Websites entry whose name matches a running IIS site, ignoring case.
        /// SingleOrDefault throws InvalidOperationException if Websites holds two entries with that
        /// name.
        /// </summary>
        private SiteInfo[] GetConfiguredSiteInfos(VideoOS.Server.Admin.Utilities.IisWebsite[] iisWebsite)
        {
            var siteids = string.Empty;
            var configuredSites = new List<SiteInfo>();
            foreach(var website in iisWebsite)
            {
                var site = Websites.SingleOrDefault(i => i.Name.ToUpperInvariant() == website.Name.ToUpperInvariant() && website.Status == VideoOS.Server.Admin.Utilities.IisWebsiteStatus.Running);
                if (site != null)
                {
                    configuredSites.Add(site);
                }
            }

            foreach (var site in configuredSites)
            {
                // The ids are joined with a trailing separator, for example sites 1 and 3 give
                // "1;3;". No configured sites give an empty string.
                siteids = siteids + site.Id + ";";
            }

            GlobalData.SetValue("ConfiguredSitesIds", siteids, "IISSetupActions.SelectWebsiteToUse()");

            return configuredSites.ToArray();
        }

        /// <summary>
        /// Execute needed tasks before leave the page
        /// </summary>
        /// <param name="parameters">Page links parameters</param>
        /// <exception cref="T:System.ArgumentNullException">Thrown if parameters is null.</exception>
        /// <exception cref="T:System.ArgumentException">Thrown if SERVER_INSTALLED or COMPONENT_TO_REMOVE key not found in parameters or COMPONENT_TO_REMOVE has an unexpected value.</exception>
        /// <exception cref="T:VideoOS.Installer.UI.Framework.UIFrameworkErrorException">Thrown if various exceptions are caught.</exception>
        public override bool BeforeLeavePage(Dictionary<string, string> parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            // The base result is ignored, and this method always returns true. Only quiet mode
            // does any further work.
            base.BeforeLeavePage(parameters);
            if (parameters.GetValueAsNullableBoolean("QUIET-MODE") == true)
            {
                // In quiet-mode, assert that all parameters are set as expected.
                string selectedWebsite = null;
                string websiteIdFromParams;
                // In quiet mode the WebSiteId parameter chooses the site, and the registry entries
                // are then written from the page parameters.
                if (parameters.TryGetValue("WebSiteId", out websiteIdFromParams))
                {
                    selectedWebsite = websiteIdFromParams;
                    WebsiteHelper.CreateRegistryEntries(parameters);
                }

                SiteInfo siteInfo = null;

                if (selectedWebsite == null)
                {
                    // Special case: websites is @Null, so we should select the default.
                    siteInfo = _defaultSite;
                }
                else
                {
                    // Selected website is a real site, select it as the siteInfo.
                    siteInfo = Websites.FirstOrDefault(x => x.Id.Equals(selectedWebsite, StringComparison.OrdinalIgnoreCase));
                }

                if (siteInfo == null)
                {
                    // When no site matches, the first known website is used, and when there is
                    // none, a site is built from the parameters. In either case siteInfo is
                    // non-null from here on.
                    siteInfo = Websites.FirstOrDefault() ?? CreateFakeSiteInfo(parameters);
                }

                // A port of 0 means unset. A new SiteInfo is built with the standard port, so HTTP
                // 8080 with HTTPS 0 becomes 8080 and 443.
                if (siteInfo.HttpsPort == 0)
                {
                    siteInfo = new SiteInfo(siteInfo.Id, siteInfo.Name, siteInfo.Address, siteInfo.HttpPort, 443, (int)siteInfo.State.State);
                }

                if (siteInfo.HttpPort == 0)
                {
                    siteInfo = new SiteInfo(siteInfo.Id, siteInfo.Name, siteInfo.Address, 80, siteInfo.HttpsPort, (int)siteInfo.State.State);
                }

                WebsiteHelper.UpdateManagementAppSettings(siteInfo.HttpPort, siteInfo.HttpsPort, "BeforeLeavePage");

                // The app settings are written first, and then the IIS values are stored under
                // this method's location name.
                UpdateIisValues(siteInfo, "IISCorporateSetupActions.BeforeLeavePage()");
            }
            return true;
        }


    }

    /// <summary>
    /// Service account setup page actions
    /// </summary>
    public class ServiceAccountSetupActions : ServiceAccountPageActions
    {
        /// <summary>
        /// Execute needed tasks before activate the page
        /// </summary>
        /// <param name="parameters">Page links parameters</param>
        /// <exception cref="T:System.ArgumentException">Thrown if global parameters does not contain the needed key in inner methods.</exception>
        public override bool BeforeActivatePage(Dictionary<string, string> parameters)
        {
            return base.BeforeActivatePage(parameters);
        }

        /// <summary>
        /// Execute needed tasks before leave the page
        /// </summary>
        /// <param name="parameters">Page links parameters</param>
        /// <exception cref="T:System.ArgumentException">Thrown if parameters does contain key PASSWORD or SERVICEACCOUNT when key PASSWORD exists.</exception>
        /// <exception cref="T:VideoOS.Installer.UI.Framework.UIFrameworkErrorException">Thrown if an exception were detected and handled.</exception>
        public override bool BeforeLeavePage(Dictionary<string, string> parameters)
        {
            // A refusal from the base class is returned before the parameters are looked at. A
            // null dictionary also blocks leaving.
            if (!base.BeforeLeavePage(parameters))
            {
                return false;
            }

            if (parameters == null)
            {
                return false;
            }

            // Rights are granted only when INTERNALPASSWORD is present, and SERVICEACCOUNT must
            // then also be present.
            if (parameters.ContainsKey("INTERNALPASSWORD"))
            {
                using (new ShowWaitCursor())
                {
                    var hasError = ServiceAccountHelper.ServiceAccountErrorString.None;

                    // The local logon right is granted only if the account lacks it. If granting
                    // fails, the method returns false before the service logon right is tried.
                    if (!ServiceAccountHelper.Account.HasAccountAccountRight(String.Empty, parameters["SERVICEACCOUNT"], "SeInteractiveLogonRight"))
                    {
                        hasError = ServiceAccountHelper.Account.SetServiceAccountRights("SeInteractiveLogonRight", parameters["SERVICEACCOUNT"], parameters["INTERNALPASSWORD"]);
                    }

                    //Check for errors
                    if (hasError != ServiceAccountHelper.ServiceAccountErrorString.None)
                    {
                        return false;
                    }

                    // The service logon right is handled the same way. When the account already
                    // holds both rights, hasError stays None.
                    if (!ServiceAccountHelper.Account.HasAccountAccountRight(String.Empty, parameters["SERVICEACCOUNT"], "SeServiceLogonRight"))
                    {
                        hasError = ServiceAccountHelper.Account.SetServiceAccountRights("SeServiceLogonRight", parameters["SERVICEACCOUNT"], parameters["INTERNALPASSWORD"]);
                    }

                    //Check for errors
                    if (hasError != ServiceAccountHelper.ServiceAccountErrorString.None)
                    {
                        return false;
                    }

                    // This is logged only once both rights are held or have been granted.
                    LogManager.Write(String.Format(CultureInfo.InvariantCulture, Properties.Resources.Logging_ServiceAccountAddRightGranted, parameters["SERVICEACCOUNT"]), System.Diagnostics.TraceEventType.Information);
                }
            }

            return true;
        }


        /// <summary>
        /// Returns true if the given account is an administrator account.
        /// </summary>
        /// <param name="userName">The user name to test. Qualified user names are supported.</param>
        /// <returns>True if the given account is an administrator account.</returns>
        public static bool IsUserAdministrator(String userName)
        {
            return ServiceAccountHelper.Account.IsUserAdministrator(userName);

        }

        /// <summary>
        /// Returns true if the current account is an administrator.
        /// </summary>
        /// <returns>Returns true if the current user is an administrator.</returns>
        public static bool IsCurrentUserAdministrator()
        {
            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
            {
                return IsUserAdministrator(identity.Name);
            }
        }

        /// <summary>
        /// Determines if the given "service account" is valid (exists), using the given user name.
        /// </summary>
        /// <param name="userName">The login name of the user.</param>
        /// <param name="domain">The active directory domain of the user. Should not be set for "local" users.</param>
        /// <param name="password">The password of the user.</param>
        /// <returns>True if the credentials is valid (meaning the account exists).</returns>
        public static bool IsServiceAccountValid(string userName, string domain, string password)
        {
            // The answer comes entirely from ServiceAccountHelper. Per this method's
            // documentation, domain is left unset for local users.
            return ServiceAccountHelper.Account.IsServiceAccountValid(userName, domain, password);
        }
    }
}
