/*
 * Creates and removes the Windows shortcuts for the server tray controller and the installation
 * pages. CreateShortcuts writes four .lnk files, all using Server.ico from the install directory.
 * Three go in a company-named folder under the all-users Start Menu programs folder: the tray
 * controller, Installation.url and AdminInstallation.url. The fourth is a second tray controller
 * shortcut in the all-users Startup folder. RemoveShortcuts deletes the same four paths, rebuilt
 * from the same OEM display names, so both methods must change together.
 */
using System;
using System.IO;
using System.Collections.Generic;

using VideoOS.Common.Integration;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.Logging;

namespace VideoOS.Installer.ServerConfiguratorPlugin
{
    /// <summary>
    /// Server Configurator pre-built class to handle actions related to Shortcut handling (Create or Remove shortcuts)
    /// </summary>
    public static class ServerConfiguratorShortcuts
    {
        /// <summary>
        /// DestinationDir must be present; a missing key throws KeyNotFoundException before any
        /// shortcut is created. Every target is resolved against it, e.g. C:\Srv gives
        /// C:\Srv\Server.ico.
        /// </summary>
        internal static void CreateShortcuts(Dictionary<ServerParameters, string> serverParameters)
        {
            LogManager.Write("CreateShortcuts: Started...");
            // StartMenu and DesktopShortcuts
            string startMenu = Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms);
            string companyName = OemResources.Instance.App.CompanyName;
            // The shortcuts live in CommonPrograms\<CompanyName>; RemoveShortcuts recomputes
            // exactly this folder.
            string manifestProgramsDirectory = Path.Combine(startMenu, companyName);
            string targetFile = Path.Combine(serverParameters[ServerParameters.DestinationDir], "VideoOS.Server.Service.TrayController.exe");
            string iconfile = Path.Combine(serverParameters[ServerParameters.DestinationDir], "Server.ico");
            // The file name is the OEM display name plus ".lnk", and the same name is reused for
            // the Startup shortcut.
            var shortcutManager = new ShortcutManager(Path.Combine(manifestProgramsDirectory,
                OemResources.Instance.Server.StartMenuShortcutTrayControllerDisplayName + ".lnk"));
            shortcutManager.Create(targetFile, string.Empty, iconfile);

            // Create Installation Shortcuts in the Start Menu folder
            // Non-Admin user Installation site link
            targetFile = Path.Combine(serverParameters[ServerParameters.DestinationDir], "Installation.url");
            // Each ShortcutManager covers one .lnk path, so a new one is built per shortcut; here
            // the .lnk points at a .url file in the install directory.
            shortcutManager = new ShortcutManager(Path.Combine(manifestProgramsDirectory,
                OemResources.Instance.App.StartMenuShortcutInstallationPageDisplayName + ".lnk"));
            shortcutManager.Create(targetFile, string.Empty, iconfile);

            // Admin user Installation site link
            targetFile = Path.Combine(serverParameters[ServerParameters.DestinationDir], "AdminInstallation.url");
            shortcutManager = new ShortcutManager(Path.Combine(manifestProgramsDirectory,
                OemResources.Instance.App.StartMenuShortcutAdminInstallationPageDisplayName + ".lnk"));
            shortcutManager.Create(targetFile, string.Empty, iconfile);

            // Creates shortcut for the Tray application in the Startup folder
            string programStartFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonStartup);
            // The target is rebuilt because the two .url shortcuts overwrote it.
            targetFile = Path.Combine(serverParameters[ServerParameters.DestinationDir], "VideoOS.Server.Service.TrayController.exe");
            // Shortcuts in the all-users Startup folder launch at user logon, so the tray
            // controller starts for every user.
            shortcutManager = new ShortcutManager(Path.Combine(programStartFolder,
                OemResources.Instance.Server.StartMenuShortcutTrayControllerDisplayName + ".lnk"));
            shortcutManager.Create(targetFile, string.Empty, iconfile);
        }

        /// <summary>
        /// No parameters are needed, since every path depends only on special folders and OEM
        /// names, not on the install directory.
        /// </summary>
        internal static void RemoveShortcuts()
        {
            LogManager.Write("RemoveShortcuts: Started...");
            string startMenu = Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms);
            string companyName = OemResources.Instance.App.CompanyName;
            string manifestProgramsDirectory = Path.Combine(startMenu, companyName);
            var shortcutManager = new ShortcutManager(Path.Combine(manifestProgramsDirectory,
                OemResources.Instance.Server.StartMenuShortcutTrayControllerDisplayName + ".lnk"));
            shortcutManager.Remove();

            // Remove the Installation Shortcuts from the Start Menu folder
            shortcutManager = new ShortcutManager(Path.Combine(manifestProgramsDirectory,
                OemResources.Instance.App.StartMenuShortcutInstallationPageDisplayName + ".lnk"));
            shortcutManager.Remove();

            shortcutManager = new ShortcutManager(Path.Combine(manifestProgramsDirectory,
                OemResources.Instance.App.StartMenuShortcutAdminInstallationPageDisplayName + ".lnk"));
            shortcutManager.Remove();

            // Removes shortcut for the Tray application in the Startup folder
            string programStartFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonStartup);
            // Mirrors the Startup shortcut created last in CreateShortcuts.
            shortcutManager = new ShortcutManager(Path.Combine(programStartFolder,
                OemResources.Instance.Server.StartMenuShortcutTrayControllerDisplayName + ".lnk"));
            shortcutManager.Remove();
        }
    }
}
