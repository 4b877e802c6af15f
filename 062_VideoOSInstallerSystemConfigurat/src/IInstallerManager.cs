/*
 * Exposes installer state as a string-keyed parameter dictionary and a sequence of installer
 * package types.
 */
using System.Collections.Generic;
using VideoOS.Installer.Configuration;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    public interface IInstallerManager
    {
        Dictionary<string, string> Parameters { get; }
        IEnumerable<InstallerPackageType> InstallerPackages { get; }
    }
}
