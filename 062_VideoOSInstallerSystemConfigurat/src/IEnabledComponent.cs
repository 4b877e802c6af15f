/*
 * Describes a named item with a settable on or off flag.
 */
namespace VideoOS.Installer.SystemConfigurationPlugin
{
    public interface IEnabledComponent
    {
        bool Enabled { get; set; }
        string Name { get; set; }
    }
}
