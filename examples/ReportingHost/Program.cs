// Does the web server's part for the reporting site (023), whose markup IIS would serve: each command makes the
// back-end calls (109) one page request makes, with the given parameters, and prints the report data or the error.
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
using Syncfusion.HtmlConverter;
using VideoOS.Reporting.Web.Plugin.Business;
using VideoOS.Reporting.Web.Plugin.Business.Model;
using VideoOS.Reporting.Web.Plugin.Live;
using VideoOS.Utilities.Database;

namespace ReportingHost
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("ReportingHost connect <sql server> [client secret] | recording-server <recorderId> | server <serverId> | failover <serverId> <host>");
                Console.WriteLine("  | cameras <recorderId> | live <host> | history <day|week|month> <instanceId> | alarms <event server> <token> <report type> <timescale>");
                Console.WriteLine("  | print <url> <file.pdf> | authenticate <token> | camera <cameraId> | history-camera|history-disks|history-network|history-storage <id> [<day|week|month>]");
                Console.WriteLine("  | history-server <failoverServerId> <day|week|month>");
                Console.WriteLine("  | serve <port> | page <port> <page.aspx?query> [<control to post back>...]");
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
                    break;
                case "recording-server":
                    {
                        // RecordingServerReport.Page_Load, then its status timer (twice: the first tick starts the query).
                        var id = Guid.Parse(args[1]);
                        Try("RecorderOverview", () => Print(Database.RecorderOverview(id)));
                        Try("DiskOverview", () => Database.DiskOverview(id).ToList().ForEach(Print));
                        Try("StorageOverview", () => Database.StorageOverview(id).ToList().ForEach(Print));
                        Tick(() => Print(LiveStatusProvider.GetRecorderStatus(id)));
                        Try("GetMaxPhysicalMemory", () => Console.WriteLine("physical memory: " + Database.GetMaxPhysicalMemory(1)));
                        Tick(() => LiveDataProvider.GetAdaptersLiveData(id, "127.0.0.1").ToList().ForEach(Print));
                        Tick(() => Print(LiveDataProvider.GetDiskReadSpeed("127.0.0.1", "C:")));
                        break;
                    }
                case "server":
                    Try("ServerOverview", () => Print(Database.ServerOverview(Guid.Parse(args[1]))));
                    break;
                case "failover":
                    Tick(() => Print(LiveStatusProvider.GetFailoverStatus(Guid.Parse(args[1]), args[2])));
                    Try("QueryRecorderNames", () => Database.QueryRecorderNames(new[] { Guid.Parse(args[1]) }).ToList().ForEach(Print));
                    break;
                case "camera":
                    // CameraReport.Page_Load and its refresh timer.
                    Tick(() => Print(LiveStatusProvider.GetDeviceStatusByCamera(Guid.Parse(args[1]))));
                    break;
                case "history-camera":
                    Try("GetDeviceOverview", () => Database.GetDeviceOverview(Guid.Parse(args[1])).ToList().ForEach(Print));
                    Try("GetDeviceInstancesOverview", () => Print(Database.GetDeviceInstancesOverview(Guid.Parse(args[1]))));
                    break;
                case "history-disks":
                    Try("DiskOverview", () => Database.DiskOverview(Guid.Parse(args[1])).ToList().ForEach(Print));
                    break;
                case "history-network":
                    Try("AdapterOverview", () => Database.AdapterOverview(Guid.Parse(args[1])).ToList().ForEach(Print));
                    break;
                case "history-storage":
                    Try("StorageOverview", () => Database.StorageOverview(Guid.Parse(args[1])).ToList().ForEach(Print));
                    break;
                case "history-server":
                    Try("GetFailoverIncidents", () => Database.GetFailoverIncidents(Guid.Parse(args[1]), (Timescale)Enum.Parse(typeof(Timescale), args[2], true)).ToList().ForEach(Print));
                    break;
                case "cameras":
                    Tick(() =>
                    {
                        var result = LiveStatusProvider.GetDeviceStatusByRecorder(Guid.Parse(args[1]));
                        Print(result);
                        result.DeviceStatus?.ToList().ForEach(Print);
                    });
                    break;
                case "live":
                    // The CPU and memory timers of the server pages.
                    Tick(() =>
                    {
                        Print(LiveDataProvider.GetLiveCpu(args[1]));
                        Print(LiveDataProvider.GetLiveMemory(args[1], 8192));
                    });
                    break;
                case "history":
                    {
                        var scale = (Timescale)Enum.Parse(typeof(Timescale), args[1], true);
                        Try("GetHistoryData", () => Database.GetHistoryData(scale, int.Parse(args[2]), 0).ToList().ForEach(Print));
                        break;
                    }
                case "alarms":
                    {
                        // HistoryAlarms.Page_Load: the servers and sub reports of the chosen report.
                        var type = (AlarmReportType)Enum.Parse(typeof(AlarmReportType), args[3], true);
                        var scale = (AlarmTimescale)Enum.Parse(typeof(AlarmTimescale), args[4], true);
                        var session = Guid.NewGuid();
                        Try("GetServers", () => AlarmProvider.GetServers(session, type, scale, args[1], TimeZoneInfo.Utc, args[2], "en-US").ForEach(Print));
                        Try("GetSubReports", () => AlarmProvider.GetSubReports(session, type, scale, args[1], TimeZoneInfo.Utc, args[2], "en-US").ForEach(Print));
                        Try("GetHistoryData", () => AlarmProvider.GetHistoryData(session, Guid.Empty, type, scale, args[1], TimeZoneInfo.Utc, args[2], "en-US").ForEach(Print));
                        Try("GetSummaryData", () => AlarmProvider.GetSummaryData(session, Guid.Empty, type, scale, default(ResponseTime), args[1], TimeZoneInfo.Utc, args[2], "en-US").ForEach(Print));
                        // AlarmHeader.LinkButtonRefresh_Click
                        AlarmProvider.ClearAlarmCache(session);
                        Console.WriteLine("alarm cache cleared");
                        break;
                    }
                case "print":
                    // AlarmHeader.LinkButtonPrint_Click: the page at its own URL converted to PDF.
                    using (var document = new HtmlToPdfConverter().Convert(args[1]))
                    using (var file = File.Create(args[2]))
                    {
                        document.Save(file);
                        Console.WriteLine("PDF written: " + args[2] + " (" + file.Length + " bytes)");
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
                        var form = Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
                            .Cast<Match>().Where(m => m.Groups[1].Value != "__EVENTTARGET")
                            .Select(m => m.Groups[1].Value + "=" + Uri.EscapeDataString(WebUtility.HtmlDecode(m.Groups[2].Value)));
                        Console.WriteLine("-- postback: " + target);
                        html = Request(ref url, string.Join("&", form.Concat(new[] { "__EVENTTARGET=" + Uri.EscapeDataString(target) })));
                    }
                    break;
                case "authenticate":
                    // BasePage.Page_Init: the token of the URL checked against the management server.
                    Try("AuthenticateToken", () => Print(ReportSecurity.AuthenticateToken(args[1])));
                    break;
                default:
                    throw new ArgumentException("Unknown command " + args[0]);
            }
        }

        private static ManagementServerStandIn _managementServer;

        private static void StartManagementServer(ref string[] args)
        {
            // At the site's AuthorizationServerUri, for the site's client id (its Web.config) and the given secret.
            var i = Array.IndexOf(args, "--management");
            if (i < 0)
                return;
            var user = args[i + 2].Split(new[] { '=' }, 2);
            var config = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site", "Web.config"));
            string Setting(string key) => config.Descendants("add").First(a => (string)a.Attribute("key") == key).Attribute("value").Value;
            _managementServer = new ManagementServerStandIn(new Uri(Setting("AuthorizationServerUri")), Setting("ClientRegistrationId"), args[i + 1],
                new Dictionary<string, string> { { user[0], user[1] } });
            Console.WriteLine("Management server stand-in at " + Setting("AuthorizationServerUri") + ", user " + user[1]);
            args = args.Take(i).Concat(args.Skip(i + 3)).ToArray();
        }

        private static string Request(ref string url, string form)
        {
            for (var hop = 0; ; hop++)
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
                HttpWebResponse response;
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException ex) when (ex.Response != null)
                {
                    response = (HttpWebResponse)ex.Response;
                }
                using (response)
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

        private static void Tick(Action tick)
        {
            Try("first tick", tick);
            Thread.Sleep(3000);
            Try("second tick", tick);
        }

        private static void Try(string call, Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Console.WriteLine(call + " failed: " + ex.GetType().Name + ": " + ex.Message);
            }
        }

        private static void Print(object value)
        {
            if (value == null)
            {
                Console.WriteLine("(none)");
                return;
            }
            var properties = value.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0 && !p.PropertyType.IsArray);
            Console.WriteLine(value.GetType().Name + ": " + string.Join(", ",
                properties.Select(p => p.Name + "=" + Convert.ToString(p.GetValue(value), CultureInfo.InvariantCulture))));
        }
    }
}
