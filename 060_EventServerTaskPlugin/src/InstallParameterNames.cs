/*
 * Gives the installer parameter names under the names this assembly uses, each equal to an
 * InstallationParameters constant. Because they are const, the values are copied into this
 * assembly when it is built, so a change in InstallationParameters takes effect here only after a
 * rebuild.
 */
using EventServerInstallerCommon;

namespace EventServerTaskPlugin
{
    /// <summary>The installer parameter names under this part's names; the values are 011's <see cref="InstallationParameters"/>.</summary>
    internal static class InstallParameterNames
    {
        public const string ConnectionString = InstallationParameters.ConnectionString;
        /// <summary>
        /// Some names differ from their source: DBServers is DatabaseSource, and BaseSystem below
        /// is Sku.
        /// </summary>
        public const string DBServers = InstallationParameters.DatabaseSource;
        public const string SqlDataBaseName = InstallationParameters.DatabaseName;
        public const string SqlConnectionStringEs = InstallationParameters.SqlConnectionStringES;
        public const string IsExternallyManaged = InstallationParameters.IsExternallyManaged;
        public const string UserAccount = InstallationParameters.UserAccount;
        public const string ServiceAccount = InstallationParameters.ServiceAccount;
        public const string BaseSystem = InstallationParameters.Sku;
        public const string ServiceRegistrationServiceUri = InstallationParameters.ServiceRegistrationServiceUri;
    }
}
