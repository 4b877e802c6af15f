using System;

namespace VideoOS.Plugins.Common.Permission
{
    /// <summary>
    /// License checks at plug-in and device level. useCache trades freshness for speed on repeated
    /// checks.
    /// </summary>
    public interface ILicensePermissionProvider
    {
        /// <summary>
        /// Gets a value indicating whether this instance is licensed.
        /// </summary>
        bool IsLicensed { get; }
        /// <summary>
        /// Determines whether the specified device is licensed.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <param name="useCache">if set to <c>true</c> [use cache].</param>
        bool IsDeviceLicensed(Guid deviceId, bool useCache = false);
        /// <summary>
        /// Determines whether any device is licensed.
        /// </summary>
        /// <param name="useCache">if set to <c>true</c> [use cache].</param>
        bool IsAnyDeviceLicensed(bool useCache = false);
    }
}
