// Stand-in for the management server's object-model client (VMO): the server's configuration objects
// (system settings, site addresses, roles, recording servers, public view groups, view layouts, licence).
// Everything lives in ServerState, one per management server address in this process.
// The licence stays in force: no feature is licensed unless a test adds it, and online activation is refused.
using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Common.Integration.Security;
using VideoOS.Management.VmoClient.Configuration;

namespace VideoOS.Management.VmoClient
{
    /// <summary>
    /// Every ManagementServer, SecuritySection and Repositories reads and writes the ServerState
    /// for its host and port, which lasts as long as the process, so whatever one client creates is
    /// seen by every later client of the same address. Collections are handed out as array copies,
    /// so objects join the state only through their own Create methods. Addresses is a copy taken
    /// when the ManagementServer is built, and Update writes that whole list back.
    /// </summary>
    public class ManagementServer
    {
        /// <summary>Features a test has licensed; empty otherwise.</summary>
        public static readonly HashSet<string> LicensedFeatures = new HashSet<string>();

        internal ManagementServer(ServerState state)
        {
            State = state;
            Addresses = new List<Address>(state.Addresses);
        }

        internal ServerState State { get; }

        public bool IsFeatureLicensed(string featureName) => LicensedFeatures.Contains(featureName);

        public string GetSystemSetting(string name) => State.SystemSettings.TryGetValue(name, out var value) ? value : null;

        public void SetSystemSetting(string name, string value) => State.SystemSettings[name] = value;

        /// <summary>The site's addresses as read; Update sends the edited list back.</summary>
        public IList<Address> Addresses { get; }

        public void Update()
        {
            State.Addresses.Clear();
            State.Addresses.AddRange(Addresses);
        }

        public SecuritySection SecuritySection => new SecuritySection(State);

        public IEnumerable<PublicViewGroup> PublicViewGroups => State.PublicViewGroups.ToArray();

        public IEnumerable<ViewLayoutGroup> ViewLayoutGroups => State.ViewLayoutGroups.ToArray();

        /// <summary>Online activation asks the licence server, which always refuses here.</summary>
        public ActivateLicenseTask ActivateLicense(string userName, string password) =>
            new ActivateLicenseTask(AsyncTaskStatus.Failed, "The licence server refused the activation.");
    }

    public enum AddressType
    {
        ServerLan,
        ServerWan,
        Other
    }

    public class Address
    {
        public Address(Uri serverUrl, AddressType addressType)
        {
            ServerUrl = serverUrl;
            AddressType = addressType;
        }

        public Uri ServerUrl { get; }

        public AddressType AddressType { get; }
    }

    public class SecuritySection
    {
        private readonly ServerState _state;

        internal SecuritySection(ServerState state)
        {
            _state = state;
        }

        public IEnumerable<Role> Roles => _state.Roles.ToArray();
    }

    public enum RoleType
    {
        Administrator,
        UserDefined
    }

    public class Role
    {
        private readonly List<string> _members = new List<string>();

        internal Role(Guid id, string name, RoleType roleType)
        {
            Id = id;
            Name = name;
            RoleType = roleType;
        }

        public Guid Id { get; }

        public string Name { get; }

        public RoleType RoleType { get; }

        public IEnumerable<string> Members => _members.ToArray();

        public void AddMember(string accountName)
        {
            if (_members.Contains(accountName, StringComparer.OrdinalIgnoreCase))
                throw new AddMemberAlreadyMemberException($"'{accountName}' is already a member of role '{Name}'");
            _members.Add(accountName);
        }
    }

    public class RecordingServerCreateOptions
    {
        public string DefaultStoragePath { get; set; }

        public int DefaultStorageRetainMinutes { get; set; }

        public int DefaultFailoverUdpPort { get; set; }
    }

    public class RecordingServer
    {
        private readonly ManagementServer _managementServer;

        public RecordingServer(ManagementServer managementServer, Guid id, string name, string hostName, string webServiceUri, RecordingServerCreateOptions options)
        {
            _managementServer = managementServer ?? throw new ArgumentNullException(nameof(managementServer));
            Id = id;
            Name = name;
            HostName = hostName;
            WebServiceUri = webServiceUri;
            Options = options;
        }

        public Guid Id { get; }

        public string Name { get; }

        public string HostName { get; }

        public string WebServiceUri { get; }

        public RecordingServerCreateOptions Options { get; }

        public void Create()
        {
            var servers = _managementServer.State.RecordingServers;
            if (servers.Any(r => r.Id == Id))
                throw new VmoException($"A recording server with id {Id} already exists");
            servers.Add(this);
        }
    }

    public class Repositories
    {
        private readonly ServerState _state;

        internal Repositories(ServerState state)
        {
            _state = state;
        }

        /// <summary>The object with this id, or null when the server holds none.</summary>
        public T GetObjectById<T>(Guid id, bool refresh) where T : class
        {
            if (typeof(T) == typeof(RecordingServer))
                return _state.RecordingServers.FirstOrDefault(r => r.Id == id) as T;
            if (typeof(T) == typeof(Role))
                return _state.Roles.FirstOrDefault(r => r.Id == id) as T;
            return null;
        }
    }

    public enum AsyncTaskStatus
    {
        Running,
        Success,
        Failed
    }

    public class ErrorResult
    {
        public string ErrorText { get; set; }
    }

    public class ActivateLicenseTask
    {
        internal ActivateLicenseTask(AsyncTaskStatus status, string errorText)
        {
            Status = status;
            ErrorResult = new ErrorResult { ErrorText = errorText };
        }

        public AsyncTaskStatus Status { get; private set; }

        public ErrorResult ErrorResult { get; }

        /// <summary>
        /// Refresh is empty in this stub, so a task keeps the Failed status it was made with for
        /// good, unlike the SDK, whose Refresh fetches the task's current state from the server.
        /// </summary>
        public void Refresh()
        {
        }
    }
}

namespace VideoOS.Management.VmoClient.Configuration
{
    /// <summary>The configuration one management server holds, kept for the life of this process.</summary>
    internal class ServerState
    {
        private static readonly Dictionary<string, ServerState> Servers = new Dictionary<string, ServerState>(StringComparer.OrdinalIgnoreCase);

        internal readonly Dictionary<string, string> SystemSettings = new Dictionary<string, string>();
        internal readonly List<Address> Addresses = new List<Address>();
        internal readonly List<Role> Roles = new List<Role>();
        internal readonly List<RecordingServer> RecordingServers = new List<RecordingServer>();
        internal readonly List<PublicViewGroup> PublicViewGroups = new List<PublicViewGroup>();
        internal readonly List<ViewLayoutGroup> ViewLayoutGroups = new List<ViewLayoutGroup>();

        private ServerState()
        {
            // What a newly installed management server holds: its built-in Administrators role and the square view layouts.
            Roles.Add(new Role(SecurityManager.AdministratorRoleId, "Administrators", RoleType.Administrator));
            var group = new ViewLayoutGroup("Default");
            for (int n = 1; n <= 4; n++)
                group.ViewLayouts.Add(ViewLayout.Square(n));
            ViewLayoutGroups.Add(group);
        }

        internal static ServerState For(string host, int port)
        {
            lock (Servers)
            {
                var key = host + ":" + port;
                if (!Servers.TryGetValue(key, out var state))
                    Servers[key] = state = new ServerState();
                return state;
            }
        }
    }
}
