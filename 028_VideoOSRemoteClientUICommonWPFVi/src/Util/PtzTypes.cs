using System;
using System.Windows;

namespace VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Util
{
  /// <summary>
  /// What the pointer and buttons of the player do: PTZ commands to the camera (Manual*), digital zoom of the
  /// shown video (DigitalZoom*) or moves of a panoramic lens view (Panoramic*). None ignores them all.
  /// </summary>
  public enum PtzMode
  {
    None,
    ManualButtons,
    ManualRectangle,
    ManualCenter,
    ManualScaleZoom,
    ManualVirtualJoystick,
    DigitalZoomButtons,
    DigitalZoomRectangle,
    PanoramicButtons,
    PanoramicRectangle,
    PanoramicCenter,
    PanoramicVirtualJoystick
  }

  /// <summary>
  /// How a pan, tilt or zoom button pair acts: not shown, one step per click, or moving while held.
  /// </summary>
  public enum PtzButtonsMode
  {
    Hidden,
    Step,
    Continuous
  }

  public enum PtzMoveAction
  {
    Left,
    UpLeft,
    Up,
    UpRight,
    Right,
    DownRight,
    Down,
    DownLeft,
    In,
    Out
  }

  public class PtzRectangleEventArgs : EventArgs
  {
    public Rect Rectangle { get; set; }
  }

  public class PtzCenterEventArgs : EventArgs
  {
    public Point Point { get; set; }
  }

  public class PtzScaleZoomEventArgs : EventArgs
  {
    public Point Point { get; set; }
    public double Zoom { get; set; }
  }

  public class PtzScrollWheelEventArgs : EventArgs
  {
    public Point Point { get; set; }
    public int WheelDelta { get; set; }
  }

  public class PtzVirtualJoystickEventArgs : EventArgs
  {
    public double Pan { get; set; }
    public double Tilt { get; set; }
  }

  public class PtzMoveEventArgs : EventArgs
  {
    public PtzMoveAction MoveAction { get; set; }
  }

  public class PanoramicLensMoveRelativeRectangleEventArgs : EventArgs
  {
    public Rect Rectangle { get; set; }
  }

  public class PanoramicLensMoveRelativePointEventArgs : EventArgs
  {
    public Point Point { get; set; }
  }

  public class PanoramicLensMoveRelativeActionEventArgs : EventArgs
  {
    public PtzMoveAction Action { get; set; }
  }
}
