/*
 * Sends a message to the matching method of an optional logger, dropping it when the logger is
 * null or its configured level is above the message's level.
 */
namespace VideoOS.MediaMerger.MergeTool
{
	/// <summary>
	/// Logger
	/// </summary>
	internal static class Logger
	{
		/// <summary>
		/// Wraps the calls to the logger instance
		/// </summary>
		internal static void Log(ILogger logger, LogLevel logLevel, string entry, params object[] args)
		{
			if (logger == null) return;
			if (logger.LogLevel > logLevel) return;
			switch (logLevel)
			{
				case LogLevel.Error:
					logger.LogError(entry, args);
					break;
				case LogLevel.Warning:
					logger.LogWarning(entry, args);
					break;
				case LogLevel.Information:
					logger.LogInformation(entry, args);
					break;
				case LogLevel.Debug:
					logger.LogDebug(entry, args);
					break;
				// Any level without a case here is dropped without notice.
				default:
					break;
			}
		}
	}
}
