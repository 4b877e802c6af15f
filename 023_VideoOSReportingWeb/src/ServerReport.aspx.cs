/*
 * Shows one server's name, live CPU usage and available memory counters, and a link to its
 * history. Page_Load runs on every request, including timer postbacks. It resolves the server from
 * the Id query parameter and stores its data collector id and host name in fields. The timer's
 * Tick handler then reads those fields to fetch live values and refresh both counters.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using VideoOS.Reporting.Web.Plugin.Business;
using VideoOS.Reporting.Web.Plugin.Live;
using VideoOS.Reporting.Web.Controls;
using Unit = VideoOS.Reporting.Web.Plugin.Live.Unit;

namespace VideoOS.Reporting.Web
{
    public partial class ServerReport : BasePage
    {
        /// <summary>
        /// These fields last only for one request, so Page_Load must fill them before Timer_Tick
        /// runs on each postback.
        /// </summary>
        protected Guid serverId = Guid.Empty;
        protected int dataCollectorId;
        protected string serverType;
        protected string hostName;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing or non-Guid Id redirects to the error page. The page's query string is
            // appended with its ? turned into &, so it follows the Error parameter.
            if (!Guid.TryParse(Request.QueryString["Id"], out serverId))
            {
                Response.Redirect(
                    string.Format(CultureInfo.InvariantCulture, "ErrorPage.aspx?Error=MissingParameter{0}", _queryString.Replace("?", "&")));
            }

            var server = Database.ServerOverview(serverId);
            if (server == null)
            {
                Response.Redirect("ErrorPage.aspx");
                return;
            }

            dataCollectorId = server.DataCollectorId;
            // A server type with no matching resource gives null, and the label then shows the
            // host name alone.
            serverType = HttpContext.GetGlobalResourceObject("Global", server.ServerType, _culture)?.ToString();
            hostName = server.HostName;

            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(serverType))
                {

                    LabelServerName.Text = string.Format(CultureInfo.InvariantCulture, "{0} ( {1} )", serverType, hostName);
                }
                else
                {
                    LabelServerName.Text = hostName;
                }

                CPUUsage.Title = HttpContext.GetGlobalResourceObject("CPU", "ChartTitle", _culture).ToString();
                CPUUsage.ErrorText = HttpContext.GetGlobalResourceObject("Global", "lblError", _culture).ToString();

                MemoryAvailable.Title = HttpContext.GetGlobalResourceObject("Memory", "ChartTitle", _culture).ToString();
                MemoryAvailable.ErrorText = HttpContext.GetGlobalResourceObject("Global", "lblError", _culture).ToString();

                hlHistory.NavigateUrl = string.Format(CultureInfo.InvariantCulture, "~/HistoryServer.aspx{0}", _queryString);
                LabelHistory.Text = HttpContext.GetGlobalResourceObject("Global", "lblHistory", _culture).ToString();
            }
        }

        protected void Timer_Tick(object sender, EventArgs e)
        {
            // When a live value is not available the counter is not refreshed and keeps its
            // earlier display.
            ILiveResult result = LiveDataProvider.GetLiveCpu(hostName);
            if (result.DisplayUnit != Unit.NotAvaliable)
            {
                // The CPU display value is rounded to a whole number, so 37.6 shows as 38, and
                // inserted into the localized units format string.
                CPUUsage.Refresh(result.ValueInPercent,
                    string.Format(_culture, HttpContext.GetGlobalResourceObject("CPU", "Units", _culture).ToString(), result.DisplayValue.ToString("0", _culture)),
                    result.Error, WarningCriteria.Above);
            }

            // Memory uses this data collector's recorded total physical memory, and it passes
            // WarningCriteria.Below where CPU passes Above.
            int totalMemory = Database.GetMaxPhysicalMemory(dataCollectorId);
            ILiveResult resultMem = LiveDataProvider.GetLiveMemory(hostName, totalMemory);
            if (resultMem.DisplayUnit != Unit.NotAvaliable)
            {
                MemoryAvailable.Refresh(resultMem.ValueInPercent,
                    string.Format(CultureInfo.InvariantCulture, "{0} {1}", resultMem.DisplayValue.ToString("N", _culture), resultMem.DisplayUnit),
                    resultMem.Error, WarningCriteria.Below);
            }
        }
    }
}
