using System;
using System.Windows;
using VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Util;

namespace VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Model
{
  /// <summary>
  /// The part of the video feed that is shown, relative to the whole feed (0..1). Rect.Empty means no digital
  /// zoom; so does a rectangle that covers the whole feed.
  /// </summary>
  internal class DigitalZoomModel
  {
    /// <summary>One zoom step keeps 80 % of the width and height; one pan step moves a tenth of the shown width.</summary>
    private const double ZoomStep = 0.8;
    private const double PanStep = 0.1;
    private static readonly Rect WholeFeed = new Rect(0, 0, 1, 1);

    private MainModel _mainModel;

    internal event EventHandler ActualZoomRectangleChanged = (e, o) => { };

    internal void Init(MainModel mainModel)
    {
      _mainModel = mainModel;
    }

    Rect __zoomRectangle = Rect.Empty;
    /// <summary>The requested area; ActualZoomRectangle is the part of it inside the feed.</summary>
    internal Rect ZoomRectangle
    {
      get { return __zoomRectangle; }
      set
      {
        __zoomRectangle = value;
        var actual = value.IsEmpty ? Rect.Empty : value.AdjustToBounds(WholeFeed);
        if (actual == WholeFeed)
          actual = Rect.Empty;
        if (ActualZoomRectangle != actual)
        {
          ActualZoomRectangle = actual;
          ActualZoomRectangleChanged(this, EventArgs.Empty);
        }
      }
    }

    internal Rect ActualZoomRectangle { get; private set; } = Rect.Empty;

    /// <summary>
    /// One step: In and Out zoom around the centre of the shown area, the directions pan it. Panning without
    /// zoom does nothing, since the whole feed is already shown.
    /// </summary>
    internal void DigitalZoomMove(PtzMoveAction action)
    {
      var shown = ActualZoomRectangle.IsEmpty ? WholeFeed : ActualZoomRectangle;
      var center = new Point(shown.X + shown.Width / 2, shown.Y + shown.Height / 2);
      double dx = 0, dy = 0;
      switch (action)
      {
        case PtzMoveAction.In:
        case PtzMoveAction.Out:
          var scale = action == PtzMoveAction.In ? ZoomStep : 1 / ZoomStep;
          var width = Math.Min(1, shown.Width * scale);
          var height = Math.Min(1, shown.Height * scale);
          ZoomRectangle = KeepInside(new Rect(center.X - width / 2, center.Y - height / 2, width, height));
          return;
        case PtzMoveAction.Left: dx = -1; break;
        case PtzMoveAction.Right: dx = 1; break;
        case PtzMoveAction.Up: dy = -1; break;
        case PtzMoveAction.Down: dy = 1; break;
        case PtzMoveAction.UpLeft: dx = -1; dy = -1; break;
        case PtzMoveAction.UpRight: dx = 1; dy = -1; break;
        case PtzMoveAction.DownLeft: dx = -1; dy = 1; break;
        case PtzMoveAction.DownRight: dx = 1; dy = 1; break;
      }
      if (!ActualZoomRectangle.IsEmpty)
        ZoomRectangle = KeepInside(new Rect(shown.X + dx * PanStep * shown.Width, shown.Y + dy * PanStep * shown.Height, shown.Width, shown.Height));
    }

    private static Rect KeepInside(Rect rectangle) =>
      new Rect(Math.Min(Math.Max(0, rectangle.X), 1 - rectangle.Width), Math.Min(Math.Max(0, rectangle.Y), 1 - rectangle.Height), rectangle.Width, rectangle.Height);
  }
}
