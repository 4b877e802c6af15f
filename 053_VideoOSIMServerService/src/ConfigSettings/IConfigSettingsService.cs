using System;
using VideoOS.IM.Server.Repository.EntityFramework.Properties;

namespace VideoOS.IM.Server.Service.ConfigSettings
{
    /// <summary>
    /// Service to read config settings
    /// </summary>
    public interface IConfigSettingsService
    {
        /// <summary>
        /// Backend Client registration id.  <br/>
        /// Registered in the Okta account. <br/>
        /// </summary>
        [NotNull]
        Guid ClientRegistrationId { get; }

        /// <summary>
        /// Authorization server uri. <br/>
        /// Get from login service. <br/>
        /// </summary>
        [NotNull]
        Uri AuthorizationServerUri { get; }
    }
}
