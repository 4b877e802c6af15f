using System;
using VideoOS.Common.Integration.Rule;

namespace VideoOS.IO.Drivers
{
    /// <summary>
    /// ICPEventEventArgs
    /// ICP에서 이벤트가 발생했을 때 호출되는 이벤트 아규먼트
    /// </summary>
    public class ICPEventEventArgs : EventArgs
    {
        /// <summary>
        /// Values are set only here and never change after that. Metadata is stored as passed, with
        /// no null check, so handlers may receive null.
        /// </summary>
        public ICPEventEventArgs(Guid eventId, Guid sourceId, EventMetaDataCollection metadata)
        {
            this.EventId = eventId;
            this.SourceId = sourceId;
            this.Metadata = metadata;
        }

        /// <value>이벤트 ID</value>
        public Guid EventId { get; private set; }

        /// <value>이벤트 소스 ID</value>
        public Guid SourceId { get; private set; }

        /// <value>이벤트 메타데이터</value>
        public EventMetaDataCollection Metadata { get; private set; }
    }
}
