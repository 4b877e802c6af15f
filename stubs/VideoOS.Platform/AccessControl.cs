// Stands in for the host SDK (VideoOS.Platform.AccessControl*): the access-control plug-in framework of the
// event server as the installer task of part 060 sees it. Written from its callers: plug-in definitions and
// their plug-ins, the host's wrapper around a plug-in, and a system's stored configuration (kept here as the
// XmlSerializer form of ACConfiguration, the format this stand-in host writes). No event server behind it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using VideoOS.Platform.AccessControl.Elements;
using VideoOS.Platform.AccessControl.Internal.AccessControlElements;
using VideoOS.Platform.AccessControl.Plugin;
using VideoOS.Platform.AccessControl.TypeCategories;
using VideoOS.Platform.Util;

namespace VideoOS.Platform.AccessControl.Plugin
{
    /// <summary>The host's utility hooks that an access-control environment supplies (version, logging).</summary>
    public abstract class InternalAccessControlUtil
    {
        public static InternalAccessControlUtil Instance { get; set; }
        public abstract Version EventServerVersion { get; }
        public abstract void Log(bool error, string where, string text);
    }

    /// <summary>The start class of an access-control plug-in assembly: it offers one or more plug-ins.</summary>
    public abstract class ACPluginDefinition
    {
        public virtual void Init() { }
        public virtual void Close() { }
        public virtual Collection<ACPlugin> ACPlugins { get; } = new Collection<ACPlugin>();
    }

    /// <summary>One access-control integration: its id, the categories it adds and the properties a system of it takes.</summary>
    public abstract class ACPlugin
    {
        public abstract Guid Id { get; }
        public abstract string Name { get; }
        public virtual void Init() { }
        public virtual void Close() { }
        public virtual IEnumerable<ACTypeCategory> TypeCategories => Enumerable.Empty<ACTypeCategory>();
        public virtual IEnumerable<ACPropertyDefinition> PropertyDefinitions => Enumerable.Empty<ACPropertyDefinition>();
    }

    public class ACPropertyDefinition
    {
        public string Key { get; set; }
        public string DisplayName { get; set; }
        /// <summary>The value's type name, e.g. "StringType" or "PasswordStringType".</summary>
        public string ValueType { get; set; }
    }
}

namespace VideoOS.Platform.AccessControl.TypeCategories
{
    public class ACTypeCategory
    {
        public ACTypeCategory() { }
        public ACTypeCategory(string id, string name) { Id = id; Name = name; }
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public static class ACBuiltInEventTypeCategories
    {
        public const string AccessRequest = "EventType.AccessRequest";
        public const string Alarm = "EventType.Alarm";
        public const string CredentialHolderAccessDenied = "EventType.CredentialHolderAccessDenied";
        public const string CredentialHolderAccessGranted = "EventType.CredentialHolderAccessGranted";
        public const string Error = "EventType.Error";
        public const string Ignore = "EventType.Ignore";
        public const string Warning = "EventType.Warning";
    }

    public static class ACBuiltInStateTypeCategories
    {
        public const string Warning = "StateType.Warning";
        public const string Disabled = "StateType.Disabled";
        public const string DoorStateClosed = "StateType.DoorStateClosed";
        public const string DoorStateLocked = "StateType.DoorStateLocked";
        public const string DoorStateOpen = "StateType.DoorStateOpen";
        public const string DoorStateUnlocked = "StateType.DoorStateUnlocked";
        public const string Error = "StateType.Error";
        public const string ServerStatusConnectionConnected = "StateType.ServerStatusConnectionConnected";
        public const string ServerStatusConnectionNotConnected = "StateType.ServerStatusConnectionNotConnected";
    }

    public static class ACBuiltInCommandTypeCategories
    {
        public const string AccessRequest = "CommandType.AccessRequest";
        public const string GrantAccess = "CommandType.GrantAccess";
    }

    public static class ACBuiltInUnitTypeCategories
    {
        public const string AccessPoint = "UnitType.AccessPoint";
        public const string Door = "UnitType.Door";
    }

    public static class ACBuiltInStateProperties
    {
        public const string ServerStatusConnectionMessage = "StateProperty.ServerStatusConnectionMessage";
    }
}

namespace VideoOS.Platform.AccessControl.Elements
{
    /// <summary>An element of an access-control system's configuration; Id is the system's own id text.</summary>
    [XmlInclude(typeof(ACType)), XmlInclude(typeof(ACEventType)), XmlInclude(typeof(ACUnitType)),
     XmlInclude(typeof(ACInstance)), XmlInclude(typeof(ACUnit)), XmlInclude(typeof(ACServer))]
    public abstract class ACElement
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>A type shared by all systems of one plug-in; Categories holds category ids.</summary>
    public class ACType : ACElement
    {
        public List<string> Categories { get; set; } = new List<string>();
    }

    public class ACEventType : ACType { }

    public class ACUnitType : ACType { }

    /// <summary>An element of one system; TypeId names its ACType.</summary>
    public class ACInstance : ACElement
    {
        public string TypeId { get; set; }
    }

    public class ACUnit : ACInstance { }

    public class ACServer : ACInstance { }

    /// <summary>A system's stored configuration: the plug-in it belongs to and its elements.</summary>
    public class ACConfiguration
    {
        public Guid PluginId { get; set; }
        public List<ACElement> ACElements { get; set; } = new List<ACElement>();
        /// <summary>The system's own settings (address, user name, password ...) as the plug-in's property keys name them.</summary>
        public List<ACProperty> ACProperties { get; set; } = new List<ACProperty>();
    }

    public class ACProperty
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}

namespace VideoOS.Platform.AccessControl.Internal
{
    public static class AccessControlKind
    {
        public static readonly Guid AccessControlEventSourceKind = new Guid("5EE2A3C5-62B1-4F4B-8E3C-5C1C2D1B0101");
        public static readonly Guid AccessControlDoorKind = new Guid("5EE2A3C5-62B1-4F4B-8E3C-5C1C2D1B0102");
    }
}

namespace VideoOS.Platform.AccessControl.Internal.Util
{
    public static class CategoryHandler
    {
        public const string CategoryUnitTypeDoor = ACBuiltInUnitTypeCategories.Door;
    }
}

namespace VideoOS.Platform.AccessControl.Internal.AccessControlElements
{
    /// <summary>The host's view of an element of a running system.</summary>
    public class AccessControlElement
    {
        public AccessControlElement(ACElement element) { Element = element; }
        public ACElement Element { get; }
    }

    public class AccessControlType : AccessControlElement
    {
        public AccessControlType(ACType type) : base(type) { }
        public ICollection<string> Categories => ((ACType)Element).Categories;
    }

    /// <summary>An instance that commands and states apply to, with its type.</summary>
    public class AccessControlOperationableInstance : AccessControlElement
    {
        public AccessControlOperationableInstance(ACInstance instance, AccessControlType type) : base(instance) { AccessControlType = type; }
        public AccessControlType AccessControlType { get; }
    }
}

namespace VideoOS.Platform.AccessControl.Internal.AccessControlSystem
{
    /// <summary>One configured access-control system, built from its stored configuration document.</summary>
    public class AccessControlSystemManager
    {
        private readonly ACConfiguration _configuration;

        public AccessControlSystemManager(Guid id, string configurationXml)
        {
            Id = id;
            using (var reader = new StringReader(configurationXml))
                _configuration = (ACConfiguration)new XmlSerializer(typeof(ACConfiguration)).Deserialize(reader);
        }

        public Guid Id { get; }
        public Guid PluginId => _configuration.PluginId;

        public ACConfiguration GetAcConfiguration() => _configuration;

        /// <summary>
        /// The element whose host id is the given one. Host ids are name-based: types under the plug-in id,
        /// the rest under the system id. Instances come back with their type, types as types.
        /// </summary>
        public AccessControlElement GetAccessControlElement(Guid id)
        {
            foreach (var element in _configuration.ACElements)
            {
                if (GuidUtil.Create(element is ACType ? PluginId : Id, element.Id) != id) continue;
                if (element is ACType type) return new AccessControlType(type);
                var instance = (ACInstance)element;
                var ofType = _configuration.ACElements.OfType<ACType>().FirstOrDefault(t => t.Id == instance.TypeId);
                return new AccessControlOperationableInstance(instance, ofType == null ? null : new AccessControlType(ofType));
            }
            return null;
        }
    }
}

namespace VideoOS.Platform.AccessControl.Internal.PluginWrappers
{
    /// <summary>The host's wrapper around a loaded access-control plug-in.</summary>
    public class ACPluginWrapper
    {
        private readonly ACPlugin _plugin;
        public ACPluginWrapper(ACPlugin plugin) { _plugin = plugin ?? throw new ArgumentNullException(nameof(plugin)); }
        public Guid Id => _plugin.Id;
        public string Name => _plugin.Name;
        public IEnumerable<ACTypeCategory> GetCategories() => _plugin.TypeCategories.ToList();
        public IEnumerable<ACPropertyDefinition> GetPropertyDefinitions() => _plugin.PropertyDefinitions.ToList();
    }
}
