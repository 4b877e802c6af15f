using System;
using VideoOS.ShareService.Configuration;

namespace VideoOS.ShareService.Services
{
    /// <summary>The configured public address; none (null) while it is left empty.</summary>
    public class PublicAddressService : IPublicAddressService
    {
        private readonly ShareServiceConfiguration _configuration;

        public PublicAddressService(ShareServiceConfiguration configuration) => _configuration = configuration;

        public Uri PublicAddress =>
            string.IsNullOrEmpty(_configuration.PublicAddress) ? null : new Uri(_configuration.PublicAddress);
    }
}
