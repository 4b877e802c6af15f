/*
 * Exposes ports, system-info credentials, management-server timeouts and the service id from an
 * InternalConfig through the ILoginConfiguration interface. Each property reads the wrapped object
 * again on every access instead of copying values at construction.
 */
using System;

using VideoOS.Mobile.Configuration;
using VideoOS.Mobile.LoginThread;

namespace VideoOS.Mobile.Server.MainThread
{
    public class LoginConfiguration : ILoginConfiguration
    {
        private readonly InternalConfig _config;

        /// <summary>
        /// Protected, so instances come only from derived classes. The config is held by reference
        /// and is not checked for null, so a null config fails on the first property read.
        /// </summary>
        protected LoginConfiguration(InternalConfig config)
        {
            _config = config;
        }

        public int HttpMetaChannelPort
        {
            // Only the port of each meta-channel address is exposed; the host part is not.
            get { return _config.HttpMetaChannel.Address.Port; }
        }

        public int HttpSecureMetaChannelPort
        {
            get { return _config.HttpSecureMetaChannel.Address.Port; }
        }

        public string SystemInfoUsername
        {
            get
            {
                return _config.SystemInfoUserName;
            }
        }

        public string SystemInfoPassword
        {
            get
            {
                return _config.SystemInfoPassword;
            }
        }
        public TimeSpan ManagementServerConnectionTimeout
        {
            get { return _config.ManagementServer.ConnectionTimeout.Value; }
        }
        public TimeSpan ManagementServerSuccessLoginTimeout
        {
            get { return _config.ManagementServer.SuccessLoginTimeout.Value; }
        }
        public TimeSpan ManagementServerFailLoginTimeout
        {
            get { return _config.ManagementServer.FailLoginTimeout.Value; }
        }

        public Guid ServerIdentificationId { get { return _config.ServerSettings.Identification.ServiceId; } }
    }
}
