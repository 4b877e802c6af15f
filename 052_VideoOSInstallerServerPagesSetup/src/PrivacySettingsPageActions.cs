/*
 * Hides the privacy settings page for OEM builds and in hardware manufacturer mode, and otherwise
 * defers to the base page rules.
 */
using System;
using System.Collections.Generic;

using VideoOS.Vms.Utilities.Oem;
using VideoOS.Installer.UI.Framework;

namespace VideoOS.Installer.ServerPagesSetupPlugin
{
    public class PrivacySettingsPageActions : PageSetupActionsBase
    {
        public override bool BeforeActivatePage(Dictionary<string, string> parameters)
        {
            if (parameters == null) throw new ArgumentNullException("parameters");

            if (OemResources.Instance.App.IsOem)
                return false;

            // bool.Parse accepts only "true" or "false", ignoring case and surrounding spaces; any
            // other value, such as "yes", throws FormatException.
            if (parameters.ContainsKey("HARDWARE-MANUFACTURER-MODE") && bool.Parse(parameters["HARDWARE-MANUFACTURER-MODE"]))
            {
                return false;
            }

            return base.BeforeActivatePage(parameters);
        }


        /// <summary>
        /// Property used to identify these page actions with a page
        /// </summary>
        public override string PageName
        {
            get
            {
                return "PrivacySettingsPage";
            }
        }
    }
}
