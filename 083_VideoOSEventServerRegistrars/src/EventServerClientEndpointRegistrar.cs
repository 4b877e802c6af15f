/*
 * Registers the Event Server as a client of the Management Server. The default constructor stores
 * the client id in ServiceEndpoints.xml, requests the "managementserver" scope and keeps secrets
 * under the security data folder. Initialization gives the base class logger to the parameters
 * handler before the base initialization runs, because the handler reports settings errors through
 * that logger.
 */
using System.Collections.Generic;
using System.IO;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.EventServer.Util.Resources;
using VideoOS.ServerConfigurator.CertificateRegistration;
using VideoOS.Utilities.Cryptography;

namespace VideoOS.EventServer.Registrars
{
    /// <summary>
    /// Class that registers/unregisters the Event Server as a client to the Management Server.
    /// </summary>
    public sealed class EventServerClientEndpointRegistrar : ClientEndpointRegistrarBase
    {
        /// <summary> Initialization </summary>
        public EventServerClientEndpointRegistrar()
            : this(new RegistrationParametersHandler(Path.Combine(OemResources.DataDirectory, "config", "ServiceEndpoints.xml"),
                    new FileService(),
                    OemResources.EventServerServiceName,
                    new List<string> { "managementserver" }),
                new FileSecretProvider(Path.Combine(OemResources.DataDirectory, "security"), "idp.tmp", "idp.sec"),
                OemResources.EventServerServiceName)
        {
        }

        /// <summary>
        /// Any parametersHandler given here must also implement
        /// IEventServerClientRegistrationParametersHandler. ExecuteInitialize casts it with as and
        /// calls Initialize on the result, so a handler without that interface makes the call
        /// throw.
        /// </summary>
        public EventServerClientEndpointRegistrar(IRegistrationParametersHandler parametersHandler, ISecretProvider secretProvider, string serviceName)
            : base(parametersHandler, secretProvider, serviceName)
        {
        }

        /// <summary> Initial eventhandling </summary>
        protected override Status ExecuteInitialize()
        {
            (ParametersHandler as IEventServerClientRegistrationParametersHandler).Initialize(Logger);
            return base.ExecuteInitialize();
        }
    }
}
