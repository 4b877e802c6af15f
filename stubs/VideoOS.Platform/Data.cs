// Stands in for the host SDK (VideoOS.Platform.Data): events that the host hands to rule actions and receivers.
using System;
using System.Collections.Generic;

namespace VideoOS.Platform.Data
{
    [Serializable]
    public class EventSource
    {
        public FQID FQID { get; set; }
        public string Name { get; set; }
    }

    [Serializable]
    public class EventHeader
    {
        public Guid ID { get; set; }
        public DateTime Timestamp { get; set; }
        public string Type { get; set; }
        public string Class { get; set; }
        public string Version { get; set; }
        public int Priority { get; set; }
        public string PriorityName { get; set; }
        public string Name { get; set; }
        public string Message { get; set; }
        public string CustomTag { get; set; }
        public EventSource Source { get; set; }
        public string MessageId { get; set; }
    }

    [Serializable]
    public class BaseEvent
    {
        public EventHeader EventHeader { get; set; }
    }

    [Serializable]
    public class AnalyticsEvent : BaseEvent
    {
        public string Description { get; set; }
        public string Location { get; set; }
        public Vendor Vendor { get; set; }
        public ReferenceList ReferenceList { get; set; }
    }
}
