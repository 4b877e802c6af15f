/*
 * Describes a plugin bundle: its identity, name and icon, its plugins, and a factory for the
 * bundle's own configuration page, which receives a license manager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using VideoOS.Plugins.Common.License;
using VideoOS.Plugins.Common.MC;
using VideoOS.Plugins.Common.MC.Configuration;
using VideoOS.Plugins.Common.MC.License;

namespace VideoOS.Verticals.Common.MC
{
    public interface IBundleAdmin
    {
        string Name { get; }
        Guid Id { get; }
        Image Icon { get; }
        IEnumerable<IPluginAdmin> Plugins { get; }

        IConfigurationPage CreateConfigurationPage(ILicensedDevicesManager licenseDeviceManager);
    }
}
