/*
 * Switches SSL on or off for the Incident Manager application under the IIS website configured in
 * the registry, following the encryption setting passed in by the base registrar. The SSL work
 * goes through the injected wrapper, and each outcome is logged and returned as a status instead
 * of an exception.
 */
using System;
using VideoOS.CertificateRegistration.Common;
using VideoOS.IM.Server.Registrars.IIS.SSL;
using VideoOS.IM.Server.Registrars.Loggers;
using VideoOS.IM.Server.Registrars.Properties;
using VideoOS.Server.Admin.Utilities;
using VideoOS.ServerConfigurator.CertificateRegistration;
using VideoOS.Utilities.Validation;

namespace VideoOS.IM.Server.Registrars
{
    /// <summary>
    /// Register certificate for Incident Manager and enable/disable SSL for Incident Manager
    /// </summary>
    public sealed class IncidentManagerRegisterEndpointRegistrar : ServerEndpointRegistrarBase
    {
        private const string IncidentManagerApplicationName = "IncidentManager";

        [NotNull] private readonly ISslHelperWrapper _sslHelper;

        /// <summary>
        /// Default ctor that will be used.
        /// </summary>
        /// <remarks>Needed by resource loader</remarks>
        public IncidentManagerRegisterEndpointRegistrar() : this(new SslHelperWrapper())
        {
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="sslHelper">Ssl Helper</param>
        public IncidentManagerRegisterEndpointRegistrar([NotNull]ISslHelperWrapper sslHelper)
        {
            sslHelper.NullCheck(nameof(sslHelper));
            _sslHelper = sslHelper;
        }

        protected override Status ModifyConfiguration(bool encryptionEnabled, string thumbprint)
        {
            var registryDataCollection = new VideoOS.Common.EnvironmentServices.RegistryService();
            // The website id lookup sits outside the try blocks, so a failure there reaches the
            // caller as an exception instead of an error status.
            var websiteId = IisHelper.GetConfiguredWebsiteId(registryDataCollection);
            // True enables SSL on the IncidentManager application and false disables it, so each
            // call brings the site in line with the current setting.
            if (encryptionEnabled)
            {
                try
                {
                    _sslHelper.EnableSsl(websiteId, IncidentManagerApplicationName);
                    return LoggedStatus(Status.SuccessStatus(), FormattableString.Invariant($"Enabling SSL for IncidentManager done."));
                }
                catch (Exception e)
                {
                    // Any exception from enabling SSL is logged and turned into a StatusCode.Error
                    // status.
                    return LoggedErrorStatus(e, StatusCode.Error, FormattableString.Invariant($"Enabling SSL for IncidentManager failed."));
                }
            }
            else
            {
                try
                {
                    _sslHelper.DisableSsl(websiteId, IncidentManagerApplicationName);
                    return LoggedStatus(Status.SuccessStatus(), FormattableString.Invariant($"Disabling SSL for IncidentManager - encryption is not enabled."));
                }
                catch (Exception e)
                {
                    // A failure while disabling SSL is handled the same way as a failure while
                    // enabling it.
                    return LoggedErrorStatus(e, StatusCode.Error, FormattableString.Invariant($"Disabling SSL for IncidentManager failed."));
                }
            }
        }
    }
}
