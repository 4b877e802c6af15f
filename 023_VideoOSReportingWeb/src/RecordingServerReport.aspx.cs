/*
 * Builds and refreshes a status page for one recording server, whose id comes from the "Id" query
 * parameter. Page_Load resolves the server's host name and data collector id on every request, and
 * on the first request only it fills labels, links and resource texts and binds the disk, storage,
 * network and camera lists. Timer postbacks then refresh the server status, CPU, memory, per-disk
 * read and write speeds, network adapters and cameras. The network and camera grids keep their
 * sort column and direction in ViewState, so sorting and timer refreshes reuse the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VideoOS.Reporting.Web.Plugin.Live;
using VideoOS.Reporting.Web.Plugin.Business;
using VideoOS.Reporting.Web.Controls;
using VideoOS.Reporting.Web.Plugin.Business.Model;
using System.Globalization;
using System.Web.UI.HtmlControls;
using Unit = VideoOS.Reporting.Web.Plugin.Live.Unit;

namespace VideoOS.Reporting.Web
{
    /// <summary>
    /// Summary description for RecordingServerReport.
    /// </summary>
    public partial class RecordingServerReport : BasePage
    {
        /// <summary>
        /// Set by Page_Load on every request, postbacks included. Page_Load runs before the timer
        /// and sort handlers, so those handlers can rely on it.
        /// </summary>
        protected Guid serverId;
        /// <summary>
        /// Copied from the recorder overview on each request. MemoryAvailable_Timer_Tick uses it to
        /// look up the server's maximum physical memory.
        /// </summary>
        protected int dataCollectorId;
        protected string serverType;
        /// <summary>
        /// Host name from the recorder overview. All live CPU, memory, disk and adapter queries in
        /// this class are made by host name.
        /// </summary>
        protected string hostName;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The query string is appended with its "?" turned into "&". For example, "?Id=x"
            // becomes "ErrorPage.aspx?Error=MissingParameter&Id=x", which keeps the original
            // parameters after the error code.
            if ( !Guid.TryParse(Request.QueryString["Id"], out serverId) )
                Response.Redirect(
                    String.Format(
                        CultureInfo.InvariantCulture,
                        "ErrorPage.aspx?Error=MissingParameter{0}",
                        _queryString.Replace("?", "&")));

            RecorderOverview overview = Database.RecorderOverview(serverId);
            // An unknown server id gives a null overview. The page then goes to the generic error
            // page instead of dereferencing it below.
            if ( overview == null )
            {
                Response.Redirect("ErrorPage.aspx");
                return;
            }

            // These values are read before the IsPostBack check, so timer and sort postbacks get
            // them too.
            dataCollectorId = overview.DataCollectorId;
            hostName = overview.HostName;

            // Everything in this block runs on the first request only. On timer and sort postbacks
            // it is skipped, and the handlers below rebind just the part they own.
            if ( !Page.IsPostBack )
            {
                LabelServerName.Text = overview.Name;

                // All texts come from global resources in the request culture _culture. Each
                // lookup is turned into a string with ToString, so a missing resource key raises
                // an exception here.
                ServerStatus.StatusDetailsAttachPending = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusDetailsAttachPending", _culture).ToString();
                ServerStatus.StatusDetailsConnectedToManagementServer = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusDetailsConnectedToManagementServer", _culture).ToString();
                ServerStatus.StatusDetailsDisconnectedFromManagementServer = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusDetailsDisconnectedFromManagementServer", _culture).ToString();
                ServerStatus.StatusDetailsReconnectingToManagementServer = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusDetailsReconnectingToManagementServer", _culture).ToString();
                ServerStatus.StatusDetailsServerUnavailable = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusDetailsServerUnavailable", _culture).ToString();
                ServerStatus.StatusOverallError = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusOverallError", _culture).ToString();
                ServerStatus.StatusOverallOk = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusOverallOk", _culture).ToString();
                ServerStatus.StatusOverallUnknown = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusOverallUnkonwn", _culture).ToString();

                CPUUsage.Title = HttpContext.GetGlobalResourceObject("CPU", "ChartTitle", _culture).ToString();
                CPUUsage.ErrorText = HttpContext.GetGlobalResourceObject("Global", "lblError", _culture).ToString();

                MemoryAvailable.Title = HttpContext.GetGlobalResourceObject("Memory", "ChartTitle", _culture).ToString();
                MemoryAvailable.ErrorText = HttpContext.GetGlobalResourceObject("Global", "lblError", _culture).ToString();

                // _queryString is appended as it stands, so it is expected to begin with "?" and
                // carry the server Id on to the history page.
                hlRecordingServerHistory.NavigateUrl = String.Format(
                    CultureInfo.InvariantCulture,
                    "~/HistoryRecordingServer.aspx{0}",
                    _queryString);
                LabelRecordingServerHistory.Text = HttpContext.GetGlobalResourceObject("Global", "lblHistory", _culture).ToString();

                LabelDisks.Text = HttpContext.GetGlobalResourceObject("SystemOverview", "MenuItemDisks", _culture).ToString();

                // Disks are bound in the order DiskOverview returns them. DiskRead_Timer_Tick and
                // DiskWrite_Timer_Tick later index this same list by repeater position, so the
                // order and count must match between calls.
                repDisks.DataSource = Database.DiskOverview(serverId);
                repDisks.DataBind();

                hlDisksHistory.NavigateUrl = String.Format(
                    CultureInfo.InvariantCulture,
                    "~/HistoryDisks.aspx{0}",
                    _queryString);
                LabelDisksHistory.Text = HttpContext.GetGlobalResourceObject("Global", "lblHistory", _culture).ToString();

                LabelStorage.Text = HttpContext.GetGlobalResourceObject("SystemOverview", "MenuItemStorages", _culture).ToString();

                // Only rows with an empty ArchiveId are listed at top level. Rows that have an
                // ArchiveId are shown nested under their storage by RepStorage_ItemDataBound.
                repStorage.DataSource = Database.StorageOverview(serverId).Where(s => String.IsNullOrEmpty(s.ArchiveId));
                repStorage.DataBind();

                LabelNetwork.Text = HttpContext.GetGlobalResourceObject("SystemOverview", "MenuItemNetwork", _culture).ToString();

                // The first bind is ordered by InstanceName, matching the sort state seeded just
                // below.
                dgNetwork.DataSource = LiveDataProvider.GetAdaptersLiveData(serverId, hostName).OrderBy(a => a.InstanceName);
                dgNetwork.Columns[0].HeaderText = HttpContext.GetGlobalResourceObject("Global", "ColAdapterName", _culture).ToString();
                dgNetwork.Columns[1].HeaderText = HttpContext.GetGlobalResourceObject("Global", "ColAdapterRecieved", _culture).ToString();
                dgNetwork.Columns[2].HeaderText = HttpContext.GetGlobalResourceObject("Global", "ColAdapterSent", _culture).ToString();
                dgNetwork.Columns[3].HeaderText = HttpContext.GetGlobalResourceObject("Global", "ColAdapterTotal", _culture).ToString();
                dgNetwork.Columns[4].HeaderText = HttpContext.GetGlobalResourceObject("Global", "ColAdapterUtilization", _culture).ToString();
                dgNetwork.Columns[5].HeaderText = HttpContext.GetGlobalResourceObject("Global", "ColAdapterLinkSpeed", _culture).ToString();
                // The sort properties read ViewState without a null check. They must be seeded
                // here before any sort or timer postback reads them.
                NetworkSortExpression = "InstanceName";
                NetworkSortDirection = SortDirection.Ascending;
                dgNetwork.DataBind();

                hlNetworkHistory.NavigateUrl = String.Format(
                    CultureInfo.InvariantCulture,
                    "~/HistoryNetwork.aspx{0}",
                    _queryString);
                LabelNetworkHistory.Text = HttpContext.GetGlobalResourceObject("Global", "lblHistory", _culture).ToString();

                LabelCameras.Text = HttpContext.GetGlobalResourceObject("SystemOverview", "MenuItemCameras", _culture).ToString();

                // One call returns both the per-device rows and the totals that Cameras_Timer_Tick
                // later writes into the footer.
                var r = LiveStatusProvider.GetDeviceStatusByRecorder(serverId);
                dgCameras.DataSource = r.DeviceStatus.OrderBy(d => d.DeviceName);
                // Header indices 0 to 9 must line up with the grid's column layout.
                // Cameras_Timer_Tick writes footers into columns 4, 5, 6 and 9, which are used
                // space, live FPS, recording FPS and media received.
                dgCameras.Columns[0].HeaderText = HttpContext.GetGlobalResourceObject("CameraStatus", "StatusHeader", _culture).ToString();
                dgCameras.Columns[1].HeaderText = HttpContext.GetGlobalResourceObject("CameraStatus", "RecordingHeader", _culture).ToString();
                dgCameras.Columns[2].HeaderText = HttpContext.GetGlobalResourceObject("Global", "ColCamName", _culture).ToString();
                dgCameras.Columns[3].HeaderText = HttpContext.GetGlobalResourceObject("CameraStatus", "StorageHeader", _culture).ToString();
                dgCameras.Columns[4].HeaderText = HttpContext.GetGlobalResourceObject("CameraStatus", "UsedSpaceHeader", _culture).ToString();
                dgCameras.Columns[5].HeaderText = HttpContext.GetGlobalResourceObject("CameraStatus", "LiveFpsDefaultHeader", _culture).ToString();
                dgCameras.Columns[6].HeaderText = HttpContext.GetGlobalResourceObject("CameraStatus", "RecordingFps", _culture).ToString();
                dgCameras.Columns[7].HeaderText = HttpContext.GetGlobalResourceObject("CameraStatus", "LiveVideoFormatHeader", _culture).ToString();
                dgCameras.Columns[8].HeaderText = HttpContext.GetGlobalResourceObject("CameraStatus", "RecordingVideoFormatHeader", _culture).ToString();
                dgCameras.Columns[9].HeaderText = HttpContext.GetGlobalResourceObject("CameraStatus", "MediaReceivedHeader", _culture).ToString();
                // The sort is seeded to DeviceName ascending, the same order as the DataSource
                // above, so the first sort click on that column toggles it to descending.
                CamerasSortExpression = "DeviceName";
                CamerasSortDirection = SortDirection.Ascending;
                dgCameras.DataBind();
            }
        }

        /// <summary>
        /// Runs on each postback from ServerStatus_Timer. It fetches the recorder's live status by
        /// server id and passes it straight to the status control.
        /// </summary>
        protected void ServerStatus_Timer_Tick(object sender, EventArgs e)
        {
            var status = LiveStatusProvider.GetRecorderStatus(serverId);
            ServerStatus.Refresh(status);
        }

        protected void CpuUsage_Timer_Tick(object sender, EventArgs e)
        {
            // When the display unit is NA, Refresh is not called and the counter keeps whatever it
            // last showed. The value is formatted with "0", so 37.6 appears as "38" in the CPU
            // units text.
            ILiveResult result = LiveDataProvider.GetLiveCpu(hostName);
            if ( result.DisplayUnit != Unit.NA )
                CPUUsage.Refresh(
                    result.ValueInPercent,
                    string.Format(_culture, HttpContext.GetGlobalResourceObject("CPU", "Units", _culture).ToString(), result.DisplayValue.ToString("0", _culture)),
                    result.Error,
                    WarningCriteria.Above);
        }

        protected void MemoryAvailable_Timer_Tick(object sender, EventArgs e)
        {
            // The physical memory maximum is read from the database on each tick and handed to the
            // live query. Above for CPU and Below for available memory are the criteria passed to
            // the counters.
            int physicalMemory = Database.GetMaxPhysicalMemory(dataCollectorId);
            ILiveResult result = LiveDataProvider.GetLiveMemory(hostName, physicalMemory);
            if ( result.DisplayUnit != Unit.NA )
                MemoryAvailable.Refresh(
                    result.ValueInPercent,
                    string.Format(CultureInfo.InvariantCulture, "{0} {1}", result.DisplayValue.ToString("N", _culture), result.DisplayUnit),
                    result.Error,
                    WarningCriteria.Below);
        }

        protected void RepDisks_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items have no data item, so only data rows are filled.
            if ( e.Item.ItemType == ListItemType.Item ||
                 e.Item.ItemType == ListItemType.AlternatingItem )
            {
                DiskOverview overview = e.Item.DataItem as DiskOverview;

                Label labelFreeData = e.Item.FindControl("LabelFreeData") as Label;
                // Builds "Drive-text (name) size unit". The size has two fixed decimals, so 931.5
                // becomes "931.50". The unit text is looked up by the unit enum's name in the
                // Global resources.
                labelFreeData.Text = String.Format(CultureInfo.InvariantCulture,
                                                   "{0} ({1}) {2} {3}",
                                                   HttpContext.GetGlobalResourceObject("DiskDetails", "Drive", _culture).ToString(),
                                                   overview.DiskName,
                                                   overview.TotalDataSize.ToString("0.00", _culture),
                                                   HttpContext.GetGlobalResourceObject("Global", overview.TotalDataSizeUnit.ToString(), _culture).ToString());

                DiskUsages diskUsages = e.Item.FindControl("DiskUsages") as DiskUsages;
                diskUsages.FreeSpaceTitle = HttpContext.GetGlobalResourceObject("DiskDetails", "FreeSpace", _culture).ToString();
                diskUsages.MediaRecordingsTitle = HttpContext.GetGlobalResourceObject("DiskDetails", "MediaRecording", _culture).ToString();
                diskUsages.OtherDataTitle = HttpContext.GetGlobalResourceObject("DiskDetails", "OtherData", _culture).ToString();
                // Each segment gets both the raw number and a two-decimal display string in the
                // request culture, along with a localized unit.
                diskUsages.FreeSpaceValue = overview.FreeData.Raw;
                diskUsages.FreeSpaceValueString = overview.FreeData.Value.ToString("0.00", _culture);
                diskUsages.MediaRecordingsValue = overview.MediaDataUsed.Raw;
                diskUsages.MediaRecordingsValueString = overview.MediaDataUsed.Value.ToString("0.00", _culture);
                diskUsages.OtherDataValue = overview.OtherDataUsed.Raw;
                diskUsages.OtherDataValueString = overview.OtherDataUsed.Value.ToString("0.00", _culture);
                diskUsages.FreeSpaceUnit = HttpContext.GetGlobalResourceObject("Global", overview.FreeData.Unit.ToString(), _culture).ToString();
                diskUsages.MediaRecordingsUnit = HttpContext.GetGlobalResourceObject("Global", overview.MediaDataUsed.Unit.ToString(), _culture).ToString();
                diskUsages.OtherDataUnit = HttpContext.GetGlobalResourceObject("Global", overview.OtherDataUsed.Unit.ToString(), _culture).ToString();

                // Only titles and error texts are set here. The live values arrive later through
                // DiskRead_Timer_Tick and DiskWrite_Timer_Tick for this same item.
                LiveCounter liveCounter = e.Item.FindControl("DiskRead") as LiveCounter;
                liveCounter.Title = HttpContext.GetGlobalResourceObject("DiskReadSpeed", "ChartTitle", _culture).ToString();
                liveCounter.ErrorText = HttpContext.GetGlobalResourceObject("Global", "lblError", _culture).ToString();

                liveCounter = e.Item.FindControl("DiskWrite") as LiveCounter;
                liveCounter.Title = HttpContext.GetGlobalResourceObject("DiskWriteSpeed", "ChartTitle", _culture).ToString();
                liveCounter.ErrorText = HttpContext.GetGlobalResourceObject("Global", "lblError", _culture).ToString();
            }
        }

        protected void DiskRead_Timer_Tick(object sender, EventArgs e)
        {
            // The timer sits inside a repeater item, so its naming container is that item.
            // ItemIndex then picks the matching disk.
            System.Web.UI.Timer diskReadTimer = (System.Web.UI.Timer)sender;
            RepeaterItem item = diskReadTimer.NamingContainer as RepeaterItem;
            // The disk list is reloaded and indexed by repeater position. This assumes the list
            // has the same order and at least as many entries as when the repeater was bound.
            DiskOverview overview = Database.DiskOverview(serverId)[item.ItemIndex];

            LiveCounter liveCounter = item.FindControl("DiskRead") as LiveCounter;
            // The disk's own counter instance name selects which disk's read speed is queried on
            // this host.
            ILiveResult result = LiveDataProvider.GetDiskReadSpeed(hostName, overview.DiskReadSpeedInstanceName);
            // An NA unit skips the refresh. WarningCriteria.None is passed, unlike the CPU and
            // memory counters.
            if ( result.DisplayUnit != Unit.NA )
                liveCounter.Refresh(
                    result.ValueInPercent,
                    String.Format(
                        CultureInfo.InvariantCulture,
                        "{0} {1}",
                        result.DisplayValue.ToString("N", _culture),
                        HttpContext.GetGlobalResourceObject("Global", result.DisplayUnit.ToString(), _culture).ToString()),
                    result.Error,
                    WarningCriteria.None);
        }

        protected void DiskWrite_Timer_Tick(object sender, EventArgs e)
        {
            System.Web.UI.Timer diskWriteTimer = (System.Web.UI.Timer)sender;
            RepeaterItem item = diskWriteTimer.NamingContainer as RepeaterItem;
            // Same position-based lookup as the read handler. The list must still match the order
            // used at bind time.
            DiskOverview overview = Database.DiskOverview(serverId)[item.ItemIndex];

            LiveCounter liveCounter = item.FindControl("DiskWrite") as LiveCounter;
            // The write-speed instance name can differ from the read-speed one, so each is kept
            // separately on the disk row.
            ILiveResult result = LiveDataProvider.GetDiskWriteSpeed(hostName, overview.DiskWriteSpeedInstanceName);
            if ( result.DisplayUnit != Unit.NA )
                liveCounter.Refresh(
                    result.ValueInPercent,
                    String.Format(
                        CultureInfo.InvariantCulture,
                        "{0} {1}",
                        result.DisplayValue.ToString("N", _culture),
                        HttpContext.GetGlobalResourceObject("Global", result.DisplayUnit.ToString(), _culture).ToString()),
                    result.Error,
                    WarningCriteria.None);
        }

        protected void RepStorage_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // This handler rejects a null event argument outright. The other item handlers
            // dereference it directly.
            if ( e == null )
                throw new ArgumentNullException("e");

            if ( e.Item.ItemType == ListItemType.Item ||
                 e.Item.ItemType == ListItemType.AlternatingItem )
            {
                StorageOverview overview = e.Item.DataItem as StorageOverview;

                Label labelStorage = e.Item.FindControl("LabelStorage") as Label;
                labelStorage.Text = overview.Name;

                Label labelName = e.Item.FindControl("LabelName") as Label;
                labelName.Text = HttpContext.GetGlobalResourceObject("StorageDetails", "BankNameRec", _culture).ToString();

                Label labelPath = e.Item.FindControl("LabelPath") as Label;
                labelPath.Text = overview.Path;

                Label labelUsages = e.Item.FindControl("LabelUsages") as Label;
                // A value with unit NA shows as "-" with an empty unit. Known values use "N" in
                // the request culture, so 1234.5 shows as "1,234.50" in en-US.
                labelUsages.Text = String.Format(
                    CultureInfo.InvariantCulture,
                    "{0} {1} / {2} {3}",
                    overview.UsedUnit == Unit.NA ? "-" : overview.Used.ToString("N", _culture),
                    overview.UsedUnit == Unit.NA ? "" : HttpContext.GetGlobalResourceObject("Global", overview.UsedUnit.ToString(), _culture).ToString(),
                    overview.SizeUnit == Unit.NA ? "-" : overview.Size.ToString("N", _culture),
                    overview.SizeUnit == Unit.NA ? "" : HttpContext.GetGlobalResourceObject("Global", overview.SizeUnit.ToString(), _culture).ToString());

                Repeater repeaterArchive = e.Item.FindControl("repArchive") as Repeater;
                // Archives belong to this storage when their ArchiveId is set and their StorageId
                // matches, ignoring case. The full storage list is reloaded from the database for
                // each storage row.
                var list = Database.StorageOverview(serverId).Where(s =>
                                                                     !String.IsNullOrEmpty(s.ArchiveId) && s.StorageId.ToUpperInvariant() == overview.StorageId.ToUpperInvariant())
                    .ToList();
                // The final archive in the chain is flagged so RepArchive_ItemDataBound can give
                // it the delete wording instead of the archive wording.
                if ( list.Count > 0 )
                {
                    var last = list.Last();
                    last.IsLast = true;
                }
                repeaterArchive.DataSource = list;
                repeaterArchive.DataBind();

                HtmlControl divPercentage = e.Item.FindControl("divPercentage") as HtmlControl;
                // The invariant culture keeps any decimal separator a dot, as a CSS width needs.
                // For example, 42.5 becomes "42.5%".
                divPercentage.Style["width"] = String.Format(CultureInfo.InvariantCulture, "{0}%", overview.UsedPercent);

                Label labelArchiveRecordingFirstPart = e.Item.FindControl("LabelArchiveRecordingFirstPart") as Label;
                // A storage with archives uses the archive arrow text, and one without uses the
                // delete text. For example, a storage with two archives shows archive text, its
                // first archive shows archive text, and its second archive shows delete text.
                labelArchiveRecordingFirstPart.Text = HttpContext.GetGlobalResourceObject("StorageOverview", list.Count > 0 ? "ArrowTextArchive1" : "ArrowTextDelete1", _culture).ToString();

                Label labelArchiveRecordingDays = e.Item.FindControl("LabelArchiveRecordingDays") as Label;
                labelArchiveRecordingDays.Text = overview.RecordingRetain.ToString(_culture);

                Label labelArchiveRecordingLarstPart = e.Item.FindControl("LabelArchiveRecordingLarstPart") as Label;
                labelArchiveRecordingLarstPart.Text = HttpContext.GetGlobalResourceObject("StorageOverview", list.Count > 0 ? "ArrowTextArchive2" : "ArrowTextDelete2", _culture).ToString();

                HyperLink hlStorageHistory = e.Item.FindControl("hlStorageHistory") as HyperLink;
                // The history link adds StorageId after the page's query string. This assumes
                // _queryString already starts with "?".
                hlStorageHistory.NavigateUrl = String.Format(
                    CultureInfo.InvariantCulture,
                    "~/HistoryStorage.aspx{0}&StorageId={1}",
                    _queryString,
                    overview.StorageId);

                Label labelStorageHistory = e.Item.FindControl("LabelStorageHistory") as Label;
                labelStorageHistory.Text = HttpContext.GetGlobalResourceObject("Global", "lblHistory", _culture).ToString();
            }
        }

        /// <summary>
        /// Binds one archive row inside a storage row. Only the row flagged IsLast gets the delete
        /// texts, and every other archive row gets the archive texts.
        /// </summary>
        protected void RepArchive_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if ( e.Item.ItemType == ListItemType.Item ||
                 e.Item.ItemType == ListItemType.AlternatingItem )
            {
                StorageOverview overview = e.Item.DataItem as StorageOverview;

                Label labelArchive = e.Item.FindControl("LabelArchive") as Label;
                labelArchive.Text = overview.Name;

                Label labelPath = e.Item.FindControl("LabelPath") as Label;
                labelPath.Text = overview.Path;

                Label labelUsages = e.Item.FindControl("LabelUsages") as Label;
                // Same used/size formatting as the storage row, with "-" and an empty unit for any
                // NA value.
                labelUsages.Text = String.Format(
                    CultureInfo.InvariantCulture,
                    "{0} {1} / {2} {3}",
                    overview.UsedUnit == Unit.NA ? "-" : overview.Used.ToString("N", _culture),
                    overview.UsedUnit == Unit.NA ? "" : HttpContext.GetGlobalResourceObject("Global", overview.UsedUnit.ToString(), _culture).ToString(),
                    overview.SizeUnit == Unit.NA ? "-" : overview.Size.ToString("N", _culture),
                    overview.SizeUnit == Unit.NA ? "" : HttpContext.GetGlobalResourceObject("Global", overview.SizeUnit.ToString(), _culture).ToString());

                HtmlControl divPercentage = e.Item.FindControl("divPercentage") as HtmlControl;
                // The bar width is the archive's used percent, written with the invariant culture.
                divPercentage.Style["width"] = String.Format(CultureInfo.InvariantCulture, "{0}%", overview.UsedPercent);

                Label labelArchiveRecordingFirstPart = e.Item.FindControl("LabelArchiveRecordingFirstPart") as Label;
                labelArchiveRecordingFirstPart.Text = HttpContext.GetGlobalResourceObject("StorageOverview", overview.IsLast ? "ArrowTextDelete1" : "ArrowTextArchive1", _culture).ToString();

                Label labelArchiveRecordingDays = e.Item.FindControl("LabelArchiveRecordingDays") as Label;
                labelArchiveRecordingDays.Text = overview.RecordingRetain.ToString(_culture);

                Label labelArchiveRecordingLarstPart = e.Item.FindControl("LabelArchiveRecordingLarstPart") as Label;
                labelArchiveRecordingLarstPart.Text = HttpContext.GetGlobalResourceObject("StorageOverview", overview.IsLast ? "ArrowTextDelete2" : "ArrowTextArchive2", _culture).ToString();
            }
        }

        #region dgNetwork
        /// <summary>
        /// Fills one adapter row. Received, sent and total always show a value and a localized
        /// unit, while utilization and link speed stay blank when their unit is NA.
        /// </summary>
        protected void DataGridNetwork_ItemDataBound(Object sender, DataGridItemEventArgs e)
        {
            if ( e.Item.ItemType == ListItemType.Item ||
                 e.Item.ItemType == ListItemType.AlternatingItem )
            {
                LiveDataAdapterResult adapter = e.Item.DataItem as LiveDataAdapterResult;

                Label labelName = e.Item.FindControl("LabelName") as Label;
                labelName.Text = adapter.InstanceName;

                Label labelReceived = e.Item.FindControl("LabelReceived") as Label;
                labelReceived.Text = String.Format(CultureInfo.InvariantCulture, "{0} {1}", adapter.ReceivedSec.ToString("N", _culture), HttpContext.GetGlobalResourceObject("Global", adapter.ReceivedSecUnit.ToString(), _culture).ToString());

                Label labelSent = e.Item.FindControl("LabelSent") as Label;
                labelSent.Text = String.Format(CultureInfo.InvariantCulture, "{0} {1}", adapter.SentSec.ToString("N", _culture), HttpContext.GetGlobalResourceObject("Global", adapter.SentSecUnit.ToString(), _culture).ToString());

                Label labelTotal = e.Item.FindControl("LabelTotal") as Label;
                labelTotal.Text = String.Format(CultureInfo.InvariantCulture, "{0} {1}", adapter.Total.ToString("N", _culture), HttpContext.GetGlobalResourceObject("Global", adapter.TotalUnit.ToString(), _culture).ToString());

                if (adapter.UtilizationUnit != Unit.NA)
                {
                    Label labelUtilization = e.Item.FindControl("LabelUtilization") as Label;
                    // Utilization is shown as a number followed by a literal percent sign, with no
                    // unit lookup.
                    labelUtilization.Text = String.Format(CultureInfo.InvariantCulture, "{0} %", adapter.Utilization.ToString("N", _culture));
                }

                if ( adapter.CurrentBandwidthUnit != Unit.NA )
                {
                    Label labelSpeed = e.Item.FindControl("LabelSpeed") as Label;
                    labelSpeed.Text = String.Format(CultureInfo.InvariantCulture, "{0} {1}", adapter.CurrentBandwidth.ToString("N", _culture), HttpContext.GetGlobalResourceObject("Global", adapter.CurrentBandwidthUnit.ToString(), _culture).ToString());
                }
            }
        }

        /// <summary>
        /// The sort direction is kept in ViewState as the enum's name and parsed back on read.
        /// Reading it before Page_Load has seeded it throws, because the ViewState entry is null.
        /// </summary>
        public SortDirection NetworkSortDirection
        {
            get
            {
                return (SortDirection)Enum.Parse(typeof(SortDirection), ViewState["Network_SortDirection"].ToString());
            }

            set
            {
                ViewState["Network_SortDirection"] = value.ToString();
            }
        }

        /// <summary>
        /// This must name a public property of the adapter row type, because sorting looks the
        /// property up by this name through reflection.
        /// </summary>
        public string NetworkSortExpression
        {
            get
            {
                return ViewState["Network_SortExpression"].ToString();
            }

            set
            {
                ViewState["Network_SortExpression"] = value;
            }
        }

        /// <summary>
        /// Clicking a new column sorts it ascending, and clicking the current column again flips
        /// the direction. For example, clicking Total sorts ascending, clicking Total again sorts
        /// descending, and then clicking InstanceName sorts ascending.
        /// </summary>
        protected void DataGridNetwork_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            if ( e.SortExpression != NetworkSortExpression )
                NetworkSortDirection = SortDirection.Ascending;
            else
            {
                if ( NetworkSortDirection.Equals(SortDirection.Ascending) )
                    NetworkSortDirection = SortDirection.Descending;
                else
                    NetworkSortDirection = SortDirection.Ascending;
            }
            // The new expression is stored only after the comparison above, which needs the
            // previous value.
            NetworkSortExpression = e.SortExpression;

            UpdateColumnHeaders(dgNetwork, e.SortExpression, NetworkSortDirection);

            // Adapters are fetched fresh and ordered by the value of the property named by the
            // sort expression. An expression that names no property makes GetProperty return null
            // and the sort throw.
            List<LiveDataAdapterResult> list = LiveDataProvider.GetAdaptersLiveData(serverId, hostName).ToList();
            dgNetwork.DataSource = NetworkSortDirection.Equals(SortDirection.Ascending) ? list.OrderBy(x => x.GetType().GetProperty(NetworkSortExpression).GetValue(x, null)) : list.OrderByDescending(x => x.GetType().GetProperty(NetworkSortExpression).GetValue(x, null));
            dgNetwork.DataBind();
        }

        /// <summary>
        /// Rebinds the adapter grid with live data in the current sort order. An empty result
        /// leaves the last bound rows on screen.
        /// </summary>
        protected void Network_Timer_Tick(object sender, EventArgs e)
        {
            List<LiveDataAdapterResult> list = LiveDataProvider.GetAdaptersLiveData(serverId, hostName).ToList();
            if ( list.Count( ) > 0 )
            {
                dgNetwork.DataSource = NetworkSortDirection.Equals(SortDirection.Ascending) ? list.OrderBy(x => x.GetType().GetProperty(NetworkSortExpression).GetValue(x, null)) : list.OrderByDescending(x => x.GetType().GetProperty(NetworkSortExpression).GetValue(x, null));
                dgNetwork.DataBind();
            }
        }
        #endregion
 
        /// <summary>
        /// Fills one camera row. The camera name links to the camera history page with the same
        /// query string, but with ID set to this device.
        /// </summary>
        protected void DataGridCameras_ItemDataBound(Object sender, DataGridItemEventArgs e)
        {
            if ( e.Item.ItemType == ListItemType.Item ||
                 e.Item.ItemType == ListItemType.AlternatingItem )
            {
                DeviceStatus deviceStatus = e.Item.DataItem as DeviceStatus;

                // The parsed collection matches keys case-insensitively, so setting "ID" replaces
                // an incoming "Id" instead of adding a second one.
                var availableQuery = HttpUtility.ParseQueryString(_queryString);
                availableQuery["ID"] = deviceStatus.DeviceId.ToString();

                Label labelStatus = e.Item.FindControl("LabelStatus") as Label;
                // The device error state's enum name is the resource key, so each state needs a
                // matching CameraStatus entry.
                labelStatus.Text = HttpContext.GetGlobalResourceObject("CameraStatus", deviceStatus.ErrorState.ToString(), _culture).ToString();

                Image imageRecording = e.Item.FindControl("ImageRecording") as Image;
                imageRecording.Visible = deviceStatus.Recording;

                HyperLink hlName = e.Item.FindControl("hlName") as HyperLink;
                hlName.Text = deviceStatus.DeviceName;
                hlName.NavigateUrl = String.Format(CultureInfo.InvariantCulture, "~/HistoryCamera.aspx?{0}", availableQuery.ToString());

                Label labelStorage = e.Item.FindControl("LabelStorage") as Label;
                labelStorage.Text = deviceStatus.RecordingStorageName;

                // The used-space label stays blank when the unit is NA.
                if ( deviceStatus.UsedSpaceUnit != Unit.NA )
                {
                    Label labelUsedSpace = e.Item.FindControl("LabelUsedSpace") as Label;
                    labelUsedSpace.Text = String.Format(CultureInfo.InvariantCulture, "{0} {1}", deviceStatus.UsedSpace.ToString("N", _culture), HttpContext.GetGlobalResourceObject("Global", deviceStatus.UsedSpaceUnit.ToString(), _culture).ToString());
                }

                Label labelLiveFPS = e.Item.FindControl("LabelLiveFPS") as Label;
                labelLiveFPS.Text = deviceStatus.DefaultLiveStreamFpsValue.ToString("N", _culture);

                Label labelRecordingFPS = e.Item.FindControl("LabelRecordingFPS") as Label;
                labelRecordingFPS.Text = deviceStatus.RecordingStreamFpsValue.ToString("N", _culture);

                Label labelLiveVideoFormat = e.Item.FindControl("LabelLiveVideoFormat") as Label;
                // Stream formats are localized by their enum name, like the error state above.
                labelLiveVideoFormat.Text = HttpContext.GetGlobalResourceObject("CameraStatus", deviceStatus.DefaultLiveStreamFormat.ToString(), _culture).ToString();

                Label labelRecordingVideoFormat = e.Item.FindControl("LabelRecordingVideoFormat") as Label;
                labelRecordingVideoFormat.Text = HttpContext.GetGlobalResourceObject("CameraStatus", deviceStatus.RecordingStreamFormat.ToString(), _culture).ToString();

                Label labelMediaDataReceived = e.Item.FindControl("LabelMediaDataReceived") as Label;
                labelMediaDataReceived.Text = deviceStatus.KbpsValue.ToString("N", _culture);
            }
        }

        /// <summary>
        /// Works like NetworkSortDirection, but with its own ViewState key, so each grid keeps its
        /// own sort.
        /// </summary>
        public SortDirection CamerasSortDirection
        {
            get
            {
                return (SortDirection)Enum.Parse(typeof(SortDirection), ViewState["Cameras_SortDirection"].ToString());
            }

            set
            {
                ViewState["Cameras_SortDirection"] = value.ToString();
            }
        }

        /// <summary>
        /// The value must name a public property of DeviceStatus, because the camera sort looks it
        /// up by reflection.
        /// </summary>
        public string CamerasSortExpression
        {
            get
            {
                return ViewState["Cameras_SortExpression"].ToString();
            }

            set
            {
                ViewState["Cameras_SortExpression"] = value;
            }
        }

        /// <summary>
        /// Same toggle rule as the network grid. A new column starts ascending, and the same column
        /// flips direction.
        /// </summary>
        protected void DataGridCameras_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            if ( e.SortExpression != CamerasSortExpression )
                CamerasSortDirection = SortDirection.Ascending;
            else
            {
                if ( CamerasSortDirection.Equals(SortDirection.Ascending) )
                    CamerasSortDirection = SortDirection.Descending;
                else
                    CamerasSortDirection = SortDirection.Ascending;
            }
            CamerasSortExpression = e.SortExpression;

            UpdateColumnHeaders(dgCameras, e.SortExpression, CamerasSortDirection);

            // Device status is fetched live for the sort, so sorted rows show current values
            // rather than the values from the last tick.
            var r = LiveStatusProvider.GetDeviceStatusByRecorder(serverId);
            dgCameras.DataSource = CamerasSortDirection.Equals(SortDirection.Ascending) ? r.DeviceStatus.OrderBy(x => x.GetType().GetProperty(CamerasSortExpression).GetValue(x, null)) : r.DeviceStatus.OrderByDescending(x => x.GetType().GetProperty(CamerasSortExpression).GetValue(x, null));
            dgCameras.DataBind();
        }

        /// <summary>
        /// Refreshes camera rows and footer totals in the current sort order. An empty device list
        /// skips the whole update, leaving the previous rows and footers.
        /// </summary>
        protected void Cameras_Timer_Tick(object sender, EventArgs e)
        {
            var r = LiveStatusProvider.GetDeviceStatusByRecorder(serverId);
            if ( r.DeviceStatus.Count( ) > 0 )
            {
                // Footers are set only here, so totals appear after the first tick rather than on
                // the first load. The used-space total is left unchanged when its unit is NA.
                if ( r.TotalUsedSpaceUnit != Unit.NA )
                    dgCameras.Columns[4].FooterText = String.Format(CultureInfo.InvariantCulture, "{0} {1}", r.TotalUsedSpace.ToString("N", _culture), HttpContext.GetGlobalResourceObject("Global", r.TotalUsedSpaceUnit.ToString(), _culture).ToString());
                // Live FPS, recording FPS and received kbps are summed over all devices. For
                // example, three cameras at 10, 15 and 5 FPS give a live total shown as 30 in "N"
                // format.
                dgCameras.Columns[5].FooterText = r.DeviceStatus.ToList().Sum(d => d.DefaultLiveStreamFpsValue).ToString("N", _culture);
                dgCameras.Columns[6].FooterText = r.DeviceStatus.ToList().Sum(d => d.RecordingStreamFpsValue).ToString("N", _culture);
                dgCameras.Columns[9].FooterText = r.DeviceStatus.ToList().Sum(d => d.KbpsValue).ToString("N", _culture);

                dgCameras.DataSource = CamerasSortDirection.Equals(SortDirection.Ascending) ? r.DeviceStatus.OrderBy(x => x.GetType().GetProperty(CamerasSortExpression).GetValue(x, null)) : r.DeviceStatus.OrderByDescending(x => x.GetType().GetProperty(CamerasSortExpression).GetValue(x, null));
                dgCameras.DataBind();
            }
        }

        /// <summary>
        /// Moves the sort marker to the sorted column. Every header is first stripped of both the
        /// ascending and the descending marker, so repeated sorts never stack markers.
        /// </summary>
        private static void UpdateColumnHeaders(DataGrid dataGrid, string sortExpression, SortDirection sortDirection)
        {
            foreach ( DataGridColumn col in dataGrid.Columns )
            {
                col.HeaderText = col.HeaderText.Replace("&#x25B2;", string.Empty).Replace("&#x25BC;", string.Empty);
                // Only the column whose SortExpression equals the active one gets a marker. The
                // ascending marker goes on for Ascending and the descending marker otherwise.
                if ( col.SortExpression == sortExpression )
                {
                    if ( sortDirection.Equals(SortDirection.Ascending) )
                        col.HeaderText += "&#x25B2;";
                    else
                        col.HeaderText += "&#x25BC;";
                }
            }
        }
    }
}
