using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

namespace VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Model
{
  /// <summary>Image overlays, in the list of those that follow digital zoom or of those that stay fixed.</summary>
  internal class ImageOverlayModel
  {
    public ObservableCollection<ImageOverlayItemModel> ImageOverlaysFixed { get; } = new ObservableCollection<ImageOverlayItemModel>();
    public ObservableCollection<ImageOverlayItemModel> ImageOverlaysFollowDigitalZoom { get; } = new ObservableCollection<ImageOverlayItemModel>();
  }

  public class ImageOverlayItemModel
  {
    public ImageSource Image { get; set; }
  }

  /// <summary>Overlays of WPF elements, in the list of those that follow digital zoom or of those that stay fixed.</summary>
  internal class FrameworkElementsOverlayModel
  {
    public ObservableCollection<FrameworkElementsOverlayItemModel> FrameworkElementsOverlaysFixed { get; } = new ObservableCollection<FrameworkElementsOverlayItemModel>();
    public ObservableCollection<FrameworkElementsOverlayItemModel> FrameworkElementsOverlaysFollowDigitalZoom { get; } = new ObservableCollection<FrameworkElementsOverlayItemModel>();
  }

  public class FrameworkElementsOverlayItemModel
  {
    public FrameworkElement Element { get; set; }
  }
}
