/*
 * Fills the shared finish page view model for the end of an installation. Both constructors give
 * the base an installation summary, either empty or holding the given component names, and then
 * SetProperties sets the header, checkbox and address properties. The manufacturer mode flag in
 * GlobalData picks the header and turns on the prepare-finalize and remove-log options.
 * Independently, singleComputerInstall chooses between showing web and mobile client addresses and
 * offering to open the client.
 */
using System.Collections.Generic;
using System.Globalization;
using VideoOS.Installer.Common;
using VideoOS.Installer.Manager;
using VideoOS.Common.Integration;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Provides the view model for the installation finish page
    /// </summary>
    public class InstallationFinishPageViewModel : FinishPageViewModel
    {
        /// <summary>
        /// Starts with an empty component summary; the wizard page replaces ContentViewModel once
        /// the components are known.
        /// </summary>
        public InstallationFinishPageViewModel(bool singleComputerInstall, IInstallerManager installerManager) :
            base(new InstallationSummaryControlViewModel())
        {
            SetProperties(singleComputerInstall, installerManager);
        }

        public InstallationFinishPageViewModel(IEnumerable<string> installedComponents, bool singleComputerInstall, IInstallerManager installerManager) :
            base(new InstallationSummaryControlViewModel(installedComponents))
        {
            SetProperties(singleComputerInstall, installerManager);
        }

        private void SetProperties(bool singleComputerInstall, IInstallerManager installerManager)
        {
            //Added for manufacturer mode
            if (GlobalData.GetValueAsBoolean("HARDWARE-MANUFACTURER-MODE"))
            {
                // The manufacturer options start visible and ticked; InstallationFinishWizardPage
                // reads PrepareFinalize and RemoveInstallLog back when the page closes.
                Header = Properties.Resources.FinishInstallationPageHeader_HardwareManufacturerMode;
                PrepareFinalizeLabel = Properties.Resources.FinishInstallationPage_PrepareFinalize;
                PrepareFinalizeLabelExplanation = Properties.Resources.FinishInstallationPage_PrepareFinalizeExplanation;
                PrepareFinalizeVisibility = true;
                PrepareFinalize = true;
                RemoveInstallLogLabel = Properties.Resources.FinishInstallationPage_RemoveInstallLog;
                RemoveInstallLogVisibility = true;
                RemoveInstallLog = true;
            }
            else
            {
                Header = Properties.Resources.FinishInstallationPageHeader;                
            }

            SummaryVisibility = true;
            // Hidden here; the wizard page turns the download manager option back on when a
            // "Getting Started" parameter exists.
            OpenDownloadManagerVisibility = false;

            // The single-computer case shows the web and mobile client addresses and switches the
            // open-client option off; the other case hides the addresses and pre-ticks open
            // client.
            if (singleComputerInstall)
            {
                HeaderInfo = string.Format(CultureInfo.InvariantCulture, Properties.Resources.FinishInstallationFirstInstallPageHeaderInfo, OemResources.Instance.Manager.ApplicationNameShort);
                OpenClientVisibility = false;
                OpenClient = false;
                SummaryVisibility = true;
                WebMobileClientVisibility = true;
                WebClientHeader = Properties.Resources.FinishConfigurationPageWebClientHeader;
                MobileClientLabel = string.Format(CultureInfo.InvariantCulture, Properties.Resources.FinishPageMobileClientAddressLabel, OemResources.Instance.MobileServer.MobileClientNameShort);
                WebClientLabel = string.Format(CultureInfo.InvariantCulture, Properties.Resources.FinishPageWebClientUrlLabel, OemResources.Instance.MobileServer.WebClientNameShort);
                // Both addresses derive from MANAGEMENTAPPNAME; the web address also uses
                // HTTPPORT.
                MobileClientAddress = FinishPageHelper.LookupMobileClientAddress(installerManager);
                WebClientAddress = FinishPageHelper.LookupWebClientAddress(installerManager);
            }
            else
            {
                HeaderInfo = Properties.Resources.FinishInstallationPageHeaderInfo;
                WebMobileClientVisibility = false;
                OpenClient = true;
                OpenClientVisibility = true;
            }
        }
    }
}
