/*
 * Derives the product's install paths from the running assembly's location. The parent of the
 * executable's folder is the common root, and the failover server, management server, identity
 * provider and server configurator folders sit below it. Their names come from OemResources or
 * from constants.
 */
using System;
using System.IO;
using System.Reflection;
using VideoOS.Common.Integration;

namespace VideoOS.Server.Failover.Configurator
{
    internal static class ProductLocationHelper
    {
        private const string IdpRelativePath = "IIS/IDP";
        private const string ServerConfiguratorDirectoryName = "Server Configurator";
        
        public static string ExecutableDirectory => new Uri(Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase)).LocalPath;
        
        /// <summary>
        /// Example: an executable in &lt;root&gt;\Configurator yields &lt;root&gt;, the base for
        /// the other folders.
        /// </summary>
        private static string CalbeviaDirectory => Directory.GetParent(ExecutableDirectory).FullName;
        public static string FailoverServerDirectory => Path.Combine(CalbeviaDirectory, OemResources.Instance.App.FailoverManagementServerInstallDirectory);
        public static string ManagementServerDirectory => Path.Combine(CalbeviaDirectory, OemResources.Instance.Server.DefaultInstallDir);
        public static string IdpDirectory => Path.Combine(ManagementServerDirectory, IdpRelativePath);
        public static string ServerConfiguratorDirectory => Path.Combine(CalbeviaDirectory, ServerConfiguratorDirectoryName);
        public static string CommonApplicationDataFolder => Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), OemResources.Instance.App.CompanyName), OemResources.Instance.Server.ApplicationNameSimple);

        public static string WebConsoleIconName => OemResources.Instance.ManagementFailoverServer.FailoverManagementServerNameSimpleWithVersion + " " + Properties.Resources.FailoverWebConsoleShortcut + ".url";
        
        /// <summary>
        /// Returns the folder one level above the one the current database reports, as queried
        /// through the SQL accessor.
        /// </summary>
        public static string GetSqlServerFolderFromDatabase(IServerAccess serverAccess)
        {
            return Directory.GetParent(serverAccess.CreateCorporateSqlAccessor().QueryCurrentDbFolder()).FullName;
        }
    }
}
