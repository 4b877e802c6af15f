/*
 * Fills the hardware selection list from scanned hardware configurations. Each entry gets a
 * display name, and validated hardware is added before the rest; when the list is empty, a message
 * is set instead.
 */
using System;
using System.Linq;
using System.Windows.Controls;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Viewmodel for showing list of cameras to choose from
    /// </summary>
    public class HardwareSelectionViewModel : SelectionViewModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public HardwareSelectionViewModel()
        {
            LoadResources();
            HardwareSelection = true;
        }
        /// <summary>
        /// Set hardware data
        /// </summary>
        /// <param name="hardwareConfigurations"></param>
        public void SetHardware(HardwareConfigurations hardwareConfigurations)
        {
            if (hardwareConfigurations == null)
            {
                throw new ArgumentNullException(nameof(hardwareConfigurations));
            }

            if (hardwareConfigurations.Count > 0)
            {
                // Rewrites Name on the passed objects themselves, so the caller also sees the
                // display names.
                hardwareConfigurations.ForEach(h => h.Name = ConstructHardwareName(h));

                // Validated ones first
                hardwareConfigurations.Where(h => h.Validated).OrderBy(h => h.Name).ForEach(c => AddHardware(c));
                // Within each group, entries are ordered by the display name that was just
                // rewritten.
                hardwareConfigurations.Where(h => !h.Validated).OrderBy(h => h.Name).ForEach(c => AddHardware(c));
            }
            else
            {
                NoCameraMessage = Properties.Resources.HardwareSelectionNoHardwareMessage;
            }
        }

        /// <summary>
        /// Load resources
        /// </summary>
        public void LoadResources()
        {
            Header = Properties.Resources.HardwareSelectionHeader;
            HeaderInfo = Properties.Resources.HardwareSelectionInfo;
        }
        private void AddHardware(HardwareConfiguration hardwareConfiguration)
        {
            var data = new HardwareData(hardwareConfiguration);
            // Entries start in read-only mode before they are handed to the base class.
            data.EditMode = false;
            base.SetHardware(data);
        }

        private static string ConstructHardwareName(HardwareConfiguration configuration)
        {
            string name = "";
            if (Uri.TryCreate(configuration.IPAddress, UriKind.Absolute, out Uri uri))
            {
                name = $"{configuration.Name} - {uri.Host}";
            }
            else
            {
                name = configuration.Name;
            }
            return name;
        }
    }
}
