/*
 * Overlay layer that shows each item's ImageSource in its own Image control.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Model;

namespace VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Control.UI.ImageOverlay
{
  public class ImageOverlayContainer : OverlayContainer<ImageOverlayItemModel>
  {
    public ObservableCollection<ImageOverlayItemModel> ImageOverlayItems { get => Items; set => Items = value; }

    protected override IEnumerable<UIElement> ElementsOf(ImageOverlayItemModel item)
    {
      // Each rebuild makes new Image controls, so none are carried over from the earlier children.
      yield return new Image { Source = item.Image };
    }
  }
}
