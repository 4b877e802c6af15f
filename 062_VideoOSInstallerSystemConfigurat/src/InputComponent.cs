using System.Collections.Generic;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Input component class, containing information regarding input components.
    /// Inherits from <see cref="HardwareComponent"/>.
    /// </summary>
    public class InputComponent : HardwareComponent
    {
        /// <summary>
        /// Constructor. Sets <see cref="HardwareComponent.ComponentName"/> to <see cref="VideoOS.Installer.SystemConfigurationPlugin.Properties.Resources.HardwareSelectionInputComponentName"/>
        /// </summary>
        /// <param name="inputComponents">A collection of <see cref="EnabledComponent"/></param>
        public InputComponent(IEnumerable<EnabledComponent> inputComponents) : base(inputComponents)
        {
            // The localized name is shown; GetComponentName supplies the fixed English word.
            ComponentName = Properties.Resources.HardwareSelectionInputComponentName;
        }

        /// <summary>
        /// Gets Component name, is used for deciding the component name. 
        /// </summary>
        internal override string GetComponentName
        {
            // Gives names like "Lobby - Input 1".
            get { return "Input"; }
        }
    }
}
