/*
 * Builds a client security description from the Windows identity of the current process rather
 * than from any incoming call. GetClientInfo does all the work, and each accessor below calls it
 * again, so every read queries the process identity afresh.
 */
namespace VideoOS.IXVOTEC.Services
{
    using VideoOS.IXVOTEC.Base;
    using VideoOS.IXVOTEC.Services.Business.Definitions.Custom;

    /// <summary>
    /// This class provides client security information based on the Windows identity of the current process.
    /// </summary>
    public class NativeOperationUtil
    {
        public static ClientSecurityInfo GetClientInfo()
        {
            ClientSecurityInfo csi = new ClientSecurityInfo();

            // Only an authenticated identity that is not anonymous, guest or system gets a name, a
            // domain and Windows authentication; any other identity leaves the new
            // ClientSecurityInfo with whatever defaults its constructor sets.
            if (!System.Security.Principal.WindowsIdentity.GetCurrent().IsAnonymous &&
                !System.Security.Principal.WindowsIdentity.GetCurrent().IsGuest &&
                !System.Security.Principal.WindowsIdentity.GetCurrent().IsSystem &&
                System.Security.Principal.WindowsIdentity.GetCurrent().IsAuthenticated)
            {
                csi.IsAnonymous = false;

                string userName, userDomain;
                IdentityUtil.ExtractUserNameAndDomain(System.Security.Principal.WindowsIdentity.GetCurrent().Name, out userName, out userDomain);

                csi.UserName = userName;
                csi.UserDomain = userDomain;
                csi.AuthenticationType = ClientAuthenticationType.Windows;
            }

            return csi;
        }

        /// <summary>
        /// Returns whether the session is anonymous.
        /// </summary>
        public static bool IsAnonymous
        {
            // Each of these accessors builds a whole new ClientSecurityInfo and reads one field
            // from it.
            get { return GetClientInfo().IsAnonymous; }
        }

        public static string GetClientUserName()
        {
            return GetClientInfo().UserName;
        }

        public static string GetClientUserDomain()
        {
            return GetClientInfo().UserDomain;
        }

        public static ClientAuthenticationType GetClientAuthenticationType()
        {
            return GetClientInfo().AuthenticationType;
        }
    }
}
