using System;
using System.Management;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32;

namespace VideoOS.Utilities.Security
{
    public static class Account
    {
        /// <summary>
        /// The account a Windows service logs on as (for example "NT AUTHORITY\NetworkService" or
        /// ".\user"), read from the service's registry entry; null when the service is not installed.
        /// </summary>
        public static string GetServiceLogOnUser(string serviceName)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + serviceName))
            {
                return key?.GetValue("ObjectName") as string;
            }
        }
    }

    public interface IAccount
    {
        /// <summary>The "domain\user" owning the process, or null when it has ended.</summary>
        string GetProcessOwner(int processId);
    }

    /// <summary>
    /// Asks Windows (WMI Win32_Process.GetOwner) for process owners.
    /// </summary>
    public class AccountWrapper : IAccount
    {
        public string GetProcessOwner(int processId)
        {
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Process WHERE ProcessId = " + processId))
            {
                foreach (ManagementObject process in searcher.Get())
                {
                    var owner = new object[2];
                    if (Convert.ToInt32(process.InvokeMethod("GetOwner", owner)) == 0)
                        return string.IsNullOrEmpty(owner[1] as string) ? (string)owner[0] : owner[1] + "\\" + owner[0];
                }
            }
            return null;
        }
    }

    public static class Password
    {
        private const int Logon32LogonNetwork = 3;
        private const int Logon32ProviderDefault = 0;

        /// <summary>
        /// True when Windows accepts the user name ("user", "DOMAIN\user" or "user@domain") with
        /// the password.
        /// </summary>
        public static bool ValidatePassword(string userName, SecureString password)
        {
            if (string.IsNullOrEmpty(userName) || password == null)
                return false;
            string domain = null;
            int slash = userName.IndexOf('\\');
            if (slash >= 0)
            {
                domain = userName.Substring(0, slash);
                userName = userName.Substring(slash + 1);
            }
            IntPtr passwordPtr = Marshal.SecureStringToGlobalAllocUnicode(password);
            try
            {
                IntPtr token;
                if (!LogonUser(userName, domain, passwordPtr, Logon32LogonNetwork, Logon32ProviderDefault, out token))
                    return false;
                CloseHandle(token);
                return true;
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(passwordPtr);
            }
        }

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool LogonUser(string userName, string domain, IntPtr password, int logonType, int logonProvider, out IntPtr token);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);
    }
}
