/*
 * Creates and removes the Recorder and Failover Server tray-controller shortcuts (.lnk files), and
 * tidies up the Start Menu folder that holds them. Every path is built the same way from
 * OemResources: one shortcut goes in a company-named subfolder of the all-users Start Menu
 * Programs folder, and one goes in the all-users Startup folder, both named after the OEM display
 * name. Creation throws when INSTALLLOCATION is empty, and any failure from ShortcutManager
 * reaches the caller. Both removal methods catch every exception and log it, so an uninstall
 * carries on after a failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VideoOS.Installer.Common;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.Logging;
using VideoOS.Common.Integration;

namespace VideoOS.Installer.RecorderTaskPlugin
{
    public static class RecorderConfigShortcuts
    {
        internal static void CreateRecorderAndFailoverShortcuts(Dictionary<string, string> parameters)
        {
            LogManager.Write("CreateRecorderAndFailoverShortcuts: Started...");

            // The Dictionary indexer throws KeyNotFoundException when INSTALLLOCATION is absent.
            // The check below only covers a key that is present with a null or empty value.
            string installLocation = parameters["INSTALLLOCATION"];
            if (string.IsNullOrEmpty(installLocation))
            {
                throw new ArgumentException("INSTALLLOCATION parameter is not set");
            }

            // CommonPrograms is the Start Menu Programs folder shared by all users. The shortcut
            // lands in a subfolder named after the OEM company name.
            string commonPrograms = Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms);
            string companyName = OemResources.Instance.App.CompanyName;
            string targetFolder = Path.Combine(commonPrograms, companyName);

            // Both the target executable and its icon are expected to sit directly in the install
            // folder. Their existence is not checked before the shortcut is written.
            string incomingFullPathFileName = Path.Combine(installLocation, "VideoOS.Recorder.Service.TrayController.exe");
            string iconPath = Path.Combine(installLocation, "Recorder.ico");

            if (!Directory.Exists(targetFolder))
            {
                Directory.CreateDirectory(targetFolder);
            }
            // The same target, empty arguments string and icon are used for the Start Menu
            // shortcut here and the Startup shortcut below. The two differ only in the folder.
            new ShortcutManager(Path.Combine(targetFolder, OemResources.Instance.Recorder.StartMenuShortcutTrayControllerDisplayName + ".lnk"))
                .Create(incomingFullPathFileName, string.Empty, iconPath);

            // A shortcut in the all-users Startup folder is launched at every user's logon, so the
            // tray controller starts without manual action.
            new ShortcutManager(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartup),
            OemResources.Instance.Recorder.StartMenuShortcutTrayControllerDisplayName + ".lnk")).Create(incomingFullPathFileName, string.Empty, iconPath);

            // The key must exist, or the indexer throws before the null check runs. The match
            // ignores case, so "true" or "TRUE" adds the Failover shortcuts, but "1" or "yes" does
            // not.
            if (parameters["ISFAILOVER"] != null && string.Equals(parameters["ISFAILOVER"], bool.TrueString, StringComparison.OrdinalIgnoreCase))
            {
                // The recorder path variables are reused for the failover executable and icon.
                // This is safe only because the recorder shortcuts are already written at this
                // point.
                incomingFullPathFileName = Path.Combine(installLocation, "VideoOS.Failover.Service.TrayController.exe");
                iconPath = Path.Combine(installLocation, "FailoverServer.ico");

                new ShortcutManager(
                    Path.Combine(targetFolder,OemResources.Instance.FailoverServer.StartMenuShortcutTrayControllerDisplayName + ".lnk")).Create(incomingFullPathFileName, string.Empty, iconPath);
                new ShortcutManager(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartup),
                    OemResources.Instance.FailoverServer.StartMenuShortcutTrayControllerDisplayName + ".lnk")).Create(incomingFullPathFileName, string.Empty, iconPath);
            }
        }

        /// <summary>
        /// Tries to remove all four shortcuts whatever the failover setting. They all share one try
        /// block, so the first exception skips the remaining removals and is only logged.
        /// </summary>
        internal static void RemoveRecorderAndFailoverShortcuts()
        {
            LogManager.Write("RemoveRecorderAndFailoverShortcuts: Started...");
            try
            {
                string commonPrograms = Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms);
                string companyName = OemResources.Instance.App.CompanyName;
                string targetFolder = Path.Combine(commonPrograms, companyName);

                new ShortcutManager(Path.Combine(targetFolder,
                    OemResources.Instance.Recorder.StartMenuShortcutTrayControllerDisplayName + ".lnk")).Remove();

                new ShortcutManager(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartup),
                OemResources.Instance.Recorder.StartMenuShortcutTrayControllerDisplayName + ".lnk")).Remove();

                new ShortcutManager(Path.Combine(targetFolder,
                    OemResources.Instance.FailoverServer.StartMenuShortcutTrayControllerDisplayName + ".lnk")).Remove();

                new ShortcutManager(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartup),
                    OemResources.Instance.FailoverServer.StartMenuShortcutTrayControllerDisplayName + ".lnk")).Remove();
            }
            catch (Exception ex)
            {
                LogManager.Write("Failed to delete recorder and failover shortcuts during uninstallation", ex.ToString(), System.Diagnostics.TraceEventType.Error);
            }
        }

        /// <summary>
        /// Runs after the shortcut removals, so that the company folder can be empty when it is
        /// checked.
        /// </summary>
        internal static void RemoveStartMenuFolder()
        {
            LogManager.Write("RemoveStartMenuFolder: Started...");
            try
            {
                string commonPrograms = Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms);
                string companyName = OemResources.Instance.App.CompanyName;
                string targetFolder = Path.Combine(commonPrograms, companyName);

                // The folder is deleted only when it holds no files or subfolders, so other
                // products' shortcuts in the company folder are kept.
                if (Directory.Exists(targetFolder) && Directory.GetFileSystemEntries(targetFolder).Length == 0)
                {
                    // The recursive flag has no effect here, because the folder was just confirmed
                    // to have no entries.
                    Directory.Delete(targetFolder, true);
                }
            }
            catch (Exception ex)
            {
                LogManager.Write("Failed to delete the start menu folder during uninstallation", ex.ToString(), System.Diagnostics.TraceEventType.Error);
            }
        }
    }
}
