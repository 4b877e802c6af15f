using System.Windows.Controls;

namespace VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Control.UI.DigitalZoom
{
  /// <summary>The grid that holds the video element and the overlays that follow digital zoom.</summary>
  public class DigitalZoomGrid : Grid
  {
  }
}
