/*
 * Drives panoramic-lens movement by raising events that carry a relative point, a relative
 * rectangle or a move action, which subscribers turn into actual lens moves. Single steps raise an
 * event at once. Continuous panning and zooming use DispatcherTimers that repeat a step while they
 * run. MoveContinuouslyTowardsPoint and ZoomContinuously both start and stop their timers: the
 * centre point (0.5, 0.5) stops panning, and ZoomDirection.Stop stops zooming. Each tick reads the
 * target or direction fields as they are at that moment, so callers can change the motion without
 * restarting the timer.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Util;

namespace VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Model
{
  internal class PanoramicLensModel
  {
    internal enum ZoomDirection
    {
      Stop,
      In,
      Out
    }

    /// <summary>
    /// Tick period for continuous panning, 33 ms or roughly 30 steps per second; it is also the
    /// divisor in the tick's step-size ratio.
    /// </summary>
    private static readonly TimeSpan MoveContinuouslyInterval = TimeSpan.FromMilliseconds(33);
    /// <summary>
    /// Divided by MoveContinuouslyInterval this gives 500 / 33 ≈ 15.15, and each panning tick moves
    /// by that fraction of the offset, so about 15 ticks, roughly half a second, add up to one full
    /// offset.
    /// </summary>
    private static readonly TimeSpan MoveContinuouslyTimeToReadPosition = TimeSpan.FromSeconds(0.5);
    /// <summary>
    /// Each zoom tick sends one In or Out step, so holding zoom produces five steps per second.
    /// </summary>
    private static readonly TimeSpan ZoomContinuouslyInterval = TimeSpan.FromMilliseconds(200);

    /// <summary>
    /// Target in unit coordinates where (0.5, 0.5) is the centre and means no movement; every tick
    /// reads it, so a new target takes effect on the next tick.
    /// </summary>
    private Point _moveContinuouslyTowardsPoint = new Point(0, 0);
    /// <summary>
    /// Non-null exactly while continuous panning runs; the null check is the only running flag.
    /// </summary>
    private DispatcherTimer _moveContinuouslyTowardsPointTimer;
    private DispatcherTimer _zoomContinuouslyTimer;
    /// <summary>
    /// Read by every zoom tick; when it is Stop the tick sends nothing.
    /// </summary>
    private ZoomDirection _zoomContinuouslyDirection;

    private MainModel _mainModel;
    internal void Init(MainModel mainModel)
    {
      _mainModel = mainModel;
    }

    /// <summary>
    /// Each event starts with an empty handler, so it can be raised without a null check even when
    /// nothing has subscribed.
    /// </summary>
    internal event EventHandler<PanoramicLensMoveRelativeRectangleEventArgs> MoveRelativeRectangleOperationPerformed = (e, o) => { };
    internal event EventHandler<PanoramicLensMoveRelativePointEventArgs> MoveRelativePointOperationPerformed = (e, o) => { };
    internal event EventHandler<PanoramicLensMoveRelativeActionEventArgs> MoveRelativeActionOperationPerformed = (e, o) => { };

    internal void Move(PtzMoveAction action)
    {
      MoveRelativeActionOperationPerformed(this, new PanoramicLensMoveRelativeActionEventArgs { Action = action });
    }

    internal void MoveRelative(Point relativePoint)
    {
      MoveRelativePointOperationPerformed(this, new PanoramicLensMoveRelativePointEventArgs { Point = relativePoint });
    }

    internal void MoveRelative(Rect relativeRectangle)
    {
      MoveRelativeRectangleOperationPerformed(this, new PanoramicLensMoveRelativeRectangleEventArgs { Rectangle = relativeRectangle });
    }

    internal void MoveContinuouslyTowardsPoint(Point point)
    {
      // The comparison uses a tolerance rather than exact equality, so values within 1e-10 of the
      // centre also count as the stop position.
      if (Math.Abs(point.X - 0.5) < 1e-10 && Math.Abs(point.Y - 0.5) < 1e-10)
      {
        // stop movement
        if (_moveContinuouslyTowardsPointTimer != null)
        {
          _moveContinuouslyTowardsPointTimer.Stop();
          // The handler is detached before the reference is dropped, so the discarded timer keeps
          // no reference to this model; the next start builds a new timer.
          _moveContinuouslyTowardsPointTimer.Tick -= _moveContinuouslyTowardsPointTimer_Tick;
          _moveContinuouslyTowardsPointTimer = null;
        }
      } // start or continue movement
      else if (_moveContinuouslyTowardsPointTimer == null)
      {
        // A DispatcherTimer raises Tick on the dispatcher of the thread that created it, so the
        // move events are raised on that thread.
        _moveContinuouslyTowardsPointTimer = new DispatcherTimer();
        _moveContinuouslyTowardsPointTimer.Interval = MoveContinuouslyInterval;
        _moveContinuouslyTowardsPointTimer.Tick += _moveContinuouslyTowardsPointTimer_Tick;
        _moveContinuouslyTowardsPointTimer.Start();
      }
      // Stored in every branch, including the stop branch, where it simply records the centre.
      _moveContinuouslyTowardsPoint = point;
    }

    private void _moveContinuouslyTowardsPointTimer_Tick(object sender, EventArgs e)
    {
      // The ratio is about 15.15. The offset is expanded with DeNormalizeValue against the
      // (-1,-1,2,2) rectangle, divided by the ratio and normalized back against that rectangle, so
      // each tick sends only a small part of the move.
      double timeToReadPositionInSeconds = MoveContinuouslyTimeToReadPosition.TotalMilliseconds / MoveContinuouslyInterval.TotalMilliseconds;

      // go to the direction
      var denormalized = Normalization.DeNormalizeValue(_moveContinuouslyTowardsPoint, new Rect(-1, -1, 2, 2));
      // scaled point also takes time to read position of the point into the account, so we will divide the movement
      var scaledPoint = new Point(denormalized.X / timeToReadPositionInSeconds, denormalized.Y / timeToReadPositionInSeconds);
      var normalized = Normalization.NormalizeValue(scaledPoint, new Rect(-1, -1, 2, 2));
      MoveRelative(normalized);
    }

    internal void ZoomContinuously(ZoomDirection zoomDirection)
    {
      // The direction is stored before branching, so switching from In to Out while the timer runs
      // only changes what the next tick sends.
      _zoomContinuouslyDirection = zoomDirection;
      // stop zoom
      if (zoomDirection == ZoomDirection.Stop)
      {
        if (_zoomContinuouslyTimer != null)
        {
          _zoomContinuouslyTimer.Stop();
          _zoomContinuouslyTimer.Tick -= _zoomContinuouslyTimer_Tick;
          _zoomContinuouslyTimer = null;
        }
      }
      else
      {
        // start zoom
        if (_zoomContinuouslyTimer == null)
        {
          _zoomContinuouslyTimer = new DispatcherTimer();
          _zoomContinuouslyTimer.Interval = ZoomContinuouslyInterval;
          _zoomContinuouslyTimer.Tick += _zoomContinuouslyTimer_Tick;
          _zoomContinuouslyTimer.Start();
        }
        // Calling the tick directly makes the first step happen at once instead of after 200 ms;
        // every repeated call with In or Out also adds one extra step.
        _zoomContinuouslyTimer_Tick(null, null);
      }
    }

    private void _zoomContinuouslyTimer_Tick(object sender, EventArgs e)
    {
      // zoom
      if (_zoomContinuouslyDirection == ZoomDirection.In)
        Move(PtzMoveAction.In);
      else if (_zoomContinuouslyDirection == ZoomDirection.Out)
        Move(PtzMoveAction.Out);
    }
  }
}
