/*
 * Exposes two app settings as typed values through one lazily created shared instance. Each
 * property reads and parses its setting on every access, so a missing or malformed value throws at
 * that access, not at startup.
 */
using System;
using System.Configuration;
using VideoOS.IM.Server.Repository.EntityFramework.Properties;

namespace VideoOS.IM.Server.Service.ConfigSettings
{
    /// <summary>
    /// Service to read config settings <br/>
    /// Singleton implementation.
    /// </summary>
    public sealed class ConfigSettingsService : IConfigSettingsService
    {
        /// <summary>
        /// Singleton instance.
        /// </summary>
        public static IConfigSettingsService Instance => LazyInstance.Value;

        /// <inheritdoc cref="IConfigSettingsService.ClientRegistrationId"/>
        public Guid ClientRegistrationId => Guid.Parse(ConfigurationManager.AppSettings["ClientRegistrationId"]);

        /// <inheritdoc cref="IConfigSettingsService.AuthorizationServerUri"/>
        public Uri AuthorizationServerUri => new Uri(ConfigurationManager.AppSettings["AuthorizationServerUri"]);



        /// <summary>
        /// Lazy&lt;T&gt; uses thread-safe creation by default, so concurrent first reads of
        /// Instance share one object.
        /// </summary>
        private static readonly Lazy<IConfigSettingsService> LazyInstance = new Lazy<IConfigSettingsService>(() => new ConfigSettingsService());

        /// <summary>
        /// Private, so Instance is the only way to get an object.
        /// </summary>
        private ConfigSettingsService()
        { }
    }
}
