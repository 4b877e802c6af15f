/*
 * Renders a live detail page for one failover server, identified by the Id query string. The
 * first, non-postback load does the setup: it validates the id, looks up the server, and rejects
 * it unless its type is "FailoverServer". It then stores the id, data collector id and host name
 * in ViewState and sets the localized labels and grid headers. After that, two timers drive
 * partial refreshes. One re-reads the failover status to redraw the status control and the CPU and
 * memory counters, and the other re-reads it to rebind the monitored recording servers grid. Both
 * timer handlers read their ids from ViewState, so they depend on that first load having
 * completed.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Text;
using System.Web.UI.WebControls;
using VideoOS.Reporting.Web.Plugin.Business;
using VideoOS.Reporting.Web.Plugin.Live;
using VideoOS.Reporting.Web.Plugin.Business.Model;
using VideoOS.Reporting.Web.Controls;
using VideoOS.Reporting.Web.Plugin.Base;
using VideoOS.Management.Common;
using System.Web;
using Unit = VideoOS.Reporting.Web.Plugin.Live.Unit;

namespace VideoOS.Reporting.Web
{
    public partial class FailoverServerReport : BasePage
	{
        #region - ServerId ViewState
        /// <summary>id of current server</summary>
        private Guid ServerId
        {
            // Kept in ViewState as a string so that later timer postbacks can query the same
            // server without re-reading the query string.
            get { return new Guid(ViewState["ServerId"] as string); }
            set { ViewState["ServerId"] = value.ToString(); }
        }

        #endregion

        #region - DataCollectorId ViewState
        /// <summary>id of data collector that was last updated</summary>
        private int DataCollectorId
        {
            // Invariant culture on both sides makes the round trip independent of the request
            // culture, e.g. 1234 is stored as "1234" with no group separator.
            get { return int.Parse(ViewState["DataCollectorId"] as string, CultureInfo.InvariantCulture); }
            set { ViewState["DataCollectorId"] = value.ToString(CultureInfo.InvariantCulture); }
        }

        #endregion

        #region - HostName ViewState

        private string HostName
        {
            get { return ViewState["HostName"] as string; }
            set { ViewState["HostName"] = value; }
        }

        #endregion
        #region Page_Load
        /// <summary>
        /// Chart labels are reapplied on every request, postback or not, while everything else is
        /// set only on the first load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
		{
            // Check a corner case where time-out from session,
            // and page will be reloaded (all view state will be lost)
            if (this.Page.IsPostBack)
            {
                UpdateNonControlStateValues();
                return;
            }

            // Get the requested report id

            if (Guid.TryParse(Request.QueryString["Id"], out Guid guid))
            {
                this.ServerId = guid;
            }
            else
            {
                // The leading "?" of _queryString becomes "&" so the original parameters follow
                // Error=MissingParameter, e.g. "?Id=abc" gives
                // "ErrorPage.aspx?Error=MissingParameter&Id=abc".
                string ErrorPageLink = FormattableString.Invariant($"ErrorPage.aspx?Error=MissingParameter{_queryString.Replace("?", "&")}");
                Response.Redirect(ErrorPageLink, false);
                // Redirect with false does not abort the thread, so CompleteRequest skips the rest
                // of the pipeline and the return skips the rest of this method.
                Context.ApplicationInstance.CompleteRequest();
                return;
            }

            // Get Server information from database
            ServerOverview serverOverview = Database.ServerOverview(ServerId);
            if (serverOverview == null)
            {
                // the Server cannot be viewed by the current user
                this.Response.Redirect("ErrorPage.aspx", false);
                Context.ApplicationInstance.CompleteRequest();
                return;
            }

            // Check that this is a failover server
            if (!string.Equals(serverOverview.ServerType, "FailoverServer", StringComparison.Ordinal))
            {
                // The ordinal comparison requires an exact, case-sensitive match of the type name.
                Response.Redirect("ErrorPage.aspx", false);
                Context.ApplicationInstance.CompleteRequest();
                return;
            }

            // Remember data collector id and host name
            this.DataCollectorId = serverOverview.DataCollectorId;
            // HostName is the key for every later live query: the failover status, CPU and memory.
            this.HostName = serverOverview.HostName;
            this.LabelServerName.Text = this.HostName;
            this.LabelMonitoredRecordingServers.Text = HttpContext.GetGlobalResourceObject("FailoverDetails", "MonitoredRecordingServersHeader", _culture).ToString();

            // Headers are assigned by column index 0, 1 and 2, so reordering the grid's columns
            // means updating these indices.
            this.dgRecordingServers.Columns[0].HeaderText = HttpContext.GetGlobalResourceObject("FailoverDetails", "ColumnMonitoredRecordingServerName", _culture).ToString();
            this.dgRecordingServers.Columns[1].HeaderText = HttpContext.GetGlobalResourceObject("FailoverDetails", "ColumnMonitoredRecordingServerCommunicationErrors", _culture).ToString();
            this.dgRecordingServers.Columns[2].HeaderText = HttpContext.GetGlobalResourceObject("FailoverDetails", "ColumnMonitoredRecordingServerPosition", _culture).ToString();

            // Link to history report
            this.hlHistory.NavigateUrl = string.Format(CultureInfo.InvariantCulture, "~/HistoryServer.aspx{0}", _queryString);
            this.LabelHistory.Text = HttpContext.GetGlobalResourceObject("Global", "lblHistory", _culture).ToString();

            // Get non view state data
            UpdateNonControlStateValues();

            // Get live data for the Failover Server
            FailoverStatus status = LiveStatusProvider.GetFailoverStatus(ServerId, HostName);

            // Apply live data to controls
            RefreshServerStatusData(status);
            // The first load fills both panels once; afterwards each timer handler refreshes only
            // its own part.
            RefreshRecordingServersData(status);
        }
        #endregion

        #region - UpdateNonControlStateValues
        //------------------------------------------------
        // Update view state values
        //------------------------------------------------
        private void UpdateNonControlStateValues()
        {
            // Get labels
            this.CPUUsage.Title = HttpContext.GetGlobalResourceObject("CPU", "ChartTitle", _culture).ToString();
            this.CPUUsage.ErrorText = HttpContext.GetGlobalResourceObject("Global", "lblError", _culture).ToString();

            this.MemoryAvailable.Title = HttpContext.GetGlobalResourceObject("Memory", "ChartTitle", _culture).ToString();
            this.MemoryAvailable.ErrorText = HttpContext.GetGlobalResourceObject("Global", "lblError", _culture).ToString();
        }
        #endregion

        #region - Timer_Tick
        /// <summary>
        /// Refreshes the status control and the CPU and memory counters, but not the recording
        /// servers grid, which has its own timer.
        /// </summary>
        protected void Timer_Tick(object sender, EventArgs e)
        {
            // Get live data for the Failover Server
            FailoverStatus status = LiveStatusProvider.GetFailoverStatus(ServerId, HostName);

            // Refresh
            RefreshServerStatusData(status);
        }
        #endregion

        #region - RefreshServerStatusData
        //------------------------------------------------
        // Update data
        //------------------------------------------------
        private void RefreshServerStatusData(FailoverStatus status)
        {
            // Server status
            this.FailoverServerStatus.Refresh(status, this._culture);

            // CPU
            ILiveResult cpuResult = LiveDataProvider.GetLiveCpu(HostName);
            // When CPU data is unavailable, Refresh is skipped and the counter is left as it was.
            if (cpuResult.DisplayUnit != Unit.Unavailable)
            {
                // The "Units" resource is used as a format string whose placeholder receives the
                // value rounded to a whole number in the request culture; Above marks high values
                // as the warning case.
                this.CPUUsage.Refresh(cpuResult.ValueInPercent,
                    string.Format(CultureInfo.InvariantCulture, HttpContext.GetGlobalResourceObject("CPU", "Units", _culture).ToString(),
                        cpuResult.DisplayValue.ToString("0", _culture)), cpuResult.Error, WarningCriteria.Above);
            }

            // Memory
            int physicalMemory = Database.GetMaxPhysicalMemory(DataCollectorId);

            // Physical memory is read from the database on every refresh and passed to the live
            // query along with the host name.
            ILiveResult memoryResult = LiveDataProvider.GetLiveMemory(HostName, physicalMemory);
            if (memoryResult.DisplayUnit != Unit.Unavailable)
            {
                // The value uses the culture's "N" format followed by the DisplayUnit name; Below
                // marks low available memory as the warning case.
                this.MemoryAvailable.Refresh(memoryResult.ValueInPercent,
                    FormattableString.Invariant($"{memoryResult.DisplayValue.ToString("N", _culture)} {memoryResult.DisplayUnit}"), memoryResult.Error, WarningCriteria.Below);
            }
        }
        #endregion

        /// <summary>
        /// Rebinds only the recording servers grid; its interval is chosen by
        /// RefreshRecordingServersData on each call.
        /// </summary>
        protected void MonitoredRecordingServers_Timer_Tick(object sender, EventArgs e)
        {
            // Get live data for the Failover Server
            FailoverStatus status = LiveStatusProvider.GetFailoverStatus(ServerId, HostName);

            // Refresh
            RefreshRecordingServersData(status);
        }

        #region - RefreshRecordingServersData
        //------------------------------------------------
        // Update data
        //------------------------------------------------
        private void RefreshRecordingServersData(FailoverStatus status)
        {
            RecorderName[] recorderNames = null;
            if (status.RecorderWatchItems.Any())
            {
                // Names are fetched only for the recorder ids in this status, and the grid is
                // polled every 15 seconds while servers are listed.
                recorderNames = Database.QueryRecorderNames(status.RecorderWatchItems.Select(r => r.RecorderId));
                dgRecordingServers.Visible = true;
                MonitoredRecordingServers_Timer.Interval = 15 * 1000;
            }
            else
            {
                // The empty array keeps the name lookup below valid, and with no monitored servers
                // the grid is hidden and polled every 6 seconds instead.
                recorderNames = new RecorderName[] { };
                dgRecordingServers.Visible = false;
                MonitoredRecordingServers_Timer.Interval = 6 * 1000;
            }



            // Each row is an anonymous object holding the status, the watch item and the resolved
            // name; a recorder with no matching name shows "-". Rows are sorted by that name.
            dgRecordingServers.DataSource = status.RecorderWatchItems.Select(r => new { status, WatchItem = r, RecorderName = recorderNames.FirstOrDefault(rn => rn.RecorderId == r.RecorderId)?.Name ?? "-" }).OrderBy(d => d.RecorderName);
            dgRecordingServers.DataBind();
        }
        #endregion

        /// <summary>
        /// Fills each grid row's controls from the anonymous row object built in
        /// RefreshRecordingServersData.
        /// </summary>
        protected void DataGridRecordingServers_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e));
            }

            // add status img, preRender does not allow changes to the ui format
            var item = e.Item;
            // Header, footer and other row types are left untouched.
            if (item.ItemType == ListItemType.Item || item.ItemType == ListItemType.AlternatingItem)
            {
                // The data item is dynamic because it is an anonymous type, so the property names
                // WatchItem and RecorderName must match the projection above.
                dynamic data = item.DataItem;
                if (data.WatchItem is RecorderWatchItem watchItem)
                {
                    string name = data.RecorderName as string;

                    var labelName = (Label)item.FindControl("LabelName");
                    labelName.Text = name;

                    var labelPosition = (Label)item.FindControl("LabelPosition");
                    labelPosition.Text = watchItem.Position.ToString(CultureInfo.InvariantCulture);

                    var img = (Image)item.FindControl("StatusImage");
                    var label = (Label)item.FindControl("LabelStatus");

                    // With no errors the image is hidden by visibility, which keeps its layout
                    // space, and the "none" text is shown.
                    if (watchItem.CommunicationErrors == CommunicationErrors.None)
                    {
                        img.Style["visibility"] = "hidden";
                        label.Text = HttpContext.GetGlobalResourceObject("FailoverDetails", "RecordingServerCommunicationErrorNone", _culture).ToString();
                    }
                    else
                    {
                        // Add calculation of communication errors based on bitwise properties
                        var commError = new StringBuilder();
                        // Errors are flags. When both are set, the SSL text comes first, then
                        // "<br/>", then the authorization text.
                        if (watchItem.CommunicationErrors.HasFlag(CommunicationErrors.MissingSSLCertificate))
                        {
                            commError.Append(HttpContext.GetGlobalResourceObject("FailoverDetails", "RecordingServerCommunicationErrorSsl", _culture).ToString());
                        }

                        if (watchItem.CommunicationErrors.HasFlag(CommunicationErrors.AuthorizationFailed))
                        {
                            if (commError.Length > 0)
                            {
                                // The HTML line break comes from the tag; AppendLine only adds a
                                // newline to the source.
                                commError.AppendLine("<br/>");
                            }

                            commError.Append(HttpContext.GetGlobalResourceObject("FailoverDetails", "RecordingServerCommunicationErrorAuthorization", _culture).ToString());
                        }

                        label.Text = commError.ToString();
                    }
                }
            }
        }
    }
}
