/*
 * Runs certificate-registration steps for one or more recorder service instances on top of a
 * Windows service configurator base. The constructor gets the instance service names from the
 * given service name and wraps each one in a RecorderInstance. Initialization, pre-registration
 * and post-registration then loop over that list in order. Registration reads the recorder config,
 * points its public web API endpoint at the local host name while keeping the port, and saves the
 * file. Apart from a null server address, failures come back as logged error statuses instead of
 * exceptions: configuration exceptions in cleanup, pre- and post-registration, and any exception
 * in registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Recorder.UACParts;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.Integration;
using VideoOS.ServerConfigurator.CertificateRegistration;
using StatusCode = VideoOS.ServerConfigurator.CertificateRegistration.StatusCode;

namespace VideoOS.Recorder.CertificateRegistration
{
    public class RecorderServerRegisterService: WindowsServiceConfiguratorBase, IRegisterService, IServerCleanup
    {
        /// <summary>
        /// Built once in the constructor. Read by ExecuteInitialize, PreRegisterService and
        /// PostRegisterService, which expect it to be non-null.
        /// </summary>
        private List<RecorderInstance> _recorderinstances;
        
        private readonly IFileService _fileService;
        /// <summary>
        /// When the config marks this machine as installed as a failover server, a null service
        /// name goes to the base and to the instance calculator. Otherwise the OEM recorder service
        /// name is used. The timeout is three minutes.
        /// </summary>
        public RecorderServerRegisterService()
            : this(new RecorderConfigSettings(new FileService(), OemResources.Instance.Recorder).InstalledAsAFailoverServer ? null : OemResources.Instance.Recorder.ServiceName,
                    new TimeSpan(0,3,0),
                    new FileService(),
                    new ServiceControllerFactory()) { }

        public RecorderServerRegisterService(string serviceName, TimeSpan timeout, IFileService fileService,
            IServiceControllerFactory serviceControllerFactory)
            : base(serviceName, timeout, serviceControllerFactory)
        {
            _fileService = fileService;
            SetRecorderInstances(serviceName);
        }
        private void SetRecorderInstances(string serviceName)
        {
            _recorderinstances = new List<RecorderInstance>();
            // The service name, which may be null, decides which instance service names come back.
            // Each name becomes one RecorderInstance, in the order returned.
            var instanceServiceNames = RecorderInstancesCalculator.GetInstanceServiceNames(serviceName);
            foreach (var name in instanceServiceNames)
            {
               _recorderinstances.Add(new RecorderInstance(name));
            }
        }

        /// <summary>
        /// Method that will be called during setup, before system is restarted
        /// </summary>
        /// <returns>Operation status</returns>
        private Status ExecuteCleanup()
        {
            Logger?.LogInfo(FormattableString.Invariant($"About to ExecuteCleanup"));
            

            Logger?.LogInfo(FormattableString.Invariant($"ExecuteCleanup has been done."));
            return Status.SuccessStatus();
        }

        public Status CleanUp()
        {
            try
            {
                return LoggedIfSuccessOrWarning(ExecuteCleanup(), nameof(CleanUp));
            }
            catch (ServiceConfigurationException ex)
            {
                // Only ServiceConfigurationException is turned into a status here; any other
                // exception reaches the caller.
                return LoggedErrorStatus(ex, StatusCode.UnexpectedError, null, nameof(CleanUp));
            }
        }

        protected override Status ExecuteInitialize()
        {
            // Every instance is initialized with the current logger before the base initialization
            // runs.
            foreach (var recorderInstance in _recorderinstances)
            {
                recorderInstance.Initialize(Logger);
            }
            return base.ExecuteInitialize();
        }

        public Status PreRegisterService()
        {
            var statuses = new List<Status>();
            try
            {
                foreach (var recorderInstance in _recorderinstances)
                {
                    // Every instance runs even after an earlier one has failed, so no instance is
                    // skipped.
                    statuses.Add(recorderInstance.PreExecute());
                }

                // Returns the first non-successful status in instance order. With three instances
                // where the second and third fail, the second's status is returned; with no
                // instances, or all successful, a new success status is returned.
                return LoggedIfSuccessOrWarning(statuses.FirstOrDefault(x => x.StatusCode != StatusCode.Successful) ?? Status.SuccessStatus(), nameof(PreRegisterService));
            }
            catch (ServiceConfigurationException ex)
            {
                return LoggedErrorStatus(ex, StatusCode.UnexpectedError, null, nameof(PreRegisterService));
            }
        }

        public Status PostRegisterService()
        {
            var statuses = new List<Status>();
            try
            {
                foreach (var recorderInstance in _recorderinstances)
                {
                    // As in pre-registration, all instances run and their statuses are gathered
                    // before one is chosen.
                    statuses.Add(recorderInstance.PostExecute());
                }

                return LoggedIfSuccessOrWarning(statuses.FirstOrDefault(x => x.StatusCode != StatusCode.Successful) ?? Status.SuccessStatus(), nameof(PostRegisterService));
            }
            catch (ServiceConfigurationException ex)
            {
                return LoggedErrorStatus(ex, StatusCode.UnexpectedError, null, nameof(PostRegisterService));
            }
        }

        public Status RegisterThisService(Uri serverToRegisterTo, bool isSecure, Credential credentials)
        {
            // The check sits outside the try block, so this ArgumentNullException reaches the
            // caller instead of becoming a status.
            if (serverToRegisterTo == null)
                throw new ArgumentNullException(nameof(serverToRegisterTo));

            try
            {
                return LoggedIfSuccessOrWarning(Execute(serverToRegisterTo), nameof(RegisterThisService));
            }
            catch (Exception e)
            {
                // Any exception is caught here, including ones from reading the config or
                // resolving the host name in Execute.
                return LoggedErrorStatus(e, StatusCode.UnexpectedError, null, nameof(RegisterThisService));
            }
        }
        private Status Execute(Uri serverToRegisterTo)
        {
            Logger?.LogInfo(FormattableString.Invariant($"Registering to new server {serverToRegisterTo}"));

            // Settings are re-read from the config file on each call, so earlier in-memory changes
            // are not carried over.
            var configSettings = new RecorderConfigSettings(_fileService, OemResources.Instance.Recorder);

            var origPublicDnsName = configSettings.WebApiPublicUriDnsEndpoint;
            // Only the host changes: an endpoint on port 7563 becomes the name that "localhost"
            // resolves to, still on port 7563.
            var newPublicDnsName = new DnsEndPoint(Dns.GetHostEntry("localhost").HostName, origPublicDnsName.Port);
            configSettings.WebApiPublicUriDnsEndpoint = newPublicDnsName;

            try
            {
                // Only XmlException is mapped to an error status here; other save failures go on
                // to the catch-all in RegisterThisService.
                configSettings.SaveSettings();
            }
            catch (System.Xml.XmlException)
            {
                var errorMessage = "An error occurred while saving the settings in config file.";
                return LoggedStatus(Status.ErrorStatus(StatusCode.UnexpectedError), errorMessage,
                    nameof(RecorderConfigSettings));
            }

            return LoggedStatus(Status.ErrorStatus(StatusCode.Successful), FormattableString.Invariant($"webapi section successfully updated ({1})"),
                nameof(Execute));
        }
    }
}
