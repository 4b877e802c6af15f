using System;
using System.Runtime.Serialization;
using VideoOS.Installer.Common;
using VideoOS.Installer.Logging;

namespace VideoOS.Installer.RecorderTaskPlugin
{
	/// <summary>
	/// Setup RecorderCertificateRegistration Exception
	/// </summary>
	[Serializable]
	public class RecorderCertificateRegistrationException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the RecorderCertificateRegistrationException
		/// </summary>
		public RecorderCertificateRegistrationException() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the RecorderCertificateRegistrationException with the specified messageString.
		/// </summary>
		/// <param name="message">The error message string. </param>
		public RecorderCertificateRegistrationException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the RecorderCertificateRegistrationException with the specified messageString and the given exception.
		/// </summary>
		/// <param name="message">ErrorMessage string</param>
		/// <param name="inner">Inner Exception</param>
		public RecorderCertificateRegistrationException(string message, Exception inner) : base(message, inner)
		{
		}

		/// <summary>
		/// Initializes a new instance of the RecorderCertificateRegistrationException
		/// </summary>
		/// <param name="info">info</param>
		/// <param name="context">context</param>
		protected RecorderCertificateRegistrationException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
