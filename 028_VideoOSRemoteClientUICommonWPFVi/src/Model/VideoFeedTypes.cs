using System.Windows;

namespace VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Model
{
  /// <summary>The element that renders the video feed.</summary>
  public interface IVideoElement
  {
    UIElement Control { get; }
  }

  /// <summary>
  /// The size of the player window and where the image lies in it, in pixels.
  /// </summary>
  public class ImageInfo
  {
    public static readonly ImageInfo Empty = new ImageInfo();

    public Size WindowSize { get; set; }

    public Int32Rect ImageViewport { get; set; }
  }

  public enum ConnectionState
  {
    NotConnected,
    Connecting,
    Connected
  }

  public enum Mode
  {
    Playback,
    Live
  }

  /// <summary>The status a live feed reports.</summary>
  public class LiveStatusData
  {
  }

  public enum VideoDiagnosticInfoLevel
  {
    None,
    Basic,
    Detailed
  }

  /// <summary>How video is drawn: Direct straight to the screen, Composite through WPF, Auto chooses.</summary>
  public enum RenderingMethod
  {
    Auto,
    Direct,
    Composite
  }

  public enum StateTextId
  {
    Connecting,
    ConnectionLost,
    NoVideo
  }

  public enum StateTextAppearance
  {
    ShowOnImage,
    Hide
  }

  public class ShapesOverlayRenderParameters
  {
    public bool FollowDigitalZoom { get; set; }
  }
}
