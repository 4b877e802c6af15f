/*
 * Declares one asynchronous configuration action, which callers run by awaiting ExecuteAsync.
 */
using System.Threading.Tasks;

namespace VideoOS.Server.Failover.Configurator
{
    internal interface IConfigurationStep
    {
        Task ExecuteAsync();
    }
}
