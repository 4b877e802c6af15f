// The other half of the partial page HistoryCamera (missing from the part): Update draws the camera's history graphs
// for the chosen timescale, as HistoryStorage's Update does for a storage.
using System.Linq;
using System.Web;
using VideoOS.Reporting.Web.Plugin.Business;
using VideoOS.Reporting.Web.Plugin.Business.Model;
using VideoOS.Reporting.Web.Plugin.Live;
using Unit = VideoOS.Reporting.Web.Plugin.Live.Unit;

namespace VideoOS.Reporting.Web
{
	public partial class HistoryCamera
	{
		private void Update(Timescale scale)
		{
			var instances = Database.GetDeviceInstancesOverview(deviceId);
			int offsetMinutes = (int)_offset.TotalMinutes;

			DataReceived.Culture = _culture;
			DataReceived.ChartTitle = HttpContext.GetGlobalResourceObject("CameraDetails", "DataReceived", _culture)?.ToString();
			DataReceived.Unit = Unit.Kbps;
			DataReceived.Refresh(scale, Database.GetHistoryData(scale, instances.NetworkLoadInstanceId, offsetMinutes).ToList());

			// As on the storage page: the unit is chosen from the largest sample, then the values are scaled to MB.
			var diskUsage = Database.GetHistoryData(scale, instances.StorageUsageInstanceId, offsetMinutes).ToList();
			DiskUsage.Culture = _culture;
			DiskUsage.ChartTitle = HttpContext.GetGlobalResourceObject("StorageDiskUsage", "ChartTitle", _culture)?.ToString();
			DiskUsage.Unit = diskUsage.Count == 0 ? Unit.MB : DataUnitUtility.GetCalculatedUnit(diskUsage.Max(m => m.Value) / 1000, new[] { Unit.MB, Unit.GB }, 1024f, 1024d).Item2;
			diskUsage.ForEach(v => { v.Value /= 1000000; });
			DiskUsage.Refresh(scale, diskUsage);
		}
	}
}
