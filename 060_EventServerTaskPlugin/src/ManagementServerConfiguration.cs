/*
 * Registers a service account as a member of the Administrator role on a Management Server.
 * AddUserToAdminRole reads the server URI and account from the parameter dictionary, connects
 * through a VmoClient, and adds the account to the first role of type Administrator. Before
 * adding, it decides whether the server is another machine, using loopback names, the machine name
 * and DNS. If so, GetPublicAccountName rewrites the account into a name that server can resolve.
 * Every failure reaches the caller as EventServerConfigurationException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using VideoOS.Installer.Logging;
using VideoOS.Management.Common;
using VideoOS.Management.VmoClient;
using System.DirectoryServices.AccountManagement;
using System.Security.Principal;
using System.Net;

namespace EventServerTaskPlugin
{
	public class ManagementServerConfiguration : IManagementConfiguration
	{
		/// <summary>
		/// Generic text for the caller; the specific cause is written to the log.
		/// </summary>
		private const string AddUserFailedErrorMessage = "An error occurred while registering the account on the Management Server." +
		                                                 "Please refer to the log to get more information on the error.";

		private const string ManagementServerConnectFaildErrorMessage = "Unable to establish a connection to the Management Server while registering the account. " +
		                                                                "Please refer to the log to get more information on the error.";

		/// <summary>
		/// The missing-parameter exceptions are thrown inside the outer try, so the caller gets
		/// them as EventServerConfigurationException with AddUserFailedErrorMessage.
		/// </summary>
		public void AddUserToAdminRole(Dictionary<string, string> installParameters)
		{
			try
			{
				if (installParameters == null)
				{
					throw new ArgumentNullException("installParameters");
				}

				if (!installParameters.ContainsKey("SERVICEREGISTRATIONSERVICEURI"))
				{
					throw new ArgumentNullException("installParameters", "Missing SERVICEREGISTRATIONSERVICEURI parameter");
				}

				if (!installParameters.ContainsKey("SERVICEACCOUNT"))
				{
					throw new ArgumentNullException("installParameters", "Missing SERVICEACCOUNT parameter");
				}

				LogManager.Write("AddUserToAdminRole(), Starting...");

				var serviceRegistrationServiceUri = installParameters["SERVICEREGISTRATIONSERVICEURI"];
				Uri uri = null;
				// Only the host and port of this URI are used to reach the Management Server; with
				// no explicit port, Uri.Port gives the scheme's default, such as 80 for http.
				Uri.TryCreate(serviceRegistrationServiceUri, UriKind.Absolute, out uri);
				var hostname = uri.Host;

				var accountName = installParameters["SERVICEACCOUNT"];

				using (var serverConnection = new ServerConnection(hostname))
				{
					serverConnection.ServerPort = uri.Port;
					LogManager.Write(
						string.Format(
							CultureInfo.InvariantCulture,
							"AddUserToAdminRole(), Adding user '{0}' to Adminstrative role on Management Server '{1}' using port '{2}'",
							accountName,
							hostname,
							serverConnection.ServerPort));

					using (var vmoClient = new VmoClient(serverConnection))
					{
						try
						{
							vmoClient.ServerConnection.Connect();
						}
						catch (Exception ex)
						{
							LogManager.Write(
								string.Format(
									CultureInfo.InvariantCulture,
									"AddUserToAdminRole(), Connect to Management Server failed with message: {0}",
									ex.Message));

							// The outer catch takes this exception and throws a new one, so the
							// caller sees AddUserFailedErrorMessage, not the connection message.
							throw new EventServerConfigurationException(ManagementServerConnectFaildErrorMessage);
						}

						Role adminstratativeRole = null;
						// The role is picked by its type, whatever its name.
						foreach (Role role in vmoClient.ManagementServer.SecuritySection.Roles)
						{
							if (role.RoleType == RoleType.Administrator)
							{
								adminstratativeRole = role;
								break;
							}
						}

						if (adminstratativeRole == null)
						{
							LogManager.Write("AddUserToAdminRole(), No Adminstrative role exists");
							throw new EventServerConfigurationException(AddUserFailedErrorMessage);
						}

						try
						{
							// A remote server means a dual-server setup, where a local account
							// name must be translated first.
							var isDualServerSetup = !IsServerLocal(hostname);

							LogManager.Write(string.Format("AddUserToAdminRole(), Dual server setup: {0}", isDualServerSetup));

							var publicAccountName = GetPublicAccountName(hostname, accountName, isDualServerSetup);
							LogManager.Write(string.Format("AddUserToAdminRole(), Account name was translated to public account name: '{0}'", publicAccountName));

							adminstratativeRole.AddMember(publicAccountName);
						}
						catch (AddMemberAlreadyMemberException)
						{
							// Existing membership counts as success: the method logs it and goes
							// on to disconnect.
							LogManager.Write(string.Format(CultureInfo.InvariantCulture, "AddUserToAdminRole(), User already added to '{0}' role", adminstratativeRole.Name));
						}
						catch (Exception ex)
						{
							LogManager.Write(
								string.Format(
									CultureInfo.InvariantCulture,
									"AddUserToAdminRole(), Error adding user '{0}', exception: {1}",
									accountName,
									ex.Message));

							throw new EventServerConfigurationException(AddUserFailedErrorMessage);
						}

						LogManager.Write("AddUserToAdminRole(), OK!");

						// A failed disconnect is only logged, because the account is already
						// added.
						try
						{
							vmoClient.ServerConnection.Disconnect();
						}
						catch (Exception ex)
						{
							LogManager.Write($"AddUserToAdminRole(), Failed to disconnect: {ex.Message}");
						}
					}
				}
			}
			catch (Exception exception)
			{
				LogManager.Write(string.Format(CultureInfo.InvariantCulture, "AddUserToAdminRole(), Failed with message: {0}", exception.Message));
				throw new EventServerConfigurationException(AddUserFailedErrorMessage);
			}
		}

		/// <summary>
		/// On a single server, and for names that are neither NetworkService nor a local machine
		/// account, the name is returned unchanged. On a dual server, NetworkService becomes this
		/// computer's machine account, DOMAIN\MACHINE$, because that is how the service appears on
		/// the network.
		/// </summary>
		private string GetPublicAccountName(string hostName, string accountName, bool isDualServer)
		{
			if (isDualServer)
			{
				// if NetworkService is the account name
				if (IsNetworkService(accountName))
				{
					// public account name is based on the computer name
					return ComputerDomain() + @"\" + Environment.MachineName + "$";
				}

				// default behaviour is to create a remote name
				if (IsLocalUser(accountName))
				{
					// Example: host mgmt01 and local account PC7\svc give mgmt01\svc.
					return GetRemoteAccountName(hostName, accountName);
				}
			}

			return accountName;
		}

		private static bool IsLocalUser(string accountName)
		{
			// Searches this machine's local accounts by SAM account name and disposes the found
			// principal before returning true.
			using (var context = new PrincipalContext(ContextType.Machine))
			{
				Principal user = Principal.FindByIdentity(context, IdentityType.SamAccountName, accountName);
				if (user != null)
				{
					user.Dispose();
					return true;
				}

				return false;
			}
		}

		private static bool IsServerLocal(string hostName)
		{
			// Loopback names, the IPv4 and IPv6 loopback addresses and this machine's name count
			// as local without DNS, ignoring case.
			if (string.Equals(hostName, "localhost", StringComparison.OrdinalIgnoreCase) ||
			    string.Equals(hostName, "127.0.0.1", StringComparison.OrdinalIgnoreCase) ||
			    string.Equals(hostName, "::1", StringComparison.OrdinalIgnoreCase) ||
			    string.Equals(hostName, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}

			// Anything else is compared through DNS, so an alias of this machine also counts as
			// local.
			return IsSameSystem(hostName, Environment.MachineName);
		}

		private static bool IsSameSystem(string hostName1, string hostName2)
		{
			var hostEntry1Name = "";
			var hostEntry2Name = "";
			try
			{
				// Both names resolve to canonical host names, which are compared ignoring case.
				hostEntry1Name = Dns.GetHostEntry(hostName1).HostName;
				hostEntry2Name = Dns.GetHostEntry(hostName2).HostName;
				return string.Equals(hostEntry1Name, hostEntry2Name, StringComparison.OrdinalIgnoreCase);
			}
			catch (Exception exception)
			{
				LogManager.Write(string.Format(CultureInfo.InvariantCulture,
				                               "IsSameSystem, Failed to compare dns host names, accountName = {0}, MachineName = {1}. Exception = {2}",
				                               hostEntry1Name,
				                               hostEntry2Name,
				                               exception.Message));
				// A resolution failure counts as a different machine, so the caller takes the
				// dual-server path.
				return false;
			}
		}


		/// <summary>
		/// NetworkService is matched by SID, not by text, so any spelling or localized name of the
		/// account is recognised.
		/// </summary>
		readonly SecurityIdentifier _networkServiceSid = new SecurityIdentifier(WellKnownSidType.NetworkServiceSid, null);

		private bool IsNetworkService(string accountName)
		{
			// Translate throws if the name has no SID; the catch in AddUserToAdminRole turns that
			// into AddUserFailedErrorMessage.
			var ntAccount = (SecurityIdentifier)new NTAccount(accountName).Translate(typeof(SecurityIdentifier));
			if (ntAccount == null)
				return false;

			return ntAccount.Equals(_networkServiceSid);
		}

		/// <summary>
		/// Converts the machine's DNS domain into its NetBIOS-style name. If either lookup returns
		/// null, the machine name is used instead, giving MACHINE\MACHINE$.
		/// </summary>
		private static string ComputerDomain()
		{
			string retVal = null;
			string computerName = null;

			string hostName = NativeMethods.GetComputerNameEx(NativeMethods.COMPUTER_NAME_FORMAT.ComputerNameDnsDomain);
			if (hostName != null)
			{
				computerName = NativeMethods.DnsHostnameToComputerName(hostName);
			}
			if (computerName == null)
			{
				retVal = Environment.MachineName;
			}
			else
			{
				retVal = computerName;
			}

			return retVal;
		}

		/// <summary>
		/// Returns a remote account name on the format {TARGETMACHINE}\{ACCOUNTNAME}
		/// </summary>
		/// <param name="hostName">Host name or IP address of target machine</param>
		/// <param name="accountName">The account name to translate</param>
		/// <returns>The translated account name</returns>
		private static string GetRemoteAccountName(string hostName,
		                                           string accountName)
		{
			// Remove existing hostname or IP address
			var pos = accountName.IndexOf(@"\", StringComparison.OrdinalIgnoreCase);
			// Everything up to and including the first backslash is dropped; a name with no
			// backslash is kept whole.
			if (pos >= 0)
			{
				accountName = accountName.Substring(pos + 1);
			}

			return string.Format(CultureInfo.InvariantCulture,
				@"{0}\{1}",
				hostName,
				accountName);
		}
	}

	/// <summary>
	/// The protected SerializationInfo constructor lets the runtime rebuild this exception when it
	/// is deserialized.
	/// </summary>
	[Serializable]
	public class EventServerConfigurationException : Exception
	{
		public EventServerConfigurationException()
		{
		}

		public EventServerConfigurationException(string message)
			: base(message)
		{
		}

		public EventServerConfigurationException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected EventServerConfigurationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
