using Server.UACParts;
using System;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.Integration;
using VideoOS.ServerConfigurator.CertificateRegistration;
using VideoOS.Utilities.Cryptography;
using Status = VideoOS.ServerConfigurator.CertificateRegistration.Status;

namespace VideoOS.Server.CertificateRegistration
{
    /// <summary>
    /// This class is responsible for registering the Management Server as a 
    /// web client with VideoOS Identity Server.
    /// </summary>
    public class ManagementServerClientEndpointRegistrar : ClientEndpointRegistrarBase
    {
        /// <summary>
        /// Creates a new ManagementServerClientEndpointRegistrar
        /// </summary>
        public ManagementServerClientEndpointRegistrar()
            : this(new FileService(), OemResources.Instance.Server)
        { }

        /// <summary>
        /// Creates a new ManagementServerClientEndpointRegistrar for testing
        /// </summary>
        /// <param name="fileService"></param>
        /// <param name="oemServerResources"></param>
        public ManagementServerClientEndpointRegistrar(IFileService fileService, IServerResources oemServerResources)
            : base(new ParametersHandler(fileService, oemServerResources, "Server Service"), new FileSecretProvider(oemServerResources?.CommonApplicationDataFolder, "idp.tmp", "idp.sec"), oemServerResources?.ServiceName)
        { }

        /// <summary>
        /// Perform the steps needed to register the client.
        /// </summary>
        /// <param name="identityServerCredentials">The credentails for the client in the identity server.</param>
        /// <param name="authorizationService">The location of the identity server.</param>
        /// <returns>Returns a <see cref="Status"/> value.</returns>
        protected override Status Execute(System.Net.NetworkCredential identityServerCredentials, Uri authorizationService)
        {
            //Ensure the base registrations are set
            var baseStatus = base.Execute(identityServerCredentials, authorizationService);

            //Next we need to update the iis service api's target url
            var iisHelper = new VideoOS.Server.Admin.Utilities.IisHelper();
            // The IIS steps below run whether or not the base registration succeeded. Their
            // exceptions propagate instead of being folded into the returned status.
            var iisManagementService = new RegistrationIisManagementService();

            string managementServerWebConfigFileName = ServerTrayUtility.ResolveManagementServerWebConfig(iisHelper);
            // The management service is registered before the report service, and both get the
            // same authorization service address.
            iisManagementService.RegisterIisManagementService(managementServerWebConfigFileName, authorizationService, Logger);

            string reportServerWebConfigFileName = ServerTrayUtility.ResolveReportServerWebConfig(iisHelper);
            iisManagementService.RegisterReportService(reportServerWebConfigFileName, authorizationService, Logger);

            // Only the base registration status is reported. The IIS registrations contribute
            // nothing to it.
            return baseStatus;
        }

        /// <summary>
        /// Only RemoveFileSecretException is caught and logged, so the cleanup can continue. Any
        /// other exception reaches the caller.
        /// </summary>
        protected override void AdditionalCleanup()
        {
            var iisManagementService = new RegistrationIisManagementService();
            try
            {
                iisManagementService.CleanupReportService();
            }
            catch (RemoveFileSecretException e)
            {
                Logger?.LogError(e.ToString());
            }
        }
    }
}
