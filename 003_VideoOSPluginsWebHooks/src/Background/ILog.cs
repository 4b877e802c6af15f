/*
 * Writes error and info messages, each under a header.
 */
namespace VideoOS.Plugins.WebHooks.Background
{
	interface ILog
	{
		void LogError(string logHeader, string errorMessage);
		void LogInfo(string logHeader, string errorMessage);
	}
}
