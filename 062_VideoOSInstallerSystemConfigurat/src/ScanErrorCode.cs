/*
 * Result codes for a hardware scan, where zero means no error.
 */
namespace VideoOS.Installer.SystemConfigurationPlugin
{
    public enum ScanErrorCode
    {
        NoError = 0,
        NoHardwareFound = 1,
        Timeout = 2,
        Generic = 3,
        AlreadyRunning = 4,
    }
}
