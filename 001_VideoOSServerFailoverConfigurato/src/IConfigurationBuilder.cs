/*
 * Declares a contract that yields the sequence of configuration steps to run.
 */
using System.Collections.Generic;

namespace VideoOS.Server.Failover.Configurator
{
    internal interface IConfigurationBuilder
    {
        IEnumerable<IConfigurationStep> Build();
    }
}
