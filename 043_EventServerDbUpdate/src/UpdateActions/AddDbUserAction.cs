/*
 * Gives a Windows service account access to the event database. It reads the SQL Server's machine
 * name and decides whether that server is on another host. It then works out which account name
 * the server will see, creates a Windows login in master if none exists, maps a database user to
 * that login and adds the user to db_owner. Update wraps the sequence in a retry loop, and each
 * attempt runs AddUser from the start on a new master connection. Progress, including the
 * generated SQL, is reported through UpdateNotification, which starts as a no-op handler so
 * OnNotification can call it without a null check.
 */
using EventServerDbUpdate.SqlHelpers;
using System;
using System.Data.Common;
using System.DirectoryServices.AccountManagement;
using System.Globalization;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using VideoOS.Utilities.Database;

namespace EventServerDbUpdate.UpdateActions
{
    public class AddDbUserAction : IUpdateAction
    {
        private readonly String _userAccount;
        private readonly String _serviceAccount;
        private readonly ISqlExecuteHelper _sqlExecuteHelper;

        public event UpdateEventHandler UpdateNotification = (e, k) => { };
        public AddDbUserAction(ISqlExecuteHelper sqlExecuteHelper, string userAccount, string serviceAccount)
        {
            _sqlExecuteHelper = sqlExecuteHelper;
            _userAccount = userAccount;
            _serviceAccount = serviceAccount;
        }

        public void Update()
        {
            // This allows two attempts in total. The first error number 904 is reported, followed
            // by a 10 second wait and a second run of AddUser. A second 904, or any other
            // DatabaseException number, is rethrown as a plain Exception carrying the original
            // message. Exceptions of other types are not caught here.
            int retries = 2;
            OnNotification(string.Format(CultureInfo.InvariantCulture, "AddUserToDatabase(): DataSource = {0}, DatabaseName = {1}", _sqlExecuteHelper.GetDatabaseServer(), _sqlExecuteHelper.GetDatabaseName()));

            while (retries > 0)
            {
                try
                {
                    AddUser();
                }
                catch (VideoOS.Utilities.Database.DatabaseException ex)
                {
                    if (ex.Number == 904)
                    {
                        --retries;
                        if (retries == 0)
                            throw new Exception(string.Format(CultureInfo.InvariantCulture, "AddUserToDatabase(): Failed adding user to database with error message: {0}", ex.Message));
                        OnNotification(string.Format(CultureInfo.InvariantCulture, "AddUserToDatabase(): Failed adding user to database with error message: {0}, will retry", ex.Message));
                        Thread.Sleep(10000); //prevent immediate retry attempt since it probably will fail again
                    }
                    else
                        throw new Exception(string.Format(CultureInfo.InvariantCulture, "AddUserToDatabase(): Failed adding user to database with error message: {0}", ex.Message));
                    continue;
                }
                // Reached only when AddUser finished without an exception; the continue in the
                // catch block skips this line so the loop checks retries again.
                break;
            }
        }

        public string Name { get { return "AddDbUserAction"; } }

        /// <summary>
        /// Accounts take one of two paths. A local account rewritten into the SQL host's form is
        /// matched by login name, because isPublicAccount becomes false only in that case. Every
        /// other account is matched by its SID string.
        /// </summary>
        private void AddUser()
        {
            using (var masterConnection = _sqlExecuteHelper.GetSqlConnectionMaster())
            {
                //Get the sql server machine name
                var sql = "SELECT SERVERPROPERTY('MachineName');";
                string hostName = string.Empty;
                using (var cmd = masterConnection.CreateCommand(sql))
                {
                    try
                    {
                        // The as cast gives null for a DBNull or non-string result as well as for
                        // no row. Each of these throws an exception that is not a
                        // DatabaseException, so Update does not retry it.
                        hostName = cmd.ExecuteScalar() as string;
                        if(hostName == null)
                        {
                            throw new Exception("Could not resolve SQL server host name");
                        }
                    }
                    catch (DatabaseException)
                    {
                        throw;
                    }
                    OnNotification(string.Format(CultureInfo.InvariantCulture, "AddUserToDatabase(): Finding sql server machine name: {0}", hostName));
                }
                
                //Get a dual server setup flag
                var isDualServer = !IsServerLocal(hostName);
                OnNotification(string.Format(CultureInfo.InvariantCulture, "AddUserToDatabase(): Is remote server setup: {0}", isDualServer));
                
                //Figure out the actual service account that should be given DB access
                string accountName = string.Empty;
                // Stays true unless a local account is rewritten below; it chooses between
                // matching by SID and matching by name in both SQL batches.
                bool isPublicAccount = true;
                if (_userAccount == "false") //local system is chosen as service account
                {
                    // On a remote server, GetPublicAccountName replaces Network Service with the
                    // machine account. For example, machine WS01 in domain CORP becomes
                    // CORP\WS01$. On a local server the translated name is kept.
                    accountName = GetPublicAccountName(new SecurityIdentifier(WellKnownSidType.NetworkServiceSid, null).Translate(typeof(NTAccount)).Value, isDualServer); //All installations that uses the Local System account will use the Network Service account as service account
                }
                else //specific user account was selected
                {
                    accountName = _serviceAccount;
                    if (isDualServer)
                    {
                        // IsLocalUser accepts a name that already carries this machine's prefix,
                        // such as WS01\svc. With SQL host DB01 that name becomes DB01\svc.
                        if (IsLocalUser(accountName))
                        {
                            //change the account name to the remote format, so that the DB users match
                            accountName = GetRemoteAccountName(hostName, accountName);
                            isPublicAccount = false;
                        }
                        else
                        {
                            // A bare name such as svc fails the check above because it translates
                            // to WS01\svc, so it is checked again with this machine's name in
                            // front.
                            var localMachineName = Environment.MachineName + "\\" + accountName;
                            if (IsLocalUser(localMachineName))
                            {
                                accountName = GetRemoteAccountName(hostName, localMachineName);
                                isPublicAccount = false;
                            }
                        }
                    }
                }
                OnNotification(string.Format(CultureInfo.InvariantCulture, "AddUserToDatabase(): Account name was translated to public account name: '{0}'", accountName));
                
                //Find the service account's security identifier (SID)
                var groupLoginSid = string.Empty;
                if (isPublicAccount)
                {
                    
                    // IdentityNotMappedException for an unmappable name is rethrown unchanged, so
                    // Update does not retry it.
                    try
                    {
                        groupLoginSid = GetSidFromAccountName(accountName);
                    }
                    catch (IdentityNotMappedException)
                    {
                        throw;
                    }
                    OnNotification(string.Format(CultureInfo.InvariantCulture, "AddUserToDatabase(): Finding sid: {0} from account name: {1}", groupLoginSid, accountName));
                }

                if (isPublicAccount)
                {
                    // The login is looked up by SID string through Central.fn_SIDToString in the
                    // target database, so that function must already exist there. If a login for
                    // the same SID exists under another name, no second login is created.
                    sql = string.Format("IF NOT EXISTS(SELECT [name] FROM sys.syslogins WHERE [{0}].[Central].[fn_SIDToString]([Sid]) = N'{1}' COLLATE DATABASE_DEFAULT) CREATE LOGIN [{2}] FROM WINDOWS;", QuoteIdentifier(_sqlExecuteHelper.GetDatabaseName()), QuoteLiteral(groupLoginSid), QuoteIdentifier(accountName));
                }
                else
                {
                    // A rewritten local account has no SID lookup, so the login is matched by
                    // name. For example, DB01\svc is created only if sys.syslogins has no login
                    // with that name.
                    sql = string.Format("IF NOT EXISTS(SELECT [name] FROM sys.syslogins WHERE [name] = N'{0}' COLLATE DATABASE_DEFAULT) CREATE LOGIN [{1}] FROM WINDOWS;", QuoteLiteral(accountName), QuoteIdentifier(accountName));
                }
                OnNotification(string.Format(CultureInfo.InvariantCulture, "AddUserToDatabase(): CREATE LOGIN Query = {0}", sql));

                using (var cmd = masterConnection.CreateCommand(sql))
                {
                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (DatabaseException)
                    {
                        throw;
                    }
                    OnNotification(string.Format(CultureInfo.InvariantCulture, "AddUserToDatabase(): created login for user {0}", accountName));
                }

                if (isPublicAccount)
                {
                    // USE switches this batch from master to the event database. The existing user
                    // is found by joining logins to users on SID, so a user with a different name
                    // is kept. A new user named after the account is created only when none
                    // exists. The user is then added to db_owner unless it is dbo.
                    sql = string.Format("USE [{0}] DECLARE @user nvarchar(128) SET @user = ( SELECT su.Name FROM sys.syslogins AS sl JOIN sys.sysusers AS su ON sl.Sid = su.Sid WHERE [Central].[fn_SIDToString](sl.Sid) = N'{1}' COLLATE DATABASE_DEFAULT) IF @user is NULL BEGIN   CREATE USER [{2}] FOR LOGIN [{2}]   SET @user = N'{3}' END IF @user != N'dbo'  EXEC sp_addrolemember N'db_owner',@user;", QuoteIdentifier(_sqlExecuteHelper.GetDatabaseName()), QuoteLiteral(groupLoginSid), QuoteIdentifier(accountName), QuoteLiteral(accountName));
                }
                else
                {
                    // Same batch, but the login is matched by name; {1} serves both as the filter
                    // and as the new user's name.
                    sql = string.Format("USE [{0}] DECLARE @user nvarchar(128) SET @user = ( SELECT su.Name FROM sys.syslogins AS sl JOIN sys.sysusers AS su ON sl.Sid = su.Sid WHERE sl.Name = N'{1}' COLLATE DATABASE_DEFAULT) IF @user is NULL BEGIN   CREATE USER [{2}] FOR LOGIN [{2}]   SET @user = N'{1}' END IF @user != N'dbo'  EXEC sp_addrolemember N'db_owner',@user;", QuoteIdentifier(_sqlExecuteHelper.GetDatabaseName()), QuoteLiteral(accountName), QuoteIdentifier(accountName));
                }
                OnNotification(string.Format(CultureInfo.InvariantCulture, "AddUserToDatabase(): CREATE USER Query = {0}", sql));

                using (var cmd = masterConnection.CreateCommand(sql))
                {
                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (DatabaseException)
                    {
                        throw;
                    }
                    OnNotification(string.Format(CultureInfo.InvariantCulture, "AddUserToDatabase(): user {0} added and given DB owner role membership", accountName));
                }
            }
        }

        private void OnNotification(String message)
        {
            UpdateNotification(this, new UpdateEventArgs(message));
        }

        #region Account Helper Functions
        
        /// <summary>
        /// Created once per process, so IsNetworkService compares SIDs and does not depend on how
        /// the account name is written.
        /// </summary>
        private static readonly SecurityIdentifier _networkServiceSid = new SecurityIdentifier(WellKnownSidType.NetworkServiceSid, null);

        private static bool IsServerLocal(string hostName)
        {
            return IsSameSystem(hostName, Environment.MachineName);
        }

        private static bool IsSameSystem(string hostName1, string hostName2)
        {
            try
            {
                var host1 = System.Net.Dns.GetHostEntry(hostName1).HostName;
                var host2 = System.Net.Dns.GetHostEntry(hostName2).HostName;

                return string.Equals(host1, host2, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Any failure, such as a name that DNS cannot resolve, counts as different
                // systems, so AddUser then treats the SQL Server as remote.
                return false;
            }
        }

        private static string GetPublicAccountName(string accountName, bool isDualServer)
        {
            // Only Network Service on a remote server is rewritten, to the domain (or machine-name
            // fallback), a backslash, the machine name and $. Every other account is returned
            // unchanged.
            if (IsNetworkService(accountName) & isDualServer)
                return ComputerDomain() + "\\" + Environment.MachineName + "$";
            return accountName;
        }

        private static bool IsNetworkService(string accountName)
        {
            SecurityIdentifier retrievedSid = (new NTAccount(accountName)).Translate(typeof(SecurityIdentifier)) as SecurityIdentifier;
            if (retrievedSid == null)
                return false;
            return retrievedSid.Equals(_networkServiceSid);
        }

        /// <summary>
        /// Converts this machine's DNS domain with DnsHostnameToComputerName. If no domain or no
        /// converted name comes back, it falls back to Environment.MachineName.
        /// </summary>
        private static string ComputerDomain()
        {
            string domainLevel = null;
            string dnsHostlevel = NativeMethods.GetComputerNameEx(NativeMethods.COMPUTER_NAME_FORMAT.ComputerNameDnsDomain);
            if (dnsHostlevel != null)
            {
                domainLevel = NativeMethods.DnsHostnameToComputerName(dnsHostlevel);
            }
            if (domainLevel == null)
            {
                domainLevel = Environment.MachineName;
            }
            return domainLevel;
        }

        private static string GetSidFromAccountName(string accountName)
        {
            return (new NTAccount(accountName)).Translate(typeof(SecurityIdentifier)).Value;
        }

        /// <summary>
        /// Looks up the name as a SAM account name in this machine's local accounts. It returns
        /// true only when the found SID translates back to exactly the given name, ignoring case. A
        /// bare svc translates to WS01\svc and gives false, and a name that is not found also gives
        /// false.
        /// </summary>
        public static bool IsLocalUser(string accountName)
        {
            using (var context = new PrincipalContext(ContextType.Machine))
            {
                var principle = Principal.FindByIdentity(context, IdentityType.SamAccountName, accountName);
                if (principle != null)
                {
                    var isSameName = String.Compare(accountName, principle.Sid.Translate(typeof(NTAccount)).ToString(), StringComparison.InvariantCultureIgnoreCase) == 0;
                    principle.Dispose();
                    return isSameName;
                }
            }
            return false;
        }

        /// <summary>
        /// Drops everything up to the first backslash and puts the SQL host in its place, so
        /// WS01\svc with host DB01 gives DB01\svc; a name without a backslash only gets the prefix.
        /// </summary>
        private static string GetRemoteAccountName(string hostName, string accountName) //Change to remote version
        {
            var index = accountName.IndexOf("\\");
            if (index >= 0)
            {
                accountName = accountName.Substring(index + 1); //extract user account
            }
            return string.Format(CultureInfo.InvariantCulture, "{0}\\{1}", hostName, accountName);
        }

        /// <summary>
        /// Doubles every closing bracket so the name fits inside [ ] in the generated SQL, so a]b
        /// becomes a]]b; null stays null.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return name?.Replace("]", "]]");
        }

        /// <summary>
        /// Doubles single quotes for use in N'...' literals, so O'Neil becomes O''Neil; null stays
        /// null.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            return value?.Replace("'", "''");
        }
        #endregion
    }
}
