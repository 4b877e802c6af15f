namespace VideoOS.Installer.Common.Utilities
{
    /// <summary>
    /// Interface for component factory to allow mocking in unit tests
    /// </summary>
    public interface IComponentFactory
    {
        /// <summary>
        /// Creates a configuration data component
        /// </summary>
        /// <param name="connectionString">The SQL connection string</param>
        /// <returns>The configuration component</returns>
        IConfigurationDataComponent CreateConfigurationComponent(string connectionString);
    }
}
