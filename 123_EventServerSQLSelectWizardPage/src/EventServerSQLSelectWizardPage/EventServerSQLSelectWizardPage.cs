/*
 * Lets the user pick a SQL Server instance and a database, and hands the choice on as a connection
 * string. Construction reads any stored connection string to preselect both names. Activating the
 * page queues a background ODBC browse for servers; filling the server list, or choosing a server,
 * queues a background query for that server's databases. Each query carries a Guid compared with
 * the matching id field before its results reach the UI, so superseded queries are dropped, and
 * results are marshalled to the UI thread. Selected names are shared between threads under _lock,
 * and Next is enabled only when both are non-blank.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using VideoOS.Installer.UI;
using VideoOS.Installer.UI.ErrorHandling;
using VideoOS.Installer.UI.Framework;
using VideoOS.Utilities.Database;
using EventServerSQLSelectWizardPage.Utils;

namespace EventServerSQLSelectWizardPage
{
    public class SQLSelectWizardPageParameterKeys
    {
        /// <summary>
        /// Key under which CollectParameters stores the generated connection string in the
        /// dictionary it returns.
        /// </summary>
        public const string SQL_CONNECTION_STRING_ES = "SQL_CONNECTION_STRING_ES";
    }

    /// <summary>
    /// Hands the wizard one SQLSelectWizardPage instance; GetWizardPages and CreateInstance both
    /// return that same object, so the page keeps its state between lookups.
    /// </summary>
    public class EventServerSQLWizardPageProvider : IWizardPageProvider
    {
        private SQLSelectWizardPage _sqlSelectWizardPage = new SQLSelectWizardPage();

        public List<IWizardPage> GetWizardPages()
        {
            return new List<IWizardPage>()
            {
                _sqlSelectWizardPage
            };
        }

        public List<IWizardPage> GetWizardPagesUninstallation()
        {
            // The page is not used for uninstallation, and null rather than an empty list is
            // returned for it.
            return null;
        }

        public IWizardPage CreateInstance(string name)
        {
            // Only the exact, case-sensitive name "SQLSelectWizardPage" matches, the same value
            // InitializeComponent assigns to PageName; any other name yields null.
            if (name == "SQLSelectWizardPage")
                return _sqlSelectWizardPage;

            return null;
        }

        public void Release() { }
    }

    public class SQLSelectWizardPage : WizardPageBase
    {
        private delegate void ShowErrorDelegate(Exception error, Guid qeryId);

        /// <summary>
        /// Sorted result of the last accepted server browse; while it is null, each activation
        /// starts a new browse.
        /// </summary>
        private string[] _availableDatabaseServers = null;
        /// <summary>
        /// Database names from the last accepted query; if this is null when the page is activated
        /// again, the database query is rerun.
        /// </summary>
        private string[] _availableDatabases = null;
        /// <summary>
        /// Guards the selected names and the cached arrays, which worker threads and the UI thread
        /// both touch.
        /// </summary>
        private Object _lock = new object();
        /// <summary>
        /// Id of the server browse whose results are still wanted; Guid.Empty matches no query, so
        /// every browse still running is ignored when it finishes.
        /// </summary>
        private Guid _databaseServersQueryId = Guid.Empty;
        private Guid _databasesQueryId = Guid.Empty;
        /// <summary>
        /// Set after the first activation; together with a null server list, it decides whether
        /// activation restarts the browse.
        /// </summary>
        private bool _isInitialized = false;
        /// <summary>
        /// Server name the user chose or that was preselected; worker threads read it and the fill
        /// and change handlers write it.
        /// </summary>
        private string _lastSelectedDatabaseServer = null;
        private string _lastSelectedDatabase = null;
        /// <summary>
        /// Set once a query failure has shown the error view; while it is set, activation starts no
        /// new queries. OnBeforeContinue clears it.
        /// </summary>
        private bool _inError = false;
        /// <summary>
        /// True while code itself edits the combo boxes, so their change handlers don't mistake the
        /// edit for user input and restart queries.
        /// </summary>
        private bool _guiChanging = false;
        /// <summary>
        /// Number of ODBC browse passes in GetDatabaseServers; their results are merged, and an
        /// exception is rethrown only from the last pass.
        /// </summary>
        private const Int32 DATABASE_ENGINE_QUERY_COUNT = 2;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelHeadline;
        private System.Windows.Forms.ComboBox comboBoxServerName;
        private System.Windows.Forms.Label labelServerName;
        private System.Windows.Forms.Label labelDatabaseName;
        private System.Windows.Forms.ComboBox comboBoxDatabaseName;
        private System.Windows.Forms.Label labelSubHeadline;


        public SQLSelectWizardPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent; it only sets the remembered names, which the fill
            // methods later match against query results.
            FindExistingConnectionString();
        }

        private void WizardPage_PageActivated(object sender, PageEventArgs e)
        {
            // If the Back button sits where Next is, it is moved left by its own width plus 2
            // pixels so the two don't overlap.
            Wizard.NextButton.Show();
            if (Wizard.BackButton.Location == Wizard.NextButton.Location)
            {
                Wizard.BackButton.Location = new Point(Wizard.BackButton.Location.X - Wizard.BackButton.Width - 2, Wizard.BackButton.Location.Y);
            }

            // A server browse starts on the first activation or while no server list has arrived;
            // if servers are known but databases are not, only the database query reruns. After an
            // error nothing starts until OnBeforeContinue clears _inError.
            if (!_inError && (!_isInitialized || _availableDatabaseServers == null))
            {
                _guiChanging = true;
                try
                {
                    comboBoxServerName.Text = Resources.EventServerSQLSelectWizardPage.PrepareSQLServers;
                    comboBoxDatabaseName.Items.Clear();
                }
                finally
                {
                    _guiChanging = false;
                }
                comboBoxServerName.Enabled = false;
                comboBoxDatabaseName.Enabled = false;
                // A fresh id makes any earlier browse still running stale, because its results are
                // compared with this field before they are used.
                _databaseServersQueryId = Guid.NewGuid();
                ThreadPool.QueueUserWorkItem(QueryDatabaseServers, _databaseServersQueryId.ToString());
            }
            else if (!_inError && _isInitialized && _availableDatabases == null)
            {
                StartQueryDatabases();
            }

            // This runs before any query returns, so at this point Next reflects only the
            // preselected names.
            SetControlsState();

            _isInitialized = true;

            LoadResources();
        }

        private void SetControlsState()
        {
            string databasSelected;
            string serverSelected;

            lock (_lock)
            {
                serverSelected = _lastSelectedDatabaseServer;
                databasSelected = _lastSelectedDatabase;
            }

            // Example: server "SQL1" with database "" leaves Next disabled; two non-blank names
            // enable it.
            if (!String.IsNullOrWhiteSpace(serverSelected) && !String.IsNullOrWhiteSpace(databasSelected))
                Wizard.NextEnabled = true;
            else
                Wizard.NextEnabled = false;
        }

        /// <summary>
        /// Tries two stores in turn, the second only when the first yields nothing or throws, and
        /// parses the string found into server and database names. Every failure is swallowed, so a
        /// missing or unreadable string just leaves nothing preselected.
        /// </summary>
        private void FindExistingConnectionString()
        {
            string connectionString = null;

            try
            {
                connectionString = new SqlConnectionStorageConfigurator(SqlConnectionServerType.EventServer).RetrieveConnectionString();
            }
            catch { }

            if (string.IsNullOrEmpty(connectionString))
            {
                try
                {
                    connectionString = new EventServerSqlConnectionStorage().RetrieveConnectionString();
                }
                catch { }
            }

            if (!string.IsNullOrEmpty(connectionString))
            {
                try
                {
                    SqlConnectionManager connString = new SqlConnectionManager(new SqlConnectionInMemoryStorage(connectionString));
                    lock (_lock)
                    {
                        _lastSelectedDatabaseServer = connString.ServerName;
                        _lastSelectedDatabase       = connString.DatabaseName;
                    }
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Thread-pool worker; its state object is the query id, which the caller converted with
        /// Guid.ToString.
        /// </summary>
        private void QueryDatabaseServers(Object stateInfo)
        {
            Guid queryId = new Guid(stateInfo as string);
            try
            {
                HashSet<string> servers = new HashSet<string>(GetDatabaseServers());
                Boolean updateGUI = false;
                // A remembered server missing from the browse results, compared
                // case-insensitively, is added so the earlier choice stays selectable; remembered
                // "srv" with browsed "SRV" counts as present and adds nothing.
                if (!String.IsNullOrWhiteSpace(_lastSelectedDatabaseServer) && servers.FirstOrDefault(x => x.ToUpperInvariant().Equals(_lastSelectedDatabaseServer.ToUpperInvariant())) == null)
                {
                    servers.Add(_lastSelectedDatabaseServer);
                }
                // Results are stored only while this browse is still the current one; a newer
                // activation or OnBeforeContinue makes it stale and it is dropped.
                if (queryId.Equals(_databaseServersQueryId))
                {
                    lock (_lock)
                    {
                        _availableDatabaseServers = servers.OrderBy(x => x).ToArray();
                    }
                    updateGUI = true;
                }
                if (updateGUI)
                {
                    FillAvailableDatabaseServers(queryId);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from the final browse pass, goes to the error view,
                // which itself ignores stale query ids.
                ShowDatabaseServersErrorPage(ex, queryId);
            }
        }

        /// <summary>
        /// Runs the ODBC SQLBrowseConnect handshake DATABASE_ENGINE_QUERY_COUNT times and unions
        /// the server names from each pass into one set.
        /// </summary>
        private string[] GetDatabaseServers()
        {
            HashSet<string> servers = new HashSet<string>();
            for (int tries = 0; tries < DATABASE_ENGINE_QUERY_COUNT; tries++)
            {
                string SQLInstances = string.Empty;
                IntPtr ODBC_Hdl_Env = IntPtr.Zero;
                IntPtr ODBC_Hdl_Con = IntPtr.Zero;
                StringBuilder SQLBrowseInC = new StringBuilder(NativeMethods.SQL_DRIVER_STR);
                StringBuilder SQLBrowseOutC = new StringBuilder(NativeMethods.DEFAULT_RESULT_SIZE);
                short StrLen = (short)SQLBrowseInC.Length;
                short SQLBrowseStrLen = 0;

                try
                {
                    // Allocates an environment handle, selects ODBC 3 behaviour, allocates a
                    // connection handle and starts a browse; the browse must answer SQL_NEED_DATA,
                    // the result that carries the list of choices, otherwise this pass finds
                    // nothing.
                    if (NativeMethods.SQL_SUCCESS == NativeMethods.SQLAllocHandle(NativeMethods.SQL_HANDLE_ENV, ODBC_Hdl_Env, out ODBC_Hdl_Env)
                    && NativeMethods.SQL_SUCCESS == NativeMethods.SQLSetEnvAttr(ODBC_Hdl_Env, NativeMethods.SQL_ATTR_ODBC_VERSION, (IntPtr)NativeMethods.SQL_OV_ODBC3, 0)
                    && NativeMethods.SQL_SUCCESS == NativeMethods.SQLAllocHandle(NativeMethods.SQL_HANDLE_DBC, ODBC_Hdl_Env, out ODBC_Hdl_Con)
                    && NativeMethods.SQL_NEED_DATA == NativeMethods.SQLBrowseConnect(ODBC_Hdl_Con, SQLBrowseInC, StrLen, SQLBrowseOutC, NativeMethods.DEFAULT_RESULT_SIZE, out SQLBrowseStrLen))
                    {
                        // If the reported length exceeds the buffer, the buffer grows to that
                        // length and the browse is repeated once; a second answer other than
                        // SQL_NEED_DATA throws.
                        if (NativeMethods.DEFAULT_RESULT_SIZE < SQLBrowseStrLen)
                        {
                            SQLBrowseOutC.Capacity = SQLBrowseStrLen;
                            if (NativeMethods.SQL_NEED_DATA != NativeMethods.SQLBrowseConnect(ODBC_Hdl_Con, SQLBrowseInC, StrLen, SQLBrowseOutC, SQLBrowseStrLen, out SQLBrowseStrLen))
                            {
                                throw new Exception(Resources.EventServerSQLSelectWizardPage.UnableToAquireServers);
                            }
                        }

                        SQLInstances = SQLBrowseOutC.ToString();
                        // The server list is the text between the first "{" and the first "}".
                        // Example: "Server={A,B}" gives startcurl 8 and count 11-8=3, so "A,B".
                        // With no braces, or "}" before "{", the list is empty.
                        int startcurl = SQLInstances.IndexOf("{") + 1;
                        int count = SQLInstances.IndexOf("}") - startcurl;
                        if (startcurl > 0 && count > 0)
                        {
                            SQLInstances = SQLInstances.Substring(startcurl, count);
                        }
                        else
                        {
                            SQLInstances = string.Empty;
                        }
                    }
                }
                catch (Exception)
                {
                    // A failure in an earlier pass is ignored so the next pass can try again; only
                    // the last pass rethrows.
                    if (tries + 1 == DATABASE_ENGINE_QUERY_COUNT)
                        throw;
                }
                finally
                {
                    // Both handles are freed in reverse order of allocation after every pass,
                    // whether it succeeded or threw.
                    if (ODBC_Hdl_Con != IntPtr.Zero)
                        NativeMethods.SQLFreeHandle(NativeMethods.SQL_HANDLE_DBC, ODBC_Hdl_Con);
                    if (ODBC_Hdl_Env != IntPtr.Zero)
                        NativeMethods.SQLFreeHandle(NativeMethods.SQL_HANDLE_ENV, ODBC_Hdl_Env);
                }
                // The comma-separated names join the set; exact duplicates collapse, but names
                // that differ only in case stay separate.
                if (SQLInstances.Length > 0)
                    servers = new HashSet<string>(servers.Concat(new HashSet<string>(SQLInstances.Split(','))));
            }
            return servers.ToArray();
        }
        
        /// <summary>
        /// When called on a worker thread it re-enters itself synchronously on the UI thread. Only
        /// the current browse switches to the error view, and clearing both ids afterwards makes
        /// every query still in flight stale.
        /// </summary>
        private void ShowDatabaseServersErrorPage(Exception error, Guid queryId)
        {
            if (WizardPage.InvokeRequired)
            {
                WizardPage.Invoke(new ShowErrorDelegate(ShowDatabaseServersErrorPage), new object[] { error, queryId });
            }
            else if (queryId == _databaseServersQueryId)
            {
                _inError = true;

                _guiChanging = true;
                try
                {
                    comboBoxServerName.Items.Clear();
                    comboBoxServerName.Text = Resources.EventServerSQLSelectWizardPage.UnableToAquireServers;
                }
                finally
                {
                    _guiChanging = false;
                }
                comboBoxServerName.Enabled = true;

                // The navigation panel is hidden, and the error details, formatted with the
                // exception message, go out through the shared error handler.
                Wizard.NavigationPanel.Hide();
                ErrorInfo.SetErrorInfo(Resources.EventServerSQLSelectWizardPage.ErrorTextHeader, Resources.EventServerSQLSelectWizardPage.ErrorTextSubline, null, String.Format(Resources.EventServerSQLSelectWizardPage.ErrorTextDetail, error.Message), true);

                _databaseServersQueryId = Guid.Empty;
                _databasesQueryId = Guid.Empty;

                ErrorHandler.ShowError();
            }
        }

        /// <summary>
        /// Thread-pool worker that connects to the selected server and reads the names in its
        /// "Databases" schema collection; with no server selected it does nothing. A
        /// DatabaseException is logged as a warning and only marks the list as unavailable, while
        /// any other exception shows the error view.
        /// </summary>
        public void QueryDatabases(Object stateInfo)
        {
            InstallerLog log = new InstallerLog();

            Guid queryId = new Guid(stateInfo as string);
            try
            {
                if (_lastSelectedDatabaseServer != null)
                {
                    // The connection string is built from the server name alone, because the
                    // database is what this query discovers.
                    SqlConnectionManager sqlConnectionManager = new SqlConnectionManager(new SqlConnectionInMemoryStorage(SqlConnectionUtilities.GenerateConnectionString(_lastSelectedDatabaseServer).ConnectionString));

                    using (DatabaseConnection dbConn = sqlConnectionManager.GetSqlConnection())
                    {
                        dbConn.Open();
                        // The connection closes right after the schema is read, and the using
                        // block still disposes it if reading throws.
                        DataTable databases = dbConn.GetSchema("Databases");
                        dbConn.Close();

                        List<string> items = new List<string>();
                        foreach (DataRow row in databases.Rows)
                        {
                            items.Add(row["database_name"].ToString());
                        }

                        items.Sort();
                        Boolean updateGUI = false;
                        if (queryId.Equals(_databasesQueryId))
                        {
                            lock (_lock)
                            {
                                _availableDatabases = items.ToArray();
                            }
                            updateGUI = true;
                        }
                        if (updateGUI)
                        {
                            FillAvailableDatabases(queryId);
                        }
                    }
                }
            }
            catch (DatabaseException ex)
            {
                log.LogWrite(ex.Message, TraceEventType.Warning);
                // BeginInvoke posts to the UI thread without waiting, and the posted call does
                // nothing if the query id has changed in the meantime.
                WizardPage.BeginInvoke((MethodInvoker)(() => ShowDatabasesUnableToAcquireItem(queryId)));
            }
            catch (Exception ex)
            {
                ShowDatabasesErrorPage(ex, queryId);
            }
            return;
        }

        /// <summary>
        /// Must run on the UI thread because it edits the combo box. It shows a placeholder,
        /// disables the list and queues a database query under a new id, so any earlier query still
        /// running is discarded when it finishes.
        /// </summary>
        private void StartQueryDatabases()
        {
            _guiChanging = true;
            try
            {
                comboBoxDatabaseName.Items.Clear();
                comboBoxDatabaseName.Items.Add(Resources.EventServerSQLSelectWizardPage.QueryingDatabases);
                comboBoxDatabaseName.SelectedIndex = 0;
            }
            finally
            {
                _guiChanging = false;
            }

            comboBoxDatabaseName.Enabled = false;
            _databasesQueryId = Guid.NewGuid();
            ThreadPool.QueueUserWorkItem(QueryDatabases, _databasesQueryId.ToString());
        }

        /// <summary>
        /// Replaces the database list with a single "unavailable" entry, but only for the current
        /// query.
        /// </summary>
        private void ShowDatabasesUnableToAcquireItem(Guid queryId)
        {
            if (queryId != _databasesQueryId)
                return;
            _guiChanging = true;
            try
            {
                comboBoxDatabaseName.Items.Clear();
                comboBoxDatabaseName.Items.Add(Resources.EventServerSQLSelectWizardPage.UnableToAquireDatabases);
                comboBoxDatabaseName.SelectedIndex = 0;
            }
            finally
            {
                _guiChanging = false;
            }
        }

        /// <summary>
        /// Same pattern as the server error view: it moves to the UI thread, acts only for the
        /// current query, then clears both ids.
        /// </summary>
        private void ShowDatabasesErrorPage(Exception error, Guid queryId)
        {
            if (WizardPage.InvokeRequired)
            {
                WizardPage.Invoke(new ShowErrorDelegate(ShowDatabasesErrorPage), new object[] { error, queryId });
            }
            else if (queryId == _databasesQueryId)
            {
                _inError = true;

                // It is called while the id still matches, so the "unavailable" entry appears
                // before the ids are cleared.
                ShowDatabasesUnableToAcquireItem(queryId);

                Wizard.NavigationPanel.Hide();
                ErrorInfo.SetErrorInfo(Resources.EventServerSQLSelectWizardPage.ErrorTextHeader, Resources.EventServerSQLSelectWizardPage.ErrorTextSubline, null, String.Format(Resources.EventServerSQLSelectWizardPage.ErrorTextDetail, error.Message), true);

                _databaseServersQueryId = Guid.Empty;
                _databasesQueryId = Guid.Empty;

                ErrorHandler.ShowError();
            }
        }

        /// <summary>
        /// Fills the DatabaseServers combo box with available database servers
        /// </summary> 
        private delegate void FillAvailableDatabaseServersDelegate(Guid databaseServersQueryId);
        /// <summary>
        /// Runs on the UI thread, posting itself there if needed, and only for the current browse.
        /// It copies the list under the lock and picks the remembered server (case-insensitive),
        /// else the first sorted entry starting with LOCALHOST or the local DNS host name, else the
        /// first entry; then it queries that server's databases.
        /// </summary>
        private void FillAvailableDatabaseServers(Guid databaseServersQueryId)
        {
            if (WizardPage.InvokeRequired)
            {
                WizardPage.BeginInvoke(new FillAvailableDatabaseServersDelegate(FillAvailableDatabaseServers), new object[] { databaseServersQueryId } );
                return;
            }

            if (databaseServersQueryId != _databaseServersQueryId)
                return;

            string selected = null;
            List<string> Details;
            lock (_lock)
            {
                Details = new List<string>(_availableDatabaseServers);
            }
            if (selected == null)
            {
                if (!String.IsNullOrWhiteSpace(_lastSelectedDatabaseServer))
                {
                    selected = Details.FirstOrDefault(x => x.ToUpperInvariant().Equals(_lastSelectedDatabaseServer.ToUpperInvariant()));
                }
                if (selected == null)
                {
                    string hostname = NativeMethods.GetComputerNameEx(NativeMethods.COMPUTER_NAME_FORMAT.ComputerNameDnsHostname);
                    // Example: with host name "box1" and no remembered match, "BOX1\SQLEXPRESS" is
                    // chosen because its upper-cased form starts with "BOX1".
                    selected = Details.FirstOrDefault(x => x.ToUpperInvariant().StartsWith("LOCALHOST") || x.ToUpperInvariant().StartsWith(hostname.ToUpperInvariant()));
                }
            }
            _guiChanging = true;
            try
            {
                comboBoxServerName.Items.Clear();
                if (Details.Count > 0)
                {
                    comboBoxServerName.Items.AddRange(Details.ToArray());
                    if (selected != null)
                    {
                        // IndexOf finds the exact string because selected was taken from this same
                        // list.
                        int index = Details.IndexOf(selected);
                        comboBoxServerName.SelectedIndex = index;
                    }
                    else
                    {
                        comboBoxServerName.SelectedIndex = 0;
                    }
                    lock (_lock)
                    {
                        // The remembered server is set from the actual selection, so it now has
                        // the list's casing.
                        _lastSelectedDatabaseServer = comboBoxServerName.Items[comboBoxServerName.SelectedIndex].ToString();
                    }
                    StartQueryDatabases();
                }
                else
                {
                    // With no servers, only a placeholder is listed and the remembered server is
                    // cleared, which keeps Next disabled.
                    comboBoxServerName.Items.Add(Resources.EventServerSQLSelectWizardPage.NoServerFound);
                    lock (_lock)
                    {
                        _lastSelectedDatabaseServer = null;
                    }
                }
            }
            finally
            {
                _guiChanging = false;
            }

            // Enabled after the update so the user can also type a name; typing goes through the
            // text-change handler, which starts a new database query.
            comboBoxServerName.Enabled = true;

            SetControlsState();
        }

        private delegate void FillAvailableDatabasesDelegate(Guid databasesQueryId);
        /// <summary>
        /// Works like FillAvailableDatabaseServers for the database list: the remembered database
        /// wins, else the first name starting with SURVEILLANCE, else the first entry. No further
        /// query follows.
        /// </summary>
        private void FillAvailableDatabases(Guid databasesQueryId)
        {
            if (WizardPage.InvokeRequired)
            {
                WizardPage.BeginInvoke(new FillAvailableDatabasesDelegate(FillAvailableDatabases), new object[] { databasesQueryId });
                return;
            }

            if (databasesQueryId != _databasesQueryId)
                return;
            comboBoxDatabaseName.Enabled = true;

            string selected = null;
            List<string> Details;
            lock (_lock)
            {
                Details = new List<string>(_availableDatabases);
            }
            if (selected == null)
            {
                if (!String.IsNullOrWhiteSpace(_lastSelectedDatabase))
                {
                    selected = Details.FirstOrDefault(x => x.ToUpperInvariant().Equals(_lastSelectedDatabase.ToUpperInvariant()));
                }
                if (selected == null)
                {
                    selected = Details.FirstOrDefault(x => x.ToUpperInvariant().StartsWith("SURVEILLANCE"));
                }
            }
            _guiChanging = true;
            try
            {
                comboBoxDatabaseName.Items.Clear();
                if (Details.Count > 0)
                {
                    comboBoxDatabaseName.Items.AddRange(Details.ToArray());
                    if (selected != null)
                    {
                        int index = Details.IndexOf(selected);
                        comboBoxDatabaseName.SelectedIndex = index;
                    }
                    else
                    {
                        comboBoxDatabaseName.SelectedIndex = 0;
                    }
                    lock (_lock)
                    {
                        _lastSelectedDatabase = comboBoxDatabaseName.Items[comboBoxDatabaseName.SelectedIndex].ToString();
                    }
                }
                else
                {
                    comboBoxDatabaseName.Items.Add(Resources.EventServerSQLSelectWizardPage.NoServerFound);
                    // Clearing the remembered database when none were found keeps Next disabled.
                    lock (_lock)
                    {
                        _lastSelectedDatabase = null;
                    }
                }
            }
            finally
            {
                _guiChanging = false;
            }
            comboBoxDatabaseName.Enabled = true;

            SetControlsState();
        }

        /// <summary>
        /// Leaving the page clears both query ids, so results still arriving are dropped, and
        /// clears the error flag so a later activation is no longer blocked by it.
        /// </summary>
        public override Boolean OnBeforeContinue()
        {
            lock (_lock)
            {
                _databaseServersQueryId = Guid.Empty;
                _databasesQueryId = Guid.Empty;
            }
            _inError = false;
            return true;
        }

        /// <summary>
        /// Reads both names under the lock and returns a single entry holding the connection string
        /// built from them.
        /// </summary>
        public override Dictionary<string, string> CollectParameters()
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            lock (_lock)
            {
                String connection_string = SqlConnectionUtilities.GenerateConnectionString(_lastSelectedDatabaseServer, _lastSelectedDatabase).ConnectionString;
                parameters.Add(SQLSelectWizardPageParameterKeys.SQL_CONNECTION_STRING_ES, connection_string);
            }
            return parameters;
        }

        /// <summary>
        /// Also fires for programmatic edits, which the _guiChanging check skips. A new server name
        /// clears the database choice and queries that server, so each keystroke starts a query and
        /// only the latest one's results are kept.
        /// </summary>
        private void comboBoxDatabaseServer_TextChanged(object sender, EventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            string serverString;
            lock (_lock)
            {
                serverString = _lastSelectedDatabaseServer;
            }
            if (!_guiChanging && serverString != combo.Text)
            {
                lock (_lock)
                {
                    _lastSelectedDatabaseServer = combo.Text;
                    _lastSelectedDatabase = null;
                }
                StartQueryDatabases();
                SetControlsState();
            }
        }

        /// <summary>
        /// Handles picks from the drop-down in the same way; when both handlers fire for one
        /// change, the second sees an unchanged name and does nothing.
        /// </summary>
        private void comboBoxDatabaseServer_SelectedValueChanged(object sender, EventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            string serverString;
            lock (_lock)
            {
                serverString = _lastSelectedDatabaseServer;
            }
            if (!_guiChanging && serverString != combo.Text)
            {
                lock (_lock)
                {
                    _lastSelectedDatabaseServer = combo.Text;
                    _lastSelectedDatabase = null;
                }
                StartQueryDatabases();
                SetControlsState();
            }
        }

        private void comboBoxDatabase_SelectedValueChanged(object sender, EventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            // The comparison uses the box text, but the stored value comes from the selected item;
            // the box is a fixed drop-down list, so both name the same entry.
            if (!_guiChanging && _lastSelectedDatabase != combo.Text)
            {
                lock (_lock)
                {
                    _lastSelectedDatabase = combo.Items[combo.SelectedIndex].ToString();
                }
                SetControlsState();
            }
        }

        /// <summary>
        /// Applies the localized label texts; it is called on every activation and again after a
        /// culture change.
        /// </summary>
        private void LoadResources()
        {
            labelHeadline.Text = Resources.EventServerSQLSelectWizardPage.LabelHeadline;
            labelSubHeadline.Text = Resources.EventServerSQLSelectWizardPage.LabelSubHeadline;
            labelServerName.Text = Resources.EventServerSQLSelectWizardPage.LabelServerName;
            labelDatabaseName.Text = Resources.EventServerSQLSelectWizardPage.LabelDatabaseName;
        }

        public override void ReloadResources(CultureInfo culture)
        {
            base.ReloadResources(culture);

            LoadResources();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout: places the labels and combo boxes on the hosted WizardPage panel
        /// and wires the activation and combo-box handlers. The server box accepts typed text,
        /// while the database box is a fixed drop-down list.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelHeadline = new System.Windows.Forms.Label();
            this.comboBoxServerName = new System.Windows.Forms.ComboBox();
            this.labelServerName = new System.Windows.Forms.Label();
            this.labelDatabaseName = new System.Windows.Forms.Label();
            this.comboBoxDatabaseName = new System.Windows.Forms.ComboBox();
            this.labelSubHeadline = new System.Windows.Forms.Label();
            this.WizardPage.SuspendLayout();
            this.SuspendLayout();
            //
            // WizardPage
            //
            this.WizardPage.AutoScaleDimensions = new System.Drawing.SizeF(0F, 0F);
            this.WizardPage.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.WizardPage.BackColor = System.Drawing.Color.Transparent;
            this.WizardPage.Controls.Add(this.labelDatabaseName);
            this.WizardPage.Controls.Add(this.labelServerName);
            this.WizardPage.Controls.Add(this.labelHeadline);
            this.WizardPage.Controls.Add(this.labelSubHeadline);
            this.WizardPage.Controls.Add(this.comboBoxServerName);
            this.WizardPage.Controls.Add(this.comboBoxDatabaseName);
            this.WizardPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WizardPage.FinishPage = false;
            this.WizardPage.FlowId = new System.Guid("7282bebc-91d2-4a6d-91c1-3844c8b04d9c");
            this.WizardPage.Location = new System.Drawing.Point(0, 0);
            this.WizardPage.Name = "WizardPage";
            this.WizardPage.Size = new System.Drawing.Size(634, 492);
            this.WizardPage.TabIndex = 0;
            this.WizardPage.PageActivated += new VideoOS.Installer.UI.Framework.PageEventHandler(this.WizardPage_PageActivated);
            //
            // labelHeadline
            //
            this.labelHeadline.Font = new System.Drawing.Font("Arial", 16F);
            this.labelHeadline.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelHeadline.Location = new System.Drawing.Point(44, 40);
            this.labelHeadline.Name = "labelHeadline";
            this.labelHeadline.Size = new System.Drawing.Size(539, 50);
            this.labelHeadline.TabIndex = 1;
            this.labelHeadline.Text = "[Configuration Database Setup]";
            //
            // comboBoxServerName
            //
            this.comboBoxServerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxServerName.FormattingEnabled = true;
            this.comboBoxServerName.Location = new System.Drawing.Point(280, 139);
            this.comboBoxServerName.Name = "comboBoxServerName";
            this.comboBoxServerName.Size = new System.Drawing.Size(263, 24);
            this.comboBoxServerName.TabIndex = 2;
            this.comboBoxServerName.SelectedValueChanged += new System.EventHandler(this.comboBoxDatabaseServer_SelectedValueChanged);
            this.comboBoxServerName.TextChanged += new System.EventHandler(this.comboBoxDatabaseServer_TextChanged);
            //
            // labelServerName
            //
            this.labelServerName.AutoSize = true;
            this.labelServerName.Font = new System.Drawing.Font("Arial", 9F);
            this.labelServerName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelServerName.Location = new System.Drawing.Point(46, 143);
            this.labelServerName.Name = "labelServerName";
            this.labelServerName.Size = new System.Drawing.Size(86, 15);
            this.labelServerName.TabIndex = 1;
            this.labelServerName.Text = "[&Server name:]";
            //
            // labelDatabaseName
            //
            this.labelDatabaseName.AutoSize = true;
            this.labelDatabaseName.Font = new System.Drawing.Font("Arial", 9F);
            this.labelDatabaseName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDatabaseName.Location = new System.Drawing.Point(46, 200);
            this.labelDatabaseName.Name = "labelDatabaseName";
            this.labelDatabaseName.Size = new System.Drawing.Size(105, 15);
            this.labelDatabaseName.TabIndex = 3;
            this.labelDatabaseName.Text = "[&Database name:]";
            //
            // comboBoxDatabaseName
            //
            this.comboBoxDatabaseName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDatabaseName.FormattingEnabled = true;
            this.comboBoxDatabaseName.Location = new System.Drawing.Point(280, 198);
            this.comboBoxDatabaseName.Name = "comboBoxDatabaseName";
            this.comboBoxDatabaseName.Size = new System.Drawing.Size(263, 21);
            this.comboBoxDatabaseName.TabIndex = 4;
            this.comboBoxDatabaseName.SelectedValueChanged += new System.EventHandler(this.comboBoxDatabase_SelectedValueChanged);
            //
            // labelSubHeadline
            //
            this.labelSubHeadline.AutoSize = true;
            this.labelSubHeadline.Font = new System.Drawing.Font("Arial", 9F);
            this.labelSubHeadline.Location = new System.Drawing.Point(46, 90);
            this.labelSubHeadline.Name = "labelSubHeadline";
            this.labelSubHeadline.Size = new System.Drawing.Size(373, 15);
            this.labelSubHeadline.TabIndex = 1;
            this.labelSubHeadline.Text = "[Select the database being used by the installed Corporate system]";
            //
            // SQLSelectWizardPage
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SQLSelectWizardPage";
            this.PageName = "SQLSelectWizardPage";
            this.WizardPage.ResumeLayout(false);
            this.WizardPage.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
