using System;
using System.Collections.Generic;
using VideoOS.Installer.UI.Framework;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// A flow class for the <see cref="HardwareConfigurationWizard"/>.
    /// </summary>
    public class HardwareConfigurationSetupAction : PageSetupActionsBase
    {
        /// <summary>
        /// Name of the page, used when dynamically creating a page with reflection.
        /// </summary>
        public override string PageName => "HardwareConfigurationPage";

        /// <summary>
        /// Method triggered before <see cref="HardwareConfigurationWizard"/> is showed in the flow.
        /// </summary>
        /// <param name="parameters"><see cref="Dictionary{String, String}"/></param>
        /// <returns>True or false</returns>
        public override bool BeforeActivatePage(Dictionary<string, string> parameters)
        {
            // A null dictionary is a caller error, not an absent parameter.
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            // Hide hardware configuration page when hardware was not selected for configuration.
            string hardwareAvailable = "";
            // When the scanned hardware key is missing the page is still shown; only a present
            // value that is empty hides it.
            if (parameters.TryGetValue(ServerParameters.ScannedHardware.ToString(), out hardwareAvailable))
            {
                if (HardwareConfigurations.IsEmpty(hardwareAvailable))
                {
                    // False tells the flow to skip this page.
                    return false;
                }
            }

            return true;
        }
    }
}
