using VideoOS.Management.VmoClient;
using VideoOS.Vms.BackupRestore;

namespace VideoOS.Server.Failover.Configurator
{
    /// <summary>
    /// Abstraction of the server-interaction
    /// </summary>
    public interface IServerAccess
    {
        /// <summary>
        /// Create connection to managementserver
        /// </summary>
        ServerConnection CreateConnection();

        /// <summary>
        /// Create client to communicate with VmoServer
        /// </summary>
        VmoClient CreateVmoClient(ServerConnection connection);

        /// <summary>
        /// For backup and restore
        /// </summary>
        CorporateSqlData CreateCorporateSqlAccessor();
    }
}
