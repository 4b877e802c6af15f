/*
 * View model for the privacy settings view. It holds the user's ShareUsageData choice and exposes
 * page texts built from Properties.Resources and OEM resource names. The text properties are
 * computed on every read, so after a culture change ReloadResources only needs to raise change
 * notifications for the view to fetch fresh strings.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using VideoOS.Vms.Utilities.Oem;

namespace VideoOS.Installer.ServerPagesSetupPlugin
{
    public class PrivacySettingsViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The ?. operator lets this run safely when no handlers are attached.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        bool _shareUsageData;
        public bool ShareUsageData
        {
            get { return _shareUsageData; }
            // Raises the notification on every assignment, even when the value does not change.
            set
            {
                _shareUsageData = value;
                OnPropertyChanged(nameof(ShareUsageData));
            }
        }

        /// <summary>
        /// Fills the format placeholders in order with the OEM mobile server name, mobile product
        /// name and web client name. Formatting uses the invariant culture, while the pattern
        /// itself comes from the current resource culture.
        /// </summary>
        [SuppressMessage("Microsoft.Performance",  "CA1822:MarkMembersAsStatic",  Justification = "Binding to this property from the view")]
        public string UsageInfo
        {
            get
            {
                return string.Format(
                    CultureInfo.InvariantCulture,
                    Properties.Resources.PrivacySettingsPageShareUsageDataInfo,
                    OemResources.Instance.MobileServer.MobileServerName,
                    OemResources.Instance.MobileServer.MobileProductName,
                    OemResources.Instance.MobileServer.WebClientName
                );
            }
        }
        /// <summary>
        /// The single placeholder receives the OEM company name.
        /// </summary>
        [SuppressMessage("Microsoft.Performance",  "CA1822:MarkMembersAsStatic",  Justification = "Binding to this property from the view")]
        public string LegalInfo
        {
            get
            {
                return string.Format(
                    CultureInfo.InvariantCulture,
                    Properties.Resources.PrivacySettingsPageShareUsageDataLegalInfo,
                    OemResources.Instance.App.CompanyName);
            }
        }
        /// <summary>
        /// Null when no customer experience program URL is configured; otherwise the absolute URI
        /// string.
        /// </summary>
        [SuppressMessage("Microsoft.Performance",  "CA1822:MarkMembersAsStatic",  Justification = "Binding to this property from the view")]
        public string OnlineInfo
        {
            get
            {
                return OemResources.Instance.Manager.CustomerExperienceProgramUrl?.AbsoluteUri;
            }
        }
        [SuppressMessage("Microsoft.Performance",  "CA1822:MarkMembersAsStatic",  Justification = "Binding to this property from the view")]
        public string ShareUsageDataString
        {
            get { return Properties.Resources.PrivacySettingsPageShareUsageData; }
        }
        /// <summary>
        /// Takes the same three OEM names in the same order as UsageInfo.
        /// </summary>
        [SuppressMessage("Microsoft.Performance",  "CA1822:MarkMembersAsStatic",  Justification = "Binding to this property from the view")]
        public string DoNotShareUsageDataString
        {
            get { return string.Format(
                CultureInfo.InvariantCulture,
                Properties.Resources.PrivacySettingsPageDoNotShareUsageData,
                OemResources.Instance.MobileServer.MobileServerName,
                OemResources.Instance.MobileServer.MobileProductName,
                OemResources.Instance.MobileServer.WebClientName
            ); }
        }
        [SuppressMessage("Microsoft.Performance",  "CA1822:MarkMembersAsStatic",  Justification = "Binding to this property from the view")]
        public string PageInfoString
        {
            get { return Properties.Resources.PrivacySettingsPageInfo; }
        }
        [SuppressMessage("Microsoft.Performance",  "CA1822:MarkMembersAsStatic",  Justification = "Binding to this property from the view")]
        public string PageHeaderString
        {
            get { return Properties.Resources.PrivacySettingsPageHeader; }
        }

        /// <summary>
        /// Covers every text property but not ShareUsageData, so the user's choice survives a
        /// language switch.
        /// </summary>
        public void ReloadResources()
        {
            OnPropertyChanged(nameof(UsageInfo));
            OnPropertyChanged(nameof(LegalInfo));
            OnPropertyChanged(nameof(OnlineInfo));
            OnPropertyChanged(nameof(ShareUsageDataString));
            OnPropertyChanged(nameof(DoNotShareUsageDataString));
            OnPropertyChanged(nameof(PageInfoString));
            OnPropertyChanged(nameof(PageHeaderString));
        }
    }
}
