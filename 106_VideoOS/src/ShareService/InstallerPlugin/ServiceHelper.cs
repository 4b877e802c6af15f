/*
 * Names shared by the installer plugin: parameter targets and the component names used to tag log
 * entries.
 */
using VideoOS.Installer.Logging;

namespace VideoOS.ShareService.InstallerPlugin
{
    public static class ServiceHelper
    {
        /// <summary>
        /// Same text as the target that ServerConfigurator maps to ServiceFolder.
        /// </summary>
        public const string InstallFolderParamName = "INSTALLFOLDER";
        public const string AccountParamName = "ACCOUNTNAME";
        /// <summary>
        /// Passed to LogManagerWrapper by the install and uninstall tasks.
        /// </summary>
        internal const string ShareServiceInstall = "Share Service installer plugin INSTALL";
        internal const string ShareServiceUnInstall = "Share Service installer plugin UNINSTALL";
    }
}
