/*
 * Determines how long a blur lasts for a camera. It reads that device's blurring configuration and
 * uses its Timeout, falling back to five minutes.
 */
using System;
using VideoOS.Plugins.Blurring.Common.Core;
using VideoOS.Plugins.Blurring.Common.Domain;
using VideoOS.Plugins.Blurring.SC.Infrastructure.Interfaces;
using VideoOS.Plugins.Common.SC.Configuration;
using VideoOS.Utilities.Validation;

namespace VideoOS.Plugins.Blurring.SC.Infrastructure.Providers
{
    internal sealed class BlurDefaultTimeoutProvider : IBlurDefaultTimeoutProvider
    {
        private readonly IConfigurationProvider _configurationRepository;

        public BlurDefaultTimeoutProvider(IConfigurationProvider configurationRepository)
        {
            configurationRepository.NullCheck(nameof(configurationRepository));
            _configurationRepository = configurationRepository;
        }

        public TimeSpan GetTimeout(Guid cameraId)
        {
            // The result is cast explicitly to BlurringConfiguration, so a configuration object of
            // another type throws InvalidCastException. A null result stays null.
            var optionsStatus = (BlurringConfiguration)_configurationRepository.GetByDevice(VideoOS.Plugins.Blurring.Common.Core.Blurring.BlurringId, cameraId, VideoOS.Plugins.Blurring.Common.Core.Blurring.BlurringConfigurationKind);
            // If the lookup returns nothing, the null-conditional access yields null and the
            // 5-minute default applies.
            return optionsStatus?.Timeout ?? TimeSpan.FromMinutes(5);
        }
    }
}
