// Stand-in for the management server's configuration API service (the server side of IConfigurationService). The
// management server can't be had here: this keeps the configuration tree in memory, starting as a fresh server does
// (the top folders and the Administrators role), and runs the invoke methods the installer calls (AddRole,
// AddBasicUser, AddRoleMember, AddDeviceGroup, AddDeviceGroupMember, ChangeOverallSecurityPermissions) on it.
// Open(port) serves it over WCF where the installer's client looks for it:
// http://localhost:<port>/ManagementServer/ConfigurationApiService.svc (plain HTTP binding, no Kerberos here).
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using VideoOS.ConfigurationAPI.ConfigurationFaultException;

namespace VideoOS.ConfigurationAPI
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ConfigurationService : IConfigurationService
    {
        private const string InvokeInfo = "InvokeInfo";
        private const string InvokeResult = "InvokeResult";

        /// <summary>The permissions a role can be given in each security namespace.</summary>
        private static readonly Dictionary<string, string[]> SecurityNamespaces = new Dictionary<string, string[]>
        {
            { "Cameras", new[] { "GENERIC_READ", "VIEW_LIVE", "SMARTSEARCH", "PLAYBACK", "READ_SEQUENCES", "CREATE_BOOKMARKS", "READ_BOOKMARKS" } },
            { "Microphones", new[] { "GENERIC_READ", "LISTEN", "PLAYBACK", "READ_SEQUENCES", "CREATE_BOOKMARKS", "READ_BOOKMARKS" } },
            { "Speakers", new[] { "GENERIC_READ", "LISTEN", "SPEAK", "PLAYBACK", "READ_SEQUENCES", "CREATE_BOOKMARKS", "READ_BOOKMARKS" } },
            { "View Groups", new[] { "GENERIC_READ" } }
        };

        private static readonly string[] DeviceKinds = { "Camera", "Microphone", "Speaker", "Metadata", "InputEvent", "Output" };

        private readonly object _lock = new object();
        private readonly Dictionary<string, ConfigurationItem> _items = new Dictionary<string, ConfigurationItem>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, List<string>> _children = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Func<ConfigurationItem, ConfigurationItem, ConfigurationItem>> _methods;

        /// <summary>Permissions given to roles: role path -> namespace -> permission -> Allow/Deny/None.</summary>
        public Dictionary<string, Dictionary<string, Dictionary<string, string>>> RolePermissions { get; } =
            new Dictionary<string, Dictionary<string, Dictionary<string, string>>>(StringComparer.OrdinalIgnoreCase);

        public ConfigurationService()
        {
            _methods = new Dictionary<string, Func<ConfigurationItem, ConfigurationItem, ConfigurationItem>>
            {
                { "AddRole", AddRole },
                { "AddBasicUser", AddBasicUser },
                { "AddRoleMember", AddRoleMember },
                { "AddDeviceGroup", AddDeviceGroup },
                { "AddDeviceGroupMember", AddDeviceGroupMember },
                { "ChangeOverallSecurityPermissions", ChangeOverallSecurityPermissions }
            };
            Store(new ConfigurationItem { Path = "/", ItemType = "System", DisplayName = "System" }, null);
            AddFolder("/", "RecordingServerFolder");
            AddFolder("/", "RoleFolder", "AddRole");
            AddFolder("/", "BasicUserFolder", "AddBasicUser");
            foreach (var kind in DeviceKinds)
            {
                AddFolder("/", kind + "GroupFolder", "AddDeviceGroup");
            }
            CreateRole("Administrators", "Built-in role with full rights");
        }

        /// <summary>Serves the service where the installer's client looks for it on this machine.</summary>
        public static ServiceHost Open(ConfigurationService service, int port)
        {
            var host = new ServiceHost(service);
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue, MaxBufferPoolSize = int.MaxValue };
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            host.AddServiceEndpoint(typeof(IConfigurationService), binding,
                new Uri($"http://localhost:{port}/ManagementServer/ConfigurationApiService.svc"));
            host.Open();
            return host;
        }

        public ConfigurationItem GetItem(string path)
        {
            lock (_lock) return Clone(Find(path), false);
        }

        public ConfigurationItem[] GetItems(string itemType)
        {
            lock (_lock) return _items.Values.Where(i => i.ItemType == itemType).Select(i => Clone(i, false)).ToArray();
        }

        public ValidateResult SetItem(ConfigurationItem item)
        {
            lock (_lock)
            {
                var stored = Find(item.Path);
                var result = Validate(item);
                if (!result.ValidatedOk)
                {
                    return result;
                }
                foreach (var property in item.Properties ?? new Property[0])
                {
                    var target = stored.Properties.FirstOrDefault(p => p.Key == property.Key);
                    if (target != null && target.IsSettable)
                    {
                        target.Value = property.Value;
                    }
                }
                stored.EnableProperty.Enabled = item.EnableProperty?.Enabled ?? stored.EnableProperty.Enabled;
                stored.DisplayName = stored.Properties.FirstOrDefault(p => p.Key == "Name")?.Value ?? stored.DisplayName;
                result.ResultItem = Clone(stored, false);
                return result;
            }
        }

        public bool HasChildItems(string path)
        {
            lock (_lock)
            {
                Find(path);
                return _children[path].Count > 0;
            }
        }

        public ConfigurationItem[] GetChildItems(string path)
        {
            lock (_lock)
            {
                Find(path);
                return _children[path].Select(p => Clone(_items[p], false)).ToArray();
            }
        }

        public ConfigurationItem ConstructItem(string itemType, Property[] properties)
        {
            return new ConfigurationItem { ItemType = itemType, Properties = properties ?? new Property[0] };
        }

        public ConfigurationItem ConstructChildItem(string itemType, string parentPath)
        {
            lock (_lock) Find(parentPath);
            return new ConfigurationItem { ItemType = itemType, ParentPath = parentPath, Properties = new[] { NewProperty("Name", "") } };
        }

        public ValidateResult ValidateItem(ConfigurationItem item)
        {
            return Validate(item);
        }

        public void DeleteItem(string path)
        {
            lock (_lock)
            {
                var item = Find(path);
                foreach (var child in _children[path].Where(c => _items[c].ParentPath == path).ToList())
                {
                    DeleteItem(child);
                }
                foreach (var list in _children.Values)
                {
                    list.RemoveAll(p => string.Equals(p, item.Path, StringComparison.OrdinalIgnoreCase));
                }
                _children.Remove(path);
                _items.Remove(path);
                RolePermissions.Remove(path);
            }
        }

        /// <summary>The folders that hold the item besides its own parent (e.g. the device groups it is a member of).</summary>
        public ConfigurationItem[] GetDependantItems(string path)
        {
            lock (_lock)
            {
                var item = Find(path);
                return _children.Where(c => !string.Equals(c.Key, item.ParentPath, StringComparison.OrdinalIgnoreCase)
                                             && c.Value.Contains(item.Path, StringComparer.OrdinalIgnoreCase))
                    .Select(c => Clone(_items[c.Key], false)).ToArray();
            }
        }

        public MethodInfo[] GetMethodInfos()
        {
            // Each method's display name and translation id are just its bare method id, whereas
            // the management server gives each method a readable, translatable name.
            return _methods.Keys.Select(k => new MethodInfo { MethodId = k, DisplayName = k, TranslationId = k }).ToArray();
        }

        public MethodInfo GetMethodInfo(string methodId)
        {
            return GetMethodInfos().FirstOrDefault(m => m.MethodId == methodId)
                ?? throw new FaultException<ArgumentExceptionFault>(new ArgumentExceptionFault { Message = "Unknown method " + methodId }, "Unknown method " + methodId);
        }

        /// <summary>
        /// On a stored item: returns the method's form (an InvokeInfo item holding the parameters). On a filled-in form:
        /// runs the method and returns its result (State, Path, ErrorText), or the next form where the method has one.
        /// </summary>
        public ConfigurationItem InvokeMethod(ConfigurationItem item, string method)
        {
            lock (_lock)
            {
                var target = Find(item.Path);
                if (!target.MethodIds.Contains(method) || !_methods.ContainsKey(method))
                {
                    throw new FaultException<ArgumentExceptionFault>(new ArgumentExceptionFault { Message = method + " is not a method of " + item.Path },
                        method + " is not a method of " + item.Path);
                }
                return _methods[method](target, item.ItemType == InvokeInfo ? item : null);
            }
        }

        public Dictionary<string, string> GetTranslations(string languageId)
        {
            // The stand-in keeps no translation tables: items carry their display names as they are.
            return new Dictionary<string, string>();
        }

        public ConfigurationItem[] GetChildItemsHierarchy(string path, string[] itemTypes, ItemFilter[] itemFilters)
        {
            lock (_lock)
            {
                Find(path);
                return Hierarchy(path, itemTypes, itemFilters);
            }
        }

        public ConfigurationItem[] QueryItems(ItemFilter itemFilter, int maxResult)
        {
            lock (_lock)
            {
                var found = _items.Values.Where(i => Matches(i, itemFilter)).Select(i => Clone(i, false));
                return (maxResult > 0 ? found.Take(maxResult) : found).ToArray();
            }
        }

        private ConfigurationItem[] Hierarchy(string path, string[] itemTypes, ItemFilter[] itemFilters)
        {
            var result = new List<ConfigurationItem>();
            foreach (var child in _children[path].Select(p => _items[p]).Where(c => c.ParentPath == path))
            {
                if (itemTypes != null && itemTypes.Length > 0 && !itemTypes.Contains(child.ItemType) && !child.ItemType.EndsWith("Folder", StringComparison.Ordinal))
                {
                    continue;
                }
                if (itemFilters != null && itemFilters.Length > 0 && !itemFilters.Any(f => Matches(child, f)) && !child.ItemType.EndsWith("Folder", StringComparison.Ordinal))
                {
                    continue;
                }
                var copy = Clone(child, false);
                copy.Children = Hierarchy(child.Path, itemTypes, itemFilters);
                copy.ChildrenFilled = true;
                result.Add(copy);
            }
            return result.ToArray();
        }

        private static bool Matches(ConfigurationItem item, ItemFilter filter)
        {
            if (filter == null)
            {
                return true;
            }
            if (filter.ItemType != null && filter.ItemType != item.ItemType)
            {
                return false;
            }
            if ((filter.EnableFilter == "Enabled" && !item.EnableProperty.Enabled) || (filter.EnableFilter == "Disabled" && item.EnableProperty.Enabled))
            {
                return false;
            }
            return (filter.PropertyFilters ?? new PropertyFilter[0]).All(pf =>
            {
                var value = item.Properties.FirstOrDefault(p => string.Equals(p.Key, pf.Key, StringComparison.OrdinalIgnoreCase))?.Value ?? "";
                switch (pf.Operator)
                {
                    case "NotEquals": return !string.Equals(value, pf.Value, StringComparison.OrdinalIgnoreCase);
                    case "Contains": return value.IndexOf(pf.Value ?? "", StringComparison.OrdinalIgnoreCase) >= 0;
                    case "BeginsWith": return value.StartsWith(pf.Value ?? "", StringComparison.OrdinalIgnoreCase);
                    default: return string.Equals(value, pf.Value, StringComparison.OrdinalIgnoreCase);
                }
            });
        }

        /// <summary>
        /// This catches only an empty Name, and only when the item carries a Name property at all.
        /// The management server also checks the values of other properties, so an item this stub
        /// accepts may still be refused there.
        /// </summary>
        private ValidateResult Validate(ConfigurationItem item)
        {
            var errors = new List<ErrorResult>();
            var name = item.Properties?.FirstOrDefault(p => p.Key == "Name");
            if (name != null && string.IsNullOrWhiteSpace(name.Value))
            {
                errors.Add(new ErrorResult { ErrorProperty = "Name", ErrorText = "The name must not be empty.", ErrorTextId = "NameEmpty" });
            }
            return new ValidateResult { ValidatedOk = errors.Count == 0, ErrorResults = errors.ToArray() };
        }

        private ConfigurationItem AddRole(ConfigurationItem folder, ConfigurationItem form)
        {
            if (form == null)
            {
                return Form(folder, "AddRole", NewProperty("Name", ""), NewProperty("Description", ""),
                    NewProperty("DualAuthorizationRequired", "False", "Tick"), NewProperty("MakeUsersAnonymousDuringPTZSession", "False", "Tick"));
            }
            string name = Value(form, "Name");
            if (string.IsNullOrWhiteSpace(name) || Children(folder.Path).Any(r => Value(r, "Name").Equals(name, StringComparison.OrdinalIgnoreCase)))
            {
                return Result(folder.Path, "A role needs a name that no other role has: " + name);
            }
            var role = CreateRole(name, Value(form, "Description"));
            Property(role, "DualAuthorizationRequired").Value = Value(form, "DualAuthorizationRequired");
            Property(role, "MakeUsersAnonymousDuringPTZSession").Value = Value(form, "MakeUsersAnonymousDuringPTZSession");
            return Result(role.Path, null);
        }

        private ConfigurationItem AddBasicUser(ConfigurationItem folder, ConfigurationItem form)
        {
            if (form == null)
            {
                return Form(folder, "AddBasicUser", NewProperty("Name", ""), NewProperty("Password", ""), NewProperty("Description", ""));
            }
            string name = Value(form, "Name");
            if (string.IsNullOrWhiteSpace(name) || string.IsNullOrEmpty(Value(form, "Password"))
                || Children(folder.Path).Any(u => Value(u, "Name").Equals(name, StringComparison.OrdinalIgnoreCase)))
            {
                return Result(folder.Path, "A basic user needs a password and a name that no other basic user has: " + name);
            }
            // The Password is checked for being present and then dropped, so the stored user keeps
            // no password. On the management server, a basic user signs in with that password.
            var id = Guid.NewGuid().ToString();
            var user = Store(new ConfigurationItem
            {
                Path = $"BasicUser[{id}]", ParentPath = folder.Path, ItemType = "BasicUser", DisplayName = name,
                Properties = new[] { NewProperty("Id", id, settable: false), NewProperty("Name", name), NewProperty("Description", Value(form, "Description")),
                    NewProperty("Sid", id.ToUpperInvariant(), settable: false) }
            }, folder.Path);
            return Result(user.Path, null);
        }

        private ConfigurationItem AddRoleMember(ConfigurationItem userFolder, ConfigurationItem form)
        {
            if (form == null)
            {
                return Form(userFolder, "AddRoleMember", NewProperty("Sid", ""));
            }
            string sid = Value(form, "Sid");
            if (string.IsNullOrEmpty(sid) || Children(userFolder.Path).Any(u => Value(u, "Sid").Equals(sid, StringComparison.OrdinalIgnoreCase)))
            {
                return Result(userFolder.Path, "The member is missing or is already in the role: " + sid);
            }
            // A Sid that matches no basic user is still accepted, and the member is named after
            // the Sid itself. This stub does not resolve the Sid to a Windows account name, as the
            // management server does.
            var basicUser = _items.Values.FirstOrDefault(i => i.ItemType == "BasicUser" && Value(i, "Sid").Equals(sid, StringComparison.OrdinalIgnoreCase));
            var member = Store(new ConfigurationItem
            {
                Path = $"{userFolder.Path}/User[{sid}]", ParentPath = userFolder.Path, ItemType = "User", DisplayName = basicUser?.DisplayName ?? sid,
                Properties = new[] { NewProperty("Sid", sid, settable: false), NewProperty("Name", basicUser?.DisplayName ?? sid, settable: false) }
            }, userFolder.Path);
            return Result(member.Path, null);
        }

        private ConfigurationItem AddDeviceGroup(ConfigurationItem groupFolder, ConfigurationItem form)
        {
            if (form == null)
            {
                return Form(groupFolder, "AddDeviceGroup", NewProperty("GroupName", ""), NewProperty("GroupDescription", ""));
            }
            string name = Value(form, "GroupName");
            if (string.IsNullOrWhiteSpace(name))
            {
                return Result(groupFolder.Path, "A device group needs a name.");
            }
            string kind = groupFolder.ItemType.Substring(0, groupFolder.ItemType.Length - "GroupFolder".Length);
            var id = Guid.NewGuid().ToString();
            var group = Store(new ConfigurationItem
            {
                Path = $"{kind}Group[{id}]", ParentPath = groupFolder.Path, ItemType = kind + "Group", DisplayName = name,
                Properties = new[] { NewProperty("Id", id, settable: false), NewProperty("Name", name), NewProperty("Description", Value(form, "GroupDescription")) }
            }, groupFolder.Path);
            AddFolder(group.Path, kind + "GroupFolder", "AddDeviceGroup");
            AddFolder(group.Path, kind + "Folder", "AddDeviceGroupMember");
            return Result(group.Path, null);
        }

        private ConfigurationItem AddDeviceGroupMember(ConfigurationItem memberFolder, ConfigurationItem form)
        {
            if (form == null)
            {
                return Form(memberFolder, "AddDeviceGroupMember", NewProperty("ItemSelection", "", "Path"));
            }
            string devicePath = Value(form, "ItemSelection");
            if (!_items.TryGetValue(devicePath ?? "", out var device))
            {
                return Result(memberFolder.Path, "No item at " + devicePath);
            }
            if (!_children[memberFolder.Path].Contains(device.Path, StringComparer.OrdinalIgnoreCase))
            {
                _children[memberFolder.Path].Add(device.Path);
            }
            return Result(memberFolder.Path, null);
        }

        private ConfigurationItem ChangeOverallSecurityPermissions(ConfigurationItem role, ConfigurationItem form)
        {
            if (form == null)
            {
                var selection = NewProperty("SecurityNamespace", "", "Enum");
                selection.ValueTypeInfos = SecurityNamespaces.Keys.Select(n => new ValueTypeInfo { Name = n, TranslationId = n, Value = n }).ToArray();
                return Form(role, "ChangeOverallSecurityPermissions", selection);
            }
            string securityNamespace = Value(form, "SecurityNamespace");
            if (!SecurityNamespaces.TryGetValue(securityNamespace ?? "", out var permissions))
            {
                return Result(role.Path, "Unknown security namespace " + securityNamespace);
            }
            if (!form.Properties.Any(p => p.Key == permissions[0]))
            {
                var states = new[] { "Allow", "Deny", "None" }.Select(s => new ValueTypeInfo { Name = s, TranslationId = s, Value = s }).ToArray();
                var namespaceProperty = NewProperty("SecurityNamespace", securityNamespace, settable: false);
                return Form(role, "ChangeOverallSecurityPermissions", new[] { namespaceProperty }
                    .Concat(permissions.Select(p => { var flag = NewProperty(p, "None", "Enum"); flag.ValueTypeInfos = states; return flag; })).ToArray());
            }
            if (!RolePermissions.TryGetValue(role.Path, out var byNamespace))
            {
                RolePermissions[role.Path] = byNamespace = new Dictionary<string, Dictionary<string, string>>();
            }
            byNamespace[securityNamespace] = permissions.ToDictionary(p => p, p => Value(form, p));
            return Result(role.Path, null);
        }

        private ConfigurationItem CreateRole(string name, string description)
        {
            var id = Guid.NewGuid().ToString();
            var role = Store(new ConfigurationItem
            {
                Path = $"Role[{id}]", ParentPath = "/RoleFolder", ItemType = "Role", DisplayName = name,
                MethodIds = new[] { "ChangeOverallSecurityPermissions" },
                Properties = new[] { NewProperty("Id", id, settable: false), NewProperty("Name", name), NewProperty("Description", description),
                    NewProperty("DualAuthorizationRequired", "False", "Tick"), NewProperty("MakeUsersAnonymousDuringPTZSession", "False", "Tick") }
            }, "/RoleFolder");
            AddFolder(role.Path, "UserFolder", "AddRoleMember");
            return role;
        }

        private void AddFolder(string parentPath, string folderType, params string[] methodIds)
        {
            Store(new ConfigurationItem
            {
                Path = parentPath == "/" ? "/" + folderType : parentPath + "/" + folderType,
                ParentPath = parentPath, ItemType = folderType, DisplayName = folderType, MethodIds = methodIds
            }, parentPath);
        }

        private ConfigurationItem Store(ConfigurationItem item, string parentPath)
        {
            item.ItemCategory = item.ItemType.EndsWith("Folder", StringComparison.Ordinal) ? "ChildItem" : "Item";
            item.EnableProperty.Enabled = true;
            _items[item.Path] = item;
            _children[item.Path] = new List<string>();
            if (parentPath != null)
            {
                _children[parentPath].Add(item.Path);
            }
            return item;
        }

        private ConfigurationItem Find(string path)
        {
            if (path != null && _items.TryGetValue(path, out var item))
            {
                return item;
            }
            throw new FaultException<PathNotFoundExceptionFault>(new PathNotFoundExceptionFault { Path = path, Message = "Path not found: " + path },
                "Path not found: " + path);
        }

        private IEnumerable<ConfigurationItem> Children(string path) => _children[path].Select(p => _items[p]);

        private static Property Property(ConfigurationItem item, string key) =>
            item.Properties.FirstOrDefault(p => string.Equals(p.Key, key, StringComparison.OrdinalIgnoreCase));

        private static string Value(ConfigurationItem item, string key) => Property(item, key)?.Value ?? "";

        private static Property NewProperty(string key, string value, string valueType = "String", bool settable = true) =>
            new Property { Key = key, Value = value, DisplayName = key, TranslationId = key, ValueType = valueType, IsSettable = settable };

        private static ConfigurationItem Form(ConfigurationItem target, string method, params Property[] properties) =>
            new ConfigurationItem { Path = target.Path, ParentPath = target.ParentPath, ItemType = InvokeInfo, DisplayName = method, MethodIds = new[] { method }, Properties = properties };

        private static ConfigurationItem Result(string path, string error) => new ConfigurationItem
        {
            Path = path, ItemType = InvokeResult, DisplayName = error == null ? "Success" : "Error",
            Properties = new[] { NewProperty("State", error == null ? "Success" : "Error", settable: false), NewProperty("Path", path, "Path", false),
                NewProperty("ErrorText", error ?? "", settable: false) }
        };

        private static ConfigurationItem Clone(ConfigurationItem item, bool withChildren) => new ConfigurationItem
        {
            Path = item.Path, ParentPath = item.ParentPath, ItemType = item.ItemType, ItemCategory = item.ItemCategory, DisplayName = item.DisplayName,
            EnableProperty = new EnableProperty { Enabled = item.EnableProperty.Enabled, DisplayName = item.EnableProperty.DisplayName },
            MethodIds = item.MethodIds.ToArray(),
            Properties = item.Properties.Select(p => new Property
            {
                Key = p.Key, Value = p.Value, DisplayName = p.DisplayName, TranslationId = p.TranslationId, ValueType = p.ValueType,
                ValueTypeInfos = p.ValueTypeInfos, IsSettable = p.IsSettable, UIGroupId = p.UIGroupId
            }).ToArray(),
            Children = new ConfigurationItem[0],
            ChildrenFilled = false
        };
    }
}
