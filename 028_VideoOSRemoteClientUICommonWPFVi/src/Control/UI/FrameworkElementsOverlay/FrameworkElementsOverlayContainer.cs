/*
 * Overlay layer whose children are the Element of each item in its list, rebuilt by the base class
 * whenever the list changes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Model;

namespace VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Control.UI.FrameworkElementsOverlay
{
  public class FrameworkElementsOverlayContainer : OverlayContainer<FrameworkElementsOverlayItemModel>
  {
    /// <summary>
    /// Setting this goes through the base Items setter, which unhooks the old list, hooks the new
    /// one and rebuilds the children.
    /// </summary>
    public ObservableCollection<FrameworkElementsOverlayItemModel> FrameworkElementsOverlayItems { get => Items; set => Items = value; }

    protected override IEnumerable<UIElement> ElementsOf(FrameworkElementsOverlayItemModel item)
    {
      yield return item.Element;
    }
  }
}
