/*
 * Shows a live status grid of the devices returned for one camera, identified by the Id query
 * parameter. On first load the page localizes the column headers, stores the default sort
 * (DeviceName ascending) in view state and binds the data. After that, header clicks and timer
 * ticks fetch fresh status from LiveStatusProvider and rebind it using the stored sort column and
 * direction. The ItemDataBound handler fills each row with localized text and culture-formatted
 * numbers, and each device name links to the camera history page with the same query parameters.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VideoOS.Reporting.Web.Plugin.Business.Model;
using VideoOS.Reporting.Web.Plugin.Live;
using Unit = VideoOS.Reporting.Web.Plugin.Live.Unit;

namespace VideoOS.Reporting.Web
{
    public class CameraReport : BasePage
    {
        /// <summary>
        /// Parsed from the Id query parameter on every load, postbacks included, because the
        /// handlers below need it to refetch status.
        /// </summary>
        protected Guid CameraId;
        protected Label LabelCameras;
        protected Timer Cameras_Timer;
        protected UpdatePanel Update_Cameras;
        protected DataGrid dgCameras;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing or malformed Id redirects with MissingParameter.
            if (!Guid.TryParse(Request.QueryString["Id"], out CameraId))
            {
                Response.Redirect(string.Format(CultureInfo.InvariantCulture, "ErrorPage.aspx?Error=MissingParameter{0}", _queryString.Replace("?", "&")));
            }

            if (!Page.IsPostBack)
            {
                LabelCameras.Text = HttpContext.GetGlobalResourceObject("SystemOverview", "MenuItemCameras", _culture).ToString();

                DeviceStatusResult result = LiveStatusProvider.GetDeviceStatusByCamera(CameraId);

                dgCameras.DataSource = result.DeviceStatus.OrderBy(d => d.DeviceName);

                // Column indexes 0 to 9 must match the grid's column order in the markup; the
                // timer handler relies on the same positions for its footers.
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

                // Sort state is seeded here because the sort property getters read view state with
                // no fallback; the sort and timer handlers run only on postbacks, after this.
                CamerasSortExpression = "DeviceName";
                CamerasSortDirection = SortDirection.Ascending;
                dgCameras.DataBind();
            }
        }

        protected void DataGridCameras_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and other row types are skipped, so DataItem is a DeviceStatus here.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // Status and video-format texts are resource lookups keyed by enum names, and the
                // device link reuses the page's query string, so it passes on this camera's Id
                // rather than a per-row value.
                var row = e.Item.DataItem as DeviceStatus;

                (e.Item.FindControl("LabelStatus") as Label).Text = HttpContext.GetGlobalResourceObject("CameraStatus", row.ErrorState.ToString(), _culture).ToString();
                (e.Item.FindControl("ImageRecording") as Image).Visible = row.Recording;
                (e.Item.FindControl("hlName") as HyperLink).Text = row.DeviceName;
                (e.Item.FindControl("hlName") as HyperLink).NavigateUrl = string.Format(CultureInfo.InvariantCulture, "~/HistoryCamera.aspx{0}", _queryString);
                (e.Item.FindControl("LabelStorage") as Label).Text = row.RecordingStorageName;
                // When the unit is None, the used-space label is left untouched instead of showing
                // a number with no unit.
                if (row.UsedSpaceUnit != Unit.None)
                {
                    (e.Item.FindControl("LabelUsedSpace") as Label).Text = string.Format(CultureInfo.InvariantCulture, "{0} {1}", row.UsedSpace.ToString("N", _culture), HttpContext.GetGlobalResourceObject("Global", row.UsedSpaceUnit.ToString(), _culture).ToString());
                }
                (e.Item.FindControl("LabelLiveFPS") as Label).Text = row.DefaultLiveStreamFpsValue.ToString("N", _culture);
                (e.Item.FindControl("LabelRecordingFPS") as Label).Text = row.RecordingStreamFpsValue.ToString("N", _culture);
                (e.Item.FindControl("LabelLiveVideoFormat") as Label).Text = HttpContext.GetGlobalResourceObject("CameraStatus", row.DefaultLiveStreamFormat.ToString(), _culture).ToString();
                (e.Item.FindControl("LabelRecordingVideoFormat") as Label).Text = HttpContext.GetGlobalResourceObject("CameraStatus", row.RecordingStreamFormat.ToString(), _culture).ToString();
                (e.Item.FindControl("LabelMediaDataReceived") as Label).Text = row.KbpsValue.ToString("N", _culture);
            }
        }

        /// <summary>
        /// Stored as the enum name and parsed back; the getter requires the entry to have been set,
        /// as Page_Load does on first load.
        /// </summary>
        public SortDirection CamerasSortDirection
        {
            get { return (SortDirection)Enum.Parse(typeof(SortDirection), ViewState["Cameras_SortDirection"].ToString()); }
            set { ViewState["Cameras_SortDirection"] = value.ToString(); }
        }

        public string CamerasSortExpression
        {
            get { return ViewState["Cameras_SortExpression"].ToString(); }
            set { ViewState["Cameras_SortExpression"] = value; }
        }

        protected void DataGridCameras_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // A new column starts ascending, and the current column flips direction. Example:
            // right after first load (DeviceName, ascending), a click on DeviceName sorts
            // descending, and a click on another column then sorts that column ascending.
            if (e.SortExpression != CamerasSortExpression)
            {
                CamerasSortDirection = SortDirection.Ascending;
            }
            else
            {
                if (CamerasSortDirection.Equals(SortDirection.Ascending))
                {
                    CamerasSortDirection = SortDirection.Descending;
                }
                else
                {
                    CamerasSortDirection = SortDirection.Ascending;
                }
            }

            CamerasSortExpression = e.SortExpression;

            UpdateColumnHeaders(dgCameras, e.SortExpression, CamerasSortDirection);

            // Data is refetched here rather than kept between requests.
            DeviceStatusResult result = LiveStatusProvider.GetDeviceStatusByCamera(CameraId);

            // Sorts by the public property whose name equals the sort expression, looked up by
            // reflection for each row, so every sortable column's SortExpression must name a
            // property of the row type.
            dgCameras.DataSource = CamerasSortDirection.Equals(SortDirection.Ascending) ? result.DeviceStatus.OrderBy(x => x.GetType().GetProperty(CamerasSortExpression).GetValue(x, null)) : result.DeviceStatus.OrderByDescending(x => x.GetType().GetProperty(CamerasSortExpression).GetValue(x, null));
            dgCameras.DataBind();
        }

        /// <summary>
        /// Periodic refresh that writes totals into the column footers and rebinds with the stored
        /// sort; when no devices come back, the grid and footers keep their previous state.
        /// </summary>
        protected void Cameras_Timer_Tick(object sender, EventArgs e)
        {
            DeviceStatusResult result = LiveStatusProvider.GetDeviceStatusByCamera(CameraId);

            if (result.DeviceStatus.Count() > 0)
            {
                // The total used-space footer is written only when the total has a unit.
                if(result.TotalUsedSpaceUnit != Unit.None)
                {
                    dgCameras.Columns[4].FooterText = string.Format(CultureInfo.InvariantCulture, "{0} {1}", result.TotalUsedSpace.ToString("N", _culture), HttpContext.GetGlobalResourceObject("Global", result.TotalUsedSpaceUnit.ToString(), _culture).ToString());
                }
                
                // Example: two devices at 12.5 and 7.5 live FPS give a footer of 20.00 under
                // en-us.
                dgCameras.Columns[5].FooterText = result.DeviceStatus.ToList().Sum(r => r.DefaultLiveStreamFpsValue).ToString("N", _culture);
                dgCameras.Columns[6].FooterText = result.DeviceStatus.ToList().Sum(r => r.RecordingStreamFpsValue).ToString("N", _culture);
                dgCameras.Columns[9].FooterText = result.DeviceStatus.ToList().Sum(r => r.KbpsValue).ToString("N", _culture);

                dgCameras.DataSource = CamerasSortDirection.Equals(SortDirection.Ascending) ? result.DeviceStatus.OrderBy(x => x.GetType().GetProperty(CamerasSortExpression).GetValue(x, null)) : result.DeviceStatus.OrderByDescending(x => x.GetType().GetProperty(CamerasSortExpression).GetValue(x, null));
                dgCameras.DataBind();
            }
        }

        private static void UpdateColumnHeaders(DataGrid dataGrid, string sortExpression, SortDirection sortDirection)
        {
            foreach (DataGridColumn column in dataGrid.Columns)
            {
                // Both marker entities are stripped from every header before the current one is
                // appended, so only the sorted column has a marker and repeated sorts don't stack
                // them.
                column.HeaderText = column.HeaderText.Replace("&#x25B2;", string.Empty).Replace("&#x25BC;", string.Empty);
                if (column.SortExpression == sortExpression)
                {
                    if (sortDirection.Equals(SortDirection.Ascending))
                    {
                        column.HeaderText += "&#x25B2;";
                    }
                    else
                    {
                        column.HeaderText += "&#x25BC;";
                    }
                }
            }
        }
    }
}
