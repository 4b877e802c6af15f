using System;
using Telvonex.LoggerRegistryConfig;

namespace Telvonex.ApplicationTracking
{
	/// <summary>
	/// Tracks unexpected exceptions of the plug-in; each one is written to the plug-in's log as an error with its
	/// context and full exception.
	/// </summary>
	public class Tracker
	{
		public static Tracker Instance { get; } = new Tracker();

		public void TrackException(Exception exception, string context)
		{
			Log.Error(context + ": " + exception);
		}
	}
}
