/*
 * Describes the failover recording server's service name, data and config paths and tray icons;
 * FailoverServerResources in OemResources.cs implements it, building the names and paths from the
 * company name and "Failover Server" and taking the icons from system icons.
 */
using System.Drawing;

namespace VideoOS.Common.Integration.Oem
{
    /// <summary>Names, folders and icons of the failover recording server.</summary>
    public interface IFailoverServerResources
    {
        string ApplicationName { get; }
        string ServiceName { get; }
        string CommonApplicationDataFolder { get; }
        string ConfigFilePath { get; }
        string SecureDataFolder { get; }
        string StartMenuShortcutTrayControllerDisplayName { get; }
        Icon FailoverServerIcon { get; }
        Icon TrayIconIndeterminate { get; }
        Icon TrayIconRunning { get; }
        Icon TrayIconRunningDisconnected { get; }
        Icon TrayIconStarting { get; }
        Icon TrayIconStopped { get; }
        Icon TrayIconStopping { get; }
    }
}
