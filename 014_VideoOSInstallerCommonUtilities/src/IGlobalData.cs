using System;

namespace VideoOS.Installer.Common.Utilities
{
    /// <summary>
    /// Access to installer parameters by MSI name. TryGetValue also caches the value in the default
    /// file system location so uninstall can read it. SetValue may write to another location when
    /// one is given. The two boolean getters differ only on a missing or unconvertible value: one
    /// returns false, the other returns null.
    /// </summary>
    public interface IGlobalData
    {
        /// <summary>
        /// Get the value for the parameter with the given name.
        /// The value will be cached in the default file system
        /// location so that it can be used by uninstall.
        /// </summary>
        /// <param name="name">the MSI parameter name</param>
        /// <param name="value">initialized with the value or empty</param>
        /// <returns>true if a value was found, false otherwise</returns>
        bool TryGetValue(string name, out string value);

        /// <summary>
        /// Check if there is a value for the parameter with the given name
        /// </summary>
        /// <param name="name">the MSI parameter name</param>
        /// <returns>true if a value was found</returns>
        bool HasParameter(string name);

        /// <summary>
        /// Set the value for the parameter with the given name
        /// </summary>
        /// <param name="name">the MSI parameter name</param>
        /// <param name="value">the value</param>
        /// <param name="location">optional file system location overriding default</param>
        void SetValue(string name, string value, string location = null);

        /// <summary>
        /// Remove the value for the parameter with the given name
        /// </summary>
        /// <param name="name">the MSI parameter name</param>
        void RemoveValue(string name);

        /// <summary>
        /// Convert the string value for a given parameter to a boolean.
        /// If no parameter or it can't be converted, use false
        /// </summary>
        /// <param name="name">the MSI parameter name</param>
        /// <returns>the converted value or false</returns>
        bool GetValueAsBoolean(string name);

        /// <summary>
        /// Convert the string value for a given parameter to a boolean.
        /// If no parameter or it can't be converted, return null
        /// </summary>
        /// <param name="name">the MSI parameter name</param>
        /// <returns>the converted value or null</returns>
        bool? GetValueAsNullableBoolean(string name);
    }
}
