using System.IO;
using Microsoft.Win32;

namespace SSCM.Interface
{
    /// <summary>
    /// Finds the installed download manager through HKLM\SOFTWARE\VideoOS\SSCM (32-bit view):
    /// InstalledPath is its folder, where it keeps its manifest and the components' files.
    /// An optional InterfaceVersion value of "1.0" marks a manager that offers the 1.0 interface only.
    /// Both methods return null when no manager is installed.
    /// </summary>
    public static class Factory
    {
        private const string RegistryKeyName = @"SOFTWARE\VideoOS\SSCM";

        public static ISSCM_1_0 Retrieve10Interface(string applicationName)
        {
            string version;
            string folder = InstalledPath(out version);
            return folder == null ? null : new DownloadManager(folder, applicationName);
        }

        public static ISSCM_1_1 Retrieve11Interface(string applicationName)
        {
            string version;
            string folder = InstalledPath(out version);
            return folder == null || version == "1.0" ? null : new DownloadManager11(folder, applicationName);
        }

        private static string InstalledPath(out string version)
        {
            version = null;
            using (RegistryKey basekey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (RegistryKey key = basekey.OpenSubKey(RegistryKeyName))
            {
                string folder = key == null ? null : key.GetValue("InstalledPath") as string;
                if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                {
                    return null;
                }
                version = key.GetValue("InterfaceVersion") as string;
                return folder;
            }
        }
    }
}
