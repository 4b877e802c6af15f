/*
 * Exposes the platform's ClientControl, Configuration and EnvironmentManager objects through one
 * interface.
 */
using VideoOS.Platform;
using static VideoOS.Platform.Configuration;

namespace VideoOS.Plugins.Common.Platform
{
    public interface IPlatformProvider
    {
         ClientControl ClientControl { get; }
         Configuration Configuration { get; }
         EnvironmentManager EnvironmentManager { get; }
    }
}
