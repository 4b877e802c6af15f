/*
 * Launches the items the finish pages offer, both read by key from the installer's Parameters
 * dictionary. "Run Application" first passes a check that a required package is in
 * SequenceManager.InstalledPackages; "Getting Started" is started directly. Both paths end in
 * Start, which hands the value to the shell and logs a failure instead of throwing.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using VideoOS.Installer.Logging;
using VideoOS.Installer.Manager;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Starts what the finish pages offer: the client ("Run Application") and the getting-started
    /// link ("Getting Started"). An application that needs a package is started only when the
    /// installer has installed that package.
    /// </summary>
    internal static class ApplicationLaunchHelper
    {
        public static void OpenClientAction(string dependentPackId, InstallerManager installerManager)
        {
            string appFile;
            // A missing key is logged and nothing starts, so the three-argument overload is
            // reached only when a value is present.
            if (!installerManager.Parameters.TryGetValue("Run Application", out appFile))
            {
                LogManager.Write("No application to run.", TraceEventType.Information);
                return;
            }
            OpenClientAction(dependentPackId, appFile, installerManager);
        }

        public static void OpenClientAction(string dependentPackageName, string appFile, InstallerManager installerManager)
        {
            // A null or empty dependency name skips the check. Otherwise a null InstalledPackages
            // list counts as not installed; for example, dependency "X" with installed IDs {A, B}
            // is logged and the application is not started.
            if (!string.IsNullOrEmpty(dependentPackageName) &&
                (installerManager.SequenceManager.InstalledPackages == null || !installerManager.SequenceManager.InstalledPackages.Any(p => p.ID == dependentPackageName)))
            {
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "{0} not started: package {1} is not installed.", appFile, dependentPackageName), TraceEventType.Information);
                return;
            }
            Start(appFile);
        }

        public static void OpenGettingStartedAction(InstallerManager installerManager)
        {
            string link;
            // A missing key does nothing and logs nothing.
            if (installerManager.Parameters.TryGetValue("Getting Started", out link))
            {
                Start(link);
            }
        }

        private static void Start(string file)
        {
            // An empty or null value is neither logged nor started.
            if (string.IsNullOrEmpty(file))
            {
                return;
            }
            try
            {
                LogManager.Write("Starting " + file, TraceEventType.Information);
                // UseShellExecute lets the value be a document or URL opened by its associated
                // program, not only an executable.
                Process.Start(new ProcessStartInfo(file) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file or no associated program, is logged as an
                // error and not passed to the caller.
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Could not start {0}: {1}", file, ex.Message), TraceEventType.Error);
            }
        }
    }
}
