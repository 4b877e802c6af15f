using System;
using System.Threading.Tasks;
using VideoOS.IM.Common.Service.ExternalAgents;
using VideoOS.IM.Server.Logger;
using VideoOS.IM.Server.Service.OEM;
using VideoOS.IM.Server.Service.WindowsRegistries;

namespace VideoOS.IM.Server.Service.Licenses
{
    /// <summary>
    /// Interface service which encapsulates license validation functionality
    /// </summary>
    public interface ILicenseValidationStatusService
    {
        
        /// <summary>
        /// Initialize license validation service
        /// </summary>
        /// <param name="winRegistryService">Windows Registry Service</param>
        /// <param name="webApiClient">Web API client</param>
        /// <param name="loggerProvider">Logger service for logging and error handling</param>
        /// <param name="oemResourceService">OEM service</param>
        void InitVerifyLicenseValidationStatus(
            [NotNull] IWinRegistryService winRegistryService,
            [NotNull] IWebApiClient webApiClient,
            [NotNull] ILoggerProvider loggerProvider,
            [NotNull] IOemResourceService oemResourceService);

        /// <summary>
        /// Start verify license validation status service
        /// </summary>
        Task StartVerifyLicenseValidationStatusAsync(TimeSpan? interval = null);

        /// <summary>
        /// Stops verify license validation status service
        /// </summary>
        void StopVerifyLicenseValidationStatus();

        /// <summary>
        /// Gets license validation status
        /// </summary>
        bool IsLicenseValid { get; }

        /// <summary>
        /// Is license validation running
        /// </summary>
        bool IsLicenseValidationRunning { get; }
    }
}
