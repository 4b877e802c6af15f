using VideoOS.UI.Common.WPF.Annotations;

namespace VideoOS.Plugins.Common.OEM
{
    /// <summary>
    /// Branding texts that may be changed per OEM; each is marked NotNull, so implementations must
    /// return a string even when no override exists.
    /// </summary>
    public interface IOemResourcesController
    {
        /// <summary>
        /// Gets the COMMON_SMARTCLIENT_APPNAME OEM value.
        /// </summary>
        [NotNull]
        string COMMON_SMARTCLIENT_APPNAME { get; }
        /// <summary>
        /// Gets the manager application name.
        /// </summary>
        [NotNull]
        string ManagerApplicationName { get; }
        /// <summary>
        /// Gets the name of the smart client product.
        /// </summary>
        [NotNull]
        string SmartClientProductName { get; }
        /// <summary>
        /// Gets the name of the smart client product shortened.
        /// </summary>
        [NotNull]
        string SmartClientProductNameShort { get; }
        /// <summary>
        /// Gets the manufacturer name.
        /// </summary>
        [NotNull]
        string ManufacturerName { get; }
    }
}
