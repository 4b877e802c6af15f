using System;
using System.Runtime.Serialization;

namespace VideoOS.Installer.RecorderTaskPlugin
{
	/// <summary>
	/// RecorderConfigFileUpdater Exception
	/// </summary>
	[Serializable]
	public class RecorderConfigFileUpdaterFailException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the RecorderConfigFileUpdaterFailException
		/// </summary>
		public RecorderConfigFileUpdaterFailException() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the RecorderConfigFileUpdaterFailException with the specified messageString.
		/// </summary>
		/// <param name="message">The error message string. </param>
		public RecorderConfigFileUpdaterFailException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the RecorderConfigFileUpdaterFailException with the specified messageString and the given exception.
		/// </summary>
		/// <param name="message">ErrorMessage string</param>
		/// <param name="inner">Inner Exception</param>
		public RecorderConfigFileUpdaterFailException(string message, Exception inner) : base(message, inner)
		{
		}

		/// <summary>
		/// Initializes a new instance of the RecorderConfigFileUpdaterFailException
		/// </summary>
		/// <param name="info">info</param>
		/// <param name="context">context</param>
		protected RecorderConfigFileUpdaterFailException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
