using System;
using VideoOS.ServerConfigurator.CertificateRegistration;

namespace VideoOS.Server.CertificateRegistration
{
    /// <summary>
    /// Register and cleanup IIS and Report service. Report service is an optional component of XProtect server.
    /// </summary>
    public interface IRegistrationIisManagementService
    {
        /// <summary>
        /// Register IIS management service
        /// </summary>
        /// <param name="iisConfigFilePath">Specifies the path of IIS management site configuration file (Resource/IIS.json)</param>
        /// <param name="authorizationServerUri">Specifies authorization server uri</param>
        /// <param name="logger">Specifies an <see cref="ILogger"/> instance to log service registration events</param>
        void RegisterIisManagementService(string iisConfigFilePath, Uri authorizationServerUri, ILogger logger);

        /// <summary>
        /// Register report service
        /// </summary>
        /// <param name="reportConfigFilePath">Specifies the path of report site configuration file (Resource/Report.json)</param>
        /// <param name="authorizationServerUri">Specifies authorization server uri</param>
        /// <param name="logger">Specifies an <see cref="ILogger"/> instance to log service registration events</param>
        void RegisterReportService(string reportConfigFilePath, Uri authorizationServerUri, ILogger logger);

        /// <summary>
        /// Cleanup IIS management site registration
        /// </summary>
        void CleanupIisManagementService();

        /// <summary>
        /// Cleanup report site registration
        /// </summary>
        void CleanupReportService();
    }
}
