// Stands in for the host SDK (VideoOS.Platform.Primitives, .Login, .Util): media buffers, time slices and
// the cached login of the current site. Plain managed types; no shared memory or server login behind them.
using System;
using System.Collections.Generic;
using System.Net;

namespace VideoOS.Platform.Primitives
{
    /// <summary>A read-only block of media data handed between the host and drivers.</summary>
    public class ReadOnlySharedBuffer : IDisposable
    {
        private byte[] _data;
        public ReadOnlySharedBuffer(byte[] data) : this(data, data?.Length ?? 0) { }
        public ReadOnlySharedBuffer(byte[] data, int length)
        {
            _data = new byte[length];
            if (data != null) Array.Copy(data, _data, Math.Min(length, data.Length));
        }
        public int Length => _data?.Length ?? 0;
        public byte[] ToArray() => (byte[])_data?.Clone();
        public void Dispose() { _data = null; }
    }

    public struct DateTimeSlice
    {
        public DateTimeSlice(DateTime begin, DateTime end) { Begin = begin; End = end; }
        public DateTime Begin { get; set; }
        public DateTime End { get; set; }
        public TimeSpan Duration => End - Begin;
        public bool Contains(DateTime t) => t >= Begin && t <= End;
    }
}

namespace VideoOS.Platform.Login
{
    public class LoginSettings
    {
        public LoginSettings(Uri uri, NetworkCredential credential, bool isBasicUser)
        {
            Uri = uri; NetworkCredential = credential; IsBasicUser = isBasicUser;
        }
        public Uri Uri { get; }
        public NetworkCredential NetworkCredential { get; set; }
        public bool IsBasicUser { get; set; }
        public string Token { get => _token; set { _token = value; TokenChangedEvent?.Invoke(this, EventArgs.Empty); } }
        private string _token;
        public event EventHandler TokenChangedEvent;
    }
}

namespace VideoOS.Platform.Util
{
    using VideoOS.Platform.Login;

    /// <summary>The logins the host made, by server; the host (or a test) adds them.</summary>
    public static class LoginSettingsCache
    {
        private static readonly Dictionary<Guid, LoginSettings> _settings = new Dictionary<Guid, LoginSettings>();

        public static void AddLoginSettings(ServerId serverId, LoginSettings settings) { lock (_settings) _settings[serverId.Id] = settings; }

        public static LoginSettings GetLoginSettings(FQID fqid) => fqid == null ? null : GetLoginSettings(fqid.ServerId);

        public static LoginSettings GetLoginSettings(ServerId serverId)
        {
            lock (_settings)
            {
                if (!_settings.TryGetValue(serverId.Id, out var s))
                    _settings[serverId.Id] = s = new LoginSettings(serverId.Uri, CredentialCache.DefaultNetworkCredentials, false);
                return s;
            }
        }

        public static NetworkCredential GetNetworkCredential(ServerId serverId) => GetLoginSettings(serverId).NetworkCredential;
    }
}
