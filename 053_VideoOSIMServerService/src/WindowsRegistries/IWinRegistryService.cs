using VideoOS.IM.Server.Service.Annotations;

namespace VideoOS.IM.Server.Service.WindowsRegistries
{
    /// <summary>
    /// Windows Registry service interface
    /// </summary>
    public interface IWinRegistryService
    {
        /// <summary>
        /// Reads windows registry.<br/>
        /// Used for Read Logging Registry.<br/>
        /// Not used for database connection string option since this is returning the database options.
        /// </summary>
        /// <param name="keyValueName">Key value name</param>
        /// <param name="defaultValue">Fallback value</param>
        [NotNull]
        string ReadRegistryValue([NotNull] string keyValueName, [NotNull] string defaultValue);

        /// <summary>
        /// Writes windows registry
        /// </summary>
        /// <param name="keyValueName">Key value name</param>
        /// <param name="value">Value</param>
        [NotNull]
        string WriteRegistryValue([NotNull] string keyValueName, [NotNull] string value);
       
        /// <summary>
        /// Deletes windows registry sub key.
        /// </summary>
        void DeleteRegSubKey();
    }
}
