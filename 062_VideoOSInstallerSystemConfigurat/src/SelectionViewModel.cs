using System;
using System.Collections.ObjectModel;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// View model for handling selection of hardware to add to the surveillance system, inherits from <see cref="ViewModelBase"/>.
    /// </summary>
    public class SelectionViewModel : ViewModelBase
    {
        private string _noCameraMessage;
        private bool _hardwareToShow;
        /// <summary>
        /// Starts true to match the selection default; changing it pushes the value to all
        /// hardware.
        /// </summary>
        private bool _enabled = true;
        private bool _hardwareSelection = true;
        private string _header = "";
        private string _headerInfo = "";

        /// <summary>
        /// Constructor. Initializes <see cref="Hardware"/> and sets <see cref="_hardwareToShow"/> to false.
        /// </summary>
        public SelectionViewModel()
        {
            _hardwareToShow = false;
            Hardware = new ObservableCollection<HardwareData>();
        }

        /// <summary>
        /// Adds a <see cref="HardwareData"/> to <see cref="Hardware"/>, which triggers
        /// the binding for showing hardware added to the resulting <see cref="HardwareConfigurations"/>.
        /// </summary>
        /// <param name="hardware">New hardware setting for the current site</param>
        public void SetHardware(HardwareData hardware)
        {
            if (hardware == null)
            {
                throw new ArgumentNullException("hardware");
            }
            // The handler is never removed; items cleared from Hardware stay subscribed to this
            // view model.
            hardware.ComponentExpandedEvent += Hardware_ComponentExpandedEvent;
            Hardware.Add(hardware);
            // Clearing Hardware does not reset this flag.
            HardwareToShow = true;
        }

        private void Hardware_ComponentExpandedEvent(Object sender, EventArgs e)
        {
            //Hide all expands but the one clicked, called from the eventhandler in the HardwareData
            foreach (var item in Hardware)
            {
                // Compared by reference; the sender keeps its expanded state.
                if (item != sender)
                {
                    item.ExpandComponents = false;
                }
            }
        }

        /// <summary>
        /// Header information.
        /// </summary>
        public string Header
        {
            get
            {
                return _header;
            }
            set
            {
                _header = value;
                OnPropertyChanged("Header");
            }
        }

        /// <summary>
        /// Header information.
        /// </summary>
        public string HeaderInfo
        {
            get
            {
                return _headerInfo;
            }
            set
            {
                _headerInfo = value;
                OnPropertyChanged("HeaderInfo");
            }
        }

        /// <summary>
        /// Indicates if there is hardware to show in GUI.
        /// </summary>
        public bool HardwareToShow
        {
            get
            {
                return _hardwareToShow;
            }
            set
            {
                _hardwareToShow = value;
                OnPropertyChanged("HardwareToShow");
            }
        }

        /// <summary>
        /// Collection of <see cref="HardwareData"/> containing all selectable hardware.
        /// </summary>
        public ObservableCollection<HardwareData> Hardware { get; }

        /// <summary>
        /// Indicates if hardware should be selectable or not.
        /// </summary>
        public bool HardwareSelection
        {
            get
            {
                return _hardwareSelection;
            }
            set
            {
                _hardwareSelection = value;
                OnPropertyChanged("HardwareSelection");
            }
        }

        /// <summary>
        /// The message shown when no hardware is detected.
        /// </summary>
        public string NoCameraMessage
        {
            get
            {
                return _noCameraMessage;
            }
            set
            {
                _noCameraMessage = value;
                // Writes the field without notification, so HardwareToShow bindings are not
                // refreshed here.
                _hardwareToShow = false;
                OnPropertyChanged("NoCameraMessage");
            }
        }

        /// <summary>
        /// Indicates that it is possible to select hardware.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                // Setting the value it already has does nothing; individual hardware choices are
                // overwritten only on a real change.
                if (_enabled != value)
                {
                    foreach (var hardware in Hardware)
                    {
                        //Set all to enabled
                        hardware.Enabled = value;
                    }
                    _enabled = value;
                    OnPropertyChanged("Enabled");
                }
            }
        }
    }
}
