using System;
using System.Collections.Generic;
using System.Linq;

namespace VideoOS.RestrictedMedia.Plugin.SC.Models
{
    /// <summary>A camera that can be chosen for a restriction.</summary>
    public class DeviceModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>One existing restriction as the list shows it (sorted by CreatedAt).</summary>
    public interface IRestrictedMediaModel
    {
        DateTime CreatedAt { get; }
    }

    /// <summary>
    /// A restriction on the video of its cameras: a live restriction runs from StartTime on, a
    /// playback restriction covers StartTime to EndTime (UTC).
    /// </summary>
    public class RestrictedMediaModel : IRestrictedMediaModel
    {
        public Guid Id { get; set; }
        public string Headline { get; set; }
        public bool IsLive { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public DateTime CreatedAt { get; set; }
        public List<DeviceModel> Cameras { get; set; } = new List<DeviceModel>();
        public string CameraNames => string.Join(", ", Cameras.Select(c => c.Name));
    }
}
