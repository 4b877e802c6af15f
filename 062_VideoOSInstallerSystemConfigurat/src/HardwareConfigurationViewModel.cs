/*
 * Turns the result of adding hardware into rows for the configuration page, and turns those rows
 * back into a configuration collection. SetHardware splits the input on Added, wraps each entry in
 * a HardwareData and appends it through the base SetHardware. Added entries come first, each group
 * ordered by name. Renaming a row writes into its wrapped configuration, so the
 * HardwareConfiguration getter returns the edited names.
 */
using System;
using System.Linq;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// View model for handling configuration of the selected hardware, inherits from <see cref="SelectionViewModel"/>.
    /// </summary>
    public class HardwareConfigurationViewModel : SelectionViewModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public HardwareConfigurationViewModel()
        {
            LoadResources();
            // Overrides the base default of true, so hardware selection is off on this page.
            HardwareSelection = false;
        }

        /// <summary>
        /// Method for setting added and failed hardware.
        /// </summary>
        /// <param name="hardwareCollection">Collection of <see cref="HardwareConfiguration"/>.</param>
        public void SetHardware(HardwareConfigurations hardwareCollection)
        {
            if (hardwareCollection == null)
            {
                throw new ArgumentNullException("hardwareCollection");
            }
            // Nothing here clears Hardware, so a second call appends to the rows already present.
            // Calling in this order puts every added entry above every failed one.
            SetAddedHardware(hardwareCollection);
            SetFailedHardware(hardwareCollection);
        }

        /// <summary>
        /// Loads resources according to selected language.
        /// </summary>
        public void LoadResources()
        {
            Header = Properties.Resources.HardwareConfigurationHeader;
            HeaderInfo = Properties.Resources.HardwareConfigurationHeaderInfo;
        }

        private void SetAddedHardware(HardwareConfigurations hardwareCollection)
        {
            var query =
                from h in hardwareCollection
                where h.Added
                orderby h.Name
                select h;
            var listCollection = query.ToList();
            foreach (var item in listCollection)
            {

                HardwareData data = new HardwareData(item);
                // The HardwareData constructor set Error from the Validated flag. This overrides
                // it, so an added entry never shows as an error whatever its validation state.
                data.Error = false;
                data.EditMode = true;
                SetHardware(data);
            }
        }

        private void SetFailedHardware(HardwareConfigurations hardwareCollection)
        {
            var query =
                from h in hardwareCollection
                where !h.Added
                orderby h.Name
                select h;
            var listCollection = query.ToList();
            foreach (var item in listCollection)
            {
                HardwareData data = new HardwareData(item);
                data.Error = true;
                // Replaces the invalid-hardware text set by the HardwareData constructor. EditMode
                // stays at its default of false.
                data.ErrorInfo = Properties.Resources.HardwareConfigurationFailedHardwareInfo;
                SetHardware(data);
            }
        }

        /// <summary>
        /// Gets current <see cref="HardwareConfigurations"/>.
        /// </summary>
        public HardwareConfigurations HardwareConfiguration
        {
            get
            {
                // A new collection is built on every read. It holds every row in display order,
                // failed and disabled ones included, because nothing here filters on Error or
                // Enabled.
                HardwareConfigurations configurations = new HardwareConfigurations();
                foreach (var item in Hardware)
                {
                    configurations.Add(item.HardwareConfiguration);
                }
                return configurations;
            }
        }
    }
}
