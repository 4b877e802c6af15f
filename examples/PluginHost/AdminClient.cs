// Example host, admin and rule-engine part: edits a plug-in's items the way the admin client's user does
// (fields typed into the plug-in's own detail control, dialogs answered), runs its rule actions on them the way
// the event server does, and listens on 127.0.0.1 as a webhook receiver would.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Data;

namespace PluginHost
{
    internal static class AdminClient
    {
        /// <summary>The service type id under which the host registers its Log Server.</summary>
        private static readonly Guid LogServerServiceType = new Guid("3d6f1153-92ad-43f1-b467-9482ffd291b2");

        public static void RegisterLogServer(string uri)
        {
            Configuration.Instance.RegisterServiceUriInfo(Configuration.Instance.ServerFQID.ServerId,
                new Configuration.ServiceURIInfo { Type = LogServerServiceType, Name = "Log Server", UriArray = new[] { uri }, Enabled = true });
        }

        /// <summary>Answers each message box the plug-in shows, as a user would, by clicking the button named by the answer (or OK).</summary>
        public static Timer AnswerDialogs(string answer)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    var buttons = form.Controls.OfType<Button>().ToList();
                    var button = buttons.FirstOrDefault(b => string.Equals(b.Text, answer, StringComparison.OrdinalIgnoreCase))
                                 ?? buttons.FirstOrDefault(b => b.Text == "OK") ?? buttons.First();
                    Console.WriteLine($"    dialog \"{form.Text}\": {button.Text}");
                    button.PerformClick();
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>"Name of an existing item;control=value;..." edits it, "control=value;..." adds a new item.</summary>
        public static void Edit(ItemNode node, string spec, bool add)
        {
            var parts = spec.Split(';').ToList();
            var manager = node.ItemManager;
            var control = manager.GenerateDetailUserControl();
            Item item;
            if (add)
                item = manager.CreateItem(null, new FQID(Configuration.Instance.ServerFQID.ServerId, Guid.Empty, Guid.NewGuid(), FolderType.No, node.Kind));
            else
            {
                item = Find(node, parts[0]);
                parts.RemoveAt(0);
                manager.FillUserControl(item);
            }
            foreach (var field in parts.Select(p => p.Split(new[] { '=' }, 2)))
                control.Controls.Find(field[0], true).Single().Text = field[1];
            var saved = manager.ValidateAndSaveUserControl();
            Console.WriteLine($"  {(add ? "add" : "edit")} {manager.GetItemName()}: {(saved ? "saved" : "refused")}");
            manager.ReleaseUserControl();
        }

        public static void Delete(ItemNode node, string name)
        {
            var manager = node.ItemManager;
            manager.GenerateDetailUserControl();
            manager.DeleteItem(Find(node, name));
            Console.WriteLine("  deleted " + name);
            manager.ReleaseUserControl();
        }

        private static Item Find(ItemNode node, string name) =>
            node.ItemManager.GetItems().FirstOrDefault(i => i.Name == name) ?? throw new ArgumentException("No item named " + name);

        /// <summary>Fires each rule action on all items of the kinds it accepts, with one event, as the event server does.</summary>
        public static void Trigger(PluginDefinition plugin, int waitSeconds)
        {
            var baseEvent = new BaseEvent
            {
                EventHeader = new EventHeader { ID = Guid.NewGuid(), Timestamp = DateTime.UtcNow, Type = "Host", Name = "Test event", Message = "Triggered by PluginHost" }
            };
            foreach (var definition in plugin.ActionManager.GetActionDefinitions())
            {
                var kinds = definition.ActionItemKind?.ItemKinds ?? new Collection<Guid>();
                var items = plugin.ItemNodes.Where(n => kinds.Contains(n.Kind)).SelectMany(n => n.ItemManager.GetItems()).ToList();
                Console.WriteLine($"  execute {definition.Name} on {string.Join(", ", items.Select(i => i.Name))}");
                // On a worker thread, as in the event server: not on this host's WinForms thread.
                System.Threading.Tasks.Task.Run(() => plugin.ActionManager.ExecuteAction(definition.Id, new Collection<FQID>(items.Select(i => i.FQID).ToList()), baseEvent)).Wait();
            }
            System.Threading.Thread.Sleep(waitSeconds * 1000);
        }

        /// <summary>A webhook receiver on 127.0.0.1: prints each post and checks its HMAC-SHA256 signature with the token.</summary>
        public static void Listen(int port, string token)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            listener.BeginGetContext(OnRequest, Tuple.Create(listener, token ?? ""));
            Console.WriteLine($"  receiver listening on http://127.0.0.1:{port}/");
        }

        private static void OnRequest(IAsyncResult result)
        {
            var state = (Tuple<HttpListener, string>)result.AsyncState;
            var context = state.Item1.EndGetContext(result);
            state.Item1.BeginGetContext(OnRequest, state);
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            var signature = context.Request.Headers["X-Hub-Signature-256"];
            var expected = "sha256=" + Convert.ToBase64String(new HMACSHA256(Encoding.UTF8.GetBytes(state.Item2)).ComputeHash(Encoding.UTF8.GetBytes(body)));
            Console.WriteLine($"  received {context.Request.HttpMethod} {context.Request.Url.AbsolutePath} ({body.Length} bytes), signature {(signature == expected ? "valid" : "INVALID")}: {signature}");
            Console.WriteLine("    " + body);
            context.Response.StatusCode = 200;
            context.Response.Close();
        }
    }
}
