/*
 * Points the recorder's configured management server host at a new address, on top of a
 * management-server registrar base. The constructor gets the instance service names from the
 * service name and wraps each one in a RecorderInstance. Initialization, pre-execution and
 * post-execution loop over that list. The two execution steps return the first non-successful
 * status, or success. Execute reads the config, takes only the host part of the new address, and
 * saves it. An XML save error becomes a logged error status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Recorder.UACParts;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.EnvironmentServices.Web;
using VideoOS.Common.Integration;
using VideoOS.ServerConfigurator.CertificateRegistration;
using StatusCode = VideoOS.ServerConfigurator.CertificateRegistration.StatusCode;

namespace VideoOS.Recorder.CertificateRegistration
{
    public class RecorderSetManagementServerRegistrar : SetManagementServerRegistrarBase
    {
        private List<RecorderInstance> _recorderinstances;
        
        private readonly IFileService _fileService;
        /// <summary>
        /// Same service-name choice as the registration service: null when the config marks a
        /// failover server, otherwise the OEM recorder service name. It also has a three-minute
        /// timeout and a web request factory for the base.
        /// </summary>
        public RecorderSetManagementServerRegistrar()
            : this(new RecorderConfigSettings(new FileService(), OemResources.Instance.Recorder).InstalledAsAFailoverServer ? null : OemResources.Instance.Recorder.ServiceName,
                    new TimeSpan(0,3,0),
                    new FileService(),
                    new ServiceControllerFactory(),new WebRequestFactory()) { }

        public RecorderSetManagementServerRegistrar(string serviceName, TimeSpan timeout, IFileService fileService,
            IServiceControllerFactory serviceControllerFactory, IWebRequestFactory webRequestFactory)
            : base(serviceName, timeout, serviceControllerFactory, webRequestFactory)
        {
            _fileService = fileService;
            // The instance list is filled here, so later calls that loop over it expect the
            // constructor to have completed.
            SetRecorderInstances(serviceName);
        }
        private void SetRecorderInstances(string serviceName)
        {
            _recorderinstances = new List<RecorderInstance>();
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
        protected override Status ExecuteCleanup()
        {
            Logger?.LogInfo(FormattableString.Invariant($"About to ExecuteCleanup"));
            Logger?.LogInfo(FormattableString.Invariant($"ExecuteCleanup has been done."));
            return Status.SuccessStatus();
        }

        protected override Status ExecuteInitialize()
        {
            // Each instance is initialized with the logger before the base initialization runs.
            foreach (var recorderInstance in _recorderinstances)
            {
                recorderInstance.Initialize(Logger);
            }
            return base.ExecuteInitialize();
        }

        public override Status PreExecute()
        {
            var statuses = new List<Status>();
            // There is no try block here, so an exception from any instance reaches the caller and
            // the remaining instances are not run.
            foreach (var recorderInstance in _recorderinstances)
            {
                statuses.Add(recorderInstance.PreExecute());
            }

            // All instances have run by this point. The first non-successful status in order wins;
            // an empty list or all successes give a new success status.
            return statuses.FirstOrDefault(x => x.StatusCode != StatusCode.Successful) ?? Status.SuccessStatus();
        }

        public override Status PostExecute()
        {
            var statuses = new List<Status>();
            foreach (var recorderInstance in _recorderinstances)
            {
                // As in PreExecute, statuses are gathered for every instance, and exceptions are
                // not caught here.
                statuses.Add(recorderInstance.PostExecute());
            }

            return statuses.FirstOrDefault(x => x.StatusCode != StatusCode.Successful) ?? Status.SuccessStatus();
        }

        protected override Status Execute(Uri newManagementServerAddress)
        {
            // A null address logs an empty host, because the null-conditional yields null.
            Logger?.LogInfo(FormattableString.Invariant($"Updating Server address, setting server host name: {newManagementServerAddress?.Host}"));
            
            var configSettings = new RecorderConfigSettings(_fileService, OemResources.Instance.Recorder);
            configSettings.ServerHostName = newManagementServerAddress?.Host;
            try
            {
                // Only XmlException is turned into an error status; other save failures reach the
                // caller.
                configSettings.SaveSettings();
            }
            catch (System.Xml.XmlException)
            {
                var errorMessage = "An error occurred while saving the settings in config file.";
                return LoggedStatus(Status.ErrorStatus(StatusCode.UnexpectedError), errorMessage,
                    nameof(RecorderConfigSettings));
            }

            return LoggedStatus(
                Status.ErrorStatus(StatusCode.Successful),
                FormattableString.Invariant($"Server section successfully updated ({1})"),
                nameof(Execute));
              
        }
    }
}
