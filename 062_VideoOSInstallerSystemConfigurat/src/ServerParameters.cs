/*
 * Enumerates parameter keys for product SKU, credentials, port, HTTPS, hardware scanning,
 * selection and configuration, users and roles; ordinals follow declaration order.
 */
namespace VideoOS.Installer.SystemConfigurationPlugin
{
    internal enum ServerParameters
    {
        ProductSku,

        ScanDataUserNamePassword,

        ServerPort,

        UseDefaultCameraCredential,

        ScannedHardware,
        
        HardwareScanErrorCode,

        AddedHardware,

        AddedUsers,

        FailedUsers,

        SelectedHardware,

        ConfiguredHardware,

        Roles,

        UseHttps,
    }
}
