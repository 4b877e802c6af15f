/*
 * Adapts ILog to EnvironmentManager.Instance.Log, passing true for errors and false for info
 * messages.
 */
using VideoOS.Platform;

namespace VideoOS.Plugins.WebHooks.Background
{
    internal sealed class EnvironmentManagerLog : ILog
    {
        public void LogError(string logHeader, string errorMessage)
        {
            EnvironmentManager.Instance.Log(true, logHeader, errorMessage);
        }

        public void LogInfo(string logHeader, string errorMessage)
        {
            EnvironmentManager.Instance.Log(false, logHeader, errorMessage);
        }
    }
}
