/*
 * Declares combinable log file kinds and three log message severities.
 */
using System;

namespace TorteLor.Utils
{
	/// <summary>
	/// Distinct bits let kinds combine: Global | Custom equals 5.
	/// </summary>
	[Flags]
	public enum LogFileTypeEnum
	{
		Global = 1,
		Application = 2,
		Custom = 4,
	}

	public enum LogMessageTypeEnum
	{
		Information,
		Warning,
		Error,
	}
}
