// Stands in for the host SDK (VideoOS.Platform: Data export and frames, ConfigurationItems, Login.Util, Live,
// Proxy, Licensing, MediaProcessing, Log): written from the calls of parts 009, 018, 051, 072, 081, 087 and 099.
// Configuration items are kept in memory; the media database, recorded video and the servers' web services are
// not rebuilt. Types with no members called are here only so that the callers' namespaces and type names resolve.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;

namespace VideoOS.Platform
{
    public enum HasChildren { No, Yes }

    /// <summary>An error the SDK reports, such as a failed login.</summary>
    public class DRARIVELException : Exception
    {
        public DRARIVELException(string message) : base(message) { }
        public DRARIVELException(string message, Exception innerException) : base(message, innerException) { }
    }
}

namespace VideoOS.Platform.Login
{
    public static class Util
    {
        /// <summary>A credential cache holding the user's credential for the server under the given scheme; an empty user means the current Windows user.</summary>
        public static CredentialCache BuildCredentialCache(Uri uri, string userName, string password, string authenticationType)
        {
            var cache = new CredentialCache();
            var credential = string.IsNullOrEmpty(userName) ? CredentialCache.DefaultNetworkCredentials : new NetworkCredential(userName, password);
            cache.Add(uri, string.IsNullOrEmpty(authenticationType) ? "Negotiate" : authenticationType, credential);
            return cache;
        }
    }
}

namespace VideoOS.Platform.Data
{
    public class Vendor
    {
        public string Name { get; set; }
    }

    public class Reference
    {
        public FQID FQID { get; set; }
    }

    public class ReferenceList : List<Reference> { }

    public enum EncryptionStrength { _56, _128, _256 }

    /// <summary>One JPEG frame of a camera.</summary>
    public class JPEGData
    {
        public DateTime DateTime { get; set; }
        public byte[] Bytes { get; set; }
    }

    /// <summary>Frames of a camera as JPEG. No recordings are kept by this stand-in, so no frame is found.</summary>
    public class JPEGVideoSource
    {
        public JPEGVideoSource(Item item) { Item = item ?? throw new ArgumentNullException(nameof(item)); }
        public Item Item { get; }
        public void Init() { }
        public object GetNearest(DateTime dateTime) => null;
        public void Close() { }
    }

    /// <summary>
    /// Exports the chosen devices for a time span into a database folder. The stand-in has no recordings to copy:
    /// it checks the request as the exporter does, creates the export folder and writes the export's index there.
    /// </summary>
    public class DBExporter
    {
        public DBExporter(bool useSeparateExportFolder) { UseSeparateExportFolder = useSeparateExportFolder; }
        public bool UseSeparateExportFolder { get; }
        public string Path { get; set; }
        public string ExportName { get; set; }
        public List<Item> CameraList { get; set; } = new List<Item>();
        public List<Item> AudioList { get; set; } = new List<Item>();
        public List<Item> MetadataList { get; set; } = new List<Item>();
        public bool IncludeBookmarks { get; set; }
        public bool Encryption { get; set; }
        public string Password { get; set; }
        public EncryptionStrength EncryptionStrength { get; set; }
        public int Progress { get; private set; }
        public int LastError { get; private set; }
        public string LastErrorString { get; private set; } = "";

        public void Init() { Progress = 0; LastError = 0; LastErrorString = ""; }

        public bool StartExport(DateTime startTimeUtc, DateTime endTimeUtc)
        {
            string error = string.IsNullOrEmpty(Path) ? "No export path"
                : (CameraList == null || CameraList.Count == 0) && (AudioList?.Count ?? 0) == 0 ? "Nothing to export"
                : endTimeUtc <= startTimeUtc ? "The end time is not after the start time"
                : Encryption && string.IsNullOrEmpty(Password) ? "Encryption needs a password" : null;
            if (error != null) { LastError = 1; LastErrorString = error; return false; }
            try
            {
                var folder = UseSeparateExportFolder && !string.IsNullOrEmpty(ExportName) ? System.IO.Path.Combine(Path, ExportName) : Path;
                Directory.CreateDirectory(folder);
                var lines = new List<string>
                {
                    "Export " + ExportName,
                    "From " + startTimeUtc.ToString("o", CultureInfo.InvariantCulture) + " to " + endTimeUtc.ToString("o", CultureInfo.InvariantCulture),
                    "Encrypted " + Encryption + (Encryption ? " " + EncryptionStrength : ""),
                    "Bookmarks " + IncludeBookmarks,
                };
                lines.AddRange(CameraList.Concat(AudioList ?? new List<Item>()).Concat(MetadataList ?? new List<Item>()).Select(i => "Device " + i.FQID.ObjectId + " " + i.Name));
                File.WriteAllLines(System.IO.Path.Combine(folder, "export.txt"), lines);
                Progress = 100;
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                LastError = 2; LastErrorString = ex.Message;
                return false;
            }
        }

        public void EndExport() { }
        public void Close() { }
    }
}

namespace VideoOS.Platform.ConfigurationItems
{
    public enum StateEnum { Idle, InProgress, Success, Error }

    /// <summary>The answer to a configuration change; this stand-in carries changes out at once.</summary>
    public class ServerTask
    {
        public StateEnum State { get; set; }
        public string ErrorText { get; set; }
        public string Path { get; set; }
        public void UpdateState() { }
    }

    /// <summary>An analytics event definition of a management server, kept in memory by server and path.</summary>
    public class AnalyticsEvent
    {
        internal static readonly Dictionary<string, AnalyticsEvent> Store = new Dictionary<string, AnalyticsEvent>();
        internal AnalyticsEvent() { }

        /// <summary>Reads the stored event at the path.</summary>
        public AnalyticsEvent(ServerId serverId, string path)
        {
            AnalyticsEvent stored;
            lock (Store)
                if (!Store.TryGetValue(path, out stored)) throw new ArgumentException("No analytics event at " + path);
            ServerId = serverId; Path = path; Name = stored.Name; Description = stored.Description;
        }

        public ServerId ServerId { get; internal set; }
        public string Path { get; internal set; }
        public string Name { get; set; }
        public string Description { get; set; }

        public void Save()
        {
            lock (Store) Store[Path] = new AnalyticsEvent { ServerId = ServerId, Path = Path, Name = Name, Description = Description };
        }
    }

    public class AnalyticsEventFolder
    {
        private readonly ServerId _serverId;
        internal AnalyticsEventFolder(ServerId serverId) { _serverId = serverId; }

        public List<AnalyticsEvent> AnalyticsEvents
        {
            get { lock (AnalyticsEvent.Store) return AnalyticsEvent.Store.Values.Where(e => Equals(e.ServerId, _serverId)).ToList(); }
        }

        public ServerTask AddAnalyticsEvent(string name)
        {
            if (string.IsNullOrEmpty(name)) return new ServerTask { State = StateEnum.Error, ErrorText = "An analytics event needs a name" };
            var added = new AnalyticsEvent { ServerId = _serverId, Path = "AnalyticsEvent[" + Guid.NewGuid() + "]", Name = name, Description = "" };
            added.Save();
            return new ServerTask { State = StateEnum.Success, Path = added.Path };
        }
    }

    public class ManagementServer
    {
        public ManagementServer(FQID fqid) { FQID = fqid; AnalyticsEventFolder = new AnalyticsEventFolder(fqid.ServerId); }
        public FQID FQID { get; }
        public AnalyticsEventFolder AnalyticsEventFolder { get; }
    }
}

namespace VideoOS.Platform.Data.ConfigurationItems
{
    /// <summary>A configuration item of a server by its path (no members are called yet).</summary>
    public class ConfigurationItemPath
    {
        public string Path { get; set; }
    }
}

namespace VideoOS.Platform.Live
{
    /// <summary>A decoded live frame as a bitmap (the renderer is not rebuilt).</summary>
    public class LiveSourceBitmapContent
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public DateTime BeginTime { get; set; }
    }
}

namespace VideoOS.Platform.Log
{
    /// <summary>The host's log client (no members are called yet).</summary>
    public class LogClient { }
}

namespace VideoOS.Platform.Licensing
{
    /// <summary>A driver's licence answer (no members are called yet); licensing stays with the host.</summary>
    public class LicenseState { }
}

namespace VideoOS.Platform.MediaProcessing
{
    /// <summary>Media processing of frames (no members are called yet); decoding is not rebuilt.</summary>
    public class MediaProcessingOptions { }
}

namespace VideoOS.Platform.Proxy
{
    /// <summary>The servers' web-service proxies (no members are called yet).</summary>
    public class ProxyOptions { }
}

namespace VideoOS.Platform.Proxy.AlarmClient
{
    public class AlarmClientOptions { }
}

namespace VideoOS.Platform.Proxy.ConfigApi
{
    public class ConfigApiOptions { }
}

namespace VideoOS.Platform.Proxy.SystemHealthAPI
{
    public class SystemHealthOptions { }
}
