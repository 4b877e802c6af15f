/*
 * Declares kernel32 imports that read computer names, with string helpers that return null when
 * the call fails. Also maps Win32 error codes to HRESULTs to get system error text, and holds ODBC
 * constants and HTTP URL ACL structures for native calls. ComputerDomain calls the two name
 * helpers in sequence.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using VideoOS.Installer.Logging;

namespace EventServerTaskPlugin
{
	internal static class NativeMethods
	{
		internal const short SQL_HANDLE_ENV = 1;
		internal const short SQL_HANDLE_DBC = 2;
		internal const int SQL_ATTR_ODBC_VERSION = 200;
		internal const int SQL_OV_ODBC3 = 3;
		internal const short SQL_SUCCESS = 0;
		internal const short SQL_NEED_DATA = 99;
		internal const short DEFAULT_RESULT_SIZE = 1024;
		internal const string SQL_DRIVER_STR = "DRIVER=SQL SERVER";

		/// <summary>
		/// Member order must match the native enumeration, since the value is passed as an integer;
		/// ComputerNameDnsDomain is 2.
		/// </summary>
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
		}
		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)] 
		public static extern int GetComputerNameEx(COMPUTER_NAME_FORMAT NameType, [Out]StringBuilder lpBuffer, ref uint lpnSize);

		

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		public static extern bool DnsHostnameToComputerName(string Hostname, StringBuilder ComputerName, ref int nSize);

		#region Helper methods

		/// <summary>
		/// Passes a 1024-character buffer and its capacity as the size; a zero return, such as for
		/// a too-small buffer, yields null.
		/// </summary>
		public static string GetComputerNameEx(COMPUTER_NAME_FORMAT format)
		{
			var sb = new StringBuilder(DEFAULT_RESULT_SIZE);
			uint nSize = (uint) sb.Capacity;
			int retVal = GetComputerNameEx(format, sb, ref nSize);
			if (retVal != 0)
			{
				return sb.ToString();
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Same buffer handling as GetComputerNameEx; a false return yields null.
		/// </summary>
		public static string DnsHostnameToComputerName(string hostname)
		{
			var sb = new StringBuilder(DEFAULT_RESULT_SIZE);
			int nSize = sb.Capacity;
			if (DnsHostnameToComputerName(hostname, sb, ref nSize))
			{
				return sb.ToString();
			}
			else
			{
				return null;
			}
		}

		#endregion

		#region Exception and error handling

		public static Exception GetException(string fcn, int errorCode)
		{
			return new Exception(string.Format(CultureInfo.InvariantCulture, "{0} failed: {1}", fcn, GetWin32ErrorMessage(errorCode)));
		}

		public static string GetWin32ErrorMessage(int errorCode)
		{
			return Marshal.GetExceptionForHR(HRESULT_FROM_WIN32(errorCode)).Message;
		}

		/// <summary>
		/// Positive Win32 codes get the failure bit and the Win32 facility. For example, 5 becomes
		/// 0x80070005. Zero or negative values are returned unchanged.
		/// </summary>
		public static int HRESULT_FROM_WIN32(int errorCode)
		{
			if (errorCode > 0)
			{
				return (unchecked((int) 0x80000000)) | (0x00070000) | (errorCode & 0xFFFF);
			}
			else
			{
				return errorCode;
			}
		}

		#endregion

		#region HTTP interaction

		const int HttpServiceConfigUrlAclInfo = 2;

		/// <summary>
		/// Sequential layout keeps the two 16-bit fields in native order.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct HTTPAPI_VERSION
		{
			private Int16 Major;
			private Int16 Minor;

			public HTTPAPI_VERSION(Int16 maj, Int16 min)
			{
				Major = maj;
				Minor = min;
			}
		}

		const int HTTP_INITIALIZE_CONFIG = 2;

		public struct HTTP_SERVICE_CONFIG_URLACL_KEY
		{
			[MarshalAs(UnmanagedType.LPWStr)]
			public string UrlPrefix;
		}

		public struct HTTP_SERVICE_CONFIG_URLACL_PARAM
		{
			[MarshalAs(UnmanagedType.LPWStr)]
			public string Sddl;
		}

		public struct HTTP_SERVICE_CONFIG_URLACL_SET
		{
			public HTTP_SERVICE_CONFIG_URLACL_KEY Key;
			public HTTP_SERVICE_CONFIG_URLACL_PARAM Param;
		}

		#endregion
	}
}
