using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using VideoOS.Installer.SystemConfigurationPlugin.Properties;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Base class containing information about <see cref="HardwareConfiguration"/> and methods for handling changes in the data.
    /// Different examples of hardware are single cameras, video encoders with multiple cameras etc.
    /// Inherits from <see cref="EnabledComponent"/> which inherits from <see cref="ViewModelBase"/> which implements INotifyPropertyChanged.
    /// </summary>
    public class HardwareData : EnabledComponent, IEnabledComponent, INotifyPropertyChanged
    {
        /// <summary>
        /// Collection of available <see cref="HardwareComponent"/>.
        /// </summary>
        public ObservableCollection<HardwareComponent> HardwareComponents { get; } = new ObservableCollection<HardwareComponent>();

        /// <summary>
        /// Collection of not available <see cref="HardwareComponent"/>.
        /// </summary>
        public ObservableCollection<HardwareComponent> HardwareComponentsNotShown { get; } = new ObservableCollection<HardwareComponent>();

        
        private bool _expandComponents;
        private DelegateCommand _expandComponentsCommand;
        private bool _editMode;
        private HardwareConfiguration _configuration;
        private bool _enabled;
        private bool _error;
        private string _errorInfo;

        
        /// <summary>
        /// EventHandler that is triggered when component components are shown.
        /// </summary>
        public event EventHandler ComponentExpandedEvent = (c,d) => { };

        /// <summary>
        /// Constructor. Sets the properties according to the HardwareConfiguration.
        /// </summary>
        /// <param name="configuration">The <see cref="HardwareConfiguration"/> that is added for this HardwareData, containing
        /// information from the recording server regarding the hardware.</param>
        public HardwareData(HardwareConfiguration configuration)
        {
            // The configuration is required; every property here reads through it.
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }

            // Hardware that failed validation starts deselected and flagged as an error.
            _enabled = configuration.Validated;
            _error = !configuration.Validated;
            _errorInfo = Resources.HardwareSelectionInvalidHardwareInfo;

            _configuration = configuration;
            // Without a Devices list the hardware has no channel groups; AddDevice would otherwise
            // throw on null.
            if (configuration.Devices != null)
            {
                // Cameras, microphones and speakers are listed for display; metadata, inputs and
                // outputs are kept hidden but still renamed with the hardware.
                AddDevice<CameraConfiguration, CameraComponent>(configuration, HardwareComponents);
                AddDevice<MicrophoneConfiguration, MicrophoneComponent>(configuration, HardwareComponents);
                AddDevice<SpeakerConfiguration, SpeakerComponent>(configuration, HardwareComponents);
                AddDevice<MetadataConfiguration, MetadataComponent>(configuration, HardwareComponentsNotShown);
                AddDevice<InputConfiguration, InputComponent>(configuration, HardwareComponentsNotShown);
                AddDevice<OutputConfiguration, OutputComponent>(configuration, HardwareComponentsNotShown);
                
            }
            _expandComponentsCommand = new DelegateCommand(ExpandComponentsOnCommand);
        }

        private static void AddDevice<T,H>(HardwareConfiguration configuration, ObservableCollection<HardwareComponent> hardwareCollection) 
            where T: DeviceConfiguration
            where H: HardwareComponent
        {
            // Deferred query, enumerated again by Count and by the component constructor.
            var query = configuration.Devices.Where(d => d is T);
            if (query.Count() > 0)
            {
                // H must have a public constructor taking IEnumerable of EnabledComponent, or
                // CreateInstance throws. A group is only made when at least one device of type T
                // exists.
                var action = Activator.CreateInstance(typeof(H), new object[] { query.Select(c => new EnabledComponent(c)) }) as HardwareComponent;
                hardwareCollection.Add(action);
            }
        }

        /// <summary>
        /// Gets the <see cref="HardwareConfiguration"/> configuration.
        /// </summary>
        public HardwareConfiguration HardwareConfiguration
        {
            get { return _configuration; }
        }

        /// <summary>
        /// Used to show the hardware components as a visible collection.
        /// </summary>
        public ICommand ExpandComponentsCommand
        {
            get { return _expandComponentsCommand; }
        }

        /// <summary>
        /// Indicates if the name is changeable.
        /// </summary>
        public bool EditMode
        {
            get { return _editMode; }
            set 
            {
                _editMode = value;
                OnPropertyChanged("EditMode");
            }
        }

        /// <summary>
        /// Indicates if components should be expanded.
        /// </summary>
        public bool ExpandComponents
        {
            get
            {
                return _expandComponents;
            }
            set
            {
                // Only a real change raises the event, so collapsing or setting the same value
                // never tells siblings to collapse.
                if (_expandComponents != value)
                {
                    _expandComponents = value;
                    OnPropertyChanged("ExpandComponents");
                    if (value)
                    {
                        // The owning view model listens to this and collapses every other hardware
                        // item, keeping one expanded at a time.
                        ComponentExpandedEvent.Invoke(this, new EventArgs());
                    }
                }
            }
        }

        private void ExpandComponentsOnCommand(object state) 
        {
            ExpandComponents = !_expandComponents;
        }

        /// <summary>
        /// Indicates if there is errors with the chosen component
        /// </summary>
        public bool Error
        {
            get
            {
                return _error;
            }
            set
            {
                // Raises no change notification; set it before binding or the view will not
                // update.
                _error = value;
            }
        }

        /// <summary>
        /// Information about the error
        /// </summary>
        public string ErrorInfo
        {
            get
            {
                return _errorInfo;
            }
            set
            {
                _errorInfo = value;
                OnPropertyChanged("ErrorInfo");
            }
        }

        /// <summary>
        /// Name of the hardware.
        /// </summary>
        public override string Name
        {
            get
            {
                return _configuration.Name;
            }
            set
            {
                // Renaming to the same value does nothing, so channel names the user edited are
                // kept unless the hardware name really changes.
                if (_configuration.Name != value)
                {
                    _configuration.Name = value;
                    OnPropertyChanged("Name");
                    // Every channel is renamed after the hardware, e.g. "Door" gives "Door -
                    // Camera 1", "Door - Input 1"; this overwrites channel names edited earlier.
                    foreach (var item in HardwareComponents)
                    {
                        item.RenameComponents(value);
                    }
                    foreach (var item in HardwareComponentsNotShown)
                    {
                        item.RenameComponents(value);
                    }
                }
            }
        }

        /// <summary>
        /// Indicates if the device should be enabled within Surveillance system.
        /// This indicates if the hardware and its components should be used or disregarded when the
        /// hardware is chosen for configuration.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                // Kept in its own field, not the configuration, so selection never changes the
                // serialized hardware flags.
                return _enabled;
            }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    OnPropertyChanged("Enabled");
                }
            }
        }
    }
}
