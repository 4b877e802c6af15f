using System;
using System.Linq;
using VideoOS.Management.Common;
using VideoOS.Reporting.Web.Plugin.Business.Model;

namespace VideoOS.Reporting.Web.Plugin.Communication
{
    /// <summary>
    /// Responsible for making the Webservice call to get the failover status.
    /// Converts from DTOs to business objects
    /// </summary>
    internal static class FailoverWebService
    {
        /// <summary>
        /// Gets the current failover status from the specified server. Throws an exception if there is a webservice error
        /// </summary>
        /// <param name="hostName">The host name of the server to request the status from</param>
        /// <returns>Response to the request for failover status</returns>
        public static FailoverStatus GetFailoverStatus(string hostName)
        {
            //get dto from server
            var dto = Management.Common.FailoverWebService.GetFailoverStatus(hostName);

            //convert from dto to business class
            if (!Enum.TryParse(dto.ConnectStatus, out ConnectStatus connectStatus))
            {
                // Unrecognised or missing strings from the server map to Unknown instead of
                // throwing, so an unknown value never fails the whole status request. The same
                // applies to the two checks below.
                connectStatus = ConnectStatus.Unknown;
            }
            if (!Enum.TryParse(dto.Status, out ServiceStatus serviceStatus))
            {
                serviceStatus = ServiceStatus.Unknown;
            }
            if (!Enum.TryParse(dto.WatchingState, out WatchingState watchState))
            {
                watchState = WatchingState.Unknown;
            }

            // RecorderWatchItems is projected lazily with Select, so it is enumerated whenever
            // FailoverStatus or its readers iterate it.
            var failoverStatus = new FailoverStatus(serviceStatus, connectStatus, watchState, dto.RecorderWatchItems.Select(r => new RecorderWatchItem(r.RecorderId, r.Position, r.Errors)), dto.LocalRecorderCommunicationErrors);
            return failoverStatus;
        }

    }
}
