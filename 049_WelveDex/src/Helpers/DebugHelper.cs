using System;
using System.Diagnostics;
using System.IO;
using WelveDex;
using Teigha.Core;

namespace WelveDex.Helpers
{
	/// <summary>
	/// Helper class providing methods useful for debugging purposes.
	/// </summary>
	public static class DebugHelper
	{
		/// <summary>
		/// One stopwatch shared by all Watch methods; Stop does not clear it, so Start after Stop
		/// keeps adding time until WatchReset.
		/// </summary>
		private static readonly Stopwatch StopWatch = new Stopwatch();

		/// <summary>
		/// Starts the stopwatch.
		/// </summary>
		public static void WatchStart()
		{
			StopWatch.Start();
		}

		/// <summary>
		/// Stops the stopwatch.
		/// </summary>
		public static void WatchStop()
		{
			StopWatch.Stop();
		}

		/// <summary>
		/// Resets the timer.
		/// </summary>
		public static void WatchReset()
		{
			StopWatch.Reset();
		}

		/// <summary>
		/// Gets the elapsed measured time.
		/// </summary>
		/// <returns></returns>
		public static TimeSpan WatchGetTime()
		{
			return StopWatch.Elapsed;
		}

		/// <summary>
		/// Stops the stopwatch and returns the measured time.
		/// </summary>
		/// <returns></returns>
		public static TimeSpan WatchStopAndGetTime()
		{
			StopWatch.Stop();
			return StopWatch.Elapsed;
		}

		/// <summary>
		/// Prints the measured time to the console.
		/// </summary>
		public static void WatchPrintTime()
		{
			Console.WriteLine(StopWatch.Elapsed.ToString());
		}

		/// <summary>
		/// Stops the stopwatch and prints the measured time to the console.
		/// </summary>
		public static void WatchStopAndPrintTime()
		{
			StopWatch.Stop();
			Console.WriteLine(StopWatch.Elapsed.ToString());
		}

		/// <summary>
		/// Convenience method to do quick debugging statements. 
		/// </summary>
		/// <param name="result"></param>
		public static void ValidateResult(OdResult result)
		{
			// Only non-eOk results are reported, and only to the console; nothing is thrown.
			if (result == OdResult.eOk)
			{
				return;
			}
			// Frame 1 is the caller of ValidateResult, so the report names that call site; without
			// debug symbols the file name is null and the line is 0.
			var stackFrame = new StackFrame(1, true);
			var method = stackFrame.GetMethod();
			var methodName = method != null ? method.Name : string.Empty;
			var file = stackFrame.GetFileName();
			var fileName = Path.GetFileName(file);
			var lineNumber = stackFrame.GetFileLineNumber();
			var errorString = string.Format(Resources.DebugHelper_ValidateResult_Error__0___file___1___line___2___method___3__, result, fileName, lineNumber, methodName);
			Console.WriteLine(errorString);
		}

		/// <summary>
		/// Profiles a codeblock and optionally reports the time it took took if it exceeds the threshold.
		/// </summary>
		/// <typeparam name="T">The type return by the function.</typeparam>
		/// <param name="codeBlock">The code block being profiled.</param>
		/// <param name="threshold">Optional time threshold.</param>
		/// <param name="description">Optional description.</param>
		/// <returns></returns>
		public static T Profile<T>(Func<T> codeBlock, string description = "", double threshold = 0)
		{
			var stopwatch = new Stopwatch();
			stopwatch.Start();
			// If the code block throws, no time is printed and the exception propagates to the
			// caller.
			var result = codeBlock();
			stopwatch.Stop();
			var time = stopwatch.Elapsed;
			var seconds = time.TotalSeconds;
			// Threshold is in seconds and the test is strict: with the default of 0 almost every
			// run prints, while 0.5 hides a 0.4 s run.
			if (seconds > threshold)
				Console.WriteLine(description + @" took " + seconds + @" second(s).");
			return result;
		}

		/// <summary>
		/// Profiles a codeblock and optionally reports the time it took took if it exceeds the threshold.
		/// </summary>
		/// <param name="codeBlock">The code block being profiled.</param>
		/// <param name="threshold">Optional time threshold.</param>
		/// <param name="description">Optional description.</param>
		/// <returns></returns>
		public static void Profile(Action codeBlock, string description = "", double threshold = 0)
		{
			var stopwatch = new Stopwatch();
			stopwatch.Start();
			codeBlock();
			stopwatch.Stop();
			var time = stopwatch.Elapsed;
			var seconds = time.TotalSeconds;
			if (seconds > threshold)
				Console.WriteLine(description + @" took " + seconds + @" second(s).");
		}

		/// <summary>
		/// Dumps the axes for debugging purpses.
		/// </summary>
		/// <param name="view"></param>
		public static void DumpViewAxes(OdGsView view)
		{
			// Z points from target to camera and X is Y cross Z; Y is printed as returned, so X is
			// unit length only if the up vector is unit and perpendicular to Z.
			var vecZ = (view.position() - view.target()).normal();
			var vecY = view.upVector();
			var vecX = vecY.crossProduct(vecZ);
			Console.WriteLine(@"Camera axis X: {0}, {1}, {2}", vecX.x, vecX.y, vecX.z);
			Console.WriteLine(@"Camera axis Y: {0}, {1}, {2}", vecY.x, vecY.y, vecY.z);
			Console.WriteLine(@"Camera axis Z: {0}, {1}, {2}", vecZ.x, vecZ.y, vecZ.z);
		}
	}
}
