using System.Collections.Generic;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Speaker component class, containing information regarding speaker components.
    /// Inherits from <see cref="HardwareComponent"/>.
    /// </summary>
    public class SpeakerComponent : HardwareComponent
    {
        /// <summary>
        /// Constructor. Sets <see cref="HardwareComponent.ComponentName"/> to <see cref="VideoOS.Installer.SystemConfigurationPlugin.Properties.Resources.HardwareSelectionSpeakerComponentName"/>
        /// </summary>
        /// <param name="speakerComponents">A collection of <see cref="EnabledComponent"/></param>
        public SpeakerComponent(IEnumerable<EnabledComponent> speakerComponents) : base(speakerComponents)
        {
            // The localized name is shown; GetComponentName supplies the fixed English word.
            ComponentName = Properties.Resources.HardwareSelectionSpeakerComponentName;
        }

        /// <summary>
        /// Gets Component name, is used for deciding the component name. 
        /// </summary>
        internal override string GetComponentName
        {
            // Gives names like "Lobby - Speaker 1".
            get { return "Speaker"; }
        }
    }
}
