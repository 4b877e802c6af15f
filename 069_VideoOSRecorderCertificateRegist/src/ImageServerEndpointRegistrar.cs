using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Recorder.UACParts;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.Integration;
using VideoOS.ServerConfigurator.CertificateRegistration;
using static System.FormattableString;

namespace VideoOS.Recorder.CertificateRegistration
{
    /// <summary>
    /// EndpointRegistrar for Recording servers ImageServer
    /// </summary>
    public class ImageServerEndpointRegistrar : ServerEndpointRegistrarBase
    {
        private readonly IFileService _fileService;
        private readonly IRecorderResources _oemRecorderResources;
        private List<RecorderInstance> _recorderinstances;

        public ImageServerEndpointRegistrar() : this(new FileService(), OemResources.Instance.Recorder)
        {
        }

        /// <summary>
        /// On a machine installed as a failover server, the base receives a null service name,
        /// while the per-instance services are still listed from the recorder service name.
        /// </summary>
        public ImageServerEndpointRegistrar(IFileService fileService, IRecorderResources oemRecorderResources)
            : base(new RecorderConfigSettings(fileService, oemRecorderResources).InstalledAsAFailoverServer ? null : oemRecorderResources?.ServiceName)
        {
            _fileService = fileService ?? throw new ArgumentNullException(nameof(fileService));
            _oemRecorderResources = oemRecorderResources ?? throw new ArgumentNullException(nameof(oemRecorderResources));

            //Add this instance as well.
            _recorderinstances = new List<RecorderInstance>();
            // The first instance uses the base name and each later one adds a suffix, for example
            // "Svc", "Svc 1", "Svc 2".
            var servicenames = RecorderInstancesCalculator.GetInstanceServiceNames(oemRecorderResources.ServiceName);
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
            // Every instance is initialized with the logger before the base runs, so the instances
            // can log in PreExecute and PostExecute.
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
            // Every instance is attempted even after one fails. The first failing status is
            // returned; with no instances, the result is success.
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
            // All instances are resumed even if one fails, so an early error does not leave the
            // later services stopped.
            List<Status> states = new List<Status>();
            foreach (var item in _recorderinstances)
            {
                states.Add(item.PostExecute());
            }
            return states.FirstOrDefault(x => x.StatusCode != StatusCode.Success) ?? Status.SuccessStatus();
        }

        /// <summary>
        /// Modifies the ImageServers communication settings to reflect the new certificates thumbprint and if encryption is enabled
        /// </summary>
        /// <param name="encryptionEnabled">true if encryption should be enabled after this method completes</param>
        /// <param name="thumbprint">the thumbprint (hex-encoded sha256 hash) of the new certificate</param>
        /// <returns>status for success or error</returns>
        protected override Status ModifyConfiguration(bool encryptionEnabled, string thumbprint)
        {
            var recorderConfigSettings = new RecorderConfigSettings(_fileService, _oemRecorderResources)
            {
                EncryptionEnabled = encryptionEnabled,
                CertificateHash = thumbprint
            };
            try
            {
                recorderConfigSettings.SaveSettings();
            }
            catch (XmlException e)
            {
                return LoggedErrorStatus(e, StatusCode.FilesAccessError, nameof(RecorderConfigSettings), nameof(ModifyConfiguration));
            }

            return LoggedStatus(Status.SuccessStatus(), Invariant($"Certificate {thumbprint} successfully installed"), nameof(ModifyConfiguration));
        }
    }
}
