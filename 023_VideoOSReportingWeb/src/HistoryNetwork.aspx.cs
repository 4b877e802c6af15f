/*
 * Shows the network adapters of one recording server. The Id query parameter picks the recorder
 * whose overview supplies the header text, host name and data collector id. On the first request,
 * Update binds that server's adapter list to the repeater. A missing or unknown id redirects to
 * the error page.
 */
using System;
using System.Globalization;
using System.Web;
using VideoOS.Reporting.Web.Plugin.Business;
using VideoOS.Reporting.Web.Plugin.Business.Model;

namespace VideoOS.Reporting.Web
{
	public class HistoryNetwork : BasePage
	{
		protected int dataCollectorId;
		
		protected string serverType;
		protected string hostName;

		private Plugin.Business.Model.RecorderOverview serverOverview;
		private Plugin.Business.Model.Timescale selectedScale;

		protected Controls.HistoryHeader HistoryHeader;
		protected System.Web.UI.WebControls.Repeater repNetwork;
		protected System.Web.UI.WebControls.Label LabelTimeZoneInfo;
		
		protected void Page_Load(object sender, EventArgs e)
		{
			// The parsed id is kept only in this local variable, so Update must parse the query
			// string again to get it.
			Guid serverId;
			if (!Guid.TryParse(Request.QueryString["Id"], out serverId))
			{
				Response.Redirect(string.Format(CultureInfo.InvariantCulture, "ErrorPage.aspx?Error=MissingParameter{0}",_queryString.Replace("?","&")));
			}

			serverOverview = Database.RecorderOverview(serverId);

			if (serverOverview == null)
			{
				Response.Redirect("ErrorPage.aspx");
			}

			dataCollectorId = serverOverview.DataCollectorId;
			hostName = serverOverview.HostName;

			HistoryHeader.HeaderText = string.Format(CultureInfo.InvariantCulture, "{0} - {1}", serverOverview.Name, HttpContext.GetGlobalResourceObject("NetworkDetails", "Header", _culture).ToString());
			HistoryHeader.HostName = hostName;
			HistoryHeader.Culture = _culture;

			if (!IsPostBack)
			{
				Update(Timescale);
			}

			LabelTimeZoneInfo.Text = TimeZoneInfo;
		}

		/// <summary>
		/// Parses Id again because the server id is not stored in a field. The scale is saved in
		/// selectedScale, but the adapter query takes only the server id.
		/// </summary>
		private void Update(Timescale scale)
		{
			Guid serverId;
			if (!Guid.TryParse(Request.QueryString["Id"], out serverId))
			{
				Response.Redirect(string.Format(CultureInfo.InvariantCulture, "ErrorPage.aspx?Error=MissingParameter{0}", _queryString.Replace("?", "&")));
			}

			selectedScale = scale;

			var networkList = Database.AdapterOverview(serverId);

			repNetwork.DataSource = networkList;
			repNetwork.DataBind();
		}
	}
}
