/*
 * Contract for recorder status queries by token: current device status and video statistics for
 * given device ids, the attach and connection state, and Abort.
 */
using VideoOS.RecorderWebservice.Shared.Status2;

namespace VideoOS.Reporting.Web.Plugin.Communication
{
    public interface IRecorderStatusService2
    {
        Status GetCurrentDeviceStatus(string token, System.Guid[] deviceIds);

        AttachAndConnectionState GetRecorderStatus(string token);

        VideoDeviceStatistics[] GetVideoDeviceStatistics(string token, System.Guid[] deviceIds);

        void Abort();
    }
}
