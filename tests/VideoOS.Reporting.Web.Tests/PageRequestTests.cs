/*
 * Runs the web site in process through ReportingHost, with a local ManagementServer as its
 * identity provider, and sends it real HTTP requests. SiteFixture sets up the site's settings, the
 * shared secret and a known user before either server starts. xUnit builds the fixture once for
 * the class and disposes it after the last test.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using ManagementServerStandIn;
using ReportingHost;
using Xunit;

namespace VideoOS.Reporting.Web.Tests
{
    /// <summary>
    /// The site served as ReportingHost serves it (its markup and bin copied beside the tests), with the management
    /// server stand-in on the port the site's settings name.
    /// </summary>
    public sealed class SiteFixture : IDisposable
    {
        public const string Site = "http://127.0.0.1:18790/";
        private readonly ManagementServer _managementServer = new ManagementServer(18791);

        public SiteFixture()
        {
            var config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site", "Web.config");
            // Points the site's identity provider setting at the ManagementServer port. After the
            // rewrite the old text is gone, so later runs leave the file unchanged.
            File.WriteAllText(config, File.ReadAllText(config).Replace("http://127.0.0.1:80/IDP", "http://127.0.0.1:18791/IDP"));
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VideoOS", "Report Web Server", "Logs");
            Directory.CreateDirectory(folder);
            // The secret written here is the same one registered for the client id below.
            File.WriteAllText(Path.Combine(folder, "idp.tmp"), "test secret");
            _managementServer.AddClient("6c2a0f5e-1d7b-4a8e-9b3f-2e5d8c4a7f10", "test secret");
            // The print test sends this token as its UserToken.
            _managementServer.AddUser("token-anna", "Anna");
            _managementServer.Start();
            SiteServer.Start(18790);
        }

        public void Dispose() => _managementServer.Dispose();
    }

    public class PageRequestTests : IClassFixture<SiteFixture>
    {
        private static HttpWebResponse Request(string url, string form = null) => Program.Send(SiteFixture.Site + url, form);

        private static string Body(HttpWebResponse response)
        {
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }

        [Fact]
        public void A_report_page_without_a_user_token_sends_the_browser_to_the_error_page_as_unauthorized()
        {
            string location;
            using (var response = Request("ServerReport.aspx?Id=5b0c8a3e-7a51-4a4e-9a0e-3f2d9c1b7e44&Culture=da-DK&TimeZone=UTC&ThemeType=Dark"))
            {
                Assert.Equal(HttpStatusCode.Found, response.StatusCode);
                location = response.Headers["Location"];
            }

            Assert.Contains("ErrorPage.aspx?Error=Unauthorized&ThemeType=Dark&Culture=da-DK&Id=5b0c8a3e-7a51-4a4e-9a0e-3f2d9c1b7e44&TimeZone=UTC", location);
            // The error page is fetched using the part of Location from ErrorPage.aspx onward,
            // because Request adds the site address itself.
            Assert.Contains("Error msg7", Body(Request(location.Substring(location.IndexOf("ErrorPage.aspx", StringComparison.Ordinal)))));
        }

        [Fact]
        public void The_alarm_report_print_button_answers_the_page_as_a_pdf()
        {
            const string page = "HistoryAlarms.aspx?SessionId=0d3c1e2a-4b5f-4c6d-8e7f-9a0b1c2d3e4f&EventServer=127.0.0.1:18792&ReportType=Empty&UserToken=token-anna&TimeZone=UTC";
            var html = Body(Request(page));
            // Builds postback form data for the print link button from the page's HTML, so the
            // POST acts as a click on that button.
            var form = Program.PostbackForm(html, "ctl00$Content$AlarmHeader$LinkButtonPrint");

            using (var response = Request(page, form))
            {
                Assert.Equal("application/pdf", response.ContentType);
                var pdf = Body(response);
                Assert.StartsWith("%PDF", pdf);
                // Tj is the PDF operator that shows a text string, so the prompt must be drawn as
                // text in the PDF when ReportType is Empty.
                Assert.Contains("(Select report type) Tj", pdf);
            }
        }
    }
}
