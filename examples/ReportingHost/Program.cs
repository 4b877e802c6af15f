// Does the web server's part for the reporting site (023), as IIS would: serves the site's own pages (SiteServer), and,
// for a run from the command line, requests one page and posts it back as a browser would; connect does the installer's
// part (the monitoring database and the site's client secret).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using VideoOS.Utilities.Database;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("VideoOS.Reporting.Web.Tests")]

namespace ReportingHost
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("ReportingHost connect <sql server> [client secret [authorization server uri]] | serve <port> | page <port> <page.aspx?query> [<control to post back>...]");
                Console.WriteLine("  serve and page: [--management <client secret> <user token>=<user name>] starts the management server stand-in");
                return 1;
            }
            try
            {
                StartManagementServer(ref args);
                Run(args);
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.GetType().Name + ": " + ex.Message);
                return 2;
            }
        }

        private static void Run(string[] args)
        {
            switch (args[0])
            {
                case "connect":
                    // The installer's part: the monitoring database's connection string for this machine.
                    new SqlConnectionStorageConfigurator(SqlConnectionServerType.Secondary)
                        .WriteConnectionString(SqlConnectionUtilities.GenerateConnectionString(args[1], "Surveillance"));
                    Console.WriteLine("Monitoring database: " + args[1]);
                    if (args.Length > 2)
                    {
                        // and the site's client secret, which the plug-in protects on first use (idp.tmp -> idp.sec).
                        var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VideoOS", "Report Web Server", "Logs");
                        Directory.CreateDirectory(folder);
                        File.WriteAllText(Path.Combine(folder, "idp.tmp"), args[2]);
                        Console.WriteLine("Client secret written to " + folder);
                    }
                    if (args.Length > 3)
                    {
                        // and the management server's identity server, in the site's settings.
                        var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site", "Web.config");
                        var config = XDocument.Load(file);
                        config.Descendants("add").First(a => (string)a.Attribute("key") == "AuthorizationServerUri").SetAttributeValue("value", args[3]);
                        config.Save(file);
                        Console.WriteLine("AuthorizationServerUri: " + args[3]);
                    }
                    break;
                case "serve":
                    SiteServer.Start(int.Parse(args[1], CultureInfo.InvariantCulture));
                    Console.WriteLine("Reporting site on http://127.0.0.1:" + args[1] + "/");
                    Thread.Sleep(Timeout.Infinite);
                    break;
                case "page":
                    // The site served here, and a browser's part: the page, then a postback for each named control
                    // (a link button, a timer) with the hidden fields of the last answer; redirects are followed.
                    SiteServer.Start(int.Parse(args[1], CultureInfo.InvariantCulture));
                    var url = "http://127.0.0.1:" + args[1] + "/" + args[2];
                    var html = Request(ref url, null);
                    foreach (var target in args.Skip(3))
                    {
                        Console.WriteLine("-- postback: " + target);
                        html = Request(ref url, PostbackForm(html, target));
                    }
                    break;
                default:
                    throw new ArgumentException("Unknown command " + args[0]);
            }
        }

        private static ManagementServerStandIn.ManagementServer _managementServer;

        private static void StartManagementServer(ref string[] args)
        {
            // At the site's AuthorizationServerUri, for the site's client id (its Web.config) and the given secret.
            var i = Array.IndexOf(args, "--management");
            if (i < 0)
                return;
            var user = args[i + 2].Split(new[] { '=' }, 2);
            var config = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site", "Web.config"));
            string Setting(string key) => config.Descendants("add").First(a => (string)a.Attribute("key") == key).Attribute("value").Value;
            _managementServer = new ManagementServerStandIn.ManagementServer(new Uri(Setting("AuthorizationServerUri")).Port);
            _managementServer.AddClient(Setting("ClientRegistrationId"), args[i + 1]);
            _managementServer.AddUser(user[0], user[1]);
            _managementServer.Start();
            Console.WriteLine("Management server stand-in at " + Setting("AuthorizationServerUri") + ", user " + user[1]);
            args = args.Take(i).Concat(args.Skip(i + 3)).ToArray();
        }

        /// <summary>A browser's postback of the page: its hidden fields, with the named control as the event target.</summary>
        internal static string PostbackForm(string html, string target) =>
            string.Join("&", Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
                .Cast<Match>().Where(m => m.Groups[1].Value != "__EVENTTARGET")
                .Select(m => m.Groups[1].Value + "=" + Uri.EscapeDataString(WebUtility.HtmlDecode(m.Groups[2].Value)))
                .Concat(new[] { "__EVENTTARGET=" + Uri.EscapeDataString(target) }));

        /// <summary>One request, a POST of the form when there is one; a redirect is not followed, an error status is answered too.</summary>
        internal static HttpWebResponse Send(string url, string form)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.AllowAutoRedirect = false;
            request.Timeout = 120000;
            if (form != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                using (var writer = new StreamWriter(request.GetRequestStream()))
                    writer.Write(form);
            }
            try
            {
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                return (HttpWebResponse)ex.Response;
            }
        }

        private static string Request(ref string url, string form)
        {
            for (var hop = 0; ; hop++)
            {
                using (var response = Send(url, form))
                using (var body = new MemoryStream())
                {
                    response.GetResponseStream().CopyTo(body);
                    Console.WriteLine((int)response.StatusCode + " " + url + " (" + response.ContentType + ", " + body.Length + " bytes)");
                    var location = response.Headers["Location"];
                    if (location != null && hop < 3)
                    {
                        url = new Uri(new Uri(url), location).ToString();
                        form = null;
                        continue;
                    }
                    if (response.ContentType == "application/pdf")
                    {
                        File.WriteAllBytes("Report.pdf", body.ToArray());
                        Console.WriteLine("PDF saved: Report.pdf");
                        return string.Empty;
                    }
                    var html = Encoding.UTF8.GetString(body.ToArray());
                    // The page's text, without scripts and tags.
                    var text = Regex.Replace(Regex.Replace(html, "<script.*?</script>|<style.*?</style>", " ", RegexOptions.Singleline), "<[^>]*>", " ");
                    Console.WriteLine(Regex.Replace(WebUtility.HtmlDecode(text), "\\s+", " ").Trim());
                    return html;
                }
            }
        }
    }
}
