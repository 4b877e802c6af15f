using Recorder.UACParts;
using System;
using System.Collections.Generic;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.Integration;
using VideoOS.ServerConfigurator.CertificateRegistration;
using VideoOS.Utilities.Windows.Http;
using System.Linq;
using static System.FormattableString;
using System.Xml;

namespace VideoOS.Recorder.CertificateRegistration
{
    /// <summary>
    /// EndpointRegistrar for Recording servers
    /// </summary>
    public class RecorderServerEndpointRegistrar : HttpSysServerEndpointRegistrationBase
    {
        private List<RecorderInstance> _recorderinstances;

        public RecorderServerEndpointRegistrar() : this(new FileService(), OemResources.Instance.Recorder)
        {

        }

        /// <summary>
        /// The HTTP.sys settings take the web API port and the instance count. On a
        /// failover-installed machine, the base gets a null service name.
        /// </summary>
        public RecorderServerEndpointRegistrar(IFileService fileService, IRecorderResources oemRecorderResources)
            : this(new HttpSysSettingsFactory(
                     WellKnownAppIds.RecorderApiService,
                     (int)new RecorderConfigSettings(fileService, oemRecorderResources).WebApiPort,
                     RecorderInstancesCalculator.NumberOfRecorderInstances,
                     oemRecorderResources?.ServiceName),
                       new RecorderConfigSettings(fileService, oemRecorderResources).InstalledAsAFailoverServer ? null : oemRecorderResources?.ServiceName
                   )
        { }

        /// <summary>
        /// Instances are listed from serviceName, which is null on a failover server.
        /// </summary>
        public RecorderServerEndpointRegistrar(IHttpSysSettingsFactory httpSysSettingsFactory, string serviceName) : base(httpSysSettingsFactory, serviceName) {
            
            //Add this instance as well.
            _recorderinstances = new List<RecorderInstance>();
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
            // Instances are initialized with the logger before the base is initialized.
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
            // Every instance is pre-executed; the first failure is returned, and an empty list
            // gives success.
            List<Status> states = new List<Status>();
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
            // Every instance is resumed regardless of earlier failures; the first error is
            // returned.
            List<Status> states = new List<Status>();
            foreach (var item in _recorderinstances)
            {
                states.Add(item.PostExecute());
            }
            return states.FirstOrDefault(x => x.StatusCode != StatusCode.Success) ?? Status.SuccessStatus();
        }


        /// <summary>
        /// Modifies the Recording servers communication settings to reflect the new certificates thumbprint and if encryption is to be enabled.
        /// </summary>
        /// <param name="encryptionEnabled">true if encryption should be enabled after this method completes</param>
        /// <param name="thumbprint">the thumbprint (hex-encoded sha256 hash) of the new certificate</param>
        /// <returns>Returns status for whether the modification was success or not.</returns>
        protected override Status ModifyConfiguration(bool encryptionEnabled, string thumbprint)
        {
            // Only the server-side encryption switch and hash are written here, separate from the
            // ImageServer keys, using the default recorder resources.
            var recorderSettings = new RecorderConfigSettings(
                new FileService(),
                OemResources.Instance.Recorder)
            {
                ServerEncryptionEnabled = encryptionEnabled,
                ServerCertificateHash = thumbprint,
            };
            try
            {
                recorderSettings.SaveSettings();
            }
            catch (XmlException)
            {
                const string errorMessage = "An error occurred while saving the settings in config file.";
                return LoggedStatus(Status.ErrorStatus(StatusCode.FilesAccessError), errorMessage, nameof(RecorderConfigSettings));
            }

            // Success is reported through ErrorStatus with StatusCode.Success, so callers should
            // inspect the code.
            return LoggedStatus(Status.ErrorStatus(StatusCode.Success), Invariant($"Certificate {thumbprint} successfully installed"), nameof(ModifyConfiguration));
        }
    }
}
