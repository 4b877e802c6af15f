// Example host, event server part: the recorder's own items (cameras, events) that a rule picks, a Windows service
// started beside the plug-in as the service control manager starts it (its messages then travel on the host's
// in-memory message channel, as they travel through the event server), and rule actions with two item lists.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using VideoOS.Platform;
using VideoOS.Platform.Data;
using VideoOS.Platform.RuleAction;

namespace PluginHost
{
    internal static class EventServerHost
    {
        private static readonly BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
        private static readonly List<ServiceBase> _services = new List<ServiceBase>();

        /// <summary>--system "Kind;name" adds a recorder item (e.g. Camera, TriggerEvent); --winservice "path.exe" starts the services in it.</summary>
        public static void Prepare(List<Tuple<string, string>> options)
        {
            foreach (var o in options.Where(o => o.Item1 == "--system"))
            {
                var p = o.Item2.Split(new[] { ';' }, 2);
                var kind = (Guid)typeof(Kind).GetField(p[0]).GetValue(null);
                Configuration.Instance.AddSystemItem(new Item(new FQID(EnvironmentManager.Instance.MasterSite.ServerId, Guid.Empty, Guid.NewGuid(), FolderType.No, kind), p[1]));
            }
            foreach (var o in options.Where(o => o.Item1 == "--winservice"))
            {
                var path = Path.GetFullPath(o.Item2);
                AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
                {
                    var file = Path.Combine(Path.GetDirectoryName(path), new AssemblyName(e.Name).Name + ".dll");
                    return File.Exists(file) ? Assembly.LoadFrom(file) : null;
                };
                foreach (var type in Assembly.LoadFrom(path).GetTypes().Where(t => typeof(ServiceBase).IsAssignableFrom(t) && !t.IsAbstract))
                {
                    var service = (ServiceBase)Activator.CreateInstance(type);
                    typeof(ServiceBase).GetMethod("OnStart", Hidden).Invoke(service, new object[] { new string[0] });
                    _services.Add(service);
                    Console.WriteLine($"  service {type.Name} started");
                }
            }
        }

        /// <summary>--action2 "action;names;names" fires a rule action on the items named in its two lists; --event name posts the event
        /// of the recorder item of that name (Server.NewEventIndication), as the event server does when it fires; --wait seconds. False for other options.</summary>
        public static bool Run(PluginDefinition plugin, Tuple<string, string> option)
        {
            if (option.Item1 == "--wait")
            {
                System.Threading.Thread.Sleep(int.Parse(option.Item2) * 1000);
                return true;
            }
            if (option.Item1 == "--event")
            {
                var source = Configuration.Instance.GetItems().LastOrDefault(i => i.Name == option.Item2) ?? throw new ArgumentException("No recorder item named " + option.Item2);
                EnvironmentManager.Instance.PostMessage(new VideoOS.Platform.Messaging.Message(VideoOS.Platform.Messaging.MessageId.Server.NewEventIndication,
                    new BaseEvent { EventHeader = new EventHeader { ID = Guid.NewGuid(), Timestamp = DateTime.UtcNow, Type = "System", Name = source.Name, Message = source.Name,
                        Source = new EventSource { FQID = source.FQID, Name = source.Name } } }));
                Console.WriteLine($"  event {source.Name} posted");
                return true;
            }
            if (option.Item1 != "--action2") return false;
            var p = option.Item2.Split(';');
            var definition = plugin.ActionManager.GetActionDefinitions().First(d => d.Name == p[0]);
            Collection<FQID> Pick(ActionElement element, string names)
            {
                var kinds = element?.ItemKinds ?? new Collection<Guid>();
                var items = plugin.ItemNodes.Where(n => kinds.Contains(n.Kind)).SelectMany(n => n.ItemManager.GetItems())
                    .Concat(kinds.SelectMany(k => Configuration.Instance.GetItemsByKind(k))).ToList();
                var picked = names.Split(',').Where(n => n.Length > 0).Select(n => items.FirstOrDefault(i => i.Name == n) ?? throw new ArgumentException("No item named " + n));
                return new Collection<FQID>(picked.Select(i => i.FQID).ToList());
            }
            var first = Pick(definition.ActionItemKind, p[1]);
            var second = Pick(definition.ActionItemKind2, p[2]);
            var baseEvent = new BaseEvent { EventHeader = new EventHeader { ID = Guid.NewGuid(), Timestamp = DateTime.UtcNow, Type = "Host", Name = "Test event", Message = "Triggered by PluginHost" } };
            Console.WriteLine($"  execute {definition.Name} on {p[1]} / {p[2]}");
            // On a worker thread, as in the event server.
            System.Threading.Tasks.Task.Run(() => plugin.ActionManager.ExecuteAction2(definition.Id, first, second, baseEvent)).Wait();
            return true;
        }

        /// <summary>Stops the started services, as the service control manager does on shutdown.</summary>
        public static void Stop()
        {
            foreach (var service in _services)
            {
                typeof(ServiceBase).GetMethod("OnStop", Hidden).Invoke(service, null);
                Console.WriteLine($"  service {service.GetType().Name} stopped");
            }
        }
    }
}
