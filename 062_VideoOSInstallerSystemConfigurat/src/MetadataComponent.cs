using System.Collections.Generic;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Metadata component class, containing information regarding metadata components.
    /// Inherits from <see cref="HardwareComponent"/>.
    /// </summary>
    public class MetadataComponent : HardwareComponent
    {
        /// <summary>
        /// Constructor. Sets <see cref="HardwareComponent.ComponentName"/> to <see cref="VideoOS.Installer.SystemConfigurationPlugin.Properties.Resources.HardwareSelectionMetadataComponentName"/>
        /// </summary>
        /// <param name="metadataComponents">A collection of <see cref="EnabledComponent"/></param>
        public MetadataComponent(IEnumerable<EnabledComponent> metadataComponents) : base(metadataComponents)
        {
            // The localized name is shown; GetComponentName supplies the fixed English word.
            ComponentName = Properties.Resources.HardwareSelectionMetadataComponentName;
        }

        /// <summary>
        /// Gets Component name, is used for deciding the component name. 
        /// </summary>
        internal override string GetComponentName
        {
            // Gives names like "Lobby - Metadata 1".
            get { return "Metadata"; }
        }
    }
}
