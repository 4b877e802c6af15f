using System.Collections.Generic;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Microphone component class, containing information regarding microphones.
    /// Inherits from <see cref="HardwareComponent"/>.
    /// </summary>
    public class MicrophoneComponent : HardwareComponent
    {
        /// <summary>
        /// Constructor. Sets <see cref="HardwareComponent.ComponentName"/> to <see cref="VideoOS.Installer.SystemConfigurationPlugin.Properties.Resources.HardwareSelectionMicrophoneComponentName"/>
        /// </summary>
        /// <param name="microphoneComponents">A collection of <see cref="EnabledComponent"/></param>
        public MicrophoneComponent(IEnumerable<EnabledComponent> microphoneComponents) : base(microphoneComponents)
        {
            // The localized name is shown; GetComponentName supplies the fixed English word.
            ComponentName = Properties.Resources.HardwareSelectionMicrophoneComponentName;
        }

        /// <summary>
        /// Gets Component name, is used for deciding the component name. 
        /// </summary>
        internal override string GetComponentName
        {
            // Gives names like "Lobby - Microphone 1".
            get { return "Microphone"; }
        }
    }
}
