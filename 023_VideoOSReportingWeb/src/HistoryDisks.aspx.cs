/*
 * Shows the disks of one recording server. The Id query parameter is parsed as a server id, and
 * the recorder overview for that id supplies the data collector id, the host name and the header
 * text. Update binds the server's disk list to the repeater, on the first request only. A missing
 * or unknown id redirects to the error page.
 */
using System;
using System.Globalization;
using System.Web;
using VideoOS.Reporting.Web.Plugin.Business;
using VideoOS.Reporting.Web.Plugin.Business.Model;

namespace VideoOS.Reporting.Web
{
	public class HistoryDisks : BasePage
	{
		protected Guid serverId;
		protected int dataCollectorId;
		
		protected string serverType;
		protected string hostName;

		private Plugin.Business.Model.RecorderOverview serverOverview;
		private Plugin.Business.Model.Timescale selectedScale;

		protected Controls.HistoryHeader HistoryHeader;
		protected System.Web.UI.WebControls.Repeater repDisks;
		protected System.Web.UI.WebControls.Label LabelTimeZoneInfo;

		protected void Page_Load(object sender, EventArgs e)
		{
			if(!Guid.TryParse(Request.QueryString["Id"], out serverId))
			{
				// Turning '?' into '&' appends the current query pairs after
				// Error=MissingParameter.
				Response.Redirect(string.Format(CultureInfo.InvariantCulture, "ErrorPage.aspx?Error=MissingParameter{0}", _queryString.Replace("?", "&")));
			}

			serverOverview = Database.RecorderOverview(serverId);

			if (serverOverview == null)
			{
				Response.Redirect("ErrorPage.aspx");
			}

			dataCollectorId = serverOverview.DataCollectorId;
			hostName = serverOverview.HostName;

			HistoryHeader.HeaderText = string.Format(CultureInfo.InvariantCulture, "{0} - {1}", serverOverview.Name, HttpContext.GetGlobalResourceObject("DiskDetails", "Header", _culture).ToString());
			HistoryHeader.HostName = hostName;
			HistoryHeader.Culture = _culture;

			if (!IsPostBack)
			{
				Update(Timescale);
			}

			LabelTimeZoneInfo.Text = TimeZoneInfo;
			
		}

		/// <summary>
		/// Stores the requested scale in selectedScale, but reads the disk list by server id alone,
		/// so the scale does not change which rows are bound.
		/// </summary>
		private void Update(Timescale scale)
		{
			selectedScale = scale;

			var diskList = Database.DiskOverview(serverId);

			repDisks.DataSource = diskList;
			repDisks.DataBind();
		}
	}
}
