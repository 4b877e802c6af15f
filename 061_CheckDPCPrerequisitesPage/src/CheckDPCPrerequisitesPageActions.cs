/*
 * Decides whether the wizard must warn that the installed device driver packs are older than
 * required. Unless the caller marks itself as the driver-pack installer, BeforeActivatePage first
 * checks for an upgrade or an already installed recorder, and stops if it finds neither. It then
 * reads the VersionC and VersionCL registry values and compares them, through ParseVersionString,
 * with the last row of ReleaseVersions. The signed OEM resource file is loaded on first use and
 * cached in a static field, so the page control and the subscriber read their links from one
 * shared package.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using VideoOS.Installer.Logging;
using VideoOS.Installer.Manager;
using VideoOS.Installer.UI.Framework;
using VideoOS.Utilities.OemResource;

namespace CheckDPCPrerequisitesPage
{
    public class CheckDPCPrerequisitesPageActions : PageSetupActionsBase
    {
        #region private methods
        public override string PageName => "CheckDPCPrerequisitesPage";

        public const string RegVersionC = "VersionC";
        public const string RegVersionCL = "VersionCL";

        /// <summary>
        /// Only the last row is read: its first column is the minimum for VersionC and its second
        /// the minimum for VersionCL. A new pair must therefore be appended at the end to take
        /// effect.
        /// </summary>
        private readonly string[,] ReleaseVersions = {{ "9.5c", "1.0a"},
                                                      { "9.9a", "1.1a"},
                                                      {"10.5a", "1.2a"},
                                                      {"11.3a", "2.0a"}
                                                     };

        private static OemResourcePackage _oemResources = null; // cache the resource package when loaded the first time
        public static OemResourcePackage OemResources
        {
            get
            {
                // If loading throws, nothing is cached, and the next access tries again.
                if (_oemResources is null)
                    _oemResources = LoadOemResourcesFile();

                return _oemResources;
            }
        }

        [DllImport("msi.dll", EntryPoint = "MsiEnumRelatedProducts")]
        public static extern uint MsiEnumRelatedProducts(
                    StringBuilder lpUpgradeCode,
                    uint dwReserved,
                    uint lProductIndex,
                    StringBuilder lpProductBuf
                );

        private static string GetExecutionPath()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// Reads dp_resources.xml from the folder of the executing assembly. A failed signature
        /// check is logged and raised as UIFrameworkErrorException, while a missing or malformed
        /// file makes XmlDocument.Load throw instead.
        /// </summary>
        public static OemResourcePackage LoadOemResourcesFile()
        {
            XmlDocument oemResourcesDoc = new XmlDocument();
            oemResourcesDoc.Load(Path.Combine(GetExecutionPath(), "dp_resources.xml"));
            OemResourcePackage oemResources = new OemResourcePackage(oemResourcesDoc);
            // Validate signature of Resources file
            if (!oemResources.ValidateSignature())
            {
                LogManager.Write("CheckDPCPrerequisites, Error validating DP Resources Signature", System.Diagnostics.TraceEventType.Error);
                throw new UIFrameworkErrorException("Cannot open resource file");
            }

            return oemResources;
        }
        /// <summary>
        /// Maps the trailing letter to a third component so that versions compare numerically. For
        /// example, "11.3a" becomes 11.3.1 and "2.0b" becomes 2.0.2. Text the pattern does not
        /// match becomes 0.0.0, which sorts below every row of ReleaseVersions.
        /// </summary>
        private static Version ParseVersionString(string ver)
        {
            Regex r = new Regex("(\\d*)\\.(\\d*)([a-z])");
            Match m = r.Match(ver);
            if (m.Success)
            {
                return new Version($"{m.Groups[1].ToString()}.{m.Groups[2].ToString()}.{m.Groups[3].ToString()[0] - 'a' + 1}");
            }
            else
                return new Version("0.0.0");
        }

        /// <summary>
        /// Returns both values, seeded as empty strings, so either key is always present. Any
        /// exception is logged and rethrown wrapped in UIFrameworkErrorException; this includes a
        /// non-string value failing the cast.
        /// </summary>
        public static Dictionary<string, string> ReadRegistryKey()
        {
            RegistryKey key = Registry.LocalMachine;
            Dictionary<string, string> tmpRes = new Dictionary<string, string> { { RegVersionC, "" }, { RegVersionCL, "" } };

            // Try to read hard coded registry key in 64 bit world
            try
            {
                // The Wow6432Node path wins whenever that key exists, and the native path is read
                // only when it is absent. Values present only under the native path are then not
                // seen.
                key = key.OpenSubKey(@"SOFTWARE\Wow6432Node\VideoOS\DeviceDrivers");
                if (key == null)
                {
                    key = Registry.LocalMachine;
                    key = key.OpenSubKey(@"SOFTWARE\VideoOS\DeviceDrivers");
                }

                if (key != null)
                {
                    tmpRes[RegVersionC] = (string)key.GetValue(RegVersionC, "");
                    tmpRes[RegVersionCL] = (string)key.GetValue(RegVersionCL, "");
                }
            }
            catch (Exception ex)
            {
                LogManager.Write($"CheckDPCPrerequisites, Error reading registry keys: {ex}", System.Diagnostics.TraceEventType.Error);
                throw new UIFrameworkErrorException(ex, false);
            }
            LogManager.Write($"CheckDPCPrerequisites, read: " + string.Join("; ", tmpRes.Select(nv => $"{nv.Key}='{nv.Value}'")));

            return tmpRes;
        }
        /// <summary>
        /// Tries the 64-bit registry view first and falls back to the 32-bit view only when the
        /// first result is null or empty.
        /// </summary>
        private static string GetValueFromRegistry(string keyName, string parameter)
        {
            if (keyName == null)
                throw new ArgumentNullException(nameof(keyName));

            // First try in 64 bit mode
            string keyValue = GetRegistryValue(keyName, parameter, RegistryView.Registry64);
            if (string.IsNullOrEmpty(keyValue))
            {
                // try 32 bit mode
                keyValue = GetRegistryValue(keyName, parameter, RegistryView.Registry32);
            }
            return keyValue;
        }

        /// <summary>
        /// Returns an empty string when the key is missing, but null when the key exists without
        /// the value.
        /// </summary>
        private static string GetRegistryValue(string keyName, string parameter, RegistryView regView)
        {
            string value = "";
            using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, regView))
            {
                RegistryKey key = localKey.OpenSubKey(keyName);
                if (key != null)
                {
                    value = (string)key.GetValue(parameter);
                    key.Close();
                }
            }
            return value;
        }

        private static class RegistryKeys
        {
            public const string RecorderRegKey = @"SOFTWARE\VideoOS\Recorder\Installation";
            public const string RecorderName = "RecorderName";
        }
        #endregion


        #region WizardPageActions methods
        /// <summary>
        /// Returns true when the warning must be shown. For example, with VersionC "10.5a" and
        /// VersionCL empty, 10.5.1 is compared with 11.3.1, which gives true. With VersionCL
        /// "2.0a", the comparison is 2.0.1 &gt;= 2.0.1, which gives false whatever VersionC holds.
        /// </summary>
        public override bool BeforeActivatePage(Dictionary<string, string> parameters)
        {
            // When the driver-pack installer itself runs, the upgrade-mode check is skipped and
            // the versions are always evaluated.
            bool isDPInstaller = parameters.ContainsKey("IsDPInstaller") && parameters["IsDPInstaller"] == "true"; ;

            // First decide if the installation is in upgrade-mode
            if (!isDPInstaller)
            {
                string rcRegKey = RegistryKeys.RecorderRegKey;
                string recorderName = GetValueFromRegistry(rcRegKey, RegistryKeys.RecorderName);
                bool isReccorderInstalled = !string.IsNullOrEmpty(recorderName);

                //Read if we're actually running Upgrade (because then we can't rely on reading the recorder registry key)
                bool isUpgrade = VideoOS.Installer.Manager.InstallerManager.Instance.Parameters.ContainsKey("IS_UPGRADE") &&
                         VideoOS.Installer.Manager.InstallerManager.Instance.Parameters["IS_UPGRADE"] == "true";

                //Decide what mode we run in:
                bool isInUpgradeMode = isUpgrade | isReccorderInstalled;
                LogManager.Write($"CheckDPCPrerequisites, Upgrade mode: {isInUpgradeMode.ToString()}");

                //Now do the fast way out: if we're not in Upgrade-mode, then there is no need to evaluate D&P installed versions:
                if (!isInUpgradeMode)
                    return false;
            }
            //End of part 1: Upgrade-mode evaluation

            //Part 2: Evaluate installation status of Device and Peripheral
            string regVersionC, regVersionCL;
            Dictionary<string, string> strRegVersions = ReadRegistryKey();
            if (!strRegVersions.TryGetValue(RegVersionC, out regVersionC))
                regVersionC = "";
            if (!strRegVersions.TryGetValue(RegVersionCL, out regVersionCL))
                regVersionCL = "";

            // Check if DPC or DPCL were already installed
            if (string.IsNullOrEmpty(regVersionC))
            {
                // No DPC installed, everything is well
                LogManager.Write($"CheckDPCPrerequisites, No DP was previously installed");
                return false;
            }

            string dpMinVer = ReleaseVersions[ReleaseVersions.GetLength(0) - 1, 0];
            string dpclMinVer = ReleaseVersions[ReleaseVersions.GetLength(0) - 1, 1];

            // When a legacy version is present, it alone decides the result, and VersionC is never
            // compared.
            if (!string.IsNullOrEmpty(regVersionCL))
            {
                LogManager.Write($"CheckDPCPrerequisites, Currently installed Legacy DP version '{regVersionCL}', minimum Legacy DP version '{dpclMinVer}'");
                if (ParseVersionString(regVersionCL) >= ParseVersionString(dpclMinVer))
                    return false;       // Legacy DP is installed but is OK
                else
                    return true;        // Legacy DP is installed and not OK. Show the warnings
            }
            else
            {
                LogManager.Write($"CheckDPCPrerequisites, No Legacy DP is installed");
            }

            LogManager.Write($"CheckDPCPrerequisites, Currently installed DP version '{regVersionC}', minimum DP version '{dpMinVer}'");
            if (ParseVersionString(regVersionC) >= ParseVersionString(dpMinVer))
                return false;       //DP is installed and is OK
            else
                return true;        // Recommend or required enhancement
        }
        #endregion
    }
}
