using System;
using System.Runtime.InteropServices;
using System.Security;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Extension method on secure string.
    /// </summary>
    public static class SecureStringExtensions
    {
        /// <summary>
        /// Converts a secure string to a string.
        /// </summary>
        /// <param name="securePassword">The SecureString which will be converted to string.</param>
        /// <returns></returns>
        public static string ConvertToUnsecureString(this SecureString securePassword)
        {
            // A null input gives an empty string rather than throwing.
            if (securePassword == null)
            {
                return string.Empty;
            }

            IntPtr unmanagedString = IntPtr.Zero;
            try
            {
                // The password briefly exists as unprotected text here; the finally block zeroes
                // and frees the native copy even if conversion throws.
                unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(securePassword);
                return Marshal.PtrToStringUni(unmanagedString);
            }
            finally
            {
                // This still runs when allocation failed and the pointer is IntPtr.Zero.
                Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
            }
        }

        /// <summary>
        /// Used to check if two secure strings contains the same text.
        /// </summary>
        /// <param name="secureString1">The first securestring to be compared</param>
        /// <param name="secureString2">The second securestring to be compared</param>
        /// <returns>True/false</returns>
        public static bool IsEqualTo(this SecureString secureString1, SecureString secureString2)
        {
            IntPtr valuePtr1 = IntPtr.Zero;
            IntPtr valuePtr2 = IntPtr.Zero;
            try
            {
                valuePtr1 = Marshal.SecureStringToBSTR(secureString1);
                valuePtr2 = Marshal.SecureStringToBSTR(secureString2);

                // A BSTR stores its byte length in the four bytes just before the pointer, so the
                // lengths compared are in bytes, not characters.
                int length1 = Marshal.ReadInt32(valuePtr1, -4);
                int length2 = Marshal.ReadInt32(valuePtr2, -4);
                if (length1 == length2)
                {
                    // Comparison is byte by byte over the whole length and returns on the first
                    // difference.
                    for (int i = 0; i < length1; i++)
                    {
                        byte value1 = Marshal.ReadByte(valuePtr1, i);
                        byte value2 = Marshal.ReadByte(valuePtr2, i);
                        if (value1 != value2)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
                return true;
            }
            finally
            {
                // Both copies are zeroed before freeing so neither plaintext stays in native
                // memory.
                if (valuePtr2 != IntPtr.Zero)
                {
                    Marshal.ZeroFreeBSTR(valuePtr2);
                }
                if (valuePtr1 != IntPtr.Zero)
                {
                    Marshal.ZeroFreeBSTR(valuePtr1);
                }
            }
        }
    }
}
