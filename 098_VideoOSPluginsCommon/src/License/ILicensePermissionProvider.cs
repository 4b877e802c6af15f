using System;

namespace VideoOS.Plugins.Common.License
{
    /// <summary>
    /// Interface for RHS to provide license permission information to plugins.
    /// </summary>
    public interface ILicensePermissionProvider
    {
        /// <summary>
        /// Returns true/false depending on whether the current site's license allows running the plugin a the client.
        /// If IsDeviceLicensed returns anything other than false again IsLicensed must return true.
        /// </summary>
        bool IsLicensed { get; }

        /// <summary>
        /// Returns true/false depending on whether the current site's license allows usage of the specified Device.
        /// If the specified device is not in the current site the result will be false.
        /// </summary>
        bool IsDeviceLicensed(Guid deviceId);
    }
}
