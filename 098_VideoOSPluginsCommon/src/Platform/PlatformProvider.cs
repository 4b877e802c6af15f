/*
 * Hands the host's ClientControl, Configuration and EnvironmentManager to callers through
 * IPlatformProvider. Each property reads the platform's static Instance again on every access.
 */
using VideoOS.Platform;

namespace VideoOS.Plugins.Common.Platform
{
    /// <summary>
    /// Hands out the host's platform singletons.
    /// </summary>
    public sealed class PlatformProvider : IPlatformProvider
    {
        public ClientControl ClientControl => ClientControl.Instance;
        public VideoOS.Platform.Configuration Configuration => VideoOS.Platform.Configuration.Instance;
        public EnvironmentManager EnvironmentManager => EnvironmentManager.Instance;
    }
}
