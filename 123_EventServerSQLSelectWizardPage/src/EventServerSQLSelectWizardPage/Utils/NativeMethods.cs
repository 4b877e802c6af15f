/*
 * Declares Windows native entry points and small managed helpers for computer-name lookup,
 * HTTP.sys URL reservation, WOW64 detection and ODBC connection browsing. The string wrappers give
 * the native call a 1024-character buffer and return null when the call reports failure. The error
 * helpers chain: GetException builds a message through GetWin32ErrorMessage, which first converts
 * the Win32 code with HRESULT_FROM_WIN32. The ODBC declarations and constants are meant to be used
 * together: allocate an environment handle, set its ODBC version, allocate a connection handle,
 * then browse.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace EventServerSQLSelectWizardPage.Utils
{
    internal static class NativeMethods
    {
        public enum COMPUTER_NAME_FORMAT
        {
            ComputerNameNetBIOS,
            ComputerNameDnsHostname,
            ComputerNameDnsDomain,
            ComputerNameDnsFullyQualified,
            ComputerNamePhysicalNetBIOS,
            ComputerNamePhysicalDnsHostname,
            ComputerNamePhysicalDnsDomain,
            ComputerNamePhysicalDnsFullyQualified,
            ComputerNameMax
        };

        [StructLayout(LayoutKind.Sequential)]
        public struct HTTPAPI_VERSION
        {
            private short Major;
            private short Minor;

            public HTTPAPI_VERSION(short maj, short min)
            {
                Major = maj;
                Minor = min;
            }
        }

        /// <summary>
        /// Pack = 1 with LPWStr fields lays each struct out as bare wide-string pointers, so the
        /// set struct is a key pointer followed by an SDDL pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct HTTP_SERVICE_CONFIG_URLACL_KEY
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string UrlPrefix;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct HTTP_SERVICE_CONFIG_URLACL_PARAM
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string Sddl;       // Security Descriptor
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct HTTP_SERVICE_CONFIG_URLACL_SET
        {
            public HTTP_SERVICE_CONFIG_URLACL_KEY Key;
            public HTTP_SERVICE_CONFIG_URLACL_PARAM Param;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern int GetComputerNameEx(COMPUTER_NAME_FORMAT NameType, [Out] StringBuilder lpBuffer, ref UInt32 lpnSize);

        /// <summary>
        /// Passes the buffer capacity as the in/out size; a nonzero native return means success and
        /// the buffer holds the name, otherwise null is returned.
        /// </summary>
        public static string GetComputerNameEx(COMPUTER_NAME_FORMAT format)
        {
            StringBuilder sb = new StringBuilder(1024);
            uint iSize = (uint)sb.Capacity;

            int iRet = GetComputerNameEx(format, sb, ref iSize);

            int error = Marshal.GetLastWin32Error();

            if (iRet != 0)
            {
                return sb.ToString();
            }

            return null;
        }

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool DnsHostnameToComputerName(string Hostname, StringBuilder ComputerName, ref int nSize);

        /// <summary>
        /// Same pattern as GetComputerNameEx: a 1024-character buffer, with the result on a true
        /// return and null otherwise.
        /// </summary>
        public static string DnsHostnameToComputerName(string hostname)
        {
            StringBuilder sb = new StringBuilder(1024);
            int nSize = sb.Capacity;

            if (DnsHostnameToComputerName(hostname,sb, ref nSize))
            {
                return sb.ToString();
            }

            return null;
        }
        [DllImport("httpapi.dll")]
        public static extern int HttpInitialize(HTTPAPI_VERSION version, int flags, IntPtr mustBeZero);
        [DllImport("httpapi.dll")]
        public static extern int HttpTerminate(int flags, IntPtr mustBeZero);

        /// <summary>
        /// Maps the same native export as the IntPtr-based HttpSetServiceConfiguration below, but
        /// marshals the URL ACL struct by reference so callers need not build an unmanaged buffer.
        /// </summary>
        [DllImport("httpapi.dll", EntryPoint = "HttpSetServiceConfiguration", ExactSpelling = true)]
        public static extern int HttpSetServiceConfigurationAcl(IntPtr mustBeZero,
                                                                int configID,
                                   [In] ref HTTP_SERVICE_CONFIG_URLACL_SET configInfo,
                                                                int configInfoLength,
                                                                IntPtr mustBeZero2);

        [DllImport("httpapi.dll")]
        public static extern int HttpSetServiceConfiguration(IntPtr ServiceHandle, int ConfigId, IntPtr pConfigInformation,
        uint ConfigInformationLength, IntPtr pOverlapped);


        /// <summary>
        /// Typed counterpart for removing a URL reservation, taking the same struct layout as the
        /// set call.
        /// </summary>
        [DllImport("httpapi.dll", EntryPoint = "HttpDeleteServiceConfiguration", ExactSpelling = true)]
        public static extern int HttpDeleteServiceConfigurationAcl(IntPtr mustBeZero,
                                                                    int configID,
                                   [In] ref HTTP_SERVICE_CONFIG_URLACL_SET configInfo,
                                                                    int configInfoLength,
                                                                    IntPtr mustBeZero2);

        /// <summary>
        /// Configuration ID that selects URL ACL entries, and the initialize flag for
        /// configuration-only use of the HTTP API.
        /// </summary>
        private const int HttpServiceConfigUrlAclInfo = 2;
        private const int HTTP_INITIALIZE_CONFIG = 2;


        /// <summary>
        /// Translate throws if the account name cannot be mapped to a SID. For a SID such as
        /// S-1-5-21-1-2-3-1001 the result is "D:(A;;GX;;;S-1-5-21-1-2-3-1001)", a DACL with a
        /// single allow entry.
        /// </summary>
        public static string CreateSddl(string account)
        {
            var sid = new NTAccount(account).Translate(typeof(SecurityIdentifier));
            return string.Format(
                "D:(A;;GX;;;{0})",   // <- access mask = GenericExecute
                sid.ToString());
        }

        /// <summary>
        /// The return value reports whether the call succeeded; Wow64Process is the actual answer.
        /// </summary>
        [DllImport("kernel32.dll", CallingConvention = CallingConvention.Winapi)]
        [return: MarshalAsAttribute(UnmanagedType.Bool)]
        internal static extern bool IsWow64Process(IntPtr hProcess, out bool Wow64Process);

        [DllImport("odbc32.dll")]
        internal static extern short SQLAllocHandle(short hType, IntPtr inputHandle, out IntPtr outputHandle);
        [DllImport("odbc32.dll")]
        internal static extern short SQLSetEnvAttr(IntPtr henv, int attribute, IntPtr valuePtr, int strLength);
        [DllImport("odbc32.dll",CharSet=CharSet.Ansi)]
        internal static extern short SQLBrowseConnect(IntPtr hconn, StringBuilder inString, short inStringLength, StringBuilder outString, short outStringLength, out short outLengthNeeded);

        [DllImport("odbc32.dll")]
        internal static extern short SQLFreeHandle(short hType, IntPtr handle);
        /// <summary>
        /// Handle types for SQLAllocHandle and SQLFreeHandle; the environment handle is the input
        /// when allocating a connection handle.
        /// </summary>
        internal const short SQL_HANDLE_ENV = 1;
        internal const short SQL_HANDLE_DBC = 2;

        /// <summary>
        /// ODBC requires the version attribute on the environment before a connection handle is
        /// allocated from it.
        /// </summary>
        internal const int SQL_ATTR_ODBC_VERSION = 200;
        internal const int SQL_OV_ODBC3 = 3;

        internal const short SQL_SUCCESS = 0;
        /// <summary>
        /// SQLBrowseConnect returns SQL_NEED_DATA while more connection attributes are still
        /// required; SQL_DRIVER_STR is the starting browse string.
        /// </summary>
        internal const short SQL_NEED_DATA = 99;
        internal const string SQL_DRIVER_STR = "DRIVER=SQL SERVER";
        internal const short DEFAULT_RESULT_SIZE = 1024;

        public static Exception GetException(string fcn, int errorCode)
        {
            return new Exception(string.Format("{0} failed: {1}", fcn, GetWin32ErrorMessage(errorCode)));
        }

        public static string GetWin32ErrorMessage(int errorCode)
        {
            return Marshal.GetExceptionForHR(HRESULT_FROM_WIN32(errorCode)).Message;
        }

        /// <summary>
        /// Non-positive codes are returned unchanged. For errorCode 5: 0x0005 | 0x00070000 |
        /// 0x80000000 = 0x80070005.
        /// </summary>
        public static int HRESULT_FROM_WIN32(int errorCode)
        {
            if (errorCode <= 0)
                return errorCode;

            const int FACILITY_WIN32 = 7;
            const int SEVERITY_ERROR = 1;

            return ((errorCode & 0xFFFF) | (FACILITY_WIN32 << 16) | unchecked((int)(SEVERITY_ERROR << 31)));
        }
    }
}
