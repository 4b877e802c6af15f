/*
 * Overlay layer whose children are every shape of every item, flattened in list order.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Model;

namespace VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Control.UI.ShapesOverlay
{
  public class ShapesOverlayContainer : OverlayContainer<ShapesOverlayItemModel>
  {
    public ObservableCollection<ShapesOverlayItemModel> ShapesOverlayItems { get => Items; set => Items = value; }

    /// <summary>
    /// The item's own sequence is enumerated again at each rebuild, so later changes to it appear
    /// only after the list reports a change.
    /// </summary>
    protected override IEnumerable<UIElement> ElementsOf(ShapesOverlayItemModel item) => item.OverlayShapes;
  }
}
