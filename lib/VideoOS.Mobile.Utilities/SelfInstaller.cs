using System.Configuration.Install;

namespace VideoOS.Mobile.Utilities
{
    /// <summary>
    /// Runs the installers ([RunInstaller(true)] classes) of a service executable, as installutil does.
    /// </summary>
    public static class SelfInstaller
    {
        public static void Install(string exePath)
        {
            ManagedInstallerClass.InstallHelper(new[] { exePath });
        }

        public static void Uninstall(string exePath)
        {
            ManagedInstallerClass.InstallHelper(new[] { "/u", exePath });
        }
    }
}
