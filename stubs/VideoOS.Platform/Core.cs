// Stands in for the host SDK (VideoOS.Platform): identifiers, items and kinds that the host hands to plug-ins.
// Plain in-memory types written from the plug-ins' calls; no server behind them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace VideoOS.Platform
{
    public enum FolderType { No, SystemDefined, UserDefined }

    public enum EnvironmentType { SmartClient, Administration, Service, Standalone, Normal, ManagementServer }

    public class ServerId
    {
        public ServerId() { }
        public ServerId(string serverType, string serverHostname, int serverPort, Guid id)
        {
            ServerType = serverType; ServerHostname = serverHostname; Serverport = serverPort; Id = id;
        }
        public string ServerType { get; set; } = "XPCO";
        public string ServerHostname { get; set; } = "localhost";
        public int Serverport { get; set; } = 80;
        public Guid Id { get; set; }
        public Uri Uri => new Uri("http://" + ServerHostname + ":" + Serverport + "/");
        public override bool Equals(object obj) => obj is ServerId s && s.Id == Id && s.ServerHostname == ServerHostname;
        public override int GetHashCode() => Id.GetHashCode();
        public override string ToString() => ServerType + ":" + ServerHostname + ":" + Serverport;
    }

    public class FQID
    {
        public FQID() { ServerId = new ServerId(); }
        public FQID(ServerId serverId) { ServerId = serverId; }
        public FQID(ServerId serverId, Guid parentId, Guid objectId, FolderType folderType, Guid kind)
        {
            ServerId = serverId; ParentId = parentId; ObjectId = objectId; FolderType = folderType; Kind = kind;
        }
        public FQID(ServerId serverId, Guid parentId, string objectIdString, FolderType folderType, Guid kind)
            : this(serverId, parentId, Guid.Empty, folderType, kind) { ObjectIdString = objectIdString; }
        public ServerId ServerId { get; set; }
        public Guid ParentId { get; set; }
        public Guid ObjectId { get; set; }
        public string ObjectIdString { get; set; }
        public FolderType FolderType { get; set; }
        public Guid Kind { get; set; }
        public override bool Equals(object obj) => obj is FQID f && f.ObjectId == ObjectId && f.Kind == Kind;
        public override int GetHashCode() => ObjectId.GetHashCode() ^ Kind.GetHashCode();
        public override string ToString() => Kind + "/" + ObjectId;
    }

    /// <summary>A configuration item: identity, name, properties and children, kept in memory.</summary>
    [Serializable]
    public class Item
    {
        private List<Item> _children;
        public Item() { FQID = new FQID(); Properties = new Dictionary<string, string>(); }
        public Item(FQID fqid, string name) { FQID = fqid; Name = name; Properties = new Dictionary<string, string>(); }
        public Item(ServerId serverId, Guid parentId, Guid objectId, string name, FolderType folderType, Guid kind)
            : this(new FQID(serverId, parentId, objectId, folderType, kind), name) { }
        public FQID FQID { get; set; }
        public virtual string Name { get; set; }
        public Dictionary<string, string> Properties { get; set; }
        public DateTime LastUpdated { get; set; } = DateTime.UtcNow;
        public bool Enabled { get; set; } = true;
        public bool Encrypt { get; set; }
        public HasChildren HasChildren => GetChildren().Count > 0 ? HasChildren.Yes : HasChildren.No;
        public Item GetParent() => Configuration.Instance.GetItem(FQID.ServerId, FQID.ParentId, Kind.Folder) ?? Configuration.Instance.FindItem(FQID.ParentId);
        public virtual List<Item> GetChildren() => _children ?? Configuration.Instance.GetChildItems(this);
        public void SetChildren(List<Item> children) { _children = children; }
        public virtual List<Item> GetRelated() => new List<Item>();
        public override string ToString() => Name;
        /// <summary>The copy that the configuration store keeps or hands out, as a server would.</summary>
        internal Item Copy() { var copy = (Item)MemberwiseClone(); copy.Properties = new Dictionary<string, string>(Properties); return copy; }
    }


    /// <summary>Kind ids of the item types that plug-ins ask the host for.</summary>
    public static class Kind
    {
        public static readonly Guid Server = new Guid("5EE2A3C5-62B1-4F4B-8E3C-5C1C2D1B0001");
        public static readonly Guid Camera = new Guid("5135BA21-F1DC-4321-806A-6CE2017343C0");
        public static readonly Guid Microphone = new Guid("5EE2A3C5-62B1-4F4B-8E3C-5C1C2D1B0003");
        public static readonly Guid Speaker = new Guid("5EE2A3C5-62B1-4F4B-8E3C-5C1C2D1B0004");
        public static readonly Guid Metadata = new Guid("5EE2A3C5-62B1-4F4B-8E3C-5C1C2D1B0005");
        public static readonly Guid InputEvent = new Guid("5EE2A3C5-62B1-4F4B-8E3C-5C1C2D1B0006");
        public static readonly Guid Output = new Guid("5EE2A3C5-62B1-4F4B-8E3C-5C1C2D1B0007");
        public static readonly Guid Folder = new Guid("5EE2A3C5-62B1-4F4B-8E3C-5C1C2D1B0008");
        public static readonly Guid TriggerEvent = new Guid("5EE2A3C5-62B1-4F4B-8E3C-5C1C2D1B0009");
        public static readonly Guid View = new Guid("5EE2A3C5-62B1-4F4B-8E3C-5C1C2D1B000A");
        public static readonly Guid Hardware = new Guid("5EE2A3C5-62B1-4F4B-8E3C-5C1C2D1B000B");
        public static readonly Guid Alarm = new Guid("5EE2A3C5-62B1-4F4B-8E3C-5C1C2D1B000C");
        public static readonly Guid Event = new Guid("5EE2A3C5-62B1-4F4B-8E3C-5C1C2D1B000D");
        public static readonly Guid User = new Guid("5EE2A3C5-62B1-4F4B-8E3C-5C1C2D1B000E");
        public static readonly Guid Preset = new Guid("5EE2A3C5-62B1-4F4B-8E3C-5C1C2D1B000F");

        public static string DefaultTypeToNameTable(Guid kind)
        {
            foreach (var f in typeof(Kind).GetFields())
                if (f.FieldType == typeof(Guid) && (Guid)f.GetValue(null) == kind) return f.Name;
            return kind.ToString();
        }
    }

    /// <summary>Thrown by a plug-in from ValidateAndSaveUserControl; the host shows its message and keeps the edit open.</summary>
    public class ValidateAndSaveDRARIVELException : Exception
    {
        public ValidateAndSaveDRARIVELException(string message) : base(message) { }
    }
}
