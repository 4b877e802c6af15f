// The start of the silent failover configuration (part 001 is a library; the configurator program that calls it is not
// in the repository): it hands the command-line tokens and the server access to FailoverConfiguratorSilent and runs it.
// Progress goes to the ManagementServerFailover log under the management server's data folder.
using Server.UACParts;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Management.VmoClient;
using VideoOS.Server.Failover.Configurator;
using VideoOS.Utilities.Database;
using VideoOS.Vms.BackupRestore;

namespace FailoverConfigurator
{
    /// <summary>Reaches this machine's management server (ServerConfig.xml) and its database (stored connection string).</summary>
    internal class ServerAccess : IServerAccess
    {
        public ServerConnection CreateConnection()
        {
            var config = new ServerConfig(new FileService());
            return new ServerConnection(config.VmoServerName) { ServerPort = config.VmoServerPort };
        }

        public VmoClient CreateVmoClient(ServerConnection connection) => new VmoClient(connection);

        public CorporateSqlData CreateCorporateSqlAccessor() =>
            new CorporateSqlData(new SqlConnectionManager(new SqlConnectionSecureStorage(SqlConnectionServerType.ManagementServer)));
    }

    internal static class Program
    {
        private static void Main(string[] args)
        {
            new FailoverConfiguratorSilent(args, new ServerAccess()).RunCommand();
        }
    }
}
