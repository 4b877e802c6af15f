/*
 * Reduces a hardware configuration XML string to the entries marked as validated and returns the
 * result as new XML. It parses the input with GetFromXml, keeps only the validated entries, and
 * serializes them with GetAsXml.
 */
using System.Linq;
using VideoOS.Installer.Logging;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Plugin to select the validated hardware.
    /// </summary>
    public class SelectHardwarePlugin : ProgressPlugin
    {
        #region Construction and Destruction methods

        /// <summary>
        /// Construct the plugin
        /// </summary>
        public SelectHardwarePlugin(int serverPort)
            : base(serverPort)
        {
        }

        #endregion Construction and Destruction methods

        /// <summary>
        /// Select hardware
        /// </summary>
        /// <returns>updated configuration xml</returns>
        public string DoSelectHardware(string configurationXml)
        {
            var cameras = HardwareConfigurations.GetFromXml(configurationXml);
            var newConfiguration = new HardwareConfigurations();
            // An entry without a validated attribute parses as false and is dropped. When nothing
            // is kept, the result is just the empty CameraConfigurations root element.
            cameras
            .Where(f => f.Validated)
            .ToArray().ForEach(h => { newConfiguration.Add(h); });
            
            return HardwareConfigurations.GetAsXml(newConfiguration);
        }
    }
}
