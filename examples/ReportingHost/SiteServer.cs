// Does IIS's part for the reporting site (023): the site folder beside this program (its markup, Web.config and bin,
// copied there by the build) becomes an ASP.NET application in this process (ApplicationHost), and an HttpListener on
// 127.0.0.1 hands each request to it, so the site's own pages run their lifecycle and their output is sent back.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Web;
using System.Web.Hosting;

namespace ReportingHost
{
    /// <summary>
    /// A MarshalByRefObject, because ApplicationHost.CreateApplicationHost builds the instance
    /// inside the new application domain and hands back only a proxy; calls such as Listen cross
    /// into that domain through it.
    /// </summary>
    public sealed class SiteServer : MarshalByRefObject
    {
        /// <summary>
        /// Created and used only inside the site's domain, because Listen is reached through the
        /// proxy.
        /// </summary>
        private HttpListener _listener;

        public static SiteServer Start(int port)
        {
            var site = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site");
            // Makes a new application domain whose virtual root "/" maps to the site folder, and
            // loads SiteServer there, so its assembly must be loadable from that domain.
            var server = (SiteServer)ApplicationHost.CreateApplicationHost(typeof(SiteServer), "/", site);
            server.Listen(port);
            return server;
        }

        /// <summary>
        /// A null lease means the remote object never expires, so the proxy returned by Start and
        /// the listener's callbacks stay usable however long the process serves.
        /// </summary>
        public override object InitializeLifetimeService() => null;

        public void Listen(int port)
        {
            // The packages sit beside bin (see ReportingHost.csproj); the site's domain probes bin only.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                // Looks up a failed load by simple name in the application root, for example "Foo,
                // Version=..." becomes site\Foo.dll; null lets the load fail as it would
                // otherwise.
                var file = Path.Combine(HttpRuntime.AppDomainAppPath, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            _listener = new HttpListener();
            _listener.Prefixes.Add(string.Format(CultureInfo.InvariantCulture, "http://127.0.0.1:{0}/", port));
            _listener.Start();
            // Only one accept is pending at a time; OnContext re-arms it.
            _listener.BeginGetContext(OnContext, null);
        }

        private void OnContext(IAsyncResult result)
        {
            var context = _listener.EndGetContext(result);
            // Re-armed before this request is processed, so further requests are accepted while
            // this one runs and requests can overlap.
            _listener.BeginGetContext(OnContext, null);
            try
            {
                var request = new ListenerWorkerRequest(context);
                HttpRuntime.ProcessRequest(request);
                // ProcessRequest can return before the page has finished, so the thread waits for
                // Done, set on the final flush or EndOfRequest; closing the response earlier would
                // cut the output short.
                request.Done.WaitOne();
            }
            finally
            {
                // Runs even if the runtime throws, so the client always gets its connection ended.
                context.Response.Close();
            }
        }

        /// <summary>
        /// Presents one HttpListener request to HttpRuntime, and writes the runtime's status,
        /// headers and body back onto the listener's response.
        /// </summary>
        private sealed class ListenerWorkerRequest : SimpleWorkerRequest
        {
            private readonly HttpListenerContext _context;
            private readonly byte[] _body;

            public readonly System.Threading.ManualResetEvent Done = new System.Threading.ManualResetEvent(false);

            public ListenerWorkerRequest(HttpListenerContext context)
                : base(context.Request.Url.AbsolutePath.TrimStart('/'), context.Request.Url.Query.TrimStart('?'), TextWriter.Null)
            {
                _context = context;
                using (var body = new MemoryStream())
                {
                    // The whole body is read here, which can be empty for a GET; that is why every
                    // body getter below serves this array and says it is entirely preloaded.
                    context.Request.InputStream.CopyTo(body);
                    _body = body.ToArray();
                }
            }

            public override string GetHttpVerbName() => _context.Request.HttpMethod;

            public override string GetRawUrl() => _context.Request.RawUrl;

            public override string GetLocalAddress() => _context.Request.LocalEndPoint.Address.ToString();

            public override int GetLocalPort() => _context.Request.LocalEndPoint.Port;

            public override string GetServerName() => _context.Request.Url.Host;

            /// <summary>
            /// The runtime asks by index; the index is turned into its header name, and a header
            /// that is absent yields null.
            /// </summary>
            public override string GetKnownRequestHeader(int index) => _context.Request.Headers[GetKnownRequestHeaderName(index)];

            public override string GetUnknownRequestHeader(string name) => _context.Request.Headers[name];

            public override byte[] GetPreloadedEntityBody() => _body;

            public override int GetPreloadedEntityBodyLength() => _body.Length;

            public override bool IsEntireEntityBodyIsPreloaded() => true;

            public override void SendStatus(int statusCode, string statusDescription)
            {
                // Status must be set before the first body write, because HttpListener sends its
                // headers at that point.
                _context.Response.StatusCode = statusCode;
                _context.Response.StatusDescription = statusDescription;
            }

            public override void SendKnownResponseHeader(int index, string value) => SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);

            public override void SendUnknownResponseHeader(string name, string value)
            {
                // The runtime's framing headers are dropped, so they cannot clash with the framing
                // HttpListener does itself.
                if (name == "Content-Length" || name == "Transfer-Encoding")
                    return;
                // Location and Content-Type are set through the response's own properties; any
                // other header is added as it comes.
                if (name == "Location")
                    _context.Response.RedirectLocation = value;
                else if (name == "Content-Type")
                    _context.Response.ContentType = value;
                else
                    _context.Response.AddHeader(name, value);
            }

            public override void SendResponseFromMemory(byte[] data, int length) => _context.Response.OutputStream.Write(data, 0, length);

            public override void FlushResponse(bool finalFlush)
            {
                // Intermediate flushes need nothing, because the data has already been written to
                // the output stream.
                if (finalFlush)
                    Done.Set();
            }

            /// <summary>
            /// Also releases OnContext for requests that end without a final flush; setting the
            /// event twice does no harm.
            /// </summary>
            public override void EndOfRequest() => Done.Set();
        }
    }
}
