using System.Collections.Generic;
using System.Linq;
using VideoOS.Platform;

namespace VideoOS.Plugins.Common
{
    /// <summary>
    /// The cameras of the site, from the host's configuration, each with the name of the group
    /// (folder) that holds it.
    /// </summary>
    public sealed class CamerasEntryProvider : IDevicesEntryProvider
    {
        public IEnumerable<DeviceEntry> GetDeviceEntries()
        {
            return Configuration.Instance.GetItemsByKind(Kind.Camera)
                .Where(x => x.FQID.FolderType == FolderType.No)
                .Select(x => new DeviceEntry(x.FQID.ObjectId, x.Name, x.GetParent()?.Name))
                .ToList();
        }
    }
}
