// Stand-in for the installer framework's VideoOS.Installer.Common.ServiceAccountHelper: checks and grants the rights
// of a service account through the Windows security API (LSA policy, LogonUser, local groups). On a machine without
// that API the call fails; the failure is logged and answered as an error (false / errorSystemCallFailed).
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using VideoOS.Installer.Logging;

namespace VideoOS.Installer.Common.ServiceAccountHelper
{
    public static class Account
    {
        private const int PolicyAllAccess = 0x00F0FFF;
        private const int Logon32LogonNetwork = 3;
        private const int Logon32LogonService = 5;
        private const int Logon32ProviderDefault = 0;
        private const uint StatusObjectNameNotFound = 0xC0000034;

        public static bool HasAccountAccountRight(string systemName, string accountName, string right)
        {
            return Call(nameof(HasAccountAccountRight), false, () =>
            {
                byte[] sid = GetSid(accountName);
                IntPtr policy = OpenPolicy(systemName);
                try
                {
                    uint status = LsaEnumerateAccountRights(policy, sid, out IntPtr rights, out long count);
                    if (status == StatusObjectNameNotFound)
                    {
                        return false;
                    }
                    Check(status);
                    try
                    {
                        int size = Marshal.SizeOf(typeof(LsaUnicodeString));
                        return Enumerable.Range(0, (int)count)
                            .Select(i => (LsaUnicodeString)Marshal.PtrToStructure(new IntPtr(rights.ToInt64() + i * size), typeof(LsaUnicodeString)))
                            .Any(s => string.Equals(Marshal.PtrToStringUni(s.Buffer, s.Length / 2), right, StringComparison.OrdinalIgnoreCase));
                    }
                    finally
                    {
                        LsaFreeMemory(rights);
                    }
                }
                finally
                {
                    LsaClose(policy);
                }
            });
        }

        public static ServiceAccountErrorString SetServiceAccountRights(string right, string accountName, string password)
        {
            return Call(nameof(SetServiceAccountRights), ServiceAccountErrorString.errorSystemCallFailed, () =>
            {
                if (ServiceAccountPasswordValidation(accountName, password) != ServiceAccountErrorString.None)
                {
                    return ServiceAccountErrorString.errorInvalidPassword;
                }
                byte[] sid = GetSid(accountName);
                IntPtr policy = OpenPolicy(null);
                try
                {
                    var rights = new[] { ToLsaString(right) };
                    Check(LsaAddAccountRights(policy, sid, rights, 1));
                    LogManager.Write(accountName + " was granted " + right);
                    return ServiceAccountErrorString.None;
                }
                finally
                {
                    LsaClose(policy);
                }
            });
        }

        public static ServiceAccountErrorString ServiceAccountPasswordValidation(string accountName, string password)
        {
            string[] parts = (accountName ?? string.Empty).Split('\\');
            string domain = parts.Length > 1 ? parts[0] : ".";
            string user = parts[parts.Length - 1];
            return Call(nameof(ServiceAccountPasswordValidation), ServiceAccountErrorString.errorSystemCallFailed,
                () => TryLogon(user, domain, password, Logon32LogonNetwork) ? ServiceAccountErrorString.None : ServiceAccountErrorString.errorInvalidPassword);
        }

        public static bool IsServiceAccountValid(string userName, string domain, string password)
        {
            return Call(nameof(IsServiceAccountValid), false, () => TryLogon(userName, string.IsNullOrEmpty(domain) ? "." : domain, password, Logon32LogonService));
        }

        public static bool IsUserAdministrator(string userName)
        {
            return Call(nameof(IsUserAdministrator), false, () =>
            {
                string administrators = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null).Translate(typeof(NTAccount)).Value.Split('\\').Last();
                int result = NetUserGetLocalGroups(null, userName, 0, 1, out IntPtr buffer, -1, out int read, out _);
                if (result != 0)
                {
                    throw new InvalidOperationException("NetUserGetLocalGroups returned " + result);
                }
                try
                {
                    return Enumerable.Range(0, read)
                        .Select(i => Marshal.PtrToStringUni(Marshal.ReadIntPtr(buffer, i * IntPtr.Size)))
                        .Any(g => string.Equals(g, administrators, StringComparison.OrdinalIgnoreCase));
                }
                finally
                {
                    NetApiBufferFree(buffer);
                }
            });
        }

        private static T Call<T>(string name, T onFailure, Func<T> call)
        {
            try
            {
                return call();
            }
            catch (SystemException ex)
            {
                LogManager.Write("ServiceAccountHelper." + name + " failed: " + ex.Message, TraceEventType.Error);
                return onFailure;
            }
        }

        private static bool TryLogon(string user, string domain, string password, int logonType)
        {
            if (!LogonUser(user, domain, password, logonType, Logon32ProviderDefault, out IntPtr token))
            {
                return false;
            }
            CloseHandle(token);
            return true;
        }

        private static byte[] GetSid(string accountName)
        {
            var sid = (SecurityIdentifier)new NTAccount(accountName).Translate(typeof(SecurityIdentifier));
            var bytes = new byte[sid.BinaryLength];
            sid.GetBinaryForm(bytes, 0);
            return bytes;
        }

        private static IntPtr OpenPolicy(string systemName)
        {
            var attributes = new LsaObjectAttributes();
            var system = ToLsaString(systemName ?? string.Empty);
            Check(LsaOpenPolicy(ref system, ref attributes, PolicyAllAccess, out IntPtr policy));
            return policy;
        }

        private static void Check(uint status)
        {
            if (status != 0)
            {
                throw new InvalidOperationException("LSA call returned Windows error " + LsaNtStatusToWinError(status));
            }
        }

        private static LsaUnicodeString ToLsaString(string value) => new LsaUnicodeString
        {
            Buffer = Marshal.StringToHGlobalUni(value),
            Length = (ushort)(value.Length * 2),
            MaximumLength = (ushort)((value.Length + 1) * 2)
        };

        [StructLayout(LayoutKind.Sequential)]
        private struct LsaUnicodeString
        {
            public ushort Length;
            public ushort MaximumLength;
            public IntPtr Buffer;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct LsaObjectAttributes
        {
            public int Length;
            public IntPtr RootDirectory;
            public IntPtr ObjectName;
            public int Attributes;
            public IntPtr SecurityDescriptor;
            public IntPtr SecurityQualityOfService;
        }

        [DllImport("advapi32.dll")]
        private static extern uint LsaOpenPolicy(ref LsaUnicodeString systemName, ref LsaObjectAttributes objectAttributes, int desiredAccess, out IntPtr policyHandle);

        [DllImport("advapi32.dll")]
        private static extern uint LsaEnumerateAccountRights(IntPtr policyHandle, byte[] accountSid, out IntPtr userRights, out long countOfRights);

        [DllImport("advapi32.dll")]
        private static extern uint LsaAddAccountRights(IntPtr policyHandle, byte[] accountSid, LsaUnicodeString[] userRights, long countOfRights);

        [DllImport("advapi32.dll")]
        private static extern uint LsaClose(IntPtr policyHandle);

        [DllImport("advapi32.dll")]
        private static extern uint LsaFreeMemory(IntPtr buffer);

        [DllImport("advapi32.dll")]
        private static extern int LsaNtStatusToWinError(uint status);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool LogonUser(string userName, string domain, string password, int logonType, int logonProvider, out IntPtr token);

        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr handle);

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetUserGetLocalGroups(string serverName, string userName, int level, int flags, out IntPtr buffer, int preferredMaxLength, out int entriesRead, out int totalEntries);

        [DllImport("netapi32.dll")]
        private static extern int NetApiBufferFree(IntPtr buffer);
    }
}
