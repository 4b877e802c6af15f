/*
 * Declares Shell32's SHGetKnownFolderPath, which maps a known-folder GUID to a path string; the
 * caller frees the returned pointer with CoTaskMemFree.
 */
using System;
using System.Runtime.InteropServices;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    public static class NativeMethods
    {
        [DllImport("Shell32.dll")]
        internal static extern int SHGetKnownFolderPath([In, MarshalAs(UnmanagedType.LPStruct)] Guid rfid, uint dwFlags, IntPtr hToken, out IntPtr ppszPath);
    }
}
