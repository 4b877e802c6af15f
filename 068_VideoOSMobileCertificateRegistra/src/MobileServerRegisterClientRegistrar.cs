/*
 * Satisfies the client registration and cleanup interfaces with no work at all. Each member
 * ignores its arguments and returns a success status, so any caller that drives the registration
 * sequence through this class always sees every step succeed.
 */
using System;
using VideoOS.Mobile.LoginThread;
using VideoOS.Mobile.TrayController.Common;
using VideoOS.Mobile.TrayController.Common.Utilities;
using VideoOS.ServerConfigurator.CertificateRegistration;

namespace VideoOS.Mobile.CertificateRegistration
{
    class MobileServerRegisterClientRegistrar : IClientRegistrationV2, IClientCleanup
	{
        public MobileServerRegisterClientRegistrar()
        {
        }

        #region IClientRegistration implementation
        public Status CleanUp()
        {
            return Status.SuccessStatus();
        }

        /// <summary>
        /// The logger is not kept, so nothing here ever logs.
        /// </summary>
        public Status Initialize(ILogger logger)
        {
            return Status.SuccessStatus();
        }

        public Status PostRegisterClient()
        {
            return Status.SuccessStatus();
        }

        public Status PreRegisterClient()
        {
            return Status.SuccessStatus();
        }

        /// <summary>
        /// Neither the credentials nor the service address are used.
        /// </summary>
        public Status RegisterClient(Credential identityServerCredentials, Uri clientRegistrationService)
        {
            return Status.SuccessStatus();
        }

        #endregion IClientRegistration implementation
    }
}
