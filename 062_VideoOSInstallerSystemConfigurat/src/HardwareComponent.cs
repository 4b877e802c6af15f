using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Base class for the different device components which can be avilable in the hardware.
    /// Contains information about device and methods for handling changes in the device components. 
    /// Inherits from <see cref="ViewModelBase"/> which implements INotifyPropertyChanged.
    /// </summary>
    public class HardwareComponent : ViewModelBase
    {
        /// <summary>
        /// Defaults to empty, not null, so bindings show nothing until a subclass sets a localized
        /// name.
        /// </summary>
        private string _name = "";

        /// <summary>
        /// Collection of <see cref="EnabledComponent"/>.
        /// </summary>
        public ObservableCollection<EnabledComponent> Components { get; } = new ObservableCollection<EnabledComponent>();

        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="hardwareComponents">Collection of <see cref="EnabledComponent"/>.</param>
        public HardwareComponent(IEnumerable<EnabledComponent> hardwareComponents)
        {
            // A null list is a caller error; an empty list gives a component with no channels.
            if (hardwareComponents == null)
            {
                throw new ArgumentNullException("hardwareComponents");
            }

            // Items are copied into this component's own collection; later changes to the source
            // list are not seen.
            foreach (var item in hardwareComponents)
            {
                Components.Add(item);
            }
        }

        /// <summary>
        /// Gets Component name, is used for deciding the component name. 
        /// </summary>
        internal virtual string GetComponentName
        {
            // The base returns empty, which would give names like "Lobby -  1"; subclasses
            // override it.
            get { return ""; }
        }

        /// <summary>
        /// Renames the device components according to the following chema:
        /// device name - device type number, so it looks like the device camera component:
        /// Axis P1425LE - Camera 1 etc.
        /// </summary>
        /// <param name="hardwareName">Name of the hardware</param>
        public void RenameComponents(string hardwareName)
        {
            // Numbering is 1-based and follows collection order, e.g. three cameras on "Lobby"
            // become "Lobby - Camera 1" to "Lobby - Camera 3". Any names the user set on channels
            // are overwritten.
            int count = 1;
            foreach (var item in Components)
            {
                // The invariant culture keeps the number format independent of the UI language.
                item.Name = string.Format(
                                  System.Globalization.CultureInfo.InvariantCulture,
                                  "{0} - {1} {2}",
                                  hardwareName,
                                  GetComponentName,
                                  count);
                count++;
            }
        }

        /// <summary>
        /// The name of the component, e.g. camera, microphone, speaker etc.
        /// </summary>
        public string ComponentName
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                OnPropertyChanged("ComponentName");
            }
        }
    }
}
