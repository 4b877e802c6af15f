using System;

namespace VideoOS.Mobile.Administrator.Common.Interfaces
{
    /// <summary>
    /// Identifiers a server plugin registers with the platform.
    /// </summary>
    public interface IPluginDefinition
    {
        /// <summary>
        /// MobileServer plugins GUID
        /// </summary>
        Guid PluginId { get; }

        /// <summary>
        /// Server kind ID
        /// </summary>
        Guid Kind { get; }

        /// <summary>
        /// Service type
        /// </summary>
        Guid ServiceType { get; }
    }
}
