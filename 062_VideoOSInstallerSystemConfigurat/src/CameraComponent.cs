using System.Collections.Generic;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Class that contains collection of cameras as <see cref="EnabledComponent"/>.
    /// </summary>
    public class CameraComponent : HardwareComponent
    {
        /// <summary>
        /// Constructor. Sets <see cref="HardwareComponent.ComponentName"/> to <see cref="VideoOS.Installer.SystemConfigurationPlugin.Properties.Resources.HardwareSelectionCameraComponentName"/>
        /// </summary>
        /// <param name="cameraComponents">A collection of <see cref="EnabledComponent"/></param>
        public CameraComponent(IEnumerable<EnabledComponent> cameraComponents) : base(cameraComponents)
        {
            // The localized name is for display; GetComponentName supplies the fixed English word
            // used in generated names.
            ComponentName = Properties.Resources.HardwareSelectionCameraComponentName;
        }

        /// <summary>
        /// Gets Component name, is used for deciding the component name. 
        /// </summary>
        internal override string GetComponentName
        {
            // Used by RenameComponents, e.g. hardware "Lobby" gives "Lobby - Camera 1".
            get { return "Camera"; }
        }
    }
}
