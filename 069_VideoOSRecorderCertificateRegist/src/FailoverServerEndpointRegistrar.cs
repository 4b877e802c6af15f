/*
 * Applies a new server certificate to the Failover server by writing the encryption flag and the
 * certificate thumbprint into the Failover config file, with the Failover service name given to
 * the base registrar.
 */
using Failover.UACParts;
using System.Xml;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.Integration;
using VideoOS.ServerConfigurator.CertificateRegistration;

namespace VideoOS.Recorder.CertificateRegistration
{
    /// <summary>
    /// Server endpoint registrar for Failover
    /// </summary>
    public class FailoverServerEndpointRegistrar : ServerEndpointRegistrarBase
    {
        public FailoverServerEndpointRegistrar()
            : base(OemResources.Instance.FailoverServer.ServiceName)
        {
        }

        /// <summary>
        /// Only the two certificate settings are assigned, on a settings object built fresh for
        /// each call.
        /// </summary>
        protected override Status ModifyConfiguration(bool encryptionEnabled, string thumbprint)
        {
            var failoverConfigSettings = new FailoverConfigSettings(new FileService(), OemResources.Instance.FailoverServer)
            {
                EncryptionEnabled = encryptionEnabled,
                ServerCertificateHash = thumbprint
            };

            // An XmlException while saving becomes a logged FilesAccessError status instead of an
            // exception; any other exception propagates to the caller.
            try
            {
                failoverConfigSettings.SaveSettings();
            }
            catch (XmlException)
            {
                const string errorMessage = "An error occurred while updating failover 'SecureCommunicationEnabled' value.";
                return LoggedStatus(Status.ErrorStatus(StatusCode.FilesAccessError), errorMessage, nameof(ModifyConfiguration));
            }

            return LoggedStatus(Status.ErrorStatus(StatusCode.Success), "Updated failover 'SecureCommunicationEnabled' value.", nameof(ModifyConfiguration));
        }
    }
}
