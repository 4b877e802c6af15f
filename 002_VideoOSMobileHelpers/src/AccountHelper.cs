using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace VideoOS.Mobile.Helpers
{
    /// <summary> Names of the built-in service accounts. </summary>
    public static class AccountHelper
    {
        /// <summary> "DOMAIN\user" of a well-known account, e.g. "NT AUTHORITY\SYSTEM". </summary>
        public static string GetSystemAccountName(WellKnownSidType sidType)
        {
            return new SecurityIdentifier(sidType, null).Translate(typeof(NTAccount)).Value;
        }

        /// <summary> The well-known account a common name stands for, NullSid for any other account. </summary>
        public static WellKnownSidType MapCommonAccountNameToSid(string accountName)
        {
            var name = (accountName ?? string.Empty).Trim();
            var slash = name.LastIndexOf('\\');
            if (slash >= 0 && (name.StartsWith(".\\") || name.StartsWith("NT AUTHORITY\\", StringComparison.OrdinalIgnoreCase)))
                name = name.Substring(slash + 1);
            switch (name.Replace(" ", string.Empty).ToUpperInvariant())
            {
                case "SYSTEM":
                case "LOCALSYSTEM":
                    return WellKnownSidType.LocalSystemSid;
                case "LOCALSERVICE":
                    return WellKnownSidType.LocalServiceSid;
                case "NETWORKSERVICE":
                    return WellKnownSidType.NetworkServiceSid;
                default:
                    return WellKnownSidType.NullSid;
            }
        }
    }

    internal static class NativeMethods
    {
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, ref IntPtr phToken);

        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern bool DuplicateToken(IntPtr existingTokenHandle, int securityImpersonationLevel, ref IntPtr duplicateTokenHandle);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool CloseHandle(IntPtr handle);
    }
}
