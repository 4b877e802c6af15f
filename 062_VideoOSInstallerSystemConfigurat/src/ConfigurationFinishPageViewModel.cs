/*
 * Configures the shared finish-page view model for the end of system configuration. Both
 * constructors give the base a configuration summary as its page content, either empty or built
 * from the given items, and then apply the same fixed settings. Those settings hide the
 * download-manager and open-client options and show the summary and the web and mobile client
 * section. They also fill in the client labels and addresses using the installer manager.
 * SetSummary can later swap in a different summary.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using VideoOS.Common.Integration;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    public class ConfigurationFinishPageViewModel : FinishPageViewModel
    {
        public ConfigurationFinishPageViewModel(IInstallerManager installerManager)
            : base(new ConfigurationSummaryControlViewModel())
        {
            SetProperties(installerManager);            
        }

        public ConfigurationFinishPageViewModel(IEnumerable<SingleSummaryControlViewModel> configurationSummeryItems, IInstallerManager installerManager)
            :base(new ConfigurationSummaryControlViewModel(configurationSummeryItems))
        {
            SetProperties(installerManager);
        }

        /// <summary>
        /// Replaces the summary shown as page content. The base setter raises ContentViewModel's
        /// change notification, so a bound view picks up the new summary.
        /// </summary>
        public void SetSummary(ConfigurationSummaryControlViewModel summary)
        {
            ContentViewModel = summary;            
        }

        private void SetProperties(IInstallerManager installerManager)
        {            
            Header = Properties.Resources.FinishConfigurationPageHeader;
            HeaderInfo = Properties.Resources.FinishConfigurationPageHeaderInfo;
            OpenDownloadManagerVisibility = false;
            OpenClientVisibility = false;
            // Cleared as well as hidden, because the base class starts this flag as true.
            OpenClient = false;
            SummaryVisibility = true;

            WebMobileClientVisibility = true;
            WebClientHeader = Properties.Resources.FinishConfigurationPageWebClientHeader;
            // The resource text is a format string. The OEM short client name fills its
            // placeholder, formatted with invariant culture so the result does not depend on the
            // machine locale.
            MobileClientLabel = String.Format(System.Globalization.CultureInfo.InvariantCulture, Properties.Resources.FinishPageMobileClientAddressLabel, OemResources.Instance.MobileServer.MobileClientNameShort);
            WebClientLabel = String.Format(System.Globalization.CultureInfo.InvariantCulture, Properties.Resources.FinishPageWebClientUrlLabel, OemResources.Instance.MobileServer.WebClientNameShort);
            // Addresses come from the installer manager through FinishPageHelper. The mobile and
            // web addresses are looked up separately.
            MobileClientAddress = FinishPageHelper.LookupMobileClientAddress(installerManager);
            WebClientAddress = FinishPageHelper.LookupWebClientAddress(installerManager);
        }        
    }    
}
