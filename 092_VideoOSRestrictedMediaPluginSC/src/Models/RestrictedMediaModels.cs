using System;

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
}
