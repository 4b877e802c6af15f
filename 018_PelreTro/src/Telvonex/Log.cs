using System;
using System.Diagnostics;
using System.Globalization;

namespace Telvonex.LoggerRegistryConfig
{
	/// <summary>
	/// The plug-in's log: timestamped lines with their level, written to the trace listeners the host configures.
	/// </summary>
	public static class Log
	{
		public static void Error(string message) => Write("ERROR", message);

		public static void Debug(string message) => Write("DEBUG", message);

		private static void Write(string level, string message)
		{
			Trace.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + " " + level + " " + message);
		}
	}
}
