using Microsoft.Deployment.WindowsInstaller;

namespace VideoOS.Installer.Common.Utilities
{
    /// <summary>
    /// Represents a wrapper over the MSI session provided as part of custom actions.
    /// This is used to make unit testing easier and otherwise to avoid Session implementation issues.
    /// </summary>
    public interface ISession
    {
        /// <summary>
        /// Gets the value of a property (from the MSI database property table) given the property name.
        /// </summary>
        /// <param name="property">The property to get</param>
        /// <returns>The property value (if the property is not set it is an empty string, never null)</returns>
        string this[string property] { get; set; }

        /// <summary>
        /// Sets install mode.
        /// </summary>
        /// <param name="mode">The install mode</param>
        /// <param name="value">The value to set</param>
        void SetMode(InstallRunMode mode, bool value);

        /// <summary>
        /// Gets install mode.
        /// </summary>
        /// <param name="mode">The install mode</param>
        /// <returns>The installation mode</returns>
        bool GetMode(InstallRunMode mode);

        /// <summary>
        /// Sets a persisted property.
        /// </summary>
        /// <param name="name">The property name</param>
        /// <param name="value">The property value</param>
        void SetPersistedProperty(string name, string value);

        /// <summary>
        /// Gets a persisted property value.
        /// </summary>
        /// <param name="name">The property name</param>
        /// <returns>The property value</returns>
        string GetPersistedProperty(string name);

        /// <summary>
        /// Removes a persisted property.
        /// </summary>
        /// <param name="name">The property name</param>
        void RemovePersistedProperty(string name);

        /// <summary>
        /// Writes custom action message to log.
        /// </summary>
        /// <param name="msg">The message</param>
        void Log(string msg);

        /// <summary>
        /// Writes custom action message to log.
        /// </summary>
        /// <param name="format">The message format</param>
        /// <param name="args">The arguments</param>
        void Log(string format, params object[] args);
    }
}
