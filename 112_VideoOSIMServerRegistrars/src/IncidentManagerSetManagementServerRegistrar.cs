/*
 * Stores a new management server address for Incident Manager in the Windows registry and deletes
 * the registry subkey on cleanup. The default constructor uses a three-minute timeout and real
 * registry, service controller and web request factories. Execute and ExecuteCleanup both report
 * their results as logged statuses instead of throwing.
 */
using System;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.EnvironmentServices.Web;
using VideoOS.IM.Server.Registrars;
using VideoOS.IM.Server.Service.WindowsRegistries;
using VideoOS.IM.Server.Service.OEM;
using VideoOS.ServerConfigurator.CertificateRegistration;
using VideoOS.Utilities.Validation;

namespace VideoOS.IM.Server.Registrars
{
    public class IncidentManagerSetManagementServerRegistrar : SetManagementServerRegistrarBase
    {
        private readonly IWinRegistryService _winRegistryService;
        private const string RegistryKeyName = "ManagementServerAddress";

        /// <summary>
        /// A timeout of three minutes, passed to the base registrar together with the factories.
        /// </summary>
        public IncidentManagerSetManagementServerRegistrar() : this(new TimeSpan(0, 3, 0),
            new WinRegistryService(),
            new ServiceControllerFactory(), 
            new WebRequestFactory())
        {
        }

        public IncidentManagerSetManagementServerRegistrar(TimeSpan timeout, IWinRegistryService winRegistryService, IServiceControllerFactory serviceControllerFactory,
            IWebRequestFactory webRequestFactory) : base(null, timeout, serviceControllerFactory, webRequestFactory)
        {
            winRegistryService.NullCheck(nameof(winRegistryService));
            _winRegistryService = winRegistryService;
        }

        protected override Status Execute(Uri newManagementServerAddress)
        {
            string writeRegistryValue;

            try
            {
                // The address is written in its string form under the ManagementServerAddress
                // value name.
                writeRegistryValue = _winRegistryService.WriteRegistryValue(RegistryKeyName, newManagementServerAddress.ToString());
            }
            catch (Exception e)
            {
                // A thrown exception becomes StatusCode.UnknownError, which is kept apart from the
                // DefaultError used when the write returns null.
                return LoggedErrorStatus(e, StatusCode.UnknownError, 
                    $"An error occurred while writing to the registry key-value pair {RegistryKeyName},Exception = {e}", nameof(WinRegistryService.WriteRegistryValue));
            }

            // A non-null return from the write counts as success, and null is treated as a failed
            // write.
            return writeRegistryValue != null
                ? LoggedStatus(Status.SuccessStatus(), "Registry key-value pair ManagementServerAddress  updated successfully")
                : LoggedStatus(Status.ErrorStatus(StatusCode.DefaultError),
                    "An unexpected error occurred while writing to registry");
        }

        protected override Status ExecuteCleanup()
        {
            try
            {
                // Cleanup removes the whole subkey rather than only the address value, and any
                // error is caught and returned as UnknownError.
                _winRegistryService.DeleteRegSubKey();
            }
            catch (Exception e)
            {
               return LoggedErrorStatus(e, StatusCode.UnknownError, 
                    $"Could not delete registry sub key for {OemResourceService.Instance.IncidentManagerApplicationName}, Exception = {e}", nameof(WinRegistryService.DeleteRegSubKey));
            }

            return LoggedStatus(Status.SuccessStatus(), "Registry sub-key ManagementServerAddress has been deleted successfully.");
        }
    }
}
