/*
 * Adds a step to the registration handler contract that supplies the logger used for error
 * reporting.
 */
using VideoOS.CertificateRegistration.Common;
using VideoOS.ServerConfigurator.CertificateRegistration;

namespace VideoOS.EventServer.Registrars
{
    public interface IEventServerClientRegistrationParametersHandler : IRegistrationParametersHandler
    {
        void Initialize(ILogger logger);
    }
}
