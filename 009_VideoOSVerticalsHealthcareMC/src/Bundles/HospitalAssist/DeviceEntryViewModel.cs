/*
 * Extends a device entry with an enabled flag that records user edits. The setter raises
 * IsEnabledHasChanged and sets HasChanged on every assignment, even when the new value equals the
 * old one.
 */
using System;
using VideoOS.Plugins.Common;

namespace VideoOS.Verticals.Healthcare.MC.Bundles.HospitalAssist
{
    internal class DeviceEntryViewModel : DeviceEntry
    {
        public bool HasChanged { get; private set; }

        private bool _isEnabled;

        public event EventHandler IsEnabledHasChanged;

        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;

                IsEnabledHasChanged?.Invoke(this, EventArgs.Empty);
                HasChanged = true;
            }
        }

        public DeviceEntryViewModel(Guid deviceId, string deviceName = null, string groupName = null) : base(deviceId, deviceName, groupName) { }

        /// <summary>
        /// Writes the field directly, so loading a stored value raises no event and leaves
        /// HasChanged false.
        /// </summary>
        public void SetInitialValue(bool initialValue)
        {
            _isEnabled = initialValue;
        }
    }
}
