/*
 * Exception type that ManagementServerConfiguration throws for failed role, lookup, creation and
 * connection steps, usually wrapping the underlying error as the inner exception; the protected
 * constructor supports the Serializable attribute.
 */
using System;
using System.Runtime.Serialization;
using VideoOS.Installer.Common;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using VideoOS.Management.VmoClient;

namespace VideoOS.Installer.RecorderTaskPlugin
{
	[Serializable]
	public class ManagementServerConfigurationException : Exception
	{
		public ManagementServerConfigurationException()
		{
		}

		public ManagementServerConfigurationException(string message) : base(message)
		{
		}

		public ManagementServerConfigurationException(string message, Exception innerException) : base(message, innerException)
		{
		}

		protected ManagementServerConfigurationException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
