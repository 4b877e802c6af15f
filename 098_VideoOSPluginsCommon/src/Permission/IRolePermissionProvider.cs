namespace VideoOS.Plugins.Common.Permission
{
    /// <summary>
    /// Role-based permission checks for the current user on the current plug-in. Read and write may
    /// be answered from a cached value; IsAllowedTo takes no cache flag.
    /// </summary>
    public interface IRolePermissionProvider
    {
        /// <summary>
        /// Determines whether the current user is allowed to read.
        /// </summary>
        /// <param name="useCachedValue">if set to <c>true</c> [use cached value].</param>
        /// <returns>
        ///   <c>true</c> if this instance is allowed to read; otherwise, <c>false</c>.
        /// </returns>
        bool IsAllowedToRead(bool useCachedValue = false);
        /// <summary>
        /// Determines whether the current user is allowed to write.
        /// </summary>
        /// <param name="useCachedValue">if set to <c>true</c> [use cached value].</param>
        /// <returns>
        ///   <c>true</c> if this instance is allowed to write; otherwise, <c>false</c>.
        /// </returns>
        bool IsAllowedToWrite(bool useCachedValue = false);
        /// <summary>
        /// Determines whether the current user is allowed to execute the specified action on the current plugin.
        /// </summary>
        /// <param name="actionId">The action identifier.</param>
        /// <returns>
        ///   <c>true</c> if this instance is allowed to executing the specified action; otherwise, <c>false</c>.
        /// </returns>
        bool IsAllowedTo(string actionId);
    }
}
