// Stands in for the management server that the reporting site asks (at its AuthorizationServerUri): the identity
// server's token endpoint (a client-credentials grant for the site's registered client id and secret answers an
// unsigned JWT), the server-command service's GetUserInfo (the user behind a user token it was given) and the security
// service's HasPermissionByActionList (its users may read; an unknown SID may not). SOAP calls need a token it issued.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace ReportingHost
{
    public sealed class ManagementServerStandIn : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _clientId;
        private readonly string _secret;
        private readonly Dictionary<string, string> _users;
        private readonly HashSet<string> _issued = new HashSet<string>();

        /// <param name="users">user token → user name; a user's SID is made from its name.</param>
        public ManagementServerStandIn(Uri authority, string clientId, string secret, Dictionary<string, string> users)
        {
            _clientId = clientId;
            _secret = secret;
            _users = users;
            _listener.Prefixes.Add(new UriBuilder(authority.Scheme, authority.Host, authority.Port).Uri.ToString());
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private static string Sid(string name) =>
            "S-1-5-21-" + ((uint)name.GetHashCode()).ToString(CultureInfo.InvariantCulture);

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException) { return; }
                string body;
                using (var reader = new StreamReader(context.Request.InputStream)) body = reader.ReadToEnd();
                var path = context.Request.Url.AbsolutePath;
                string answer;
                if (path.EndsWith("/connect/token", StringComparison.Ordinal))
                {
                    context.Response.ContentType = "application/json";
                    answer = Token(HttpUtility.ParseQueryString(body), context.Response);
                }
                else if (!_issued.Contains((context.Request.Headers["Authorization"] ?? string.Empty).Replace("Bearer ", string.Empty)))
                {
                    context.Response.StatusCode = 401;
                    answer = string.Empty;
                }
                else
                {
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    answer = Soap(XDocument.Parse(body).Descendants().First(e => e.Parent?.Name.LocalName == "Body"));
                }
                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private string Token(System.Collections.Specialized.NameValueCollection form, HttpListenerResponse response)
        {
            if (form["grant_type"] != "client_credentials" || form["client_id"] != _clientId || form["client_secret"] != _secret)
            {
                response.StatusCode = 400;
                return "{\"error\":\"invalid_client\"}";
            }
            var expires = DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds();
            var token = Base64Url("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." +
                Base64Url("{\"client_id\":\"" + _clientId + "\",\"scope\":\"" + form["scope"] + "\",\"exp\":" + expires + "}") + ".";
            lock (_issued) _issued.Add(token);
            return "{\"access_token\":\"" + token + "\",\"token_type\":\"Bearer\",\"expires_in\":3600}";
        }

        // The answers are written as the site's WCF client under Mono reads them (data-contract members and arrays).
        private string Soap(XElement call)
        {
            XNamespace ns = call.Name.Namespace;
            string result;
            switch (call.Name.LocalName)
            {
                case "GetUserInfo":
                    var token = call.Element(ns + "token")?.Value ?? string.Empty;
                    result = _users.TryGetValue(token, out var name)
                        ? "<d:name>" + SecurityElement.Escape(name) + "</d:name><d:sid>" + Sid(name) + "</d:sid>"
                        : null;
                    break;
                case "HasPermissionByActionList":
                    var sid = call.Element(ns + "sid")?.Value;
                    var known = _users.Values.Any(n => Sid(n) == sid);
                    result = string.Concat(call.Element(ns + "securityActions").Elements().Select(a => "<d:boolean>" + (known ? "true" : "false") + "</d:boolean>"));
                    break;
                default:
                    throw new NotSupportedException(call.Name.LocalName);
            }
            var members = call.Name.LocalName == "GetUserInfo"
                ? "http://schemas.datacontract.org/2004/07/" + typeof(VideoOS.WebService.Common.ServerCommandService.UserInfo).Namespace
                : "http://schemas.microsoft.com/2003/10/Serialization/Arrays";
            var value = result == null ? string.Empty : "<" + call.Name.LocalName + "Result xmlns:d=\"" + members + "\">" + result + "</" + call.Name.LocalName + "Result>";
            return "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><" + call.Name.LocalName + "Response xmlns=\"" + ns.NamespaceName + "\">" +
                value + "</" + call.Name.LocalName + "Response></s:Body></s:Envelope>";
        }

        private static string Base64Url(string text) =>
            Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        public void Dispose() => _listener.Close();
    }
}
