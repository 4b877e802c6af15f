using System;
using System.ComponentModel;
using System.Net;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;

namespace VideoOS.Mobile.Helpers
{
    /// <summary>
    /// Helper class to impersonate a service account
    /// In order to get exception thrown in case of failure to load legacy shimservice account
    /// </summary>
    public class Impersonation : IDisposable, IImpersonation
    {
        /// <summary>
        /// Constructor to set up impersonation it will use the current user logged in
        /// in mobile admin has service account
        /// or 
        /// installation account in case of this being part of an installer.
        /// </summary>
        /// <param name="wellKnownSid">WellKnownSidType set to LocalSystemSid</param>
        /// <param name="logonType">LogonType, by default .Interactive</param>
        public Impersonation(WellKnownSidType wellKnownSid, LogonType logonType = LogonType.Interactive)
        {
            var usernameAndDomain = ExtractUsernameAndDomain(AccountHelper.GetSystemAccountName(wellKnownSid));
            // Well-known system accounts are logged on with no password, so a null SecureString is
            // passed.
            Init(usernameAndDomain.Item1, usernameAndDomain.Item2, null, logonType);
        }

        /// <summary>
        /// Constructor to set up impersonation
        /// </summary>
        /// <param name="username">if MobileService username username should be passed. if ShimService username should be passed</param>
        /// <param name="domain">in the name of local MobileService '.' should be passed</param>
        /// <param name="password">The password for the service account</param>
        /// <param name="logonType">LogonType, by default .Interactive</param>
        public Impersonation(string username, string domain, SecureString password, LogonType logonType = LogonType.Interactive)
        {
            // A username that maps to a well-known SID wins over the domain and password given;
            // both are then ignored.
            var wellKnownSidType = AccountHelper.MapCommonAccountNameToSid(username);
            if (wellKnownSidType != WellKnownSidType.NullSid) // Cover the well known account.
            {
                var usernameAndDomain = ExtractUsernameAndDomain(AccountHelper.GetSystemAccountName(wellKnownSidType));
                Init(usernameAndDomain.Item1, usernameAndDomain.Item2, null, logonType);
            }
            else // Not a well know account, treat it as a normal account...
            {
                if (string.IsNullOrEmpty(domain)) // No domain provided, try to figure it out from username (.\, NT AUTHORITY\ or \\)
                {
                    var usernameAndDomain = ExtractUsernameAndDomain(username);
                    Init(usernameAndDomain.Item1, usernameAndDomain.Item2, password, logonType);
                }
                else // Valid domain provided, use it..
                {
                    // Normal accounts keep the password; the well-known account path logs on with an
                    // empty password string.
                    Init(username, domain, password, logonType);
                }
            }
        }

        public string Username { get { return _username; } }

        public string Domain { get { return _domain; } }

        public LogonType LogonType { get { return _logonType; } }

        /// <summary>
        /// Impersonate 
        /// </summary>
        public void Impersonate()
        {
            var userHandle = IntPtr.Zero;
            var newUserHandle = IntPtr.Zero;

            // A null password is sent as an empty string. The SecureString is turned into a plain
            // managed string only for the length of this call.
            bool logonSuccessfull = NativeMethods.LogonUser(_username, _domain, _password == null ? "" : new NetworkCredential(string.Empty, _password).Password, (int)_logonType, 0, ref userHandle);
            if (!logonSuccessfull)
            {
                // Read the last Win32 error straight after the failed call, before any other
                // native call can overwrite it.
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }

            try
            {
                // The value 2 asks for an impersonation-level copy of the logon token, which
                // WindowsIdentity.Impersonate needs.
                bool retVal = NativeMethods.DuplicateToken(userHandle, 2, ref newUserHandle);
                if (retVal)
                {
                    // WindowsIdentity keeps its own copy of the token, so both native handles can
                    // be closed in the finally block while impersonation goes on.
                    var newUser = new WindowsIdentity(newUserHandle);
                    _impersonationContext = newUser.Impersonate();
                }
                else
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
            }
            finally
            {
                // Both handles are closed on success and on failure, so a failed duplicate does
                // not leak the logon handle.
                if (!newUserHandle.Equals(IntPtr.Zero))
                {
                    NativeMethods.CloseHandle(newUserHandle);
                    newUserHandle = IntPtr.Zero;
                }
                if (!userHandle.Equals(IntPtr.Zero))
                {
                    NativeMethods.CloseHandle(userHandle);
                    userHandle = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Revert back to current user
        /// </summary>
        public void Revert()
        {
            // Safe to call more than once, and when Impersonate was never called or threw.
            if (_impersonationContext != null)
            {
                _impersonationContext.Undo();
                _impersonationContext.Dispose();
                _impersonationContext = null;
            }
        }

        #region Private/protected interface and fields
        /// <summary>
        /// disposed
        /// </summary>
        bool _disposed;
        /// <summary>
        /// username
        /// </summary>
        string _username;
        /// <summary>
        /// domain
        /// </summary>
        string _domain;
        /// <summary>
        /// password
        /// </summary>
        SecureString _password;
        /// <summary>
        /// LogonType Privileges
        /// </summary>
        LogonType _logonType;

        WindowsImpersonationContext _impersonationContext;

        /// <summary>
        /// Every constructor path ends here, so a built instance always has a non-empty username
        /// and domain.
        /// </summary>
        private void Init(string username, string domain, SecureString password, LogonType logonType)
        {
            if (string.IsNullOrEmpty(username))
            {
                throw new ArgumentException("Username must not be empty!");
            }

            if (string.IsNullOrEmpty(domain))
            {
                throw new ArgumentException("Domain must not be empty!");
            }

            _username = username;
            _domain = domain;
            _password = password;
            _logonType = logonType;
        }

        /// <summary>
        /// Will work with legality of input as well
        /// for instance:
        /// for local account prefix it will be either '.' or 'NT AUTHORITY'
        /// for domain account it will maybe '[ClientAccessDomain]' 
        /// </summary>
        private static Tuple<string, string> ExtractUsernameAndDomain(string usernameAndDomain)
        {
            // "NT AUTHORITY\SYSTEM" splits into domain "NT AUTHORITY" and user "SYSTEM"; "a\b\c"
            // or a name with no backslash throws.
            var split = usernameAndDomain.Split('\\');
            if (split.Length != 2)
            {
                throw new ArgumentException("Unable to find domain");
            }
            // The result is Item1 = user, Item2 = domain, the reverse of the input order.
            return Tuple.Create(split[1], split[0]);
        }

        #endregion

        /// <summary>
        /// Finalizer
        /// </summary>
        ~Impersonation()
        {
            // From the finalizer this still undoes impersonation, but on the finalizer thread, not
            // the thread that impersonated.
            Dispose(false);
        }

        /// <summary>
        /// Public implementation of Dispose pattern callable by consumers.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Protected implementation of Dispose pattern.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            // Disposing always reverts an active impersonation, so a using block limits how long
            // the caller runs as the other account.
            Revert();

            _disposed = true;
        }
    }
}
