// The other half of the partial page HistoryRecordingServer (missing from the part): Update draws the server's CPU and available
// memory history graphs for the chosen timescale.
using System.Linq;
using VideoOS.Reporting.Web.Plugin.Business;
using VideoOS.Reporting.Web.Plugin.Business.Model;
using Unit = VideoOS.Reporting.Web.Plugin.Live.Unit;

namespace VideoOS.Reporting.Web
{
	public partial class HistoryRecordingServer
	{
		private void Update(Timescale scale)
		{
			int offsetMinutes = (int)_offset.TotalMinutes;

			CPUUsage.Unit = Unit.Percent;
			CPUUsage.Refresh(scale, Database.GetHistoryData(scale, serverOverview.CpuInstanceId, offsetMinutes).ToList());

			MemoryAvailable.Unit = Unit.MB;
			MemoryAvailable.Refresh(scale, Database.GetHistoryData(scale, serverOverview.MemoryInstanceId, offsetMinutes).ToList());
		}
	}
}
