/*
 * Hides cameras the caller already knows about from a camera-only item picker. The constructor
 * copies the ids into a hash set and subscribes the visibility callback, and OnClosed unsubscribes
 * it.
 */
using System;
using System.Collections.Generic;
using VideoOS.Platform;
using Guid = System.Guid;
using VideoOS.Platform.UI;
using VideoOS.Verticals.Healthcare.MC.Resources;

namespace VideoOS.Verticals.Healthcare.MC.Bundles
{
    public class CameraPickerForm : ItemPickerForm
    {
        private readonly HashSet<Guid> _knownCameras;

        public CameraPickerForm(IEnumerable<Guid> knownCameras)
        {
            _knownCameras = new HashSet<Guid>(knownCameras);

            IsItemVisibleEvent += VideoSourcePickerForm_IsItemVisibleEvent;

            KindFilter = Kind.Camera;
            ShowIcon = false;

            Text = Strings.CameraPickerCaption;
        }

        protected override void OnClosed(EventArgs e)
        {
            IsItemVisibleEvent -= VideoSourcePickerForm_IsItemVisibleEvent;
            base.OnClosed(e);
        }

        private void VideoSourcePickerForm_IsItemVisibleEvent(IsItemVisibleEventArgs e)
        {
            // An item is hidden only when all three conditions hold: its id is in the set, it is
            // not a folder, and its id is non-empty. Otherwise Visible is left untouched.
            if (_knownCameras.Contains(e.Item.FQID.ObjectId) && (e.Item.FQID.FolderType == FolderType.No)  && e.Item.FQID.ObjectId != Guid.Empty)
            {
                e.Visible = false;
                return;
            }
        }
    }
}
