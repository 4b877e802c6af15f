using System;
using VideoOS.Utilities.Database;

namespace VideoOS.Reporting.Web.Plugin.DataAccess
{
   /// <summary>
    /// Holds a Lazy loading singleton instance of the SqlConnectionManager
    /// </summary>
    public static class SqlConnectionManagerSingleton
    {
        /// <summary>
        ///  the SqlConnectionManagerInstance
        /// </summary>
        public static SqlConnectionManager Manager => _lazy.Value;

        /// <summary>
        /// Creates a new SqlConnectionManager instance
        /// </summary>
        private static SqlConnectionManager Create()
        {
            return new SqlConnectionManager(
                new SqlConnectionSecureStorage(SqlConnectionServerType.Secondary));
        }
         
        /// <summary>
        /// Lazy uses thread-safe initialization by default, so Create runs only once, on the first
        /// access to Manager, and every caller shares the manager built on secondary-server
        /// connection storage.
        /// </summary>
        private static readonly Lazy<SqlConnectionManager> _lazy =
            new Lazy<SqlConnectionManager>(() => Create());
    }
}
