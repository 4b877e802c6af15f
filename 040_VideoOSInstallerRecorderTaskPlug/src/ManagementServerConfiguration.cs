/*
 * Registers this machine's recording server, and can add an account to the Administrators role, on
 * a Management Server during installation, working from the install parameter dictionary. Each
 * public entry point returns early when the global CONNECTEDTOSERVER flag is present and false.
 * Otherwise it gets a token with the process's Windows credentials from the identity provider at
 * IDPADDRESS and opens a VMO connection to the host and port of MANAGEMENTSERVERURI. It then hands
 * a VmoWrapper to the matching ThroughVMO method. Recorder registration reads RecorderConfig.xml
 * for the host and ports, then creates one recorder per requested instance. Failures surface as
 * ManagementServerConfigurationException, often wrapped more than once.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.ActiveDirectory;
using System.Xml;
using VideoOS.Common.Integration.Security;
using VideoOS.IdentityServer.Common;
using VideoOS.IdentityServer.Common.Handlers;
using VideoOS.Installer.Common;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using VideoOS.Management.VmoClient;
using VideoOS.Management.VmoClient.Configuration;
using VideoOS.Utilities.Network;
using IVmoClientServerConnection = VideoOS.Management.VmoClient.IServerConnection;
using VmoClientServerConnection = VideoOS.Management.VmoClient.ServerConnection;

namespace VideoOS.Installer.RecorderTaskPlugin
{
	/// <summary>
	/// ConfigurationAPI
	/// </summary>
	public static class ManagementServerConfiguration
	{
		/// <summary>
		/// Works only through IVmoWrapper, so it does not open a connection itself. It reads the
		/// ACCOUNTNAME and MANAGEMENTSERVERURI keys, and a missing key throws inside the outer try,
		/// so it reaches the caller wrapped.
		/// </summary>
		public static void AddUserToAdminRoleThroughVMO(IVmoWrapper server, Dictionary<string, string> installParameters)
		{
			if (installParameters == null)
				throw new ArgumentNullException("installParameters");
			if (server == null)
				throw new ArgumentNullException("server");

			LogManager.Write("AddUserToAdminRoleThroughVMO(): Starting AddUserToAdminRoleThroughVMO");

			try
			{
				string accountName;
				accountName = installParameters["ACCOUNTNAME"];
				LogManager.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "AddUserToAdminRoleThroughVMO(): Adding user '{0}' to 'Administrators' role on Management Server '{1}'", accountName, installParameters["MANAGEMENTSERVERURI"]));

				// Determine Role
				Role theRole = server.GetAdministratorRole();
				// This throw happens inside the outer try, so the caller gets a "Failed" exception
				// whose inner exception carries this message.
				if (theRole == null)
					throw new ManagementServerConfigurationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "AddUserToAdminRoleThroughVMO(): Failed, Role 'Administrators' does not exist"));

				try
				{
					// On a workgroup machine any domain prefix is dropped before the account is
					// added. If the domain check itself throws, the inner catch wraps that error.
					string accountNameToUse = GetAccountNameToUse(accountName);
					LogManager.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "AddUserToAdminRoleThroughVMO(): Account name to add: '{0}'", accountNameToUse));
					server.AddUserToAdminRole(theRole, accountNameToUse);
				}
				catch (AddMemberAlreadyMemberException)
				{
					LogManager.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "AddUserToAdminRoleThroughVMO(): User already added to '{0}' role", theRole.Name));
					// An account that is already a member counts as success, but returning here
					// skips the final "Done" log line.
					return;
				}
				catch (Exception ex)
				{
					// The outer catch wraps this again, so the original error sits two levels
					// down.
					throw new ManagementServerConfigurationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "AddUserToAdminRoleThroughVMO(): Error adding user '{0}'", accountName), ex);
				}
			}
			catch (Exception ex)
			{
				throw new ManagementServerConfigurationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "AddUserToAdminRoleThroughVMO(): Failed"), ex);
			}

			LogManager.Write("AddUserToAdminRoleThroughVMO(): Done! ");
		}
		
		public static void AddUserToAdminRole(Dictionary<string, string> installParameters)
		{
			if (installParameters == null)
				throw new ArgumentNullException("installParameters");

			LogManager.Write("AddUserToAdminRole(): Starting AddUserToAdminRole");

			// Only an explicit false value skips the work; when the flag is absent the method goes
			// on and connects.
			if (GlobalData.HasParameter("CONNECTEDTOSERVER") && (GlobalData.GetValueAsBoolean("CONNECTEDTOSERVER") == false))
			{
				LogManager.Write("AddUserToAdminRole(): Not connected to Server, nothing to do.");
				return;
			}

			// The Uri constructor throws on a missing or malformed value, and this happens outside
			// the try, so that error is not wrapped.
			Uri uri = new Uri(installParameters["MANAGEMENTSERVERURI"]);
			Uri idpUri = new Uri(installParameters["IDPADDRESS"]);
			// SSL follows the URI scheme, and the port is copied from the URI below. For example,
			// https with port 8443 connects with SSL on 8443, and http with no port gives port 80.
			bool useSsl = uri.Scheme == Uri.UriSchemeHttps;
			Uri issuerUri = idpUri;
			try
			{
				// The using blocks dispose in reverse order: client, connection, token cache, then
				// handler. This keeps the token source alive for as long as the connection uses
				// it.
				using (IdentityServerWindowsTokenHandler Handler = new IdentityServerWindowsTokenHandler(System.Net.CredentialCache.DefaultCredentials, new IdentityServerClientSettings(issuerUri, "GrantValidatorClient", "windows_credentials")))
				using (IdentityServerToken.SimpleTokenCache tokenCache = new IdentityServerToken.SimpleTokenCache(Handler))
				using (var serverConnection = new VmoClientServerConnection(uri.Host, useSsl, tokenCache))
				{
					serverConnection.ServerPort = uri.Port;
					LogManager.Write(string.Format(
						System.Globalization.CultureInfo.InvariantCulture,
						"AddUserToAdminRole(): Creating VMO client to Management Server '{0}'",
						uri.AbsoluteUri));

					using (VmoClient client = new VmoClient(serverConnection))
					{
						// Errors from the VMO step already come as
						// ManagementServerConfigurationException and are wrapped once more below.
						AddUserToAdminRoleThroughVMO(new VmoWrapper(client), installParameters);
					}
				}
			}
			catch (Exception ex)
			{
				throw new ManagementServerConfigurationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "AddUserToAdminRole(): Connect to Management Server failed"), ex);
			}

			LogManager.Write("AddUserToAdminRole(): Finished AddUserToAdminRole");
		}

		private static string GetAccountNameToUse(string accountName)
		{
			if (IsWorkgroupMember())
			{
				var accountNames = accountName.Split('\\');
				accountName = accountNames[accountNames.Length - 1];
			}
			return accountName;
		}
		
		/// <summary>
		/// Domain.GetComputerDomain throws ActiveDirectoryObjectNotFoundException when the computer
		/// is not domain-joined, and that case means workgroup. Any other failure is logged and
		/// rethrown rather than guessed.
		/// </summary>
		private static bool IsWorkgroupMember()
		{
			bool workgroup = false;
			try
			{
				Domain.GetComputerDomain();
			}
			catch (ActiveDirectoryObjectNotFoundException)
			{
				workgroup = true;
			}
			catch (Exception)
			{
				LogManager.Write("IsWorkgroupMember(): Could not determine if workstation is in a workgroup or domain.", System.Diagnostics.TraceEventType.Warning);
				LogManager.Write("IsWorkgroupMember(): This could be because you are logged in with a local windows user on a workstation connected to a domain, or the trust relationship between this workstation and the primary domain failed", System.Diagnostics.TraceEventType.Warning);
				LogManager.Write("IsWorkgroupMember(): Both of the above cases are not supported", System.Diagnostics.TraceEventType.Warning);
				throw;
			}

			return workgroup;
		}

		/// <summary>
		/// Uses the same connection setup as AddUserToAdminRole but runs recorder registration,
		/// with IPHelperWrapper supplying the DNS host name fallback.
		/// </summary>
		public static void AddRecorderToManagementServer(Dictionary<string, string> installParameters)
		{
			if (installParameters == null)
				throw new ArgumentNullException("installParameters");

			LogManager.Write("AddRecorderToManagementServer(): Starting AddRecorderToManagementServer");

			if (GlobalData.HasParameter("CONNECTEDTOSERVER") && (GlobalData.GetValueAsBoolean("CONNECTEDTOSERVER") == false))
			{
				LogManager.Write("AddRecorderToManagementServer(): Not connected to Server, nothing to do.");
				return;
			}

			Uri uri = new Uri(installParameters["MANAGEMENTSERVERURI"]);
			Uri idpUri = new Uri(installParameters["IDPADDRESS"]);
			bool useSsl = uri.Scheme == Uri.UriSchemeHttps;
			Uri issuerUri = idpUri;
			try
			{
				using (IdentityServerWindowsTokenHandler Handler = new IdentityServerWindowsTokenHandler(System.Net.CredentialCache.DefaultCredentials, new IdentityServerClientSettings(issuerUri, "GrantValidatorClient", "windows_credentials")))
				using (IdentityServerToken.SimpleTokenCache tokenCache = new IdentityServerToken.SimpleTokenCache(Handler))
				using (var serverConnection = new VmoClientServerConnection(uri.Host, useSsl, tokenCache))
				{
					serverConnection.ServerPort = uri.Port;
					LogManager.Write(string.Format(
										System.Globalization.CultureInfo.InvariantCulture,
										"AddRecorderToManagementServer(): Creating VMO client to Management Server '{0}'",
										uri.AbsoluteUri));

					using (VmoClient client = new VmoClient(serverConnection))
					{
						AddRecorderToManagementServerThroughVMO(new VmoWrapper(client), new IPHelperWrapper(), installParameters);
					}
				}
			}
			catch (Exception ex)
			{
				throw new ManagementServerConfigurationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "AddRecorderToManagementServer(): Connect to Management Server failed"), ex);
			}

			LogManager.Write("AddRecorderToManagementServer(): Stopping AddRecorderToManagementServer");
		}

		/// <summary>
		/// AddRecorderToManagementServerThroughVMO
		/// </summary>
		internal static void AddRecorderToManagementServerThroughVMO(IVmoWrapper srv, IIPHelperWrapper IPHelper, Dictionary<string, string> installParameters)
		{
			// A bad number or GUID throws here without wrapping at this level. An instance count
			// of zero or less means the loop below creates nothing.
			int instances = int.Parse(installParameters["NUMBEROFINSTANCES"], System.Globalization.CultureInfo.InvariantCulture);
			Guid RecorderId = Guid.Parse(installParameters["RECORDERGUID"]);

			bool exists = false;
			LogManager.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "AddRecorderToManagementServer(): Looking up recording server with id {0}", RecorderId.ToString()));
			try
			{
				// Only the base GUID is checked. If it exists, no instance is created, including
				// the extra ones.
				exists = srv.RecorderExists(RecorderId);
			}
			catch (Exception ex)
			{
				throw new ManagementServerConfigurationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "AddRecorderToManagementServer(): Looking up recording server failed"), ex);
			}

			if (!exists)
			{
				// The config is read outside the try below, so a missing file or node throws
				// unwrapped from here. The caller still wraps it.
				XmlDocument doc = GetRecorderConfig();
				int port = RecorderWebServicePort(doc);
				int failoverPort = FailoverServerPort(doc);
				string hostName = RecorderWebServiceHostName(doc, IPHelper);

				try
				{
					// Every instance is registered with the same host name and web service URI;
					// only the id, name and failover port differ.
					string uri = WebServerUri(hostName, port).AbsoluteUri;

					string recorderName = installParameters["RECORDERNAME"];
					string baseRecorderName = recorderName;
					LogManager.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "AddRecorderToManagementServer(): Creating recorder '{0}' with id '{1}' and address '{2}'", recorderName, RecorderId, uri));

					// The two factors turn retention days into minutes. For example,
					// STORAGERETENTIONTIME "7" gives 7 * 24 * 60 = 10080 minutes.
					int timeBase = 24;	//hours in a day
					int RetentionFactor = 60;	//minutes in an hour

					// For base name "Rec" and 3 instances this creates "Rec" with the base GUID
					// and failover port P, "Rec(1)" with GUID+1 and P+1, and "Rec(2)" with GUID+2
					// and P+2.
					for (int instanceIncrement = 0; instanceIncrement < instances; ++instanceIncrement)
					{
						if (instanceIncrement > 0)
						{
							recorderName = baseRecorderName + "(" + instanceIncrement.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")";
						}
						// If one creation throws, recorders made in earlier iterations stay
						// registered and the rest are not attempted.
						srv.CreateRecorder(
						IncrementGuid(RecorderId, (uint)instanceIncrement),
						recorderName,
						hostName,
						uri,
						new RecordingServerCreateOptions()
						{
							DefaultStoragePath = installParameters["MEDIADBPATH"],
							DefaultStorageRetainMinutes = int.Parse(installParameters["STORAGERETENTIONTIME"], System.Globalization.CultureInfo.InvariantCulture) * timeBase * RetentionFactor,
							
							DefaultFailoverUdpPort = failoverPort + instanceIncrement
						});
					}
				}
				catch (Exception ex)
				{
					throw new ManagementServerConfigurationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "AddRecorderToManagementServer(): Creating recording server failed"), ex);
				}
			}
			else
			{
				LogManager.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "AddRecorderToManagementServer(): Recorder with id '{0}' already exists", RecorderId));
			}
		}

		/// <summary>
		/// IncrementGuid: Based on https://codereview.stackexchange.com/a/109325/91464
		/// </summary>
		/// <param name="guid">guid to increment</param>
		/// <param name="value">amount to increment by</param>
		/// <returns> guid => guid + value</returns>
		private static Guid IncrementGuid(Guid guid, uint value)
		{
			//Big endian(left to right)
			byte[] guidBytes = guid.ToByteArray();
			// Reorders the first three fields so the array follows the GUID's text order, which
			// makes byte 15 the least significant.
			ReorderGuidBytes(guidBytes);

			//Note that GUIDs are 128 bits
			ulong ulongValue = value;

			//Read from right to left
			for (int i = 15; i >= 0 && ulongValue > 0; ulongValue >>= 8, i--)
			{
				// Adds the byte to the running value, keeps the low 8 bits, and the shift carries
				// the rest leftward. For example, byte 0xFF plus 1 gives 0x100, so 0x00 is stored
				// and 1 carries into byte 14. Any carry past byte 0 is dropped.
				ulongValue += guidBytes[i];
				guidBytes[i] = (byte)ulongValue;
			}

			// Reversing again restores the layout that the Guid(byte[]) constructor expects.
			ReorderGuidBytes(guidBytes);
			return new Guid(guidBytes);
		}

		/// <summary>
		/// Works in place and is its own inverse, so calling it twice leaves the array unchanged.
		/// It does nothing on big-endian platforms.
		/// </summary>
		private static void ReorderGuidBytes(byte[] bytes)
		{
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(bytes, 0, 4);
				Array.Reverse(bytes, 4, 2);
				Array.Reverse(bytes, 6, 2);
			}
		}

		private static XmlDocument GetRecorderConfig()
		{
			//const
			string RecorderConfigFileName = "RecorderConfig.xml";

			// The folder comes from the OEM recorder resources, and XmlDocument.Load throws if the
			// file is absent.
			string path = System.IO.Path.Combine(VideoOS.Common.Integration.OemResources.Instance.Recorder.CommonApplicationDataFolder, RecorderConfigFileName);

			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			return doc;
		}

		private static Uri WebServerUri(string hostName, int port)
		{
			return VideoOS.Common.Integration.Communication.UriHandler.CreateHttpUri(hostName, port);
		}

		private static int RecorderWebServicePort(XmlDocument document)
		{
			// SelectSingleNode returns null when the element is missing, so reading InnerXml then
			// throws.
			return VideoOS.Common.Integration.Communication.UriHandler.ConvertStringToPort(document.SelectSingleNode("/recorderconfig/webserver/port").InnerXml);
		}

		private static int FailoverServerPort(XmlDocument document)
		{
			// Parsed with int.Parse in the invariant culture, unlike the web server port, which
			// goes through UriHandler.ConvertStringToPort.
			return int.Parse(document.SelectSingleNode("/recorderconfig/failoverserver/port").InnerXml, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// RecorderHostNameFromConfig
		/// </summary>
		/// <returns>host name string or empty string</returns>
		private static string RecorderHostNameFromConfig(XmlDocument document)
		{
			// An empty host element yields an empty string, which makes the caller fall back to
			// the DNS name.
			return document.SelectSingleNode("/recorderconfig/webserver/host").InnerXml;
		}

		/// <summary>
		/// Get external HostName from configuration or IP Address
		/// </summary>
		/// <returns>string</returns>
		private static string RecorderWebServiceHostName(XmlDocument document, IIPHelperWrapper IPHelper)
		{
			// The configured host wins; otherwise the DNS host name is used, and "localhost" stays
			// only if that lookup throws.
			string host = RecorderHostNameFromConfig(document);
			string serviceAddr = "localhost";
			if (host != null && host.Length > 0)
			{
				serviceAddr = host;
			}
			else
			{
				try
				{
					// If no host name found in config then use the DNS host name instead
					serviceAddr = IPHelper.GetHostName();
				}

				//do not throw an error since this just needs to be the best guess
				catch (OutOfMemoryException)
				{
					// OutOfMemoryException is rethrown; every other lookup error is swallowed,
					// leaving the "localhost" default.
					throw;
				}
				catch
				{
				}
			}
			return serviceAddr;
		}
	}
}
