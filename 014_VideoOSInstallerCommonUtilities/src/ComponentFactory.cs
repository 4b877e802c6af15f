/*
 * Creates configuration data components; each call returns a new ConfigurationDataComponent bound
 * to the given connection string.
 */
namespace VideoOS.Installer.Common.Utilities
{
    public class ComponentFactory : IComponentFactory
    {
        public IConfigurationDataComponent CreateConfigurationComponent(string connectionString)
        {
            return new ConfigurationDataComponent(connectionString);
        }
    }
}
