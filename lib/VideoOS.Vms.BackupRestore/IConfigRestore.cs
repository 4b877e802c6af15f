/*
 * Defines what the host calls on a component to restore its configuration. It validates the
 * backed-up config data against the registered services, restores from a path, stops and starts
 * services, and names the service accounts involved.
 */
using System.Collections.Generic;
using VideoOS.Common.Services;

namespace VideoOS.Vms.BackupRestore
{
    /// <summary>
    /// A component whose configuration the host restores.
    /// </summary>
    public interface IConfigRestore
    {
        string ComponentName { get; }
        RestoreValidationResult ValidateForRestore(string configData, IList<RegisteredService> registeredServices, ReportComponentStatus reportStatus, AbortRequested abortRequested);
        RestoreComponentResult Restore(string path, ReportComponentStatus reportStatus, AbortRequested abortRequested);
        bool StopServices(ReportComponentStatus reportStatus);
        bool StartServices(ReportComponentStatus reportStatus);
        string[] GetServiceAccounts(IList<RegisteredService> registeredServices);
    }
}
