/*
 * Builds the history page for a server of any type, chosen by the Id query parameter. The server's
 * type, looked up as a global resource, names the header, and the CPU and memory graphs are set up
 * before Update runs on the first request. Failover servers also get an incidents grid. Its sort
 * column and direction live in ViewState; a sort click changes them and rebinds, and each timer
 * tick fetches the incidents again and rebinds them in the stored order.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using VideoOS.Reporting.Web.Plugin.Business;
using VideoOS.Reporting.Web.Plugin.Business.Model;

namespace VideoOS.Reporting.Web
{
	public partial class HistoryServer : BasePage
	{
		protected Guid serverId;
		protected int dataCollectorId;
		
		protected string serverType;
		protected string hostName;

		private ServerOverview serverOverview;

		protected Controls.HistoryHeader HistoryHeader;
		protected Controls.TimescaleGraph CPUUsage;
		protected Controls.TimescaleGraph MemoryAvailable;
		protected Panel PanelIncidents;
		protected Label Header1;
		protected System.Web.UI.Timer Incidents_Timer;
		protected System.Web.UI.UpdatePanel UpdatePanel_Incidents;
		protected DataGrid dgIncidents;
		protected Label LabelTimeZoneInfo;

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!Guid.TryParse(Request.QueryString["Id"], out serverId))
			{
				Response.Redirect(string.Format(CultureInfo.InvariantCulture, "ErrorPage.aspx?Error=MissingParameter{0}", _queryString.Replace("?", "&")));
				return;
			}

			serverOverview = Database.ServerOverview(serverId);
			if(serverOverview == null)
			{
				Response.Redirect("ErrorPage.aspx");
				return;
			}

			dataCollectorId = serverOverview.DataCollectorId;
			// The null-conditional turns a missing resource key into null, which sends the header
			// to the host name branch below.
			serverType = (HttpContext.GetGlobalResourceObject("Global", serverOverview.ServerType, _culture))?.ToString();
			hostName = serverOverview.HostName;

			if (!string.IsNullOrEmpty(serverType))
			{
				HistoryHeader.HeaderText = string.Format(CultureInfo.InvariantCulture, "{0} - {1}", serverType, HttpContext.GetGlobalResourceObject("Global", "lblHistory", _culture).ToString());
			}
			else
			{
				HistoryHeader.HeaderText = string.Format(CultureInfo.InvariantCulture, "{0} - {1}", hostName, HttpContext.GetGlobalResourceObject("Global", "lblHistory", _culture).ToString());
			}

			HistoryHeader.HostName = hostName;
			HistoryHeader.Culture = _culture;

			CPUUsage.Culture = _culture;
			MemoryAvailable.Culture = _culture;
			
			CPUUsage.ChartTitle = HttpContext.GetGlobalResourceObject("CPU", "ChartTitle", _culture).ToString();
			MemoryAvailable.ChartTitle = HttpContext.GetGlobalResourceObject("Memory", "ChartTitle", _culture).ToString();
			
			if (!IsPostBack)
			{
				Update(Timescale);

				// The panel appears only when the raw, unlocalized type equals "FailoverServer".
				// The first bind keeps the order the database returns; the defaults stored below
				// take effect from the first sort or timer tick.
				if (serverOverview.ServerType == "FailoverServer")
				{
					PanelIncidents.Visible = true;
					Header1.Text = HttpContext.GetGlobalResourceObject("FailoverDetails", "FailoverIncidents", _culture).ToString();

					var result = Database.GetFailoverIncidents(serverId, Timescale).ToList();
					dgIncidents.DataSource = result;

					// Columns are addressed by index, so the grid must define at least three
					// columns, in recorder, start, stop order.
					dgIncidents.Columns[0].HeaderText = HttpContext.GetGlobalResourceObject("FailoverDetails", "RecorderHeader", _culture).ToString();
					dgIncidents.Columns[1].HeaderText = HttpContext.GetGlobalResourceObject("FailoverDetails", "FailoverStartHeader", _culture).ToString();
					dgIncidents.Columns[2].HeaderText = HttpContext.GetGlobalResourceObject("FailoverDetails", "FailoverStopHeader", _culture).ToString();

					IncidentsSortExpression = "RecorderName";
					IncidentsSortDirection = SortDirection.Ascending; // default sortering
					dgIncidents.DataBind();
				}
			}
			LabelTimeZoneInfo.Text = TimeZoneInfo;
		}

		protected void DataGridIncidents_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and separator rows are skipped; only data rows carry a
			// FailoverIncident to copy into the labels, with times formatted in the request
			// culture.
			if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
			{
				var currItem = e.Item.DataItem as FailoverIncident;
				(e.Item.FindControl("LabelName") as Label).Text = currItem.RecorderName;
				(e.Item.FindControl("LabelStartTime") as Label).Text = currItem.StartTime.ToString(_culture);
				(e.Item.FindControl("LabelEndTime") as Label).Text = currItem.EndTime.ToString(_culture);
			}
		}

		/// <summary>
		/// Stored in ViewState as the enum's name and parsed back on read, so the value survives
		/// postbacks for the sort and timer handlers.
		/// </summary>
		public SortDirection IncidentsSortDirection
		{
			get { return (SortDirection)Enum.Parse(typeof(SortDirection), ViewState["Incidents_SortDirection"].ToString()); }
			set { ViewState["Incidents_SortDirection"] = value.ToString(); }
		}

		public string IncidentsSortExpression
		{
			get { return ViewState["Incidents_SortExpression"].ToString(); }
			set { ViewState["Incidents_SortExpression"] = value; }
		}

		protected void DataGridIncidents_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// A new column always starts ascending. Clicking the current column flips the
			// direction, so two clicks on StartTime give ascending and then descending.
			if (e.SortExpression != IncidentsSortExpression)
			{ // NEW sorting column
				IncidentsSortDirection = SortDirection.Ascending;
			}
			else
			{ // TOGGLE direction
				if (IncidentsSortDirection.Equals(SortDirection.Ascending))
				{
					IncidentsSortDirection = SortDirection.Descending;
				}
				else
				{
					IncidentsSortDirection = SortDirection.Ascending;
				}
			}
			IncidentsSortExpression = e.SortExpression;

			UpdateColumnHeaders(dgIncidents, e.SortExpression, IncidentsSortDirection);

			// perform the sorting
			var result = Database.GetFailoverIncidents(serverId, Timescale).ToList();
			// The sort key is read by reflection from the property named by
			// IncidentsSortExpression, so each column's SortExpression must match a
			// FailoverIncident property name such as RecorderName.
			dgIncidents.DataSource = IncidentsSortDirection.Equals(SortDirection.Ascending) ? 
										result.OrderBy(x => x.GetType().GetProperty(IncidentsSortExpression).GetValue(x, null)) :
										result.OrderByDescending(x => x.GetType().GetProperty(IncidentsSortExpression).GetValue(x, null));

			dgIncidents.DataBind();
		}

		protected void Incidents_Timer_Tick(object sender, EventArgs e)
		{
			var result = Database.GetFailoverIncidents(serverId, Timescale).ToList();
			// When the new fetch returns no rows, the grid is not rebound and keeps the rows from
			// its last bind.
			if (result.Count > 0)
			{
				dgIncidents.DataSource = IncidentsSortDirection.Equals(SortDirection.Ascending) ?
									result.OrderBy(x => x.GetType().GetProperty(IncidentsSortExpression).GetValue(x, null)) :
									result.OrderByDescending(x => x.GetType().GetProperty(IncidentsSortExpression).GetValue(x, null));

				dgIncidents.DataBind();
			}
		}

		/// <summary>
		/// Removes both arrow entities from every header first, so only one column is marked. It
		/// then appends the up triangle for ascending, or the down triangle for descending, to the
		/// column whose SortExpression matches.
		/// </summary>
		private static void UpdateColumnHeaders(DataGrid dataGrid, string sortExpression, SortDirection sortDirection)
		{
			foreach (DataGridColumn dataGridColumn in dataGrid.Columns)
			{
				// remove old
				dataGridColumn.HeaderText = dataGridColumn.HeaderText.Replace("&#x25B2;", string.Empty).Replace("&#x25BC;", string.Empty);

				// add new
				if (dataGridColumn.SortExpression == sortExpression)
				{
					if (sortDirection.Equals(SortDirection.Ascending))
					{
						dataGridColumn.HeaderText += "&#x25B2;";
					}
					else
					{
						dataGridColumn.HeaderText += "&#x25BC;";
					}
				}
			}
		}
	}
}
