/*
 * Collects the string identifiers of the wizard pages as constants, so every reference to a page
 * shares one spelling.
 */
using VideoOS.Installer.UI.Framework;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    public static class WizardPages
    {
        public const string CameraUserNamePasswordPage = "CameraUserNamePasswordPage";
        /// <summary>
        /// The value drops "Wizard" from the constant name, so code matching pages by string sees
        /// "LicensePage".
        /// </summary>
        public const string LicenseWizardPage = "LicensePage";
        public const string ScanHardwareWizardPage = "ScanHardwarePage";
        public const string AddHardwareWizardPage = "AddHardwarePage";
        public const string FinishInstallationPage = "FinishInstallationPage";
        public const string FinishConfigurationPage = "FinishConfigurationPage";
        public const string HardwareSelectionPage = "HardwareSelectionPage";
        public const string HardwareConfigurationPage = "HardwareConfigurationPage";
        /// <summary>
        /// As with the license page, the value omits "Wizard" and reads
        /// "ConfigureHardwareProgressPage".
        /// </summary>
        public const string ConfigureHardwareProgressWizardPage = "ConfigureHardwareProgressPage";
        public const string AddUsersWizardPage = "AddUsersPage";
    }
}
