/*
 * Adapts a live VmoClient to IVmoWrapper, so ManagementServerConfiguration can look up and create
 * recorders and manage the administrator role through an interface. IPHelperWrapper does the same
 * for the DNS host lookup. The wrapper holds the client without disposing it, so the caller's
 * using block owns its lifetime.
 */
using System;
using System.Linq;
using VideoOS.Common.Integration.Security;
using VideoOS.Installer.Interfaces;
using VideoOS.Management.VmoClient;
using VideoOS.Utilities.Network;

namespace VideoOS.Installer.RecorderTaskPlugin
{
	/// <summary>
	/// VmoWrapper
	/// </summary>
	class VmoWrapper : IVmoWrapper
	{
		VmoClient _client;

		public VmoWrapper(VmoClient client)
		{
			_client = client;
		}

		public void CreateRecorder(Guid id, string name, string hostName, string webServiceUri, RecordingServerCreateOptions options)
		{
			var r = new RecordingServer(_client.ManagementServer, id, name, hostName, webServiceUri, options);
			r.Create();
		}

		public bool RecorderExists(Guid id)
		{
			RecordingServer r = _client.Repositories.GetObjectById<RecordingServer>(id, true);
			return r != null;
		}

		/// <summary>
		/// Matches the role by the administrator role id rather than by name, and returns null when
		/// none matches, which the caller turns into an error.
		/// </summary>
		public Role GetAdministratorRole()
		{
			// Use constants in AdministratorRole? and not the method GetAdministratorRole(), since that requires referencing servicecontainer etc
			return _client.ManagementServer.SecuritySection.Roles.FirstOrDefault(f => f.Id == SecurityManager.AdministratorRoleId);
		}

		public void AddUserToAdminRole(Role theRole, string accountNameToUse)
		{
			if (theRole == null)
				throw new ArgumentNullException("theRole");
			theRole.AddMember(accountNameToUse);
		}

		public void Disconnect()
		{
			if (_client != null)
				_client.ServerConnection.Disconnect();
		}
	}

	class IPHelperWrapper : IIPHelperWrapper
	{
		/// <summary>
		/// Get external HostName from IP IpAddress
		/// </summary>
		/// <returns>string</returns>
		public string GetHostName()
		{
			// Resolves the local machine name through IPHelper and returns the entry's HostName;
			// any exception goes to the caller, which keeps "localhost".
			return IPHelper.DnsGetHostEntry(System.Net.Dns.GetHostName()).HostName;
		}
	}
}
