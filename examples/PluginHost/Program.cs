// Example host: does the host application's part for one plug-in assembly against the VideoOS.Platform stand-in.
// Usage: PluginHost <plugin.dll> [--env Service|Administration|SmartClient] [--send <messageId>]
//   [--logserver <uri>] [--listen <port> --token <token>] [--answer yes|no]
//   [--add "control=value;..."]... [--edit "item name;control=value;..."]... [--delete <item name>]... [--trigger <seconds>]
//   [--system "Kind;name"]... [--winservice <service.exe>] [--overview "node;control=value;...;button"] [--action2 "action;names;names"] [--wait <seconds>]
//   [--background start] [--event <name>]
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using VideoOS.Platform;
using VideoOS.Platform.Messaging;

namespace PluginHost
{
    /// <summary>
    /// Loads one plug-in assembly, creates each PluginDefinition in it, and drives each one through
    /// Init, a listing, the options in order, its background plug-ins, an optional message and
    /// Close.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Returns 2 with no arguments, 1 when the assembly holds no usable definition, and 0
        /// otherwise.
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: PluginHost <plugin.dll> [--env Service|Administration|SmartClient] [--send <messageId>] [--logserver <uri>] [--listen <port> --token <token>] [--answer yes|no] [--add \"control=value;...\"] [--edit \"item;control=value;...\"] [--delete <item>] [--trigger <seconds>] [--background start] [--event <name>]");
                return 2;
            }
            // Uses the full path so that the resolver's directory below does not depend on the
            // working directory.
            var path = Path.GetFullPath(args[0]);
            var env = EnvironmentType.Administration;
            string send = null;
            var options = new System.Collections.Generic.List<Tuple<string, string>>();
            // Arguments after the path are read as name/value pairs, and a trailing name without a
            // value is dropped. For example, "a.dll --env Service --trigger" has length 4: the
            // pair at i=1 is read, then at i=3 the test 4 < 4 fails, so --trigger is ignored.
            for (int i = 1; i + 1 < args.Length; i += 2)
            {
                // Enum.Parse ignores case here, so "service" is accepted; an unknown name throws.
                // --env and --send are not kept in options, and every other pair is kept in order,
                // repeats included.
                if (args[i] == "--env") env = (EnvironmentType)Enum.Parse(typeof(EnvironmentType), args[i + 1], true);
                else if (args[i] == "--send") send = args[i + 1];
                else options.Add(Tuple.Create(args[i], args[i + 1]));
            }
            // Returns the last value of a single-valued option, or null when the option is absent.
            string Option(string name) => options.LastOrDefault(o => o.Item1 == name)?.Item2;
            // The log server is registered before any plug-in is created or initialised.
            if (Option("--logserver") != null) AdminClient.RegisterLogServer(Option("--logserver"));
            AdminTree.Prepare(options);
            // A missing --token is passed as null, and Listen replaces it with an empty key.
            if (Option("--listen") != null) AdminClient.Listen(int.Parse(Option("--listen")), Option("--token"));
            // Dialogs are answered only when an add, edit or delete may show one, with "yes" as
            // the default answer.
            if (options.Any(o => o.Item1 == "--add" || o.Item1 == "--edit" || o.Item1 == "--delete")) AdminClient.AnswerDialogs(Option("--answer") ?? "yes");

            // The plug-in's own references are looked up beside it.
            var dir = Path.GetDirectoryName(path);
            // Resolves only a file named after the requested assembly's simple name in the
            // plug-in's directory. Returning null leaves the load failing as it would without the
            // handler.
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                var file = Path.Combine(dir, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };

            // The environment is set before EventServerHost.Prepare runs and before the plug-in
            // assembly is loaded, so it is already in place when plug-in constructors run.
            EnvironmentManager.Instance.EnvironmentType = env;
            EventServerHost.Prepare(options);
            var assembly = Assembly.LoadFrom(path);
            Type[] types;
            // If some types fail to load, the ones that did load are kept, and the null entries
            // for failures are removed.
            try { types = assembly.GetTypes(); }
            catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null).ToArray(); }

            // A type whose fields need an assembly this runtime lacks (WPF under Mono) is skipped.
            bool IsDefinition(Type t) { try { return typeof(PluginDefinition).IsAssignableFrom(t) && !t.IsAbstract; } catch (TypeLoadException) { return false; } }
            var definitions = types.Where(IsDefinition).ToList();
            if (definitions.Count == 0)
            {
                Console.WriteLine("No PluginDefinition in " + path);
                return 1;
            }
            foreach (var type in definitions)
            {
                PluginDefinition plugin;
                // Activator wraps a constructor's exception, so the inner message is printed. Only
                // that definition is skipped.
                try { plugin = (PluginDefinition)Activator.CreateInstance(type); }
                catch (Exception ex) { Console.WriteLine($"{type.FullName} cannot be created here: {(ex.InnerException ?? ex).Message}"); continue; }
                Run(plugin, env, send, options);
            }
            // Windows services started by --winservice are stopped once, after every definition
            // has run.
            EventServerHost.Stop();
            return 0;
        }

        /// <summary>
        /// Order per plug-in: Init, listing, options, background plug-ins (when not kept), message,
        /// then closing.
        /// </summary>
        private static void Run(PluginDefinition plugin, EnvironmentType env, string send, System.Collections.Generic.List<Tuple<string, string>> options)
        {
            Console.WriteLine($"Plug-in {plugin.Name} ({plugin.Id}) by {plugin.Manufacturer}, version {plugin.VersionString}, environment {env}");
            // Init runs before any item node, action or toolbar is read.
            plugin.Init();

            foreach (var node in plugin.ItemNodes)
            {
                Console.WriteLine($"  item node: {node.NodeName} / {node.NodesName} kind {node.Kind} category {node.Category} allows {node.ItemsAllowed}");
                // A node without an item manager lists no items.
                var items = node.ItemManager?.GetItems() ?? new System.Collections.Generic.List<Item>();
                foreach (var item in items)
                    Console.WriteLine($"    item: {item.Name} ({item.FQID.ObjectId})");
                foreach (var child in node.ChildItemNodes)
                    Console.WriteLine($"    child node: {child.NodeName} kind {child.Kind}");
            }
            // A null SecurityActions list is treated as empty.
            foreach (var action in plugin.SecurityActions ?? new System.Collections.Generic.List<VideoOS.Platform.Admin.SecurityAction>())
                Console.WriteLine($"  security action: {action.Key} {action.Name}");

            var actionManager = plugin.ActionManager;
            if (actionManager != null)
                foreach (var definition in actionManager.GetActionDefinitions())
                    Console.WriteLine($"  action: {definition.Name} ({definition.Id}) - {definition.DescriptionText}");

            foreach (var v in plugin.ViewItemPlugins) Console.WriteLine($"  view item: {v.Name} ({v.Id})");
            // The client calls a toolbar plug-in's Init and places it where its place definition says; a built-in id is shown by its name.
            string Named(Guid id, Type owner) => owner.GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(f => id.Equals(f.GetValue(null)))?.Name ?? id.ToString();
            // Named prints a built-in id by the name of the public static field on the owner type
            // whose value equals it. For example, an id held by a ViewAndLayoutItem field prints
            // as that field's name; an unknown id prints as Guid text.
            foreach (var t in plugin.ViewItemToolbarPlugins)
            {
                // Init is called before the place definition is read.
                t.Init();
                var place = t.ViewItemToolbarPlaceDefinition;
                Console.WriteLine($"  toolbar item: {t.Name} ({t.Id}) on view items [{string.Join(", ", place.ViewItemIds.Select(id => Named(id, typeof(VideoOS.Platform.Client.ViewAndLayoutItem))))}]" +
                    $" in workspaces [{string.Join(", ", place.WorkSpaceIds.Select(id => Named(id, typeof(ClientControl))))}] states [{string.Join(", ", place.WorkSpaceStates)}]");
            }
            foreach (var w in plugin.WorkSpaceToolbarPlugins) Console.WriteLine($"  workspace toolbar item: {w.Name} ({w.Id})");
            foreach (var o in plugin.ToolsOptionsDialogPlugins ?? new System.Collections.Generic.List<VideoOS.Platform.Client.ToolsOptionsDialogPlugin>()) Console.WriteLine($"  options page: {o.Name} ({o.Id})");
            foreach (var o in plugin.OptionsDialogPlugins) Console.WriteLine($"  options page: {o.Name} ({o.Id})");
            foreach (var l in plugin.PluginLicenseRequest) Console.WriteLine($"  licence request: {l.Name} type {l.LicenseType}");

            // Background plug-ins meant for this environment: --background start starts them at its place among the options and
            // keeps them running until the plug-in closes; without it they are started and stopped once, after the options.
            var running = new System.Collections.Generic.List<VideoOS.Platform.Background.BackgroundPlugin>();
            // Only the presence of --background counts; its value is not checked.
            var keep = options.Any(o => o.Item1 == "--background");
            void StartBackground()
            {
                foreach (var background in plugin.BackgroundPlugins)
                {
                    // Only background plug-ins whose target environments include the chosen one
                    // are initialised and tracked for closing.
                    var runs = background.TargetEnvironments.Contains(env);
                    Console.WriteLine($"  background plug-in: {background.Name} ({background.Id}) targets {string.Join(",", background.TargetEnvironments)}{(runs ? (keep ? ", running" : ", run once") : ", not run here")}");
                    if (!runs) continue;
                    background.Init();
                    running.Add(background);
                }
            }
            // Closes exactly the background plug-ins that StartBackground initialised.
            void CloseBackground() => running.ForEach(b => b.Close());

            // Admin client edits and rule engine runs, in the order given.
            var firstNode = plugin.ItemNodes.FirstOrDefault();
            // Options that none of the handlers below take, such as --service or --logserver,
            // reach the final continue and print nothing.
            foreach (var option in options)
            {
                if (option.Item1 == "--background") { StartBackground(); continue; }
                // Add, edit and delete always act on the plug-in's first item node.
                if (option.Item1 == "--add" || option.Item1 == "--edit") AdminClient.Edit(firstNode, option.Item2, option.Item1 == "--add");
                else if (option.Item1 == "--delete") AdminClient.Delete(firstNode, option.Item2);
                else if (option.Item1 == "--trigger") AdminClient.Trigger(plugin, int.Parse(option.Item2));
                else if (AdminTree.Run(plugin, option) || EventServerHost.Run(plugin, option)) { }
                else continue;
                // After each handled option, the first node's items are printed with every
                // property except Name, so the option's effect can be seen.
                foreach (var item in firstNode?.ItemManager?.GetItems() ?? new System.Collections.Generic.List<Item>())
                    Console.WriteLine($"    item: {item.Name} {string.Join(" ", item.Properties.Where(p => p.Key != "Name").Select(p => p.Key + "=" + p.Value))}");
            }

            // Without --background, the matching background plug-ins are started after all options
            // and closed straight away.
            if (!keep)
            {
                StartBackground();
                CloseBackground();
            }

            if (send != null)
            {
                // The message is sent after the options and background plug-ins have run, and each
                // answer is printed.
                var answers = EnvironmentManager.Instance.SendMessage(new Message(send));
                Console.WriteLine($"  sent {send}: {answers.Count} answer(s) {string.Join(", ", answers)}");
            }

            // With --background, the plug-ins are closed only now, before the toolbars and the
            // plug-in itself.
            if (keep) CloseBackground();
            // Closes each toolbar plug-in that was initialised in the listing above.
            plugin.ViewItemToolbarPlugins.ForEach(t => t.Close());
            plugin.Close();
            Console.WriteLine("Closed " + plugin.Name);
        }
    }
}
