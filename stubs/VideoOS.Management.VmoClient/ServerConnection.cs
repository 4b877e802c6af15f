// Stand-in for the management server's object-model client (VMO): the connection to a management server.
// There is no management server here; the connection signs in through the identity server when it has a
// token cache (a real token request), and otherwise opens the in-process server state kept by ServerState.
using System;
using VideoOS.Management.VmoClient.Configuration;
using VideoOS.IdentityServer.Common.Handlers;

namespace VideoOS.Management.VmoClient
{
    /// <summary>
    /// Connect fetches a token only when a token cache was given, and then binds the connection to
    /// the shared ServerState for its name and port. VmoClient reaches that state through
    /// EnsureConnected, which connects on first use. For that reason VmoClient accepts only this
    /// ServerConnection class.
    /// </summary>
    public enum NetworkProtocol
    {
        Http,
        Https
    }

    public interface IServerConnection : IDisposable
    {
        string ServerName { get; }

        int ServerPort { get; set; }

        NetworkProtocol NetworkProtocol { get; set; }

        bool IsConnected { get; }

        void Connect();

        void Disconnect();
    }

    public class ServerConnection : IServerConnection
    {
        private readonly ITokenCache _tokenCache;

        public ServerConnection(string serverName)
        {
            ServerName = serverName ?? throw new ArgumentNullException(nameof(serverName));
            ServerPort = 80;
        }

        public ServerConnection(string serverName, string userName, string password) : this(serverName)
        {
            UserName = userName;
            Password = password;
        }

        public ServerConnection(string serverName, bool useSsl, ITokenCache tokenCache) : this(serverName)
        {
            _tokenCache = tokenCache;
            NetworkProtocol = useSsl ? NetworkProtocol.Https : NetworkProtocol.Http;
            ServerPort = useSsl ? 443 : 80;
        }

        public string ServerName { get; }

        public string UserName { get; }

        internal string Password { get; }

        public int ServerPort { get; set; }

        public NetworkProtocol NetworkProtocol { get; set; }

        public bool IsConnected { get; private set; }

        internal ServerState State { get; private set; }

        public void Connect()
        {
            if (IsConnected)
                return;
            // UserName and Password are never checked in this stub, so a connection made with them
            // always connects, unlike a real connection, which authenticates with them.
            if (_tokenCache != null)
            {
                try
                {
                    _tokenCache.RefreshToken().GetAwaiter().GetResult();
                }
                catch (Exception ex) when (ex is System.Net.Http.HttpRequestException || ex is System.Threading.Tasks.TaskCanceledException)
                {
                    throw new ConnectionFailureException($"No token from the authorization server for {ServerName}", ex);
                }
                catch (VideoOS.IdentityServer.Common.Exceptions.UnauthorizedException ex)
                {
                    throw new VmoUnauthorizedAccessException(ex.Message, ex);
                }
            }
            State = ServerState.For(ServerName, ServerPort);
            IsConnected = true;
        }

        public void Disconnect()
        {
            IsConnected = false;
            State = null;
        }

        internal ServerState EnsureConnected()
        {
            Connect();
            return State;
        }

        public void Dispose()
        {
            Disconnect();
        }
    }

    public class VmoClient : IDisposable
    {
        private ManagementServer _managementServer;

        public VmoClient(IServerConnection serverConnection)
        {
            ServerConnection = serverConnection ?? throw new ArgumentNullException(nameof(serverConnection));
        }

        public IServerConnection ServerConnection { get; }

        /// <summary>The management server's configuration; reading it connects first.</summary>
        public ManagementServer ManagementServer => _managementServer ?? (_managementServer = new ManagementServer(State));

        public Repositories Repositories => new Repositories(State);

        private ServerState State
        {
            get
            {
                if (!(ServerConnection is ServerConnection connection))
                    throw new VmoException("Unsupported server connection");
                return connection.EnsureConnected();
            }
        }

        public void Dispose()
        {
            _managementServer = null;
        }
    }

    public class VmoException : Exception
    {
        public VmoException(string message, Exception innerException = null) : base(message, innerException)
        {
        }
    }

    public class VmoUnauthorizedAccessException : VmoException
    {
        public VmoUnauthorizedAccessException(string message, Exception innerException = null) : base(message, innerException)
        {
        }
    }

    public class VmoInsufficientPermissionsException : VmoException
    {
        public VmoInsufficientPermissionsException(string message) : base(message)
        {
        }
    }

    public class UserNamePasswordException : VmoException
    {
        public UserNamePasswordException(string message) : base(message)
        {
        }
    }

    public class ConnectionFailureException : VmoException
    {
        public ConnectionFailureException(string message, Exception innerException = null) : base(message, innerException)
        {
        }
    }

    public class AddMemberAlreadyMemberException : VmoException
    {
        public AddMemberAlreadyMemberException(string message) : base(message)
        {
        }
    }
}
