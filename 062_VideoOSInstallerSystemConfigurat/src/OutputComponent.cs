using System.Collections.Generic;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Output component class, containing information regarding output components.
    /// Inherits from <see cref="HardwareComponent"/>.
    /// </summary>
    public class OutputComponent : HardwareComponent
    {
        /// <summary>
        /// Constructor. Sets <see cref="HardwareComponent.ComponentName"/> to <see cref="VideoOS.Installer.SystemConfigurationPlugin.Properties.Resources.HardwareSelectionOutputComponentName"/>
        /// </summary>
        /// <param name="outputComponents">A collection of <see cref="EnabledComponent"/></param>
        public OutputComponent(IEnumerable<EnabledComponent> outputComponents) : base(outputComponents)
        {
            // The localized name is shown; GetComponentName supplies the fixed English word.
            ComponentName = Properties.Resources.HardwareSelectionOutputComponentName;
        }

        /// <summary>
        /// Gets Component name, is used for deciding the component name. 
        /// </summary>
        internal override string GetComponentName
        {
            // Gives names like "Lobby - Output 1".
            get { return "Output"; }
        }
    }
}
