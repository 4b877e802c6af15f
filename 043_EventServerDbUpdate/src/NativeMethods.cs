using System.Runtime.InteropServices;
using System.Text;

namespace EventServerDbUpdate
{
    /// <summary>
    /// Platform invoke declarations for looking up computer names on Windows.
    /// </summary>
    internal static class NativeMethods
    {
        public enum COMPUTER_NAME_FORMAT
        {
            ComputerNameNetBIOS,                    // NetBIOS name of the local computer. 
            ComputerNameDnsHostname,                // DNS host name of the local computer. 
            ComputerNameDnsDomain,                  // DNS domain name assigned to the local computer. 
            ComputerNameDnsFullyQualified,          // Fully qualified DNS name that uniquely identifies the local computer.
                                                    // This name is a combination of the DNS host name and the DNS domain name,
                                                    // using the form HostName.DomainName. For example, if the DNS host name is
                                                    // "corp-001" and the DNS domain name is "example.microsoft.com", the
                                                    // fully qualified DNS name is "corp-001.example.microsoft.com".

            ComputerNamePhysicalNetBIOS,            // NetBIOS name of the local computer as defined at system startup. The name
                                                    // might have been changed since startup.

            ComputerNamePhysicalDnsHostname,        // DNS host name as of the last computer restart. The name might have been
                                                    // changed since startup.

            ComputerNamePhysicalDnsDomain,          // DNS domain name as of the last computer restart. The name might have been
                                                    // changed since startup.

            ComputerNamePhysicalDnsFullyQualified,  // Fully qualified DNS name as of the last system reboot. The name might have
                                                    // been changed since startup.

            ComputerNameMax                         // Indicates the end of the enumeration. Do not use.
        }

        // GetComputerEx Options:
        // 0 = ComputerNameNetBIOS - the computer's NETBIOS name
        // 1 = ComputerNameDNSHostname - the computer name and the PrimaryDNSSuffix
        // 2 = ComputerNameDNSDomain - the specifically assigned DNS domain for this
        //            computer (PrimaryDNSSuffix) or NULL
        // 3 = ComputerNameDNSFullyQualified - a concatenation of computer name + PrimaryDNS + specific DNS if available
        // 4 = ComputerNamePhysicalNetBIOS - same as 0 if there are no cluster nodes
        // 5 = ComputerNamePhysicalDnsHostname - same as 1 if there no cluster nodes
        // 6 = ComputerNamePhysicalDnsDomain - same as 2 if there are no cluster nodes
        // 7 = ComputerNamePhysicalDnsFullyQualified - same as 3 if there are no cluster nodes
        [DllImport("kernel32.dll", EntryPoint = "GetComputerNameExW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int GetComputerNameEx(NativeMethods.COMPUTER_NAME_FORMAT NameType, [Out] StringBuilder lpBuffer, ref uint lpnSize);

        /// <summary>                                                                                     
        /// Converts a hostname and another name (alias) into a NetBIOS computername                                
        /// </summary>                                                                                   
        /// <param name="Hostname">                                                                       
        /// A constant string that specifies the Hostname to be converted to a NetBIOS name               
        /// </param>                                                                                     
        /// <param name="ComputerName">                                                                   
        /// A pointer to a buffer where the NetBIOS name is stored                                         
        /// </param>                                                                                     
        /// <param name="nSize">                                                                         
        /// A pointer to a DWORD that specifies the size of the lpNetbiosName constant                     
        /// </param>                                                                                     
        /// <returns>If the function succeeds, the return value is TRUE and the lpNetbiosName constant     
        /// contains the converted NetBIOS computername.                                                   
        /// If the function fails, the return value is FALSE and the GetLastError contains additional       
        /// error information.                                                                             
        /// </returns>                                                                                   
        [DllImport("kernel32.dll", EntryPoint = "DnsHostnameToComputerNameW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool DnsHostnameToComputerName(string Hostname, StringBuilder ComputerName, ref int nSize);

        public static string GetComputerNameEx(COMPUTER_NAME_FORMAT format)
        {
            // A 1024-character buffer; its capacity is passed in as the size the API may write to.
            StringBuilder sb = new StringBuilder(1024);
            uint size = (uint)sb.Capacity;

            int b = GetComputerNameEx(format, sb, ref size);
            // Reads the last error without using it, so the error code is dropped.
            Marshal.GetLastWin32Error();

            // A zero result means the call failed, and null is returned with no error detail.
            if (b == 0)
                return null; // hr = GetLastError() if = 6 ERROR_INVALID_HANDLE - the function wasn't successful

            return sb.ToString();
        }

        // <summary>
        // Converts a DNS hostname(alias) to a NetBIOS name
        // Win95/98/Me is unimlemented - check verision properties before calling
        /// </summary>
        /// <param name="hostname"></param>
        /// <returns></returns>
        public static string DnsHostnameToComputerName(string hostname)
        {
            // The same 1024-character buffer approach; a failed conversion returns null.
            StringBuilder sb = new StringBuilder(1024);
            int size = sb.Capacity;

            bool b = DnsHostnameToComputerName(hostname, sb, ref size);

            if (b == false)
                return null; // Error in the call

            return sb.ToString();
        }
    }
}
