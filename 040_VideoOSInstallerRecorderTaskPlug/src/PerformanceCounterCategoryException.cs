using System;
using System.Runtime.Serialization;
using VideoOS.Installer.Common;
using VideoOS.Installer.Logging;

namespace VideoOS.Installer.RecorderTaskPlugin
{
	/// <summary>
	/// Setup PerformanceCounter Exception
	/// </summary>
	[Serializable]
	public class PerformanceCounterCategoryException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the PerformanceCounterCategoryException
		/// </summary>
		public PerformanceCounterCategoryException() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the PerformanceCounterCategoryException with the specified messageString.
		/// </summary>
		/// <param name="message">The error message string. </param>
		public PerformanceCounterCategoryException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the PerformanceCounterCategoryException with the specified messageString and the given exception.
		/// </summary>
		/// <param name="message">ErrorMessage string</param>
		/// <param name="inner">Inner Exception</param>
		public PerformanceCounterCategoryException(string message, Exception inner) : base(message, inner)
		{
		}

		/// <summary>
		/// Initializes a new instance of the PerformanceCounterCategoryException
		/// </summary>
		/// <param name="info">info</param>
		/// <param name="context">context</param>
		protected PerformanceCounterCategoryException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
