/*
 * Manages the Event Server tray controller executable in the install directory: starts or closes
 * it, and creates or removes its Start Menu and Startup shortcuts. Every path is built from
 * DestinationDirectory and the OEM company and product names, so removal targets the same folder
 * and file names only if the same names are loaded. CreateShortcuts and ExecuteProcess throw when
 * DestinationDirectory is empty. RemoveShortcuts logs ShortcutException, and RemoveStartMenuFolder
 * and CloseApplication log any exception instead of throwing.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;

using VideoOS.Installer.Common;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.Logging;

namespace EventServerTaskPlugin
{
    public class EventServerTrayApplicationConfigurator : IEventServerTrayApplicationConfigurator
    {
        /// <summary>
        /// Expected directly inside DestinationDirectory. Both shortcuts and ExecuteProcess point
        /// at this file.
        /// </summary>
        private const string ApplicationFileName = "VideoOS.Event.Server.TrayController.exe";

        /// <summary>
        /// Set by the constructor. It is validated only when a method uses it, not on assignment.
        /// </summary>
        internal string DestinationDirectory { get; set; }

        public EventServerTrayApplicationConfigurator(string destinationDirectory)
        {
            DestinationDirectory = destinationDirectory;
        }

        /// <summary>
        /// Creates custom shortcuts lanched on system startup or from the Windows program folder. The shortcuts starts trayapplication on Event Server
        /// </summary>
        public void CreateShortcuts()
        {
            LogManager.Write("CreateShortCuts: Started...");
        
            // Only CreateShortcuts checks the directory. The removal methods do not use it.
            if (string.IsNullOrEmpty(DestinationDirectory))
            {
                throw new InvalidOperationException("Improper use of class, DestinationDirectory property has not been set.");
            }

            var programsDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms);
            var folderName = EventServerOemResources.CompanyNameShort;
            // The Start Menu subfolder is named by the company short name, shared with
            // RemoveShortcuts and RemoveStartMenuFolder.
            var startMenuDir = Path.Combine(programsDir, folderName);

            var targetFile = Path.Combine(DestinationDirectory, ApplicationFileName);
            // The icon is expected beside the executable. Neither file is checked for existence
            // before the shortcuts are created.
            var icoFile = Path.Combine(DestinationDirectory, "icon.ico");

            if (!Directory.Exists(startMenuDir))
            {
                Directory.CreateDirectory(startMenuDir);
            }

            // The same product-named .lnk goes into the company Start Menu folder and then the
            // common Startup folder, which makes the tray app start at logon. Neither shortcut
            // gets arguments.
            var shortcutManager = new ShortcutManager(Path.Combine(startMenuDir, $"{EventServerOemResources.ProductStartMenuName}.lnk"));
            shortcutManager.Create(targetFile, string.Empty, icoFile);

            shortcutManager = new ShortcutManager(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartup), $"{EventServerOemResources.ProductStartMenuName}.lnk"));
            shortcutManager.Create(targetFile, string.Empty, icoFile);
        }

        /// <summary>
        /// Removes shortcuts, used on uninstall
        /// </summary>
        public void RemoveShortcuts()
        {
            LogManager.Write("RemoveShortCuts: Started...");

            try
            {
                var programsDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms);
                var folderName = EventServerOemResources.CompanyNameShort;
                var startMenuDir = Path.Combine(programsDir, folderName);

                // Uses the same paths as CreateShortcuts. Only ShortcutException is caught, so any
                // other error propagates to the caller.
                var shortcut = new ShortcutManager(Path.Combine(startMenuDir, $"{EventServerOemResources.ProductStartMenuName}.lnk"));
                shortcut.Remove();

                shortcut = new ShortcutManager(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartup), $"{EventServerOemResources.ProductStartMenuName}.lnk"));
                shortcut.Remove();
            }
            catch (ShortcutException e)
            {
                LogManager.Write("Failed to delete event server shortcuts during uninstallation", e.ToString(), TraceEventType.Error);
            }
        }

        /// <summary>
        /// Removes StartMenuFolder, used on uninstall
        /// </summary>
        public void RemoveStartMenuFolder()
        {
            LogManager.Write("RemoveStartMenuFolder: Started...");

            try
            {
                var programsDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms);
                var folderName = EventServerOemResources.CompanyNameShort;
                var startMenuDir = Path.Combine(programsDir, folderName);

                // The folder is deleted only when it holds no files or subfolders, leaving other products'
                // shortcuts under the same company folder in place.
                if (Directory.Exists(startMenuDir) && Directory.GetFileSystemEntries(startMenuDir).Count() == 0)
                {
                    // Deleting is reached only for an empty existing folder. Any exception, such
                    // as a race with another process, is logged below.
                    Directory.Delete(startMenuDir, true);
                }
            }
            catch (Exception e)
            {
                LogManager.Write("Failed to delete the start menu folder during uninstallation", e.ToString(), TraceEventType.Error);
            }
        }

        /// <summary>
        /// Executes the event server tray controller app
        /// </summary>
        public void LaunchApplication()
        {
            // Null arguments start the controller with no command-line arguments.
            ExecuteProcess(null);
        }
            
        /// <summary>
        /// Closes the tray application
        /// </summary>
        public void CloseApplication()
        {
            try
            {
                // Passes -close to a new instance of the controller. Any failure, including a
                // missing executable or empty directory, is only logged.
                ExecuteProcess("-close");
            }
            catch (Exception ex)
            {
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "StopEventServerTrayController: Stop StopEventServerTrayController failed: {0}", ex));
            }
        }

        /// <summary>
        /// Starts the executable through the shell and does not wait for it to exit. Throws
        /// InvalidOperationException for an empty DestinationDirectory and ArgumentException when
        /// the file does not exist.
        /// </summary>
        private void ExecuteProcess(string arguments)
        {
            if (string.IsNullOrEmpty(DestinationDirectory))
            {
                throw new InvalidOperationException("Improper use of class, DestinationDir property has not been set.");
            }

            var appDirectory = Path.Combine(DestinationDirectory, ApplicationFileName);
            LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Starting TrayController at {0}", appDirectory));

            // Existence is checked first, so a missing file yields ArgumentException rather than
            // the exception Process.Start would raise.
            if (File.Exists(appDirectory))
            {
                LogManager.Write("Starting TrayController at " + appDirectory);
                var pi = new ProcessStartInfo(appDirectory) { UseShellExecute = true, Arguments = arguments };
                Process.Start(pi);
            }
            else
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.InvariantCulture, "Starting TrayController failed because it cannot be found at {0}", appDirectory));
            }
        }
    }
}
