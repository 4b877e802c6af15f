using System;

namespace VideoOS.IO.Drivers
{
    /// <summary>
    /// ICPRecorderUpdatedEventArgs
    /// ICP에서 레코딩 서버 변경 시 호출되는 이벤트 아규먼트
    /// </summary>
    public class ICPRecorderUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Only the ID of the changed recorder is carried, so handlers must look up its details
        /// themselves.
        /// </summary>
        public ICPRecorderUpdatedEventArgs(Guid recorderId)
        {
            this.RecorderId = recorderId;
        }

        /// <value>레코딩 서버 ID</value>
        public Guid RecorderId { get; private set; }
    }
}
