/*
 * Registers the Recording server as a client of the identity provider and fans the base
 * registrar's lifecycle steps out to every Recording server service instance. The public
 * constructors build a parameters handler over the recorder config and a file-backed secret
 * provider in the common application data folder. They also decide whether the base registrar
 * starts and stops the service, which it does not when the recorder is installed as a failover
 * server. The service name is expanded into one RecorderInstance per installed instance, and
 * ExecuteInitialize, PreExecute and PostExecute run on each of them.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Recorder.UACParts;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.Integration;
using VideoOS.Utilities.Cryptography;
using VideoOS.IdentityServer.Common;
using System.Linq;
using VideoOS.ServerConfigurator.CertificateRegistration;
using RegistrationParameters = VideoOS.CertificateRegistration.Common.RegistrationParameters;

namespace VideoOS.Recorder.CertificateRegistration
{
    /// <summary>
    /// Client endpoint registrar for Recording servers
    /// </summary>
    public class RecorderClientEndpointRegistrar : ClientEndpointRegistrarBase
    {
        /// <summary>
        /// Holds one configurator per instance name from RecorderInstancesCalculator, fixed at
        /// construction. An empty list makes the routed steps do nothing and report success.
        /// </summary>
        private List<RecorderInstance> _recorderinstances;

        public RecorderClientEndpointRegistrar()
            : this(new FileService(), OemResources.Instance.Recorder)
        { }

        /// <summary>
        /// handleServiceStartStop is the inverse of InstalledAsAFailoverServer, so a recorder
        /// installed as a failover server is not started or stopped by the base registrar.
        /// </summary>
        public RecorderClientEndpointRegistrar(IFileService fileService, IRecorderResources oemRecorderResources)
            : this(new RecorderParametersHandler(
                     fileService,
                     oemRecorderResources),
                 new FileSecretProvider(oemRecorderResources?.CommonApplicationDataFolder, "idp.tmp", "idp.sec"),
                 oemRecorderResources?.ServiceName,
                 !new RecorderConfigSettings(fileService, oemRecorderResources).InstalledAsAFailoverServer)
        { }

        public RecorderClientEndpointRegistrar(IRegistrationParametersHandler parametersHandler, ISecretProvider secretProvider, string serviceName, bool handleServiceStartStop)
                  : base(parametersHandler, secretProvider, serviceName, handleServiceStartStop)
        {
            //Add this instance as well.
            _recorderinstances = new List<RecorderInstance>();
            // With a service name "Svc" and three instances, this yields "Svc", "Svc 1" and "Svc
            // 2".
            var servicenames = RecorderInstancesCalculator.GetInstanceServiceNames(serviceName);
            foreach (var servicename in servicenames)
            {
                _recorderinstances.Add(new RecorderInstance(servicename));
            }
        }

        /// <summary>
        /// Prepare to execute actual work.
        /// Routes to all base instance configurators.
        /// </summary>
        /// <returns><see cref="Status.SuccessStatus"/> if prepared or error status describing why it could not prepare.</returns>
        protected override Status ExecuteInitialize()
        {
            // Each instance gets the registrar's logger before the base initialization runs, so
            // instance messages go to the same log.
            foreach (var item in _recorderinstances)
            {
                item.Initialize(Logger);
            }

            return base.ExecuteInitialize();

        }

        /// <summary>
        /// Routes pre-execute to all instances.
        /// </summary>
        /// <returns><see cref="Status.SuccessStatus"/> if ok to proceed or error status describing why it cannot proceed.</returns>
        public override Status PreExecute()
        {
            List<Status> states = new List<Status>();
            // Every instance runs PreExecute even after one fails, and the first non-success
            // status in list order is returned. For example, Success, FilesAccessError, Success
            // gives FilesAccessError, and no instances gives success.
            foreach (var item in _recorderinstances)
            {
                states.Add(item.PreExecute());
            }
            return states.FirstOrDefault(x => x.StatusCode != StatusCode.Success) ?? Status.SuccessStatus();
        }


        /// <summary>
        /// Routes post-execute to all instances.
        /// </summary>
        /// <returns>
        /// A status where ok means success. If something fails an error message is returned.
        /// </returns>
        public override Status PostExecute()
        {
            List<Status> states = new List<Status>();
            // Same rule as PreExecute: every instance is processed and the first failure in list
            // order is returned.
            foreach (var item in _recorderinstances)
            {
                states.Add(item.PostExecute());
            }
            return states.FirstOrDefault(x => x.StatusCode != StatusCode.Success) ?? Status.SuccessStatus();
        }

        private class RecorderParametersHandler : IRegistrationParametersHandler
        {
            private readonly IFileService _fileService;
            private readonly IRecorderResources _oemRecorderResources;

            public RecorderParametersHandler(IFileService fileService, IRecorderResources oemRecorderResources)
            {
                _fileService = fileService ?? throw new ArgumentNullException(nameof(fileService));
                _oemRecorderResources = oemRecorderResources;
            }

            public RegistrationParameters ReadRegistrationParameters(Uri authorizationServerAddress)
            {
                return new RegistrationParameters(
                    EnsureClientRegistrationId(),
                    "Recording Server",
                    ScopeConstants.RecorderServiceScopes,
                    authorizationServerAddress);
            }

            /// <summary>
            /// The id is read from the recorder config on each call. An empty value gives a new
            /// random Guid that is not saved here, so it persists only once
            /// WriteRegistrationParameters stores the client id. A value that fails to parse
            /// throws, naming the recorder config file.
            /// </summary>
            private Guid EnsureClientRegistrationId()
            {
                var recorderConfigSettings = new RecorderConfigSettings(_fileService, _oemRecorderResources);
                var registerId = recorderConfigSettings.ClientRegistrationId;

                // Try to read or create the registration id
                if (string.IsNullOrEmpty(registerId))
                {
                    return Guid.NewGuid();
                }

                if (Guid.TryParse(registerId, out var id))
                {
                    return id;
                }

                throw new InvalidOperationException("The value " + registerId + " in " + recorderConfigSettings.RecorderConfigFileName + " is not a valid client registration id.");
            }

            /// <summary>
            /// Returns false only for an XmlException during saving; other exceptions propagate.
            /// The authorization server address is stored as its AbsoluteUri.
            /// </summary>
            public bool WriteRegistrationParameters(RegistrationParameters parameters)
            {
                if (parameters is null)
                {
                    throw new ArgumentNullException(nameof(parameters));
                }

                if (parameters.AuthorizationServerAddress is null)
                {
                    throw new ArgumentNullException(nameof(parameters));
                }

                // This uses the injected file service and resources to write the recorder
                // configuration.
                var recorderConfigSettings = new RecorderConfigSettings(_fileService, _oemRecorderResources)
                {
                    AuthorizationServerAddress = parameters.AuthorizationServerAddress.AbsoluteUri,
                    ClientRegistrationId = parameters.ClientId.ToString()
                };

                try
                {
                    recorderConfigSettings.SaveSettings();
                }
                catch (XmlException)
                {
                    return false;
                }

                return true;
            }
        }

    }
}
