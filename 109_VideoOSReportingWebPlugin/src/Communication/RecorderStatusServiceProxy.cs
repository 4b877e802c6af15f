using System;
using System.Globalization;
using System.ServiceModel.Configuration;
using VideoOS.RecorderWebservice.Shared.Status2;

namespace VideoOS.Reporting.Web.Plugin.Communication
{
    /// <summary>
    /// Thin wrapper around the ASMX status client that points it at the fixed service path under
    /// the given server URL.
    /// </summary>
    internal class RecorderStatusServiceProxy : IRecorderStatusService2, IDisposable
    {
        #region Private fields
        private VideoOS.RecorderWebservice.Shared.Status2.RecorderStatusService2 _recorderStatusSvcProxy;
        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="webServerUrl">web service url</param>
        public RecorderStatusServiceProxy(string webServerUrl)
        {
            _recorderStatusSvcProxy = new RecorderStatusService2();
            webServerUrl = webServerUrl.TrimEnd('/');
            _recorderStatusSvcProxy.Url = String.Format(CultureInfo.InvariantCulture, "{0}/{1}", webServerUrl, SERVICE2REL_URL);
        }

        private const string SERVICE2REL_URL = "RecorderStatusService/RecorderStatusService2.asmx";

        /// <summary>
        /// Returns current status of devices.
        /// </summary>
        public Status GetCurrentDeviceStatus(string token, Guid[] deviceIds)
        {
            return _recorderStatusSvcProxy.GetCurrentDeviceStatus(token, deviceIds);
        }

        /// <summary>
        /// Returns recorder status for the Recording server
        /// </summary>
        public AttachAndConnectionState GetRecorderStatus(string token)
        {
            return _recorderStatusSvcProxy.GetRecorderStatus(token);
        }

        /// <summary>
        /// Gets detailed data measuring amount of video data and rate of data transfer for each video stream of the camera
        /// </summary>
        public VideoDeviceStatistics[] GetVideoDeviceStatistics(string token, Guid[] deviceIds)
        {
            return _recorderStatusSvcProxy.GetVideoDeviceStatistics(token, deviceIds);
        }

        /// <summary>
        /// Used after a failed call instead of Dispose, so a broken connection is not closed
        /// gracefully.
        /// </summary>
        public void Abort()
        {
            _recorderStatusSvcProxy.Abort();
        }

        // To detect redundant calls
        private bool disposedValue = false;

        /// <summary>
        /// Only the first call does any work. Later calls, and calls with disposing false, leave
        /// the client untouched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // dispose managed state (managed objects).
                    if (_recorderStatusSvcProxy != null)
                    {
                        _recorderStatusSvcProxy.Dispose();
                    }
                }
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
        }
    }
}
