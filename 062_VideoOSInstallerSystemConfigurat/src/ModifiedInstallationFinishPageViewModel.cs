/*
 * Adapts the installation finish view model for a modify run. The base is built as a
 * non-single-computer install, then this class's SetProperties, which runs after the base
 * constructor, overwrites the header texts and turns on the summary, open-client and download
 * manager options.
 */
using System.Collections.Generic;
using VideoOS.Installer.Manager;
using VideoOS.Common.Integration;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Provides the view model for the installation modify page
    /// </summary>
    public class ModifiedInstallationFinishPageViewModel : InstallationFinishPageViewModel
    {
        public ModifiedInstallationFinishPageViewModel(IInstallerManager installerManager) : 
            base(false, installerManager)
        {
            SetProperties();
        }

        public ModifiedInstallationFinishPageViewModel(IEnumerable<string> installedComponents, IInstallerManager installerManager) : 
            base(installedComponents, false, installerManager)
        {
            SetProperties();
        }

        private void SetProperties()
        {
            // These values replace the base ones; UpdateFinishPageViewModel may still change the
            // open-client and download manager properties afterwards.
            Header = Properties.Resources.FinishInstallationPageModifyHeader;
            HeaderInfo = Properties.Resources.FinishInstallationPageModifyHeaderInfo; 
            DownloadManagerLabel = Properties.Resources.FinishInstallationPageOpenDownloadManager;
            SummaryVisibility = true;
            WebMobileClientVisibility = false;
            OpenClient = true;
            OpenClientVisibility = true;
            OpenDownloadManagerVisibility = true;
        }
    }
}
