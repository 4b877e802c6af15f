using VideoOS.Platform;
using VideoOS.Platform.Client;

namespace VideoOS.Plugins.AdaptiveView.Client
{
    /// <summary>
    /// A camera placed in the host's view control at a fixed position.
    /// </summary>
    public class CameraViewControlItem : ViewControlItem
    {
        public CameraViewControlItem(int position, FQID cameraId) : base(position)
        {
            CameraId = cameraId;
        }

        public FQID CameraId { get; }
    }
}
