/*
 * Provides shared HTTPS registration steps for the management server: raising IIS progress events,
 * switching SSL on and off for an IIS website through SslHelper, and removing HTTP.SYS settings
 * during cleanup. SslHelperStatus fits as a handler for SSL helper status events and forwards each
 * one to IisProgress. Cleanup reads two ports from the server configuration, deletes the HTTP.SYS
 * settings for each, then runs the base cleanup.
 */
using System;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.Integration;
using VideoOS.Server.Admin.Utilities;
using VideoOS.ServerConfigurator.CertificateRegistration;
using VideoOS.Utilities.Windows.Http;
using Server.UACParts;
using Status = VideoOS.ServerConfigurator.CertificateRegistration.Status;

namespace VideoOS.Server.CertificateRegistration
{
    /// <summary>
    /// This class is responsible for registering HTTPS with the Management server
    /// </summary>
    public abstract class ManagementServerEndpointRegistrarBase : ServerEndpointRegistrarBase
    {
        /// <summary>
        /// The IIS Progress Event.
        /// </summary>
        internal event EventHandler<IisProgressEventArgs> IisProgress;
        
        /// <summary>
        /// Creates the HTTP.SYS settings object for an app id and port when cleanup removes a
        /// configuration; the constructor does not null-check it.
        /// </summary>
        private readonly IHttpSysSettingsFactory _httpSysSettingsFactory;

        protected IFileService FileService { get; private set; }

        protected IisHelper IisHelper
        {
            get
            {
                // Created lazily on first access and set to log through the current Logger; a
                // value assigned to IisHelper1 beforehand is used instead.
                return IisHelper1 ?? (IisHelper1 = new IisHelper(new IisHelperLogWrapper(Logger)));
            }
        }

        public IisHelper IisHelper1 { get; set; }

        protected ManagementServerEndpointRegistrarBase(IHttpSysSettingsFactory httpSysSettingsFactory, IServerResources oemResources, IFileService fileService) : base(oemResources?.ServiceName)
        {
            _httpSysSettingsFactory = httpSysSettingsFactory;
            FileService = fileService ?? throw new ArgumentNullException(nameof(fileService));
        }

        protected override Status ExcecuteCleanup()
        {
            // Builds its own FileService rather than using the injected FileService property, so
            // the injected service is not consulted when reading the ports.
            var serverConfig = new ServerConfig(new FileService());
            var recorderCommunicationApiPort = serverConfig.RecorderCommunicationApiPort;
            var serverPort = serverConfig.ServerPort;

            // Both ports are cleaned up in turn; a failure on one is logged inside the call and
            // stops neither the other port nor the base cleanup.
            RemoveServerHttpSysConfigurationAndReservation(recorderCommunicationApiPort);
            RemoveServerHttpSysConfigurationAndReservation(serverPort);
            return base.ExcecuteCleanup();
        }
        
        protected void SslHelperStatus(object sender, SslStatusEventArgs e)
        {
            IisProgress?.Invoke(this, new IisProgressEventArgs(e));
        }

        /// <summary>
        /// Set SSL certificate and enable SSL.
        /// </summary>
        /// <param name="websiteId"></param>
        /// <param name="thumbprint"></param>
        /// <param name="applicationName"></param>
        protected static void IisEnableSsl (string websiteId, string thumbprint, string applicationName)
        {
            // The certificate is bound to the website before SSL is enabled for the application.
            SslHelper.SetCertificate(websiteId, thumbprint);
            SslHelper.EnableSsl(websiteId, applicationName);
        }

        /// <summary>
        /// Disable SSL, remove certificate and cleanup.
        /// </summary>
        /// <param name="websiteId"></param>
        /// <param name="applicationName"></param>
        protected void IisDisableSsl (string websiteId, string applicationName)    
        {         
            // Inform of step
            IisProgress?.Invoke(this, new IisProgressEventArgs(IisProgressStep.DisableSsl));

            // Disable SSL binding on default website.
            SslHelper.DisableSsl(websiteId, applicationName);
        }

        /// <summary>
        /// Deletes the HTTP.SYS settings registered for the server API app id on the given port;
        /// any exception is logged as an error and swallowed, so callers cannot tell whether
        /// removal succeeded.
        /// </summary>
        public void RemoveServerHttpSysConfigurationAndReservation(ushort port)
        {
            Logger?.LogInfo($"Removing HTTP.SYS configuration for server service...");

            //Remove http.sys and port configuration
            try
            {
                var httpSysSettings = _httpSysSettingsFactory.Create(WellKnownAppIds.ServerApiService, port);
                httpSysSettings.DeleteSettings();

                Logger?.LogInfo($"HTTP.SYS configuration for server service removed...");
            }
            catch (Exception e)
            {
                Logger?.LogError($"Failed to delete HTTP sys  settings for server service during uninstallation { Environment.NewLine}{ e}");
            }
        }
    }
}
