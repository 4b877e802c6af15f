using System;
using System.Globalization;
using System.Windows.Input;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Base class containing information about <see cref="DeviceConfiguration"/> and methods for handling changes in the data. 
    /// Inherits from <see cref="ViewModelBase"/> which implements INotifyPropertyChanged.
    /// </summary>
    public class EnabledComponent : ViewModelBase, IEnabledComponent
    {
        /// <summary>
        /// Name editing works as start, commit through setting IsEditing false, or cancel back to
        /// the name stored at start.
        /// </summary>
        private DelegateCommand _editCommand;
        private DelegateCommand _cancelEditCommand;
        private bool _isEditing;
        private string _previousStoredName;
        private DeviceConfiguration _configuration;

        /// <summary>
        /// Constructor
        /// </summary>
        public EnabledComponent()
        {
            // This constructor leaves the configuration null, so Enabled and Name throw until a
            // subclass overrides them.
            _editCommand = new DelegateCommand(IsEditingAction);
            _cancelEditCommand = new DelegateCommand(CancelEditingAction);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configuration">The <see cref="DeviceConfiguration"/> that is added for this EnabledComponent</param>
        public EnabledComponent(DeviceConfiguration configuration)
        {
            _configuration = configuration;
            _editCommand = new DelegateCommand(IsEditingAction);
            _cancelEditCommand = new DelegateCommand(CancelEditingAction);
        }

        private void IsEditingAction(object edit)
        {
            // The command parameter must be convertible to bool, such as true, false, "True" or
            // "False"; other values throw.
            IsEditing = Convert.ToBoolean(edit, CultureInfo.InvariantCulture);
        }

        private void CancelEditingAction(object edit)
        {
            IsEditing = false;
            // Restores the name captured when editing started; when IsEditing was already false
            // that value can be stale or null.
            Name = _previousStoredName;
        }

        /// <summary>
        /// Indicates if the device should be enabled within Surveillance system.
        /// </summary>
        public virtual bool Enabled
        {
            get
            {
                // Reads and writes go straight to the wrapped device configuration, so changes
                // reach what gets serialized.
                return _configuration.Enabled;
            }
            set
            {
                _configuration.Enabled = value;
                OnPropertyChanged("Enabled");
            }
        }

        /// <summary>
        /// Used to edit the name.
        /// </summary>
        public ICommand EditCommand
        {
            get { return _editCommand; }
        }

        /// <summary>
        /// Used to cancel editing of the name.
        /// </summary>
        public ICommand CancelEditCommand
        {
            get { return _cancelEditCommand; }
        }
        /// <summary>
        /// Gets the <see cref="DeviceConfiguration"/> configuration.
        /// </summary>
        public DeviceConfiguration Configuration
        {
            get { return _configuration; }
        }

        /// <summary>
        /// Name is used to display in GUI list of device components.
        /// </summary>
        public virtual string Name
        {
            get
            {
                return _configuration.Name;
            }
            set
            {
                _configuration.Name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Indicates if the name in the GUI is being edited.
        /// </summary>
        public bool IsEditing
        {
            get
            {
                return _isEditing;
            }
            set
            {
                // Only a real transition runs, so setting true twice does not overwrite the stored
                // name with a half-edited one.
                if (_isEditing != value)
                {
                    if (value)
                    {
                        // Snapshot taken on entering edit mode, used by cancel and by the
                        // empty-name check.
                        _previousStoredName = Name;
                    }
                    else
                    {
                        // An empty name at commit falls back to the snapshot, so a device never
                        // keeps a blank name.
                        if (string.IsNullOrEmpty(Name))
                        {
                            //When editing the name change will not be accepted if name is empty 
                            Name = _previousStoredName;
                        }
                    }

                    _isEditing = value;
                    OnPropertyChanged("IsEditing");
                }
            }
        }
    }
}
