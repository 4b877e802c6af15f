// Stands in for the identity server's token endpoint on 127.0.0.1 (what the recorder's configuration names as its
// authorization server): a client-credentials grant for one registered client id and secret answers an unsigned JWT
// for the requested scope; any other client is refused with "invalid_client".
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

namespace DriverHost
{
    public sealed class TokenServerStandIn : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _clientId;
        private readonly string _secret;

        public TokenServerStandIn(string clientId, string secret)
        {
            _clientId = clientId;
            _secret = secret;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Authority = "http://127.0.0.1:" + port + "/IDP";
            _listener.Prefixes.Add(Authority + "/");
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Authority { get; }

        public int TokensIssued { get; private set; }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException) { return; }
                string body;
                using (var reader = new StreamReader(context.Request.InputStream)) body = reader.ReadToEnd();
                var form = HttpUtility.ParseQueryString(body);
                string answer;
                if (!context.Request.Url.AbsolutePath.EndsWith("/connect/token", StringComparison.Ordinal) || form["grant_type"] != "client_credentials")
                {
                    context.Response.StatusCode = 400;
                    answer = "{\"error\":\"unsupported_grant_type\"}";
                }
                else if (form["client_id"] != _clientId || form["client_secret"] != _secret)
                {
                    context.Response.StatusCode = 400;
                    answer = "{\"error\":\"invalid_client\"}";
                }
                else
                {
                    var expires = DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds();
                    var token = Base64Url("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." +
                        Base64Url("{\"client_id\":\"" + _clientId + "\",\"scope\":\"" + form["scope"] + "\",\"exp\":" + expires + "}") + ".";
                    TokensIssued++;
                    answer = "{\"access_token\":\"" + token + "\",\"token_type\":\"Bearer\",\"expires_in\":3600}";
                }
                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static string Base64Url(string text) =>
            Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        public void Dispose() => _listener.Close();
    }
}
