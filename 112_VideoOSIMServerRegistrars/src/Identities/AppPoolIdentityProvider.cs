/*
 * Finds the Windows account that runs an IIS application pool. It locates the pool's worker
 * process through the IIS management API and asks the injected account service for the owner of
 * that process.
 */
using System.Linq;
using Microsoft.Web.Administration;
using VideoOS.IM.Server.Registrars.Properties;
using VideoOS.Utilities.Security;
using VideoOS.Utilities.Validation;

namespace VideoOS.IM.Server.Registrars.Identities
{
    /// <inheritdoc/>
    public sealed class AppPoolIdentityProvider : IAppPoolIdentityProvider
    {
        [NotNull] private readonly IAccount _account;

        /// <summary>
        /// Default ctor
        /// </summary>
        /// <param name="account">The account which will be used</param>
        public AppPoolIdentityProvider([NotNull] IAccount account)
        {
            account.NullCheck(nameof(account));
            _account = account;
        }

        /// <inheritdoc/>
        public string GetAppPoolIdentity([NotNull]string appPoolName)
        {
            appPoolName.NullCheck(nameof(appPoolName));
#pragma warning disable CA1307 // Specify StringComparison for clarity
            var serverManager = new ServerManager();         
            // Single throws if no worker process is running for the pool, or if more than one is;
            // pool names are compared with ordinal equality.
            var workerProcess = serverManager.WorkerProcesses.Single(w => w.AppPoolName == appPoolName);
            var processId = workerProcess.ProcessId;
#pragma warning restore CA1307 // Specify StringComparison for clarity
            // The process id is the only link between the IIS worker process and the account
            // lookup.
            return _account.GetProcessOwner(processId);
        }
    }
}
