/*
 * View model for a configuration page that lists the devices enabled for a bundle, with add,
 * remove, name filtering and paging. Fill calls InitData, which merges the system's devices with
 * assigned devices the system no longer reports, marks their initial state and sorts them by name.
 * Data narrows in steps: _allDevices, then AddedDevices (enabled), then FilteredDevices (name
 * filter), then VisibleDevices (one page starting at _firstVisibleDeviceIndex). Every add, remove,
 * filter or page-size change refilters and realigns the page. Save compares enabled states with
 * the license manager's assigned devices, saves the enabled ones and reports the differences to
 * the audit logger.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using VideoOS.Plugins.Common;
using VideoOS.Plugins.Common.AuditLog;
using VideoOS.Plugins.Common.License;
using VideoOS.Plugins.Common.MC;
using VideoOS.Plugins.Common.MC.Configuration;
using VideoOS.Plugins.Common.MC.License;
using VideoOS.Plugins.Common.OEM;
using VideoOS.Plugins.Common.Settings;
using VideoOS.UI.Common.WPF.Annotations;
using VideoOS.Verticals.Common.MC;
using VideoOS.Verticals.Healthcare.MC.AuditLog;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;
using VideoOS.Verticals.Healthcare.MC.Resources;

namespace VideoOS.Verticals.Healthcare.MC.Bundles.HospitalAssist.ViewModels
{
    internal sealed class HospitalAssistConfigurationViewModel : ConfigurationPageViewModel
    {
        /// <summary>
        /// Page size set by InitData. It is one of the PaginationRanges values.
        /// </summary>
        private const int DefaultRange = 50;
        private readonly IDevicesEntryProvider _entryProvider;
        private readonly IHealthcareAuditLogger _auditLogger;
        private readonly IOemResourcesController _oemResourcesController;
        private readonly ILicensedDevicesManager _licensedDevicesManager;
        private readonly List<PluginConfiguration> _pluginConfigurationItems = new List<PluginConfiguration>();

        private int _selectedIndex;
        private DeviceEntryViewModel _selectedItem;
        private List<DeviceEntryViewModel> _allDevices = new List<DeviceEntryViewModel>();
        private List<DeviceEntryViewModel> _filteredDevices = new List<DeviceEntryViewModel>();
        private string _filterText;
        private int _selectedPaginationRange;
        /// <summary>
        /// Zero-based index in FilteredDevices of the first row shown. OnVisibleDevicesNumberChange
        /// keeps it a multiple of the page size.
        /// </summary>
        private int _firstVisibleDeviceIndex;

        /// <summary>
        /// For example, a maximum of 10 with 10 devices enabled leaves 0 licenses, so adding is
        /// disabled.
        /// </summary>
        public bool CanAddDevice => AvailableDeviceLicenses > 0;

        public bool CanRemoveDevice => !ReferenceEquals(_selectedItem, null);
        public string LicenseInformationMessage => string.Format(System.Globalization.CultureInfo.CurrentCulture,
            Strings.HospitalAssistLicenseInformation, AvailableDeviceLicenses);

        /// <summary>
        /// Counts devices enabled in the view, including changes not yet saved.
        /// </summary>
        private int AvailableDeviceLicenses => _licensedDevicesManager.MaximumDevices - AddedDevices.Count();

        public override bool HasChanges => _allDevices.Any(x => x.HasChanged);

        private IEnumerable<DeviceEntryViewModel> AddedDevices => _allDevices.Where(x => x.IsEnabled);

        private List<DeviceEntryViewModel> FilteredDevices
        {
            get => _filteredDevices;
            // VisibleDevices is derived from this list, so its change is raised here as well.
            set
            {
                SetProperty(ref _filteredDevices, value);
                OnPropertyChanged(nameof(VisibleDevices));
            }
        }

        public List<DeviceEntryViewModel> VisibleDevices
        {
            get
            {
                // When the whole filtered list fits on one page, that same list is returned
                // whatever _firstVisibleDeviceIndex holds.
                if (FilteredDevices.Count <= SelectedPaginationRange)
                {
                    return FilteredDevices;
                }

                // Example: 23 filtered devices, a page of 10 and a first index of 20 give a last
                // index of 22. The length is then 3, so rows 20 to 22 are returned.
                int length = 1 + LastVisibleDeviceIndex - _firstVisibleDeviceIndex;
                return FilteredDevices.GetRange(_firstVisibleDeviceIndex, length);
            }
        }

        public string FilterText
        {
            get => _filterText;
            set
            {
                SetProperty(ref _filterText, value);
                // Refiltering can shrink the list, so the page start is realigned afterwards.
                OnTextFilterChanged();
            }
        }

        public ObservableCollection<int> PaginationRanges { get; set; } =
            new ObservableCollection<int> { 10, 20, 50, 100, 500, 1000 };

        /// <summary>
        /// The number of cameras displayed on the interface
        /// </summary>
        public int SelectedPaginationRange
        {
            get => _selectedPaginationRange;
            set
            {
                SetProperty(ref _selectedPaginationRange, value);
                // A new page size can leave the first index off a page boundary, so it is
                // realigned here.
                OnVisibleDevicesNumberChange();
            }
        }

        /// <summary>
        /// The last index is clamped to the end of the list. Example: 120 devices, a page of 50 and
        /// a first index of 100 give 100 + min(49, 19) = 119. Math.Max(0, ...) keeps it no lower
        /// than the first index.
        /// </summary>
        private int LastVisibleDeviceIndex => _firstVisibleDeviceIndex
                                              + Math.Max(0, Math.Min(SelectedPaginationRange - 1, FilteredDevices.Count - (_firstVisibleDeviceIndex + 1)));

        public string MinMaxValueCurrentPage
        {
            get
            {
                // The offset shows one-based numbers. An empty list shows "0 - 0".
                int offset = FilteredDevices.Any() ? 1 : 0;
                return $"{_firstVisibleDeviceIndex + offset} - {LastVisibleDeviceIndex + offset}";
            }
        }

        /// <summary>
        /// True only once the first index has reached one full page. For example, a first index of
        /// 0 with a page of 10 gives 1 &gt; 10, which is false.
        /// </summary>
        public bool IsNavigatePreviousButtonEnabled => _firstVisibleDeviceIndex + 1 > SelectedPaginationRange;
        public bool IsNavigateNextButtonEnabled => LastVisibleDeviceIndex + 1 < FilteredDevices.Count;

        internal HospitalAssistConfigurationViewModel([NotNull] IBundleAdmin bundleAdmin,
            [NotNull] IDevicesEntryProvider entryProvider,
            [NotNull] IHealthcareAuditLogger auditLogger,
            [NotNull] IOemResourcesController oemResourcesController,
            [NotNull] ILicensedDevicesManager licensedDevicesManager)
        {
            _oemResourcesController = oemResourcesController;
            _auditLogger = auditLogger;
            _entryProvider = entryProvider;
            _licensedDevicesManager = licensedDevicesManager;
        }

        /// <summary>
        /// Reflects the saved assignment held by the license manager, not the unsaved state of the
        /// view.
        /// </summary>
        private IEnumerable<Guid> GetCurrentBundleDevices() => _licensedDevicesManager.GetAssignedDevices().Select(x => x.DeviceId);

        private void InitData()
        {
            var currentBundleDevices = GetCurrentBundleDevices().ToList();
            var systemDevices = _entryProvider.GetDeviceEntries().Select(e =>
                new DeviceEntryViewModel(e.DeviceId, e.DeviceName, e.GroupName)).ToList();
            // Assigned devices the provider no longer lists get placeholder entries labelled
            // unknown, so they still appear and can be removed.
            var removedDevices = GetRemovedDevices(systemDevices, currentBundleDevices).ToList();
            _allDevices = removedDevices.Concat(systemDevices).ToList();
            foreach (DeviceEntryViewModel deviceEntryViewModel in _allDevices)
            {
                // A device starts enabled exactly when it is already assigned. Each later toggle
                // notifies the base class through OnConfigurationChanged.
                deviceEntryViewModel.SetInitialValue(currentBundleDevices.Contains(deviceEntryViewModel.DeviceId));
                deviceEntryViewModel.IsEnabledHasChanged += base.OnConfigurationChanged;
            }

            _allDevices = _allDevices.OrderBy(x => x.DeviceName).ToList();
            // The page size must be set before OnAddedDevicesChanged runs, because
            // OnVisibleDevicesNumberChange divides by it. OnAddedDevicesChanged then reapplies any
            // filter text.
            FilteredDevices = AddedDevices.ToList();
            SelectedPaginationRange = DefaultRange;
            OnAddedDevicesChanged();
        }

        private static IEnumerable<DeviceEntryViewModel> GetRemovedDevices(
            IEnumerable<DeviceEntryViewModel> HospitalAssistBundleAllData, IEnumerable<Guid> currentBundleDevices)
        {
            List<Guid> currentlyExistingDeviceIds = HospitalAssistBundleAllData
                .Select(x => x.DeviceId)
                .Distinct()
                .ToList();

            return currentBundleDevices
                .Where(x => !currentlyExistingDeviceIds.Contains(x))
                .Select(x => new DeviceEntryViewModel(x, Strings.UnknownLabel,
                    Strings.UnknownLabel));
        }

        private void OnTextFilterChanged()
        {
            ApplyTextFilter();
            OnVisibleDevicesNumberChange();
        }

        public override bool Save()
        {
            // Enabled devices are all saved. Enabled devices that are not yet assigned count as
            // added, and assigned devices now disabled count as removed. For example, assigned {A,
            // B} with A and C enabled saves A and C, adds C and removes B.
            IEnumerable<Guid> currentBundleDevices = GetCurrentBundleDevices();
            List<DeviceEntry> entries = new List<DeviceEntry>();
            List<Guid> addedDevices = new List<Guid>();
            List<Guid> removedDevices = new List<Guid>();
            foreach (DeviceEntryViewModel allDevice in _allDevices)
            {
                if (allDevice.IsEnabled)
                {
                    entries.Add(allDevice);
                    if (!currentBundleDevices.Contains(allDevice.DeviceId))
                    {
                        addedDevices.Add(allDevice.DeviceId);
                    }
                }
                else if (currentBundleDevices.Contains(allDevice.DeviceId))
                {
                    removedDevices.Add(allDevice.DeviceId);
                }
            }

            _licensedDevicesManager.SaveLicensedDevices(entries);
            // The logging task is not awaited, and Save returns true after saving the entries.
            _auditLogger.DevicesModifiedAsync(addedDevices, removedDevices);
            return true;
        }

        public DeviceEntryViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                // CanRemoveDevice is re-raised only when the selection really changes.
                if (!ReferenceEquals(_selectedItem, value))
                {
                    SetProperty(ref _selectedItem, value);
                    OnPropertyChanged(nameof(CanRemoveDevice));
                }
            }
        }

        public int SelectedIndex
        {
            get => _selectedIndex;
            set => SetProperty(ref _selectedIndex, value);
        }

        public ICommand AddDevice_OnClick => new DelegateCommand(OnAddDevice);

        private void OnAddDevice(object obj)
        {
            // The picker receives the ids of the devices that are already enabled.
            using (CameraPickerForm cameraPickerForm =
                new CameraPickerForm(AddedDevices.Select(x => x.DeviceId)))
            {
                cameraPickerForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                cameraPickerForm.TopLabel = string.Empty;
                cameraPickerForm.Init();
                if (cameraPickerForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The picked camera must exist in _allDevices, because First throws
                    // InvalidOperationException when no element matches.
                    _allDevices.First(x => x.DeviceId == cameraPickerForm.SelectedItem.FQID.ObjectId)
                        .IsEnabled = true;
                    OnAddedDevicesChanged();
                }
            }
        }

        public ICommand RemoveDevice_OnClick => new DelegateCommand(OnRemoveDevice);

        private void OnRemoveDevice(object obj)
        {
            string message = string.Format(System.Globalization.CultureInfo.CurrentCulture,
                Strings.HospitalAssistRemoveConfimationMessage, _selectedItem.DeviceName);
            if (System.Windows.Forms.MessageBox.Show(message, _oemResourcesController.ManagerApplicationName,
                    System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                // The device stays in _allDevices as disabled, so Save can detect and report it as
                // removed.
                _allDevices.First(x => x.DeviceId == _selectedItem.DeviceId).IsEnabled = false;
                OnAddedDevicesChanged();
            }
        }

        /// <summary>
        /// The filter is applied before the page is realigned, because the page count depends on
        /// the filtered count.
        /// </summary>
        private void OnAddedDevicesChanged()
        {
            OnPropertyChanged(nameof(AvailableDeviceLicenses));
            OnPropertyChanged(nameof(LicenseInformationMessage));
            OnPropertyChanged(nameof(CanAddDevice));
            ApplyTextFilter();
            OnVisibleDevicesNumberChange();
        }

        private void OnVisibleDevicesNumberChange()
        {
            if (FilteredDevices != null && FilteredDevices.Any())
            {
                // Page count by ceiling division: 23 devices with a page of 10 give 1 + 22 / 10 =
                // 3. A first index of 20 is page 3.
                int ranges = 1 + (FilteredDevices.Count - 1) / SelectedPaginationRange;
                int currentRange = 1 + _firstVisibleDeviceIndex / SelectedPaginationRange;

                if (currentRange > ranges)
                {
                    // Used after the list shrinks. Example: 11 devices, a page of 10 and a first
                    // index of 20 give 2 pages against current page 3, so the first index becomes
                    // 10.
                    _firstVisibleDeviceIndex = (ranges - 1) * SelectedPaginationRange;
                }
                else if (_firstVisibleDeviceIndex % SelectedPaginationRange != 0)
                {
                    // Snaps down to a page boundary after a page-size change. Example: a first
                    // index of 30 with a new size of 20 becomes 20.
                    _firstVisibleDeviceIndex = Math.Max(0,
                        _firstVisibleDeviceIndex - _firstVisibleDeviceIndex % SelectedPaginationRange);
                }
            }
            else
            {
                // With no devices to show, paging restarts at the top.
                ResetPagination();
            }

            ApplyPagination();
        }

        private void ApplyTextFilter()
        {
            // Only enabled devices are filtered, by a case-insensitive substring match on
            // DeviceName.
            FilteredDevices = string.IsNullOrEmpty(_filterText)
                ? AddedDevices.ToList()
                : AddedDevices.Where(x => x.DeviceName.Contains(_filterText, StringComparison.InvariantCultureIgnoreCase)).ToList();
        }

        private void ApplyPagination()
        {
            OnPropertyChanged(nameof(VisibleDevices));
            OnPropertyChanged(nameof(MinMaxValueCurrentPage));
            OnPropertyChanged(nameof(IsNavigatePreviousButtonEnabled));
            OnPropertyChanged(nameof(IsNavigateNextButtonEnabled));
        }

        private void ResetPagination()
        {
            _firstVisibleDeviceIndex = 0;
        }

        /// <summary>
        /// Both navigation commands can always execute. The IsNavigate…ButtonEnabled properties
        /// govern when they are usable.
        /// </summary>
        public ICommand NavigatePrevious => new DelegateCommand(OnNavigatePrevious, x => true);

        public ICommand NavigateNext => new DelegateCommand(OnNavigateNext, x => true);

        private void OnNavigateNext(object obj)
        {
            // Moving forward does not clamp the index, so it relies on
            // IsNavigateNextButtonEnabled.
            _firstVisibleDeviceIndex += SelectedPaginationRange;
            ApplyPagination();
        }

        private void OnNavigatePrevious(object obj)
        {
            _firstVisibleDeviceIndex = Math.Max(0, _firstVisibleDeviceIndex - SelectedPaginationRange);
            ApplyPagination();
        }

        public override void Clear()
        {
            _pluginConfigurationItems.Clear();
            _allDevices.Clear();
            FilteredDevices.Clear();
            // VisibleDevices returns either FilteredDevices itself or a new list from GetRange, so
            // clearing it may not change FilteredDevices.
            VisibleDevices.Clear();
            OnPropertyChanged(nameof(FilteredDevices));
            OnPropertyChanged(nameof(AddedDevices));
            OnPropertyChanged(nameof(VisibleDevices));
            OnPropertyChanged(nameof(AvailableDeviceLicenses));
            OnPropertyChanged(nameof(LicenseInformationMessage));
            OnPropertyChanged(nameof(CanAddDevice));
        }

        /// <summary>
        /// Each Fill rebuilds every device view model and subscribes the new ones to change
        /// notifications.
        /// </summary>
        public override void Fill() => InitData();
    }
}
