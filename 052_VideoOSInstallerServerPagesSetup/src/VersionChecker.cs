/*
 * Returns the product version being upgraded from, built from the VERSION_MAJOR and VERSION_MINOR
 * parameters of the old install info held by the installer manager. If either value is missing or
 * does not parse, it returns null and logs the failure.
 */
using System;
using System.Linq;

namespace VideoOS.Installer.ServerPagesSetupPlugin
{
    /// <summary>
    /// IVersionChecker interface implementation.
    /// </summary>
    public class VersionChecker : VideoOS.Common.Interfaces.Licensing.IVersionChecker
    {
        /// <summary>
        /// Returns the version we're upgrading from.
        /// </summary>
        /// <returns>The version we're upgrading from.</returns>
        public Version FromVersion()
        {
            Configuration.InstallInfo fromInstallInfo = Manager.InstallerManager.Instance.OldInstallInfo;
            return GetVersion(fromInstallInfo);
        }

        private static Version GetVersion(Configuration.InstallInfo installInfo)
        {
            // SingleOrDefault throws if a key appears more than once; a null installInfo makes
            // both strings null.
            string major = installInfo?.InstallEnvironment.Parameters.SingleOrDefault(x => x.Key == "VERSION_MAJOR")?.Value;
            string minor = installInfo?.InstallEnvironment.Parameters.SingleOrDefault(x => x.Key == "VERSION_MINOR")?.Value;
            // NumberStyles.None accepts digits only: "10" parses, but " 10", "+10" or "1,0" fail.
            if (int.TryParse(major, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out int majorVersion) &&
                int.TryParse(minor, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out int minorVersion))
            {
                return new Version(majorVersion, minorVersion);
            }
            // Debug builds stop here; release builds log the failure and return null.
            System.Diagnostics.Debug.Assert(false);
            Logging.LogManager.Write("Failed to get the version.");
            return null;
        }
    }
}
