/*
 * Declares the Windows calls for the credential prompt. The prompt returns an authentication
 * buffer in COM memory. Callers unpack it with CredUnPackAuthenticationBuffer and then release it
 * with CoTaskMemFree.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace VideoOS.Common.Helper
{
    /// <summary>Windows API calls for the credential prompt (credui.dll) and COM memory (ole32.dll).</summary>
    public static class NativeMethods
    {
        /// <summary>
        /// The sequential Unicode layout matches the native struct. Set cbSize to Marshal.SizeOf of
        /// this struct before the call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct CREDUI_INFO
        {
            public int cbSize;
            public IntPtr hwndParent;
            public string pszMessageText;
            public string pszCaptionText;
            public IntPtr hbmBanner;
        }

        [DllImport("credui.dll", CharSet = CharSet.Unicode)]
        public static extern int CredUIPromptForWindowsCredentials(ref CREDUI_INFO pUiInfo, int dwAuthError, ref uint pulAuthPackage,
            IntPtr pvInAuthBuffer, uint ulInAuthBufferSize, out IntPtr ppvOutAuthBuffer, out uint pulOutAuthBufferSize,
            ref bool pfSave, int dwFlags);

        /// <summary>
        /// Each count passes in the StringBuilder's capacity. On a false result,
        /// Marshal.GetLastWin32Error gives the reason.
        /// </summary>
        [DllImport("credui.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool CredUnPackAuthenticationBuffer(int dwFlags, IntPtr pAuthBuffer, uint cbAuthBuffer,
            StringBuilder pszUserName, ref int pcchMaxUserName, StringBuilder pszDomainName, ref int pcchMaxDomainame,
            StringBuilder pszPassword, ref int pcchMaxPassword);

        [DllImport("ole32.dll")]
        public static extern void CoTaskMemFree(IntPtr ptr);
    }
}
