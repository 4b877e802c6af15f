/*
 * Routes pan, tilt and zoom input from the video view by the current Mode to one of three targets.
 * Manual modes raise this model's events for an outside handler. DigitalZoom modes change the zoom
 * rectangle of DigitalZoomModel or step it. Panoramic modes call PanoramicLensModel. Points and
 * rectangles arrive relative to the view. Press-and-hold input comes as a start and a matching
 * stop call. Init must run before any handler that reaches MainModel.
 */
using System;
using System.Windows;
using VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Util;

namespace VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Model
{
  internal class PtzModel
  {
    /// <summary>
    /// These operation events are raised only in Manual modes and pass the input on.
    /// </summary>
    internal event EventHandler<PtzRectangleEventArgs> RectangleOperationPerformed = (e, o) => { };
    internal event EventHandler<PtzCenterEventArgs> CenterOperationPerformed = (e, o) => { };
    internal event EventHandler<PtzScaleZoomEventArgs> ScaleZoomOperationPerformed = (e, o) => { };
    internal event EventHandler<PtzScrollWheelEventArgs> ScrollWheelOperationPerformed = (e, o) => { };
    internal event EventHandler<PtzVirtualJoystickEventArgs> VirtualJoystickOperationPerformed = (e, o) => { };
    internal event EventHandler<PtzMoveEventArgs> MoveStepOperationPerformed = (e, o) => { };
    internal event EventHandler<PtzMoveEventArgs> MoveStartOperationPerformed = (e, o) => { };
    internal event EventHandler<PtzMoveEventArgs> MoveStopOperationPerformed = (e, o) => { };

    /// <summary>
    /// Both events are raised from setters only when the value really changes. ButtonsModeChanged
    /// is shared by the pan, tilt and zoom button modes, so a handler has to read all three again.
    /// </summary>
    internal event EventHandler ModeChanged = (e, o) => { };
    internal event EventHandler ButtonsModeChanged = (e, o) => { };

    #region Mode
    /// <summary>
    /// HandleRectagleOperation reads this on every call, and the other handlers read it in
    /// DigitalZoom and Panoramic modes, so it is null until Init.
    /// </summary>
    private MainModel _mainModel;

    PtzMode __mode;
    internal PtzMode Mode
    {
      get { return __mode; }
      set
      {
        if (__mode != value)
        {
          __mode = value;
          ModeChanged(this, EventArgs.Empty);
        }
      }
    }

    #endregion Mode

    #region Buttons

    PtzButtonsMode __panButtonsMode;
    internal PtzButtonsMode PanButtonsMode
    {
      get { return __panButtonsMode; }
      set
      {
        if (__panButtonsMode != value)
        {
          __panButtonsMode = value;
          ButtonsModeChanged(this, EventArgs.Empty);
        }
      }
    }

    PtzButtonsMode __tiltButtonsMode;
    internal PtzButtonsMode TiltButtonsMode
    {
      get { return __tiltButtonsMode; }
      set
      {
        if (__tiltButtonsMode != value)
        {
          __tiltButtonsMode = value;
          ButtonsModeChanged(this, EventArgs.Empty);
        }
      }
    }

    PtzButtonsMode __zoomButtonsMode;
    internal PtzButtonsMode ZoomButtonsMode
    {
      get { return __zoomButtonsMode; }
      set
      {
        if (__zoomButtonsMode != value)
        {
          __zoomButtonsMode = value;
          ButtonsModeChanged(this, EventArgs.Empty);
        }
      }
    }

    #endregion Buttons

    internal void Init(MainModel mainModel)
    {
      _mainModel = mainModel;
    }

    internal void HandleRectagleOperation(Rect relativeRectangle)
    {
      // if zoomed in VideoView, then first we have to adjust ZoomRectangle to the whole video feed
      if (_mainModel.DigitalZoomModel.ActualZoomRectangle != Rect.Empty)
      {
        // The rectangle is denormalized against ImageViewport, normalized against the window-size
        // rectangle and ActualZoomRectangle, and then passed through AdjustToBounds with the unit
        // square, so every target below receives the converted rectangle.
        relativeRectangle = Normalization.DeNormalizeValue(relativeRectangle, _mainModel.VideoFeedModel.ImageInfo.ImageViewport.ToRect());
        relativeRectangle = Normalization.NormalizeValue(relativeRectangle,
          new Rect(0, 0, _mainModel.VideoFeedModel.ImageInfo.WindowSize.Width, _mainModel.VideoFeedModel.ImageInfo.WindowSize.Height),
          _mainModel.DigitalZoomModel.ActualZoomRectangle);
        relativeRectangle = relativeRectangle.AdjustToBounds(new Rect(0, 0, 1, 1));
      }

      // ManualButtons, DigitalZoomButtons and PanoramicButtons have no case here, so a rectangle
      // drawn in those modes is ignored.
      switch (Mode)
      {
        case PtzMode.ManualRectangle:
        case PtzMode.ManualCenter:
        case PtzMode.ManualScaleZoom:
        case PtzMode.ManualVirtualJoystick:
          RectangleOperationPerformed(this, new PtzRectangleEventArgs { Rectangle = relativeRectangle });
          break;
        case PtzMode.DigitalZoomRectangle:
          // Digital zoom takes the drawn rectangle directly as its new zoom area.
          _mainModel.DigitalZoomModel.ZoomRectangle = relativeRectangle;
          break;
        case PtzMode.PanoramicRectangle:
        case PtzMode.PanoramicCenter:
        case PtzMode.PanoramicVirtualJoystick:
          _mainModel.PanoramicLensModel.MoveRelative(relativeRectangle);
          break;
      }
    }

    internal void HandleScrollWheelOperation(Point relativePoint, int delta)
    {
      switch (Mode)
      {
        case PtzMode.ManualRectangle:
        case PtzMode.ManualCenter:
        case PtzMode.ManualScaleZoom:
        case PtzMode.ManualVirtualJoystick:
          ScrollWheelOperationPerformed(this, new PtzScrollWheelEventArgs { Point = relativePoint, WheelDelta = delta });
          break;
        case PtzMode.DigitalZoomRectangle:
          // Only the sign of delta matters here: each wheel event is one In or Out step whatever
          // its size, and a delta of zero does nothing. Manual modes receive the raw delta
          // instead.
          if (delta > 0)
            _mainModel.DigitalZoomModel.DigitalZoomMove(PtzMoveAction.In);
          else if (delta < 0)
            _mainModel.DigitalZoomModel.DigitalZoomMove(PtzMoveAction.Out);
          break;
        case PtzMode.PanoramicRectangle:
        case PtzMode.PanoramicCenter:
        case PtzMode.PanoramicVirtualJoystick:
          if (delta > 0)
            _mainModel.PanoramicLensModel.Move(PtzMoveAction.In);
          else if (delta < 0)
            _mainModel.PanoramicLensModel.Move(PtzMoveAction.Out);
          break;
      }
    }

    internal void HandleMoveStepOperation(PtzMoveAction moveAction)
    {
      // Unlike the pointer handlers, this switch also covers the three button modes, so button
      // presses work in every mode family.
      switch (Mode)
      {
        case PtzMode.ManualButtons:
        case PtzMode.ManualRectangle:
        case PtzMode.ManualCenter:
        case PtzMode.ManualScaleZoom:
        case PtzMode.ManualVirtualJoystick:
          MoveStepOperationPerformed(this, new PtzMoveEventArgs { MoveAction = moveAction });
          break;
        case PtzMode.DigitalZoomButtons:
        case PtzMode.DigitalZoomRectangle:
          _mainModel.DigitalZoomModel.DigitalZoomMove(moveAction);
          break;
        case PtzMode.PanoramicButtons:
        case PtzMode.PanoramicRectangle:
        case PtzMode.PanoramicCenter:
        case PtzMode.PanoramicVirtualJoystick:
          _mainModel.PanoramicLensModel.Move(moveAction);
          break;
      }
    }

    internal void HandleMoveStartOperation(PtzMoveAction moveAction)
    {
      switch (Mode)
      {
        case PtzMode.ManualButtons:
        case PtzMode.ManualRectangle:
        case PtzMode.ManualCenter:
        case PtzMode.ManualScaleZoom:
        case PtzMode.ManualVirtualJoystick:
          MoveStartOperationPerformed(this, new PtzMoveEventArgs { MoveAction = moveAction });
          break;
        case PtzMode.DigitalZoomButtons:
        case PtzMode.DigitalZoomRectangle:
          // Digital zoom has no continuous motion: a press does one step, the same as
          // HandleMoveStepOperation, and HandleMoveStopOperation does nothing for it.
          _mainModel.DigitalZoomModel.DigitalZoomMove(moveAction);
          break;
        case PtzMode.PanoramicButtons:
        case PtzMode.PanoramicRectangle:
        case PtzMode.PanoramicCenter:
        case PtzMode.PanoramicVirtualJoystick:
          // Each direction becomes a target on the edge of the unit square. For example Left gives
          // (0, 0.5) and UpRight gives (1, 0), and the lens pans toward that target on every tick
          // until the stop call sends the centre. In and Out start the zoom timer instead.
          switch (moveAction)
          {
            case PtzMoveAction.Left:
              _mainModel.PanoramicLensModel.MoveContinuouslyTowardsPoint(new Point(0, 0.5));
              break;
            case PtzMoveAction.UpLeft:
              _mainModel.PanoramicLensModel.MoveContinuouslyTowardsPoint(new Point(0, 0));
              break;
            case PtzMoveAction.Up:
              _mainModel.PanoramicLensModel.MoveContinuouslyTowardsPoint(new Point(0.5, 0));
              break;
            case PtzMoveAction.UpRight:
              _mainModel.PanoramicLensModel.MoveContinuouslyTowardsPoint(new Point(1, 0));
              break;
            case PtzMoveAction.Right:
              _mainModel.PanoramicLensModel.MoveContinuouslyTowardsPoint(new Point(1, 0.5));
              break;
            case PtzMoveAction.DownRight:
              _mainModel.PanoramicLensModel.MoveContinuouslyTowardsPoint(new Point(1, 1));
              break;
            case PtzMoveAction.Down:
              _mainModel.PanoramicLensModel.MoveContinuouslyTowardsPoint(new Point(0.5, 1));
              break;
            case PtzMoveAction.DownLeft:
              _mainModel.PanoramicLensModel.MoveContinuouslyTowardsPoint(new Point(0, 1));
              break;
            case PtzMoveAction.In:
              _mainModel.PanoramicLensModel.ZoomContinuously(PanoramicLensModel.ZoomDirection.In);
              break;
            case PtzMoveAction.Out:
              _mainModel.PanoramicLensModel.ZoomContinuously(PanoramicLensModel.ZoomDirection.Out);
              break;
          }
          break;
      }
    }

    internal void HandleMoveStopOperation(PtzMoveAction moveAction)
    {
      switch (Mode)
      {
        case PtzMode.ManualButtons:
        case PtzMode.ManualRectangle:
        case PtzMode.ManualCenter:
        case PtzMode.ManualScaleZoom:
        case PtzMode.ManualVirtualJoystick:
          MoveStopOperationPerformed(this, new PtzMoveEventArgs { MoveAction = moveAction });
          break;
        case PtzMode.DigitalZoomButtons:
        case PtzMode.DigitalZoomRectangle:
          // The single step taken at start leaves nothing to stop.
          break;
        case PtzMode.PanoramicButtons:
        case PtzMode.PanoramicRectangle:
        case PtzMode.PanoramicCenter:
        case PtzMode.PanoramicVirtualJoystick:
          switch (moveAction)
          {
            case PtzMoveAction.Left:
            case PtzMoveAction.UpLeft:
            case PtzMoveAction.Up:
            case PtzMoveAction.UpRight:
            case PtzMoveAction.Right:
            case PtzMoveAction.DownRight:
            case PtzMoveAction.Down:
            case PtzMoveAction.DownLeft:
              // The exact centre is the value that MoveContinuouslyTowardsPoint treats as stop, so
              // it halts and discards the panning timer.
              _mainModel.PanoramicLensModel.MoveContinuouslyTowardsPoint(new Point(0.5, 0.5));
              break;
            case PtzMoveAction.In:
            case PtzMoveAction.Out:
              // Any zoom release stops zooming whichever direction was held.
              _mainModel.PanoramicLensModel.ZoomContinuously(PanoramicLensModel.ZoomDirection.Stop);
              break;
          }
          break;
      }
    }

    internal void HandleScaleZoomOperation(Point relativePoint, double zoom)
    {
      switch (Mode)
      {
        case PtzMode.ManualRectangle:
        case PtzMode.ManualCenter:
        case PtzMode.ManualScaleZoom:
        case PtzMode.ManualVirtualJoystick:
          ScaleZoomOperationPerformed(this, new PtzScaleZoomEventArgs { Point = relativePoint, Zoom = zoom });
          break;
        case PtzMode.DigitalZoomRectangle:
          // Rect is a struct, so this is a local copy; the change takes effect only when it is
          // assigned back to ZoomRectangle.
          var rectangle = _mainModel.DigitalZoomModel.ActualZoomRectangle;
          // Rect.Empty means the view is not digitally zoomed, so there is no area to move and the
          // call does nothing.
          if (rectangle != Rect.Empty)
          {
            // The zoom area keeps its size and is centred on the point, clamped so it stays inside
            // 0..1. For example, width 0.4 and X 0.9 give 0.9 − 0.2 = 0.7, which is capped at 1 −
            // 0.4 = 0.6, so the area spans 0.6–1.0.
            rectangle.X = Math.Min(Math.Max(0, relativePoint.X - (rectangle.Width / 2)), 1 - rectangle.Width);
            rectangle.Y = Math.Min(Math.Max(0, relativePoint.Y - (rectangle.Height / 2)), 1 - rectangle.Height);
            rectangle = rectangle.AdjustToBounds(new Rect(0, 0, 1, 1));
            _mainModel.DigitalZoomModel.ZoomRectangle = rectangle;
          }
          break;
        case PtzMode.PanoramicButtons:
        case PtzMode.PanoramicRectangle:
        case PtzMode.PanoramicCenter:
        case PtzMode.PanoramicVirtualJoystick:
          // not supported in panoramic lens
          break;
      }
    }

    internal void HandleCenterOperation(Point relativePoint)
    {
      switch (Mode)
      {
        case PtzMode.ManualRectangle:
        case PtzMode.ManualCenter:
        case PtzMode.ManualScaleZoom:
        case PtzMode.ManualVirtualJoystick:
          CenterOperationPerformed(this, new PtzCenterEventArgs { Point = relativePoint });
          break;
        case PtzMode.DigitalZoomRectangle:
          var rectangle = _mainModel.DigitalZoomModel.ActualZoomRectangle;
          if (rectangle != Rect.Empty)
          {
            // This is the same re-centring as in HandleScaleZoomOperation, so a centre click in
            // digital zoom moves the zoomed area without resizing it.
            rectangle.X = Math.Min(Math.Max(0, relativePoint.X - (rectangle.Width / 2)), 1 - rectangle.Width);
            rectangle.Y = Math.Min(Math.Max(0, relativePoint.Y - (rectangle.Height / 2)), 1 - rectangle.Height);
            rectangle = rectangle.AdjustToBounds(new Rect(0, 0, 1, 1));
            _mainModel.DigitalZoomModel.ZoomRectangle = rectangle;
          }
          break;
        case PtzMode.PanoramicRectangle:
        case PtzMode.PanoramicCenter:
        case PtzMode.PanoramicVirtualJoystick:
          // PanoramicButtons has no case, so centring is ignored in that mode.
          _mainModel.PanoramicLensModel.MoveRelative(relativePoint);
          break;
      }
    }

    internal void HandleVirtualJoystickOperation(double pan, double tilt)
    {
      switch (Mode)
      {
        case PtzMode.ManualRectangle:
        case PtzMode.ManualCenter:
        case PtzMode.ManualScaleZoom:
        case PtzMode.ManualVirtualJoystick:
          VirtualJoystickOperationPerformed(this, new PtzVirtualJoystickEventArgs { Pan = pan, Tilt = tilt });
          break;
        // Only PanoramicVirtualJoystick handles the joystick outside Manual modes; these modes
        // ignore it.
        case PtzMode.DigitalZoomButtons:
        case PtzMode.DigitalZoomRectangle:
        case PtzMode.PanoramicButtons:
        case PtzMode.PanoramicRectangle:
        case PtzMode.PanoramicCenter:
          break;
        case PtzMode.PanoramicVirtualJoystick:
          // Pan and tilt are normalized against the (-1,-1,2,2) rectangle, the same rectangle that
          // the lens model's tick uses with DeNormalizeValue, and the result becomes the
          // continuous panning target.
          var normalized = Normalization.NormalizeValue(new Point(pan, tilt), new Rect(-1, -1, 2, 2));
          _mainModel.PanoramicLensModel.MoveContinuouslyTowardsPoint(normalized);
          break;
      }
    }

  }
}
