/*
 * Supports Event Server installation. It reads values stored under a fixed key in the 32-bit view
 * of the local machine registry, and uses them to unregister the service from the status server.
 * It also checks the silent install parameters for an Enterprise base system.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using Microsoft.Win32;
using VideoOS.EventServer.Cryptography;
using VideoOS.Installer.Configuration.ESConfigApp;
using VideoOS.Installer.Logging;
using VideoOS.Installer.ServerConfigurator;
using VideoOS.ServiceHost.Common;
using VideoOS.ServiceHost.EventServer;
using VideoOS.ServiceHost.EventServer.Configuration;
using VideoOS.Utilities.Validation;

namespace EventServerTaskPlugin
{
	/// <summary>
	/// Holds everything related to the initial configuration of Event server
	/// </summary>
	public static class EventServerConfigurator
	{
		private const string REGKEY = @"SOFTWARE\Calbevia\XProtect Event Server";

		/// <summary>
		/// Reads through the 32-bit registry view, so a 64-bit process reads the same place a
		/// 32-bit one would. If the value is missing, GetValue yields null and the result is null.
		/// </summary>
		internal static string GetHKLMRegistry32Value(string name)
		{
			string result = string.Empty;

			using (RegistryKey localMachineRoot = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
			{
				RegistryKey targetKey = localMachineRoot.CreateSubKey(REGKEY);
				result = (string)targetKey.GetValue(name);
			}
			return result;
		}

		/// <summary>
		/// Unregisters the Event Server service from the status server
		/// </summary>
		/// <param name="certificateRepository">Certificate repository</param>
		public static void UnregisterEventServerService(ICertificateRepository certificateRepository)
		{
			LogManager.Write("UnregisterEventServerService(), Starting...");

			// The check sits outside the try block, so anything it raises reaches the caller
			// instead of being logged.
			certificateRepository.NullCheck(nameof(certificateRepository));

			try
			{
				string instance = GetHKLMRegistry32Value("ServiceInstance");
				string statusServerAddress = GetHKLMRegistry32Value("StatusServerAddress");
				string statusServerPort = GetHKLMRegistry32Value("StatusServerPort");

				// Without a parseable GUID instance no call is made, and the final "OK!" line is
				// still logged.
				if (Guid.TryParse(instance, out Guid instanceGuid))
				{
					string protocol = certificateRepository.HasCertificate ? Uri.UriSchemeHttps : Uri.UriSchemeHttp;
					string url = protocol + "://" + statusServerAddress + ":" + statusServerPort + "/serverAPI/ServiceRegistrationService.asmx";
					LogManager.Write(string.Format(CultureInfo.InvariantCulture, "UnregisterEventServerService(), trying to unregister service with instance No {0} from {1}", instanceGuid.ToString(), url));

					using (ServiceRegistrationService s = new ServiceRegistrationService())
					{
						s.Url = url;
						// The call authenticates as the account running the installer.
						s.Credentials = CredentialCache.DefaultCredentials;
						s.UnregisterService(instanceGuid);
					}
				}
				else
				{
					LogManager.Write("UnregisterEventServerService(), Error reading service instance from registry, either this is a first time installation, or the data is corrupt.");
				}
				LogManager.Write("UnRegisterEventServer(), OK!");
			}
			catch (Exception ex)
			{
				// Every exception in the block ends here and is only logged, so a failed
				// unregistration does not stop the installation.
				LogManager.Write(string.Format(CultureInfo.InvariantCulture, "UnregisterEventServerService(), Service unregistration failed with error message: {0}", ex.Message));
			}
		}

		/// <summary>
		/// Check if enterprise installation based upon silent install parameters
		/// </summary>
		/// <param name="serverParameters">Silent install parameters</param>
		/// <returns>True if this is installation of Event Server on Enterprise system</returns>
		public static bool IsEnterprise(Dictionary<string, string> serverParameters)
		{
			if (serverParameters == null)
				throw new ArgumentNullException(nameof(serverParameters));

			// A missing BASESYSTEM key gives false. A value of "Enterprise" in any casing gives
			// true.
			bool result = serverParameters.ContainsKey("BASESYSTEM") &&
				serverParameters["BASESYSTEM"].Equals("Enterprise", StringComparison.OrdinalIgnoreCase);

			return result;
		}
	}
}
