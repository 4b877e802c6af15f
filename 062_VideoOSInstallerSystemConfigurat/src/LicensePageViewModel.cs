using System;
using VideoOS.Installer.Common;
using VideoOS.Installer.SystemConfigurationPlugin.Properties;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// View model of the licence page: the path of the licence file to check. The free-licence
    /// download is not started from here (no downloader is given), so the page is never busy.
    /// </summary>
    public class LicensePageViewModel : ViewModelBase, IDisposable
    {
        private string _licensePath = string.Empty;
        private bool _notDownloadingFreeLicense = true;

        public LicensePageViewModel()
        {
            ReloadResources();
        }

        public string Header { get; private set; }

        public string HeaderInfo { get; private set; }

        public string LicensePath
        {
            get => _licensePath;
            set => SetProperty(ref _licensePath, value);
        }

        public bool NotDownloadingFreeLicense
        {
            get => _notDownloadingFreeLicense;
            private set => SetProperty(ref _notDownloadingFreeLicense, value);
        }

        public void ReloadResources()
        {
            Header = Resources.LicensePageHeader;
            HeaderInfo = Resources.LicensePageInfo;
            OnPropertyChanged(nameof(Header));
            OnPropertyChanged(nameof(HeaderInfo));
        }

        /// <summary>
        /// With no path chosen yet, takes the licence given earlier in this installation (the
        /// LICENSE value the page stores).
        /// </summary>
        public void LookupLicenseAndSet()
        {
            if (string.IsNullOrEmpty(LicensePath) && GlobalData.TryGetValue("LICENSE", out string license) && !string.IsNullOrEmpty(license))
            {
                LicensePath = license;
            }
        }

        public void Cancel()
        {
            NotDownloadingFreeLicense = true;
        }

        public void Dispose()
        {
        }
    }
}
