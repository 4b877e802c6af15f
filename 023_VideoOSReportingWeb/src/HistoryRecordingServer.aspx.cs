/*
 * Builds the history page of one recording server. The Id query parameter selects a recorder
 * overview, which supplies the data collector id, the host name and the header. The CPU and memory
 * graphs receive the request culture and localized chart titles before Update runs on the first
 * request. A missing or unknown id redirects to the error page.
 */
using System;
using System.Globalization;
using System.Web;
using VideoOS.Reporting.Web.Plugin.Business;
using VideoOS.Reporting.Web.Plugin.Business.Model;

namespace VideoOS.Reporting.Web
{
	public partial class HistoryRecordingServer : BasePage
	{
		protected Guid serverId;
		protected int dataCollectorId;
		
		protected string serverType;
		protected string hostName;

		private Plugin.Business.Model.RecorderOverview serverOverview;

		protected Controls.HistoryHeader HistoryHeader;
		protected Controls.TimescaleGraph CPUUsage;
		protected Controls.TimescaleGraph MemoryAvailable;
		protected System.Web.UI.WebControls.Label LabelTimeZoneInfo;

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!Guid.TryParse(Request.QueryString["Id"], out serverId))
			{
				Response.Redirect(string.Format(CultureInfo.InvariantCulture, "ErrorPage.aspx?Error=MissingParameter{0}", _queryString.Replace("?","&")));
			}

			serverOverview = Database.RecorderOverview(serverId);
			if (serverOverview == null)
			{
				Response.Redirect("ErrorPage.aspx");
			}

			dataCollectorId = serverOverview.DataCollectorId;
			hostName = serverOverview.HostName;

			// The header joins the recorder name and the localized history label with " - ", for
			// example 'Recorder A - History' when the resource reads 'History'.
			HistoryHeader.HeaderText = string.Format(CultureInfo.InvariantCulture, "{0} - {1}", serverOverview.Name, HttpContext.GetGlobalResourceObject("Global", "lblHistory", _culture).ToString());
			HistoryHeader.HostName = hostName;
			HistoryHeader.Culture = _culture;

			CPUUsage.Culture = _culture;
			MemoryAvailable.Culture = _culture;

			CPUUsage.ChartTitle = HttpContext.GetGlobalResourceObject("CPU", "ChartTitle", _culture).ToString();
			MemoryAvailable.ChartTitle = HttpContext.GetGlobalResourceObject("Memory", "ChartTitle", _culture).ToString();

			if (!IsPostBack)
			{
				Update(Timescale);
			}

			LabelTimeZoneInfo.Text = TimeZoneInfo;
		}
	}
}
