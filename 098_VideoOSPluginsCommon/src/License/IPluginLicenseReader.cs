/*
 * Combines license permission checks and licensed-device reading with the plugin id, its current
 * license and its license request.
 */
using System;
using VideoOS.Platform.License;
using VideoOS.Plugins.Common.Permission;

namespace VideoOS.Plugins.Common.License
{
    public interface IPluginLicenseReader : ILicensePermissionProvider, ILicensedDevicesReader
    {
        Guid PluginId { get; }
        LicenseInformation LicenseInfo { get; }
        LicenseInformation LicenseRequest { get; }

    }
}
