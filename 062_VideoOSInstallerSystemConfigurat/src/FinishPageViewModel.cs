/*
 * Holds the state a finish page displays: header texts, a content view model for the main area,
 * web and mobile client labels and addresses, and flags for optional check boxes and their
 * visibility. Every property is a plain field wrapper, and a derived class such as
 * ConfigurationFinishPageViewModel sets the values it needs after construction. Each setter except
 * those of OpenClient and OpenDownloadManager raises OnPropertyChanged with the property's own
 * name as a string. Renaming a property therefore means updating that string as well, or bound
 * views stop refreshing. The content view model is the only value the constructor requires.
 */
using System;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;
using VideoOS.Installer.Common;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    public class FinishPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Rejects a null content view model, so the page always starts with something to show in
        /// its main area. The ContentViewModel setter performs no such check.
        /// </summary>
        public FinishPageViewModel(ViewModelBase contentViewModel)
        {
            if(contentViewModel == null)
                throw new ArgumentNullException("contentViewModel");
            _contentViewModel = contentViewModel;
        }

        #region private fields

        /// <summary>
        /// Text fields start as empty strings rather than null, so a view bound before any setter
        /// runs shows blank text.
        /// </summary>
        private string _header = "";
        private string _headerInfo = "";
        private ViewModelBase _contentViewModel = null;
        private string _webClientHeader = "";
        private string _webClientAddress = "";
        private string _webClientLabel = "";
        private string _mobileClientAddress = "";
        private string _mobilClientLabel = "";        
        /// <summary>
        /// The web and mobile client section starts hidden; callers that want it must set
        /// WebMobileClientVisibility to true.
        /// </summary>
        private bool _webMobileClientVisibility = false;
        /// <summary>
        /// The open-client and open-download-manager options start checked and visible, and the
        /// summary starts visible. A derived page that does not want them must switch them off
        /// explicitly.
        /// </summary>
        private bool _openClient = true;
        private string _clientLabel = "";
        private string _downloadManagerLabel = "";
        private bool _openDownloadManager = true;
        private bool _openDownloadManagerVisibility = true;
        private bool _openClientVisibility = true;
        private bool _summaryVisibility = true;
        /// <summary>
        /// The prepare-finalize and remove-install-log options start hidden and unchecked.
        /// </summary>
        private bool _prepareFinalizeVisibility = false;
        private bool _prepareFinalize = false;
        private string _prepareFinalizeLabel = string.Empty;
        private string _prepareFinalizeLabelExplanation = string.Empty;
        /// <summary>
        /// Stored as nullable, but the properties expose plain bool. The getters map null to false
        /// and the setters only ever store true or false.
        /// </summary>
        private bool? _removeInstallLogVisibility = false;
        private bool? _removeInstallLog = false;
        private string _removeInstallLogLabel = string.Empty;

        #endregion

        #region properties

        public string Header
        {
            get { return _header; }
            set
            {
                _header = value;
                OnPropertyChanged("Header");
            }
        }

        public string HeaderInfo
        {
            get { return _headerInfo; }
            set
            {
                _headerInfo = value;
                OnPropertyChanged("HeaderInfo");
            }
        }
        
        public string WebClientHeader
        {
            get { return _webClientHeader; }
            set
            {
                _webClientHeader = value;
                OnPropertyChanged("WebClientHeader");
            }
        }

        public string WebClientLabel
        {
            get { return _webClientLabel; }
            set
            {
                _webClientLabel = value;
                OnPropertyChanged("WebClientLabel");
            }
        }

        public string WebClientAddress
        {
            get { return _webClientAddress; }
            set
            {
                _webClientAddress = value;
                OnPropertyChanged("WebClientAddress");
            }
        }

        public bool WebMobileClientVisibility
        {
            get { return _webMobileClientVisibility; }
            set
            {
                _webMobileClientVisibility = value;
                OnPropertyChanged("WebMobileClientVisibility");
            }
        }

        public string MobileClientLabel
        {
            get { return _mobilClientLabel; }
            set
            {
                _mobilClientLabel = value;
                OnPropertyChanged("MobileClientLabel");
            }
        }

        public string MobileClientAddress
        {
            get { return _mobileClientAddress; }
            set
            {
                _mobileClientAddress = value;
                OnPropertyChanged("MobileClientAddress");
            }
        }

        /// <summary>
        /// Whatever is assigned here becomes the page's main area. ConfigurationFinishPageViewModel
        /// uses it for its summary.
        /// </summary>
        public ViewModelBase ContentViewModel
        {
            get { return _contentViewModel; }
            set
            {
                _contentViewModel = value;
                OnPropertyChanged("ContentViewModel");
            }
        }

        public bool SummaryVisibility
        {
            get { return _summaryVisibility; }
            set
            {
                _summaryVisibility = value;
                OnPropertyChanged("SummaryVisibility");
            }
        }

        public bool OpenClientVisibility
        {
            get { return _openClientVisibility; }
            set
            {
                _openClientVisibility = value;
                OnPropertyChanged("OpenClientVisibility");
            }
        }

        /// <summary>
        /// The setter stores the value without raising a change notification. A change made in code
        /// is therefore seen only by readers of the property, not pushed to a bound view.
        /// </summary>
        public bool OpenClient
        {
            get { return _openClient; }
            set
            {
                _openClient = value;
            }
        }

        public string ClientLabel
        {
            get { return _clientLabel; }
            set
            {
                _clientLabel = value;
                OnPropertyChanged("ClientLabel");
            }
        }

        public bool OpenDownloadManagerVisibility
        {
            get { return _openDownloadManagerVisibility; }
            set
            {
                _openDownloadManagerVisibility = value;
                OnPropertyChanged("OpenDownloadManagerVisibility");
            }
        }

        /// <summary>
        /// Like OpenClient, this setter stores the value without a change notification.
        /// </summary>
        public bool OpenDownloadManager
        {
            get { return _openDownloadManager; }
            set
            {
                _openDownloadManager = value;
            }
        }

        public string DownloadManagerLabel
        {
            get { return _downloadManagerLabel; }
            set
            {
                _downloadManagerLabel = value;
                OnPropertyChanged("DownloadManagerLabel");
            }
        }

        public bool PrepareFinalizeVisibility
        {
            get { return _prepareFinalizeVisibility; }
            set
            {
                _prepareFinalizeVisibility = value;
                OnPropertyChanged("PrepareFinalizeVisibility");
            }
        }

        public bool PrepareFinalize
        {
            get { return _prepareFinalize; }
            set
            {
                _prepareFinalize = value;
                OnPropertyChanged("PrepareFinalize");
            }
        }

        public string PrepareFinalizeLabel
        {
            get { return _prepareFinalizeLabel; }
            set
            {
                _prepareFinalizeLabel = value;
                OnPropertyChanged("PrepareFinalizeLabel");
            }
        }

        public string PrepareFinalizeLabelExplanation
        {
            get { return _prepareFinalizeLabelExplanation; }
            set
            {
                _prepareFinalizeLabelExplanation = value;
                OnPropertyChanged("PrepareFinalizeLabelExplanation");
            }
        }
        
        public bool RemoveInstallLogVisibility
        {
            // Null coalesces to false, so a view always receives a definite visibility value.
            get { return _removeInstallLogVisibility??false; }
            set
            {
                _removeInstallLogVisibility = value;
                OnPropertyChanged("RemoveInstallLogVisibility");
            }
        }

        public bool RemoveInstallLog
        {
            // Reads false until something explicitly sets the option to true.
            get { return _removeInstallLog??false; }
            set
            {
                _removeInstallLog = value;
                OnPropertyChanged("RemoveInstallLog");
            }
        }

        public string RemoveInstallLogLabel
        {
            get { return _removeInstallLogLabel; }
            set
            {
                _removeInstallLogLabel = value;
                OnPropertyChanged("RemoveInstallLogLabel");
            }
        }
        #endregion members
    }

}
