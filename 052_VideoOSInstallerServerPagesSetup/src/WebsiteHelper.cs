/*
 * Shares the chosen IIS website settings with later install steps. UpdateManagementAppSettings
 * turns the HTTP and HTTPS ports into management app URLs stored in GlobalData.
 * CreateRegistryEntries writes the site's id, name, address and ports under HKLM, once through the
 * 32-bit registry view and once through the 64-bit view.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Runtime.CompilerServices;
using VideoOS.Installer.Common;
using VideoOS.Installer.UI.Framework;

namespace VideoOS.Installer.ServerPagesSetupPlugin
{
    /// <summary>
    /// helper methods to ease sharing the wbsite registry settings
    /// </summary>
    public static class WebsiteHelper
    {
        /// <summary>
        /// The same relative subkey is opened under both views; under the Registry32 view on 64-bit
        /// Windows it resolves to the redirected 32-bit location.
        /// </summary>
        internal const string PrimaryRegistrySubKey = @"SOFTWARE\VideoOS\Installation\Server";
        internal const string PrimaryRegistrySubKey64 = @"SOFTWARE\Wow6432Node\VideoOS\Installation\Server";

        /// <summary>
        /// Updates the global data values that are used to set management client app settings
        /// during the application pool install stage.
        /// </summary>
        /// <param name="websiteHttpPort">The HTTP port value to use</param>
        /// <param name="websiteHttpsPort">The Secure HTTP port value to use</param>
        /// <param name="memberName">The function calling this method.
        /// When not specified, the attribute will substitute the name of the calling function.</param>
        [SuppressMessage("Microsoft.Design",
            "CA1026:DefaultParametersShouldNotBeUsed",
            Justification = "This rule has been depricated")]
        public static void UpdateManagementAppSettings(int websiteHttpPort, int websiteHttpsPort, [CallerMemberName] string memberName = "")
        {
            // Only zero is rejected; a zero port here would otherwise produce an unusable URL.
            if (websiteHttpPort == 0)
            {
                throw new ArgumentOutOfRangeException(nameof(websiteHttpPort));
            }

            if (websiteHttpsPort == 0)
            {
                throw new ArgumentOutOfRangeException(nameof(websiteHttpsPort));
            }

            // The URLs use the host name DNS reports for "localhost" rather than the literal
            // "localhost"; a failed lookup throws SocketException.
            string hostName = Dns.GetHostEntry("localhost").HostName;
            Uri instanceUri = new UriBuilder(Uri.UriSchemeHttp, hostName, websiteHttpPort).Uri;
            Uri secureInstanceUri = new UriBuilder(Uri.UriSchemeHttps, hostName, websiteHttpsPort).Uri;

            // memberName is forwarded so GlobalData receives the caller's name, which
            // CallerMemberName fills in automatically.
            GlobalData.SetValue("MANAGEMENTAPPNAME", instanceUri.ToString(), memberName);
            GlobalData.SetValue("MANAGEMENTAPPNAMESECURE", secureInstanceUri.ToString(), memberName);
        }

        /// <summary>
        /// The same values go into both views, so code reading either view finds them.
        /// </summary>
        internal static void CreateRegistryEntries(UI.Framework.IISSetup.SiteInfo websiteToUse)
        {
            using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                CreateRegistryEntries(websiteToUse, key);
            }
            using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                CreateRegistryEntries(websiteToUse, key);
            }
        }

        private static void CreateRegistryEntries(UI.Framework.IISSetup.SiteInfo websiteToUse, RegistryKey localMachineKey)
        {
            // The key is opened writable; if it is absent, CreateSubKey creates it along with any
            // missing parent keys.
            RegistryKey primaryKey = localMachineKey.OpenSubKey(PrimaryRegistrySubKey, true);
            if (primaryKey == null)
            {
                primaryKey = localMachineKey.CreateSubKey(PrimaryRegistrySubKey);
            }

            primaryKey?.SetValue("WebSiteId", websiteToUse.Id, RegistryValueKind.String);
            primaryKey?.SetValue("WebSiteName", websiteToUse.Name, RegistryValueKind.String);
            primaryKey?.SetValue("WebSiteAddress", websiteToUse.Address, RegistryValueKind.String);
            // Ports are stored as DWORD values and the other settings as strings.
            primaryKey?.SetValue("WebSitePort", websiteToUse.HttpPort, RegistryValueKind.DWord);
            primaryKey?.SetValue("WebSiteSecurePort", websiteToUse.HttpsPort, RegistryValueKind.DWord);
            // Releases the subkey handle; the base key is disposed by the caller's using block.
            primaryKey?.Close();
        }

        /// <summary>
        /// For testing only, not to be used in real code.
        /// </summary>
        /// <param name="settings">The settings this method uses</param>
        internal static void CreateRegistryEntries(Dictionary<string,string> settings)
        {
            // Same two-view write as the SiteInfo overload, with values taken from the dictionary.
            using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                CreateRegistryEntries(settings, key);
            }
            using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                CreateRegistryEntries(settings, key);
            }
        }

        private static void CreateRegistryEntries(Dictionary<string, string> settings, RegistryKey localMachineKey)
        {
            RegistryKey primaryKey = localMachineKey.OpenSubKey(PrimaryRegistrySubKey, true);
            if (primaryKey == null)
            {
                primaryKey = localMachineKey.CreateSubKey(PrimaryRegistrySubKey);
            }

            // Each key is read with the dictionary indexer, so a missing setting throws
            // KeyNotFoundException before that value is written.
            primaryKey?.SetValue("WebSiteId", settings["WebSiteId"], RegistryValueKind.String);
            primaryKey?.SetValue("WebSiteName", settings["WebSiteName"], RegistryValueKind.String);
            primaryKey?.SetValue("WebSiteAddress", settings["WebSiteAddress"], RegistryValueKind.String);
            primaryKey?.SetValue("WebSitePort", settings["WebSitePort"], RegistryValueKind.DWord);
            primaryKey?.SetValue("WebSiteSecurePort", settings["WebSiteSecurePort"], RegistryValueKind.DWord);
            primaryKey?.Close();
        }
    }
}
