// Stand-in for the management server's configuration REST API (/managementServer/Rest), which can't be had here.
// It serves, over HttpListener on 127.0.0.1, the routes part 059's client calls: plug-in items under a kind
// (GET/DELETE /drarivelKinds/{kind}/drarivelItems/{id}) and monitors (GET/PUT /monitors/{id}), kept in memory.
// A request without "Authorization: Bearer <token>" gets 401; an unknown id 404; an id that is no GUID 400.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace VideoOS.ManagementServer.ConfigRestApi
{
    /// <summary>
    /// Each accept callback queues the next accept before it handles its own request, and it
    /// returns quietly once the listener is closed. Any exception from Handle, such as a body that
    /// is not JSON, becomes a 400 response with an error object. A PUT merges the sent JSON into
    /// the stored monitor and puts the id back afterwards. A comma-separated tasks query parameter
    /// is echoed back as an array.
    /// </summary>
    public sealed class ConfigRestApiServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _token;

        public ConcurrentDictionary<Guid, JObject> Items { get; } = new ConcurrentDictionary<Guid, JObject>();
        public ConcurrentDictionary<Guid, Guid> ItemKinds { get; } = new ConcurrentDictionary<Guid, Guid>();
        public ConcurrentDictionary<Guid, JObject> Monitors { get; } = new ConcurrentDictionary<Guid, JObject>();

        public ConfigRestApiServer(int port, string token)
        {
            _token = token;
            BaseUri = new Uri("http://127.0.0.1:" + port + "/");
            _listener.Prefixes.Add(BaseUri + "managementServer/Rest/");
        }

        public Uri BaseUri { get; }

        public void AddItem(Guid kind, Guid id, string name)
        {
            Items[id] = new JObject { ["id"] = id, ["name"] = name, ["displayName"] = name };
            ItemKinds[id] = kind;
        }

        public void AddMonitor(Guid id, string name) => Monitors[id] = new JObject { ["id"] = id, ["name"] = name, ["displayName"] = name };

        public void Start()
        {
            _listener.Start();
            _listener.BeginGetContext(OnContext, null);
        }

        private void OnContext(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(result);
                _listener.BeginGetContext(OnContext, null);
            }
            catch (Exception ex) when (ex is ObjectDisposedException || ex is HttpListenerException)
            {
                return;
            }
            int status;
            JObject body;
            try
            {
                status = Handle(context.Request, out body);
            }
            catch (Exception ex)
            {
                status = 400;
                body = Error(ex.Message);
            }
            var bytes = Encoding.UTF8.GetBytes(body.ToString());
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private int Handle(HttpListenerRequest request, out JObject body)
        {
            if (request.Headers["Authorization"] != "Bearer " + _token)
            {
                body = Error("Missing or invalid bearer token");
                return 401;
            }
            var segments = request.Url.AbsolutePath.Substring("/managementServer/Rest/".Length).Trim('/').Split('/');
            if (segments.Length == 4 && segments[0] == "drarivelKinds" && segments[2] == "drarivelItems")
            {
                Guid kind = Guid.Parse(segments[1]), id = Guid.Parse(segments[3]);
                if (!Items.TryGetValue(id, out var item) || ItemKinds[id] != kind)
                    return NotFound(out body);
                if (request.HttpMethod == "DELETE")
                {
                    Items.TryRemove(id, out _);
                    body = new JObject { ["state"] = "Success" };
                    return 200;
                }
                body = new JObject { ["data"] = item };
                return 200;
            }
            if (segments.Length == 2 && segments[0] == "monitors")
            {
                var id = Guid.Parse(segments[1]);
                if (!Monitors.TryGetValue(id, out var monitor))
                    return NotFound(out body);
                if (request.HttpMethod == "PUT")
                {
                    using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                        monitor.Merge(JObject.Parse(reader.ReadToEnd()));
                    monitor["id"] = id;
                }
                body = new JObject { ["data"] = monitor };
                var tasks = request.QueryString["tasks"];
                if (tasks != null)
                    body["tasks"] = new JArray(tasks.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                return 200;
            }
            return NotFound(out body);
        }

        private static int NotFound(out JObject body)
        {
            body = Error("Not found");
            return 404;
        }

        private static JObject Error(string message) => new JObject { ["error"] = message };

        public void Dispose() => _listener.Close();
    }
}
