/*
 * Renders an alarm history report page with two matching panels, a primary one and a Compare one.
 * Each panel shows either an alarm-count graph or a response-time summary graph, depending on the
 * report type. Page_Load reads SessionId and EventServer from the query string; on a first,
 * non-postback request it then fills the response-time dropdowns, applies the timescale and
 * report-type settings and draws the graphs, in that order, because each step reads controls the
 * previous one filled. Every dropdown change becomes a query-string value and a redirect back to
 * the same page, so the next request is a fresh GET that rebuilds the page from the URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using VideoOS.Reporting.Web.Plugin.Business;
using VideoOS.Reporting.Web.Plugin.Business.Model;

namespace VideoOS.Reporting.Web
{
    /// <summary>
    /// _culture, _queryString, _timeZoneInfo, _userToken, TimeZoneInfo, AlarmTimescale,
    /// AlarmReportType and the response-time and sub-report getters are not declared in this
    /// non-partial class, so they are inherited from BasePage.
    /// </summary>
    public class HistoryAlarms : BasePage
    {
        /// <summary>
        /// Parsed from the SessionId query parameter in Page_Load and passed to every AlarmProvider
        /// call.
        /// </summary>
        protected Guid sessionId;
        /// <summary>
        /// Raw EventServer query value, passed unchanged to every AlarmProvider call as the event
        /// server argument.
        /// </summary>
        protected string eventServer;

        /// <summary>
        /// Control fields that ASP.NET fills from the page's controls with the same IDs; every
        /// control in the primary set has a Compare twin that is configured the same way.
        /// </summary>
        protected VideoOS.Reporting.Web.Controls.AlarmHeader AlarmHeader;
        protected System.Web.UI.WebControls.Panel PanelBody;
        protected System.Web.UI.WebControls.Label LabelIncomplete;
        protected System.Web.UI.WebControls.Label LabelType;
        protected System.Web.UI.WebControls.DropDownList DropDownListType;
        protected System.Web.UI.WebControls.Label LabelAdditionalType;
        protected System.Web.UI.WebControls.DropDownList DropDownListAdditionalType;
        /// <summary>
        /// AlarmGraph and AlarmSummaryGraph share the primary panel; Update(AlarmReportType) shows
        /// only the summary graph for RESPONSETIME and only this one otherwise.
        /// </summary>
        protected VideoOS.Reporting.Web.Controls.AlarmGraph AlarmGraph;
        protected VideoOS.Reporting.Web.Controls.AlarmSummaryGraph AlarmSummaryGraph;
        protected System.Web.UI.WebControls.Label LabelTypeCompare;
        protected System.Web.UI.WebControls.DropDownList DropDownListTypeCompare;
        protected System.Web.UI.WebControls.Label LabelAdditionalTypeCompare;
        protected System.Web.UI.WebControls.DropDownList DropDownListAdditionalTypeCompare;
        protected VideoOS.Reporting.Web.Controls.AlarmGraph AlarmGraphCompare;
        protected VideoOS.Reporting.Web.Controls.AlarmSummaryGraph AlarmSummaryGraphCompare;
        protected System.Web.UI.WebControls.Label LabelUnresponsive;
        protected System.Web.UI.WebControls.DataGrid DataGridServers;
        protected System.Web.UI.WebControls.Label LabelTimeZoneInfo;

        /// <summary>
        /// The namespace and object both resolve to the Alarms security identifier string, paired
        /// with the GENERIC_READ action, and are handed to BasePage through these overrides.
        /// </summary>
        protected override string NamespaceIdentifier => VideoOS.Management.Common.SecurityNamespaceIdentifier.Alarms.ToString();
        protected override string SecurityAction => "GENERIC_READ";
        protected override string SecurityObject => VideoOS.Management.Common.SecurityNamespaceIdentifier.Alarms.ToString();

        /// <summary>
        /// Runs on every request, but the graphs and option lists are only built when IsPostBack is
        /// false; the dropdown handlers always redirect, so in practice every render goes through
        /// that branch.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect(string) ends the response, so nothing below runs when the session
            // id is not a valid Guid. Each ? in _queryString becomes &, so "?SessionId=x" becomes
            // "ErrorPage.aspx?Error=MissingParameter&SessionId=x".
            if (!Guid.TryParse(Request.QueryString["SessionId"], out sessionId))
                Response.Redirect($"ErrorPage.aspx?Error=MissingParameter{this._queryString.Replace("?","&")}");
            // A missing or empty EventServer redirects the same way; eventServer is only assigned
            // when a value is present.
            if (string.IsNullOrEmpty(Request.QueryString["EventServer"]))
                Response.Redirect($"ErrorPage.aspx?Error=MissingParameter{this._queryString.Replace("?", "&")}");
            else
                eventServer = Request.QueryString["EventServer"];

            // View state keeps the dropdown items across postbacks, so the items are added only
            // once here to avoid duplicates.
            if (!IsPostBack)
            {
                // Seven fixed windows from 30 minutes to one week. Each item shows a number plus a
                // localized unit, and its value is the ResponseTime enum name that the Enum.Parse
                // calls below read back.
                LabelAdditionalType.Text = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelDataSize", _culture).ToString();
                DropDownListAdditionalType.Items.Add(new System.Web.UI.WebControls.ListItem($"30 {HttpContext.GetGlobalResourceObject("AlarmStrings", "dataSizeMinutes", _culture).ToString()}", ResponseTime.THIRTYMINUTES.ToString()));
                DropDownListAdditionalType.Items.Add(new System.Web.UI.WebControls.ListItem($"1 {HttpContext.GetGlobalResourceObject("AlarmStrings", "dataSizeHour", _culture).ToString()}", ResponseTime.ONEHOUR.ToString()));
                DropDownListAdditionalType.Items.Add(new System.Web.UI.WebControls.ListItem($"2 {HttpContext.GetGlobalResourceObject("AlarmStrings", "dataSizeHours", _culture).ToString()}", ResponseTime.TWOHOURS.ToString()));
                DropDownListAdditionalType.Items.Add(new System.Web.UI.WebControls.ListItem($"8 {HttpContext.GetGlobalResourceObject("AlarmStrings", "dataSizeHours", _culture).ToString()}", ResponseTime.EIGHTHOURS.ToString()));
                DropDownListAdditionalType.Items.Add(new System.Web.UI.WebControls.ListItem($"1 {HttpContext.GetGlobalResourceObject("AlarmStrings", "dataSizeDay", _culture).ToString()}", ResponseTime.ONEDAY.ToString()));
                DropDownListAdditionalType.Items.Add(new System.Web.UI.WebControls.ListItem($"2 {HttpContext.GetGlobalResourceObject("AlarmStrings", "dataSizeDays", _culture).ToString()}", ResponseTime.TWODAYS.ToString()));
                DropDownListAdditionalType.Items.Add(new System.Web.UI.WebControls.ListItem($"1 {HttpContext.GetGlobalResourceObject("AlarmStrings", "dataSizeWeek", _culture).ToString()}", ResponseTime.ONEWEEK.ToString()));

                // The Compare list gets the same seven items so that both panels can choose their
                // response-time windows independently.
                LabelAdditionalTypeCompare.Text = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelDataSize", _culture).ToString();
                DropDownListAdditionalTypeCompare.Items.Add(new System.Web.UI.WebControls.ListItem($"30 {HttpContext.GetGlobalResourceObject("AlarmStrings", "dataSizeMinutes", _culture).ToString()}", ResponseTime.THIRTYMINUTES.ToString()));
                DropDownListAdditionalTypeCompare.Items.Add(new System.Web.UI.WebControls.ListItem($"1 {HttpContext.GetGlobalResourceObject("AlarmStrings", "dataSizeHour", _culture).ToString()}", ResponseTime.ONEHOUR.ToString()));
                DropDownListAdditionalTypeCompare.Items.Add(new System.Web.UI.WebControls.ListItem($"2 {HttpContext.GetGlobalResourceObject("AlarmStrings", "dataSizeHours", _culture).ToString()}", ResponseTime.TWOHOURS.ToString()));
                DropDownListAdditionalTypeCompare.Items.Add(new System.Web.UI.WebControls.ListItem($"8 {HttpContext.GetGlobalResourceObject("AlarmStrings", "dataSizeHours", _culture).ToString()}", ResponseTime.EIGHTHOURS.ToString()));
                DropDownListAdditionalTypeCompare.Items.Add(new System.Web.UI.WebControls.ListItem($"1 {HttpContext.GetGlobalResourceObject("AlarmStrings", "dataSizeDay", _culture).ToString()}", ResponseTime.ONEDAY.ToString()));
                DropDownListAdditionalTypeCompare.Items.Add(new System.Web.UI.WebControls.ListItem($"2 {HttpContext.GetGlobalResourceObject("AlarmStrings", "dataSizeDays", _culture).ToString()}", ResponseTime.TWODAYS.ToString()));
                DropDownListAdditionalTypeCompare.Items.Add(new System.Web.UI.WebControls.ListItem($"1 {HttpContext.GetGlobalResourceObject("AlarmStrings", "dataSizeWeek", _culture).ToString()}", ResponseTime.ONEWEEK.ToString()));

                // Sets the count-graph Y-axis titles from the timescale before the report type is
                // applied.
                Update(this.AlarmTimescale);
                // Must run before UpdateGraph, because it binds the sub-report dropdowns and sets
                // the selected values that UpdateGraph parses.
                Update(this.AlarmReportType);
                UpdateGraph();
            }
            // These labels and headers are set on every request, postbacks included, and their
            // visibility is decided in Update(AlarmReportType).
            LabelIncomplete.Text = $"<h4>{HttpContext.GetGlobalResourceObject("AlarmGlobal", "Incomplete", _culture).ToString()}</h4>";
            LabelUnresponsive.Text = $"<h4>{HttpContext.GetGlobalResourceObject("AlarmGlobal", "UnrespSvr", _culture).ToString()}</h4>";

            // Assumes the servers grid has at least two columns: the server name and the server
            // state.
            DataGridServers.Columns[0].HeaderText = HttpContext.GetGlobalResourceObject("AlarmStrings", "ServerName", _culture).ToString();
            DataGridServers.Columns[1].HeaderText = HttpContext.GetGlobalResourceObject("AlarmStrings", "ServerState", _culture).ToString();

            // Shows the time-zone text supplied by BasePage.
            this.LabelTimeZoneInfo.Text = this.TimeZoneInfo;

            // Passes the request culture to the header control so that it localizes the same way
            // as the rest of the page.
            this.AlarmHeader.Culture = this._culture;
        }

        /// <summary>
        /// Picks the Y-axis unit of both count graphs from the timescale: Day gives per hour, Week
        /// and Month give per day, SixMonth and Year give per month. Any other value leaves the
        /// titles unchanged.
        /// </summary>
        private void Update(Plugin.Business.Model.AlarmTimescale scale)
        {
            switch(scale)
            {
                case AlarmTimescale.Day:
                    AlarmGraph.YAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "lavelYAlarmsPerHour", _culture).ToString();
                    AlarmGraphCompare.YAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "lavelYAlarmsPerHour", _culture).ToString();
                    break;
                case AlarmTimescale.Week:
                    AlarmGraph.YAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelYAlarmsPerDay", _culture).ToString();
                    AlarmGraphCompare.YAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelYAlarmsPerDay", _culture).ToString();
                    break;
                case AlarmTimescale.Month:
                    AlarmGraph.YAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelYAlarmsPerDay", _culture).ToString();
                    AlarmGraphCompare.YAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelYAlarmsPerDay", _culture).ToString();
                    break;
                case AlarmTimescale.SixMonth:
                    AlarmGraph.YAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelYAlarmsPerMonth", _culture).ToString();
                    AlarmGraphCompare.YAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelYAlarmsPerMonth", _culture).ToString();
                    break;
                case AlarmTimescale.Year:
                    AlarmGraph.YAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelYAlarmsPerMonth", _culture).ToString();
                    AlarmGraphCompare.YAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelYAlarmsPerMonth", _culture).ToString();
                    break;
            }
        }

        /// <summary>
        /// Sets up both panels for a report type and loads the sub-report options and the server
        /// status. Empty hides the whole body and returns before any provider call.
        /// </summary>
        private void Update(AlarmReportType reportType)
        {
            if (reportType.Equals(AlarmReportType.Empty))
            {
                PanelBody.Visible = false;
                return;
            }
            // Resets every panel to the count-graph layout first; only the RESPONSETIME case below
            // switches to the summary graphs and shows the window dropdowns.
            PanelBody.Visible = true;
            LabelAdditionalType.Visible = false;
            DropDownListAdditionalType.Visible = false;
            LabelAdditionalTypeCompare.Visible = false;
            DropDownListAdditionalTypeCompare.Visible = false;
            AlarmGraph.Visible = true;
            AlarmGraphCompare.Visible = true;
            AlarmSummaryGraph.Visible = false;
            AlarmSummaryGraphCompare.Visible = false;

            switch (reportType)
            {
                case AlarmReportType.CATEGORY:
                    LabelType.Text = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelSelectCategoryType", _culture).ToString();
                    LabelTypeCompare.Text = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelSelectCategoryType", _culture).ToString();
                    break;
                case AlarmReportType.STATE:
                    LabelType.Text = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelSelectStateType", _culture).ToString();
                    LabelTypeCompare.Text = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelSelectStateType", _culture).ToString();
                    break;
                case AlarmReportType.PRIORITY:
                    LabelType.Text = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelSelectPriorityType", _culture).ToString();
                    LabelTypeCompare.Text = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelSelectPriorityType", _culture).ToString();
                    break;
                case AlarmReportType.ReasonCode:
                    LabelType.Text = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelSelectReasonCodeType", _culture).ToString();
                    LabelTypeCompare.Text = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelSelectReasonCodeType", _culture).ToString();
                    break;
                case AlarmReportType.SITE:
                    LabelType.Text = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelSelectSiteType", _culture).ToString();
                    LabelTypeCompare.Text = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelSelectSiteType", _culture).ToString();
                    break;
                // For response-time reports the count graphs are hidden and the summary graphs
                // shown, and the window dropdowns are preselected from the inherited response-time
                // values (true selects the Compare value).
                case AlarmReportType.RESPONSETIME:
                    LabelAdditionalType.Visible = true;
                    DropDownListAdditionalType.Visible = true;
                    LabelAdditionalTypeCompare.Visible = true;
                    DropDownListAdditionalTypeCompare.Visible = true;
                    AlarmGraph.Visible = false;
                    AlarmGraphCompare.Visible = false;
                    AlarmSummaryGraph.Visible = true;
                    AlarmSummaryGraphCompare.Visible = true;
                    // Works only because Page_Load added the window items before this call; the
                    // value is the enum name, matching the item values.
                    DropDownListAdditionalType.SelectedValue = GetAlarmResponseTime().ToString();
                    DropDownListAdditionalTypeCompare.SelectedValue = GetAlarmResponseTime(true).ToString();
                    LabelType.Text = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelSelectResponseTimeType", _culture).ToString();
                    LabelTypeCompare.Text = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelSelectResponseTimeType", _culture).ToString();
                    break;
            }

            // A blank placeholder with Guid.Empty goes first, so that "nothing selected" is a real
            // option; UpdateGraph treats Guid.Empty as no sub-report and draws an empty point
            // instead of querying.
            List<AlarmSubReport> reports = new List<AlarmSubReport>() { new AlarmSubReport() { Name = string.Empty, ReportId = Guid.Empty } };
            // Provider results are appended after the placeholder, so with three sub-reports the
            // lists hold four items.
            AlarmProvider.GetSubReports(sessionId, reportType, this.AlarmTimescale, this.eventServer, this._timeZoneInfo, this._userToken, _culture.Name).ForEach(r => reports.Add(r));
            // The same list instance is bound to both dropdowns, so the primary and Compare panels
            // offer identical choices.
            DropDownListType.DataSource = reports;
            DropDownListType.DataBind();
            // The selection comes from the inherited sub-report getter; true on the Compare call
            // reads the Compare value.
            DropDownListType.SelectedValue = GetSubReportType().ToString();
            DropDownListTypeCompare.DataSource = reports;
            DropDownListTypeCompare.DataBind();
            DropDownListTypeCompare.SelectedValue = GetSubReportType(true).ToString();

            // GetServers is called once, but the Where filter is lazy and is re-run by each Any
            // call and by DataBind. Any server whose StateField is not exactly "Online" counts as
            // unresponsive.
            var servers = AlarmProvider.GetServers(sessionId, reportType, this.AlarmTimescale, this.eventServer, this._timeZoneInfo, this._userToken, _culture.Name).Where(s => s.StateField != "Online");
            // The incomplete-data warning, the unresponsive heading and the grid appear only when
            // at least one server is not Online.
            LabelIncomplete.Visible = servers.Any();
            LabelUnresponsive.Visible = servers.Any();
            DataGridServers.Visible = servers.Any();
            DataGridServers.DataSource = servers;
            DataGridServers.DataBind();
        }

        /// <summary>
        /// Stores the chosen sub-report as SubReportType in the current query string and redirects
        /// to the same path, so that Page_Load rebuilds the page from the URL as a non-postback
        /// request.
        /// </summary>
        protected void DropDownListType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Parses the existing query, so every other parameter (SessionId, EventServer and so
            // on) is kept and only this key is added or overwritten.
            var coll = HttpUtility.ParseQueryString(Request.Url.Query);
            Guid item;

            // A value that is not a Guid sends the user to the error page with the original query;
            // the redirect ends the request, so the assignment below is not reached.
            if (!Guid.TryParse(DropDownListType.SelectedValue.ToString(), out item))
                Response.Redirect($"ErrorPage.aspx{Request.Url.Query}");
            coll["SubReportType"] = item.ToString();
            // NameValueCollection.ToString on a parsed query re-encodes it as a URL query string,
            // without the leading ?.
            Response.Redirect($"{Request.Url.AbsolutePath}?{coll.ToString()}");
        }

        /// <summary>
        /// Same flow as DropDownListType_SelectedIndexChanged, but it writes the
        /// SubReportTypeCompare key used by the Compare panel.
        /// </summary>
        protected void DropDownListTypeCompare_SelectedIndexChanged(object sender, EventArgs e)
        {
            var coll = HttpUtility.ParseQueryString(Request.Url.Query);
            Guid item;

            if (!Guid.TryParse(DropDownListTypeCompare.SelectedValue.ToString(), out item))
                Response.Redirect($"ErrorPage.aspx{Request.Url.Query}");
            coll["SubReportTypeCompare"] = item.ToString();
            Response.Redirect($"{Request.Url.AbsolutePath}?{coll.ToString()}");
        }

        /// <summary>
        /// Stores the primary response-time window as the ResponseTime query value, using the enum
        /// name, and reloads the page.
        /// </summary>
        protected void DropDownListAdditionalType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var coll = HttpUtility.ParseQueryString(Request.Url.Query);
            ResponseTime item;

            // The item values are enum names added in Page_Load, so parsing fails only for a value
            // posted from outside that list.
            if (!Enum.TryParse(DropDownListAdditionalType.SelectedValue.ToString(), out item))
                Response.Redirect($"ErrorPage.aspx{Request.Url.Query}");
            coll["ResponseTime"] = item.ToString();
            Response.Redirect($"{Request.Url.AbsolutePath}?{coll.ToString()}");
        }

        /// <summary>
        /// Same as the primary window handler, but it writes ResponseTimeCompare for the Compare
        /// summary graph.
        /// </summary>
        protected void DropDownListAdditionalTypeCompare_SelectedIndexChanged(object sender, EventArgs e)
        {
            var coll = HttpUtility.ParseQueryString(Request.Url.Query);
            ResponseTime item;

            if (!Enum.TryParse(DropDownListAdditionalTypeCompare.SelectedValue.ToString(), out item))
                Response.Redirect($"ErrorPage.aspx{Request.Url.Query}");
            coll["ResponseTimeCompare"] = item.ToString();
            Response.Redirect($"{Request.Url.AbsolutePath}?{coll.ToString()}");
        }

        /// <summary>
        /// Draws both panels from the current dropdown selections. It depends on
        /// Update(AlarmReportType) having bound and selected the sub-report lists, because
        /// Guid.Parse throws on a value that is not a Guid.
        /// </summary>
        private void UpdateGraph()
        {

            AlarmReportType reportType = this.AlarmReportType;
            AlarmTimescale alarmTimescale = this.AlarmTimescale;

            // For Empty nothing is drawn, matching the hidden body.
            if (!reportType.Equals(AlarmReportType.Empty))
            {
                // Every report type except RESPONSETIME plots history data on the count graphs;
                // RESPONSETIME plots summary data on the summary graphs.
                if (reportType != AlarmReportType.RESPONSETIME)
                {
                    // Sets the X and Y axis titles for the count graphs; the Y titles repeat the
                    // timescale mapping of Update(AlarmTimescale).
                    this.SetAlarmGraphTitles(alarmTimescale);
                    // With the Guid.Empty placeholder selected, the graph gets a single default
                    // HistoryData, so it still renders without a provider call.
                    if (Guid.Parse(DropDownListType.SelectedValue) != Guid.Empty)
                        AlarmGraph.Refresh(alarmTimescale, AlarmProvider.GetHistoryData(sessionId, Guid.Parse(DropDownListType.SelectedValue), reportType, alarmTimescale, this.eventServer, this._timeZoneInfo, this._userToken, _culture.Name));
                    else
                        AlarmGraph.Refresh(alarmTimescale, new List<HistoryData>() { new HistoryData() });
                    // The Compare graph is filled independently from its own dropdown; one panel
                    // may hold data while the other shows the empty point.
                    if (Guid.Parse(DropDownListTypeCompare.SelectedValue) != Guid.Empty)
                        AlarmGraphCompare.Refresh(alarmTimescale, AlarmProvider.GetHistoryData(sessionId, Guid.Parse(DropDownListTypeCompare.SelectedValue), reportType, alarmTimescale, this.eventServer, this._timeZoneInfo, this._userToken, _culture.Name));
                    else
                        AlarmGraphCompare.Refresh(alarmTimescale, new List<HistoryData>() { new HistoryData() });
                }
                else
                {
                    // Axis titles depend on each panel's selected window, so both title methods
                    // run before the graphs are refreshed.
                    SetAlarmSummaryGraphTitle();
                    SetAlarmSummaryCompareGraph();

                    // The window is parsed from the dropdown value and used twice: as the graph's
                    // scale and as the query window for GetSummaryData.
                    if (Guid.Parse(DropDownListType.SelectedValue) != Guid.Empty)
                        AlarmSummaryGraph.Refresh((ResponseTime)Enum.Parse(typeof(ResponseTime), DropDownListAdditionalType.SelectedValue),
                            GetSummaryData(sessionId, Guid.Parse(DropDownListType.SelectedValue), reportType, alarmTimescale, (ResponseTime)Enum.Parse(typeof(ResponseTime), DropDownListAdditionalType.SelectedValue), this.eventServer, this._timeZoneInfo, this._userToken, _culture.Name));
                    else
                        AlarmSummaryGraph.Refresh((ResponseTime)Enum.Parse(typeof(ResponseTime), DropDownListAdditionalType.SelectedValue), new List<SummaryData>() { new SummaryData() });

                    // Compare summary graph: the same logic, using the Compare sub-report and
                    // window dropdowns.
                    if (Guid.Parse(DropDownListTypeCompare.SelectedValue) != Guid.Empty)
                        AlarmSummaryGraphCompare.Refresh((ResponseTime)Enum.Parse(typeof(ResponseTime), DropDownListAdditionalTypeCompare.SelectedValue),
                            GetSummaryData(sessionId, Guid.Parse(DropDownListTypeCompare.SelectedValue), reportType, alarmTimescale, (ResponseTime)Enum.Parse(typeof(ResponseTime), DropDownListAdditionalTypeCompare.SelectedValue), this.eventServer, this._timeZoneInfo, this._userToken, _culture.Name));
                    else
                        AlarmSummaryGraphCompare.Refresh((ResponseTime)Enum.Parse(typeof(ResponseTime), DropDownListAdditionalTypeCompare.SelectedValue), new List<SummaryData>() { new SummaryData() });
                }
            }

        }

        /// <summary>
        /// Sets the Compare summary graph axis titles: the Y axis is always response time, and the
        /// X unit follows the window. 30 minutes, 1 hour and 2 hours give minutes; 8 hours, 1 day
        /// and 2 days give hours; one week gives days.
        /// </summary>
        private void SetAlarmSummaryCompareGraph()
        {
            AlarmSummaryGraphCompare.YAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelYRespTime", _culture).ToString();
            // Enum.Parse relies on the dropdown value being one of the ResponseTime names added in
            // Page_Load.
            switch ((ResponseTime)Enum.Parse(typeof(ResponseTime), DropDownListAdditionalTypeCompare.SelectedValue))
            {
                case ResponseTime.THIRTYMINUTES:
                    AlarmSummaryGraphCompare.XAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelXAxisMinutes", _culture).ToString();
                    break;
                case ResponseTime.ONEHOUR:
                    AlarmSummaryGraphCompare.XAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelXAxisMinutes", _culture).ToString();
                    break;
                case ResponseTime.TWOHOURS:
                    AlarmSummaryGraphCompare.XAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelXAxisMinutes", _culture).ToString();
                    break;
                case ResponseTime.EIGHTHOURS:
                    AlarmSummaryGraphCompare.XAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelXAxisHours", _culture).ToString();
                    break;
                case ResponseTime.ONEDAY:
                    AlarmSummaryGraphCompare.XAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelXAxisHours", _culture).ToString();
                    break;
                case ResponseTime.TWODAYS:
                    AlarmSummaryGraphCompare.XAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelXAxisHours", _culture).ToString();
                    break;
                case ResponseTime.ONEWEEK:
                    AlarmSummaryGraphCompare.XAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelXAxisDays", _culture).ToString();
                    break;
            }
        }

        /// <summary>
        /// Sets the primary summary graph's axis titles with the same window-to-unit mapping as
        /// SetAlarmSummaryCompareGraph, read from the primary window dropdown.
        /// </summary>
        private void SetAlarmSummaryGraphTitle()
        {
            AlarmSummaryGraph.YAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelYRespTime", _culture).ToString();
            switch ((ResponseTime)Enum.Parse(typeof(ResponseTime), DropDownListAdditionalType.SelectedValue))
            {
                case ResponseTime.THIRTYMINUTES:
                    AlarmSummaryGraph.XAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelXAxisMinutes", _culture).ToString();
                    break;
                case ResponseTime.ONEHOUR:
                    AlarmSummaryGraph.XAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelXAxisMinutes", _culture).ToString();
                    break;
                case ResponseTime.TWOHOURS:
                    AlarmSummaryGraph.XAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelXAxisMinutes", _culture).ToString();
                    break;
                case ResponseTime.EIGHTHOURS:
                    AlarmSummaryGraph.XAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelXAxisHours", _culture).ToString();
                    break;
                case ResponseTime.ONEDAY:
                    AlarmSummaryGraph.XAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelXAxisHours", _culture).ToString();
                    break;
                case ResponseTime.TWODAYS:
                    AlarmSummaryGraph.XAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelXAxisHours", _culture).ToString();
                    break;
                case ResponseTime.ONEWEEK:
                    AlarmSummaryGraph.XAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelXAxisDays", _culture).ToString();
                    break;
            }
        }

        /// <summary>
        /// Sets the axis titles of both count graphs: the X axis is always the localized time
        /// label, and the Y unit follows the timescale.
        /// </summary>
        private void SetAlarmGraphTitles(AlarmTimescale alarmTimescale)
        {
            AlarmGraph.XAxisTitle = HttpContext.GetGlobalResourceObject("Global", "Time", _culture).ToString();
            AlarmGraphCompare.XAxisTitle = HttpContext.GetGlobalResourceObject("Global", "Time", _culture).ToString();
            switch (alarmTimescale)
            {
                case AlarmTimescale.Day:
                    AlarmGraph.YAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "lavelYAlarmsPerHour", _culture).ToString();
                    AlarmGraphCompare.YAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "lavelYAlarmsPerHour", _culture).ToString();
                    break;
                case AlarmTimescale.Week:
                    AlarmGraph.YAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelYAlarmsPerDay", _culture).ToString();
                    AlarmGraphCompare.YAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelYAlarmsPerDay", _culture).ToString();
                    break;
                case AlarmTimescale.Month:
                    AlarmGraph.YAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelYAlarmsPerDay", _culture).ToString();
                    AlarmGraphCompare.YAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelYAlarmsPerDay", _culture).ToString();
                    break;
                case AlarmTimescale.SixMonth:
                    AlarmGraph.YAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelYAlarmsPerMonth", _culture).ToString();
                    AlarmGraphCompare.YAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelYAlarmsPerMonth", _culture).ToString();
                    break;
                case AlarmTimescale.Year:
                    AlarmGraph.YAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelYAlarmsPerMonth", _culture).ToString();
                    AlarmGraphCompare.YAxisTitle = HttpContext.GetGlobalResourceObject("AlarmStrings", "labelYAlarmsPerMonth", _culture).ToString();
                    break;
            }
        }

        /// <summary>
        /// Fetches summary data and shifts each step up by half a unit, then puts a zero point at
        /// the front. Steps 1 and 2 become 1.5 and 2.5, preceded by (0, 0), so the result always
        /// has one more item than the provider returned. An empty result yields just the zero
        /// point.
        /// </summary>
        private static List<SummaryData> GetSummaryData(Guid sessionId, Guid reportId, AlarmReportType reportType, AlarmTimescale alarmTimescale,
            ResponseTime responseTimes, string eventServerAddress, TimeZoneInfo timeZoneInfo, string token, string cultureName)
        {
            var results = AlarmProvider.GetSummaryData(sessionId, reportId, reportType, alarmTimescale, responseTimes, eventServerAddress, timeZoneInfo, token, cultureName);
            // Changes the provider's list in place rather than a copy, and runs before the insert
            // so that the added zero point is not shifted.
            for (int i = 0; i < results.Count; i++)
                results[i].SummaryStep = results[i].SummaryStep + 0.5d;
            // Inserted at index 0 so that the series starts at the origin.
            results.Insert(0, new SummaryData() { SummaryStep = 0, Value = 0 });
            return results;
        }
    }
}
