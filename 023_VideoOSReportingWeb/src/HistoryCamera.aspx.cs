/*
 * Builds the history page for one camera. The Id query parameter selects a device, and the
 * device's row leads to its recorder; together they supply the header text and the host name. An
 * id that does not parse, or a device without a recorder, redirects to the error page. Update runs
 * only on the initial request, while the time zone label is set on every request.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Web;
using VideoOS.Reporting.Web.Plugin.Business;

namespace VideoOS.Reporting.Web
{
	public partial class HistoryCamera : BasePage
	{
		protected Guid deviceId;
		
		protected string serverType;
		protected string hostName;

		private Plugin.Business.Model.RecorderOverview serverOverview;

		protected Controls.HistoryHeader HistoryHeader;
		protected Controls.TimescaleGraph DataReceived;
		protected Controls.TimescaleGraph DiskUsage;
		protected System.Web.UI.WebControls.Label LabelTimeZoneInfo;

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!Guid.TryParse(Request.QueryString["Id"], out deviceId))
			{
				// Each '?' in _queryString becomes '&', so its pairs follow the Error parameter;
				// for example '?Id=abc' yields ErrorPage.aspx?Error=MissingParameter&Id=abc.
				Response.Redirect(string.Format(CultureInfo.InvariantCulture, "ErrorPage.aspx?Error=MissingParameter{0}",_queryString.Replace("?","&")));
			}
			// FirstOrDefault yields null when no device overview row exists for the id, so an unknown
			// camera leaves the recorder null and is handled by the null check below.
			var deviceOverview = Database.GetDeviceOverview(deviceId).FirstOrDefault(); 
			serverOverview = deviceOverview == null ? null : Database.RecorderOverview(deviceOverview.RecorderId);


			if (serverOverview == null)
			{
				Response.Redirect("ErrorPage.aspx");
			}

			hostName = serverOverview.HostName;
			
			HistoryHeader.HeaderText = string.Format(CultureInfo.InvariantCulture, "{0} - {1} - {2}", serverOverview.Name, deviceOverview?.DeviceName, HttpContext.GetGlobalResourceObject("CameraDetails", "Header", _culture).ToString());
			// The null checks above have already redirected when the device row is missing, so
			// deviceOverview is not null here.
			HistoryHeader.HostName = deviceOverview.DeviceHostName.Trim();
			HistoryHeader.Culture = _culture;
			
			if (!IsPostBack)
			{
				Update(Timescale);
			}

			LabelTimeZoneInfo.Text = TimeZoneInfo;
		}
	}
}
