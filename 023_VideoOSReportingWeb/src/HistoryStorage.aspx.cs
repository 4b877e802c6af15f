/*
 * Shows the history page for one storage of a recorder server, chosen by the Id and StorageId
 * query parameters. Page_Load checks both ids and the server, fills the header and, on first load
 * only, calls Update. Update stores the timescale and binds the outer repeater to that storage's
 * rows that have no ArchiveId. Binding each outer row fills its labels and disk-usage chart, then
 * binds a nested repeater to the same storage's archive rows, whose handler fills the same fields.
 * Both handlers read selectedScale, so it must be set before DataBind runs.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VideoOS.Reporting.Web.Plugin.Business.Model;
using VideoOS.Reporting.Web.Plugin.Live;
using Database = VideoOS.Reporting.Web.Plugin.Business.Database;
using Unit = VideoOS.Reporting.Web.Plugin.Live.Unit;
using System.Globalization;
using VideoOS.Reporting.Web.Controls;

namespace VideoOS.Reporting.Web
{
    public class HistoryStorage : BasePage
    {
        protected Guid serverId;
        protected Guid storageId;
        protected string serverType;
        protected string hostName;
        RecorderOverview serverOverview;
        /// <summary>
        /// Set by Update just before binding; both item handlers fetch chart history for this
        /// scale.
        /// </summary>
        Timescale selectedScale;

        protected HistoryHeader HistoryHeader;
        protected Repeater repStorage;
        protected Label LabelTimeZoneInfo;

        

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing or malformed Id sends the user to the error page. Response.Redirect(url)
            // ends the response, so the code below runs only with a parsed id.
            if (!Guid.TryParse(Request.QueryString["Id"], out serverId))
            {
                // The current query string is appended after turning '?' into '&', so "?Id=x"
                // becomes "&Id=x" and follows the Error parameter.
                Response.Redirect(string.Format(CultureInfo.InvariantCulture, "ErrorPage.aspx?Error=MissingParameter{0}", _queryString.Replace("?", "&")));
            }

            serverOverview = Database.RecorderOverview(serverId);
            if (serverOverview == null)
            {
                Response.Redirect("ErrorPage.aspx");
            }

            // StorageId is checked the same way, but only after the server has been found.
            if (!Guid.TryParse(Request.QueryString["StorageId"], out storageId))
            {
                Response.Redirect(string.Format(CultureInfo.InvariantCulture, "ErrorPage.aspx?Error=MissingParameter{0}", _queryString.Replace("?", "&")));
            }

            // Ids are compared by upper-casing both sides, so letter case does not matter. Rows
            // with an ArchiveId are excluded. First() throws if no row is left, so a live storage
            // row must exist.
            var storageData = Database.StorageOverview(serverId).Where(s => s.StorageId.ToUpperInvariant() == storageId.ToString().ToUpperInvariant()).Where(s => string.IsNullOrEmpty(s.ArchiveId)).First();

            hostName = serverOverview.HostName;
            
            // The header joins server name, storage name and localized header text with " - ".
            HistoryHeader.HeaderText = string.Format(CultureInfo.InvariantCulture, "{0} - {1} - {2}", serverOverview.Name, storageData?.Name, HttpContext.GetGlobalResourceObject("StorageDetails", "Header", _culture).ToString());
            HistoryHeader.HostName = hostName;
            HistoryHeader.Culture = _culture;

            // Binding happens on the first request only.
            if (!IsPostBack)
            {
                Update(Timescale);
            }
            LabelTimeZoneInfo.Text = TimeZoneInfo;
        }

        void Update(Timescale scale)
        {
            // This must come before DataBind, because the item handlers run inside DataBind and
            // read selectedScale.
            selectedScale = scale;

            // Same filter as in Page_Load, but every matching row becomes its own repeater item
            // here.
            repStorage.DataSource = Database.StorageOverview(serverId).Where(s => s.StorageId.ToUpperInvariant() == storageId.ToString().ToUpperInvariant()).Where(s => string.IsNullOrEmpty(s.ArchiveId));
            repStorage.DataBind();
        }

        /// <summary>
        /// Header, footer and separator items have no DataItem, so only Item and AlternatingItem
        /// rows are filled.
        /// </summary>
        protected void RepStorage_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var data = e.Item.DataItem as StorageOverview;

                var labelName = e.Item.FindControl("LabelName") as Label;
                labelName.Text = HttpContext.GetGlobalResourceObject("StorageDetails", "Name", _culture).ToString();

                var labelNameValue = e.Item.FindControl("LabelNameValue") as Label;
                // The live storage row shows fixed resource text as its name, while archive rows
                // show data.Name.
                labelNameValue.Text = HttpContext.GetGlobalResourceObject("StorageDetails", "BankNameRec", _culture).ToString();

                var labelParth = e.Item.FindControl("LabelParth") as Label;
                labelParth.Text = HttpContext.GetGlobalResourceObject("StorageDetails", "PathLbl", _culture).ToString();

                var labelParthValue = e.Item.FindControl("LabelParthValue") as Label;
                labelParthValue.Text = data.Path;

                var labelSize = e.Item.FindControl("LabelSize") as Label;
                labelSize.Text = HttpContext.GetGlobalResourceObject("StorageDetails", "SizeLbl", _culture).ToString();

                var labelSizeValue = e.Item.FindControl("LabelSizeValue") as Label;
                // The value is rounded to two places, then formatted with the page culture. For
                // example, 1234.567 becomes "1,234.57" under en-US, followed by the unit.
                labelSizeValue.Text = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Math.Round((double)data.Size, 2).ToString("N", _culture), data.SizeUnit);

                var labelUsed = e.Item.FindControl("LabelUsed") as Label;
                labelUsed.Text = HttpContext.GetGlobalResourceObject("StorageDetails", "UsedLbl", _culture).ToString();

                var labelUsedValue = e.Item.FindControl("LabelUsedValue") as Label;
                labelUsedValue.Text = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Math.Round((double)data.Used, 2).ToString("N", _culture), data.UsedUnit);

                var chartDiskUsage = e.Item.FindControl("DiskUsage") as TimescaleGraph;
                chartDiskUsage.Culture = _culture;
                chartDiskUsage.ChartTitle = HttpContext.GetGlobalResourceObject("StorageDiskUsage", "ChartTitle", _culture).ToString();
                // The time offset is passed in whole minutes, so an offset of 5 h 30 min gives
                // 330.
                var historyDiskUsage = Database.GetHistoryData(selectedScale, data.DiskUsageInstanceId, (int)_offset.TotalMinutes).ToList();
                // The largest sample picks MB or GB for the chart axis. An empty history counts
                // as zero.
                Unit diskUnit = DataUnitUtility.GetCalculatedUnit(historyDiskUsage.Select((m) => m.Value).DefaultIfEmpty().Max() / 1000, new[] { Unit.MB, Unit.GB }, 1024f, 1024d).Item2;
                chartDiskUsage.Unit = diskUnit;
                // The unit is picked before this division. A peak of 5,000,000 passes 5000 to the
                // unit choice and is then plotted as 5.
                historyDiskUsage.ForEach((v) => { v.Value /= 1000000; });
                chartDiskUsage.Refresh(selectedScale, historyDiskUsage);

                // A nested repeater lives in each storage item. It is rebound on every outer item
                // and queries StorageOverview again.
                var repArchive = e.Item.FindControl("repArchive") as Repeater;
                // Same storage id, but this time only rows that have an ArchiveId.
                repArchive.DataSource = Database.StorageOverview(serverId).Where(s => s.StorageId.ToUpperInvariant() == storageId.ToString().ToUpperInvariant()).Where(s => !string.IsNullOrEmpty(s.ArchiveId));
                repArchive.DataBind();
            }
        }

        /// <summary>
        /// Fires for each archive row while repArchive is bound inside RepStorage_ItemDataBound. It
        /// fills the same controls as the storage row, except for the name.
        /// </summary>
        protected void RepArchive_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var data = e.Item.DataItem as StorageOverview;
                var labelName = e.Item.FindControl("LabelName") as Label;
                labelName.Text = HttpContext.GetGlobalResourceObject("StorageDetails", "Name", _culture).ToString();

                var labelNameValue = e.Item.FindControl("LabelNameValue") as Label;
                // Archive rows show their own name rather than the fixed resource text.
                labelNameValue.Text = data.Name;

                var labelParth = e.Item.FindControl("LabelParth") as Label;
                labelParth.Text = HttpContext.GetGlobalResourceObject("StorageDetails", "PathLbl", _culture).ToString();

                var labelParthValue = e.Item.FindControl("LabelParthValue") as Label;
                labelParthValue.Text = data.Path;

                var labelSize = e.Item.FindControl("LabelSize") as Label;
                labelSize.Text = HttpContext.GetGlobalResourceObject("StorageDetails", "SizeLbl", _culture).ToString();

                var labelSizeValue = e.Item.FindControl("LabelSizeValue") as Label;
                labelSizeValue.Text = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Math.Round((double)data.Size, 2).ToString("N", _culture), data.SizeUnit);

                var labelUsed = e.Item.FindControl("LabelUsed") as Label;
                labelUsed.Text = HttpContext.GetGlobalResourceObject("StorageDetails", "UsedLbl", _culture).ToString();

                var labelUsedValue = e.Item.FindControl("LabelUsedValue") as Label;
                labelUsedValue.Text = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Math.Round((double)data.Used, 2).ToString("N", _culture), data.UsedUnit);

                var chartDiskUsage = e.Item.FindControl("DiskUsage") as TimescaleGraph;
                chartDiskUsage.Culture = _culture;
                chartDiskUsage.ChartTitle = HttpContext.GetGlobalResourceObject("StorageDiskUsage", "ChartTitle", _culture).ToString();
                // Uses the selectedScale set by Update before the outer binding.
                var historyDiskUsage = Database.GetHistoryData(selectedScale, data.DiskUsageInstanceId, (int)_offset.TotalMinutes).ToList();
                // As for the storage chart: the unit is chosen from the undivided maximum, which
                // is taken as zero for an empty history.
                Unit diskUnit = DataUnitUtility.GetCalculatedUnit(historyDiskUsage.Select((m) => m.Value).DefaultIfEmpty().Max() / 1000, new[] { Unit.MB, Unit.GB }, 1024f, 1024d).Item2;
                chartDiskUsage.Unit = diskUnit;
                // Same scaling as the storage chart: samples are divided by 1,000,000 only after
                // the unit has been picked.
                historyDiskUsage.ForEach((v) => { v.Value /= 1000000; });
                chartDiskUsage.Refresh(selectedScale, historyDiskUsage);
            }
        }
    }
}
