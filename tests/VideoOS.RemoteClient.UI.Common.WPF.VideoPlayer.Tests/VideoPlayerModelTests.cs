/*
 * Drives the video player models that hold no WPF rendering types: PTZ gesture routing by mode,
 * panoramic zoom steps, the rendering method chosen under Auto, state text appearance and digital
 * zoom. Each test subscribes to a model's events or reads its properties after a sequence of
 * calls, then compares the result.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Model;
using VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Util;
using Xunit;

namespace VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Tests
{
    /// <summary>
    /// The models that load under Mono. MainModel, VideoFeedModel and ShapesOverlayModel hold WPF types
    /// (Effect, Shape) that Mono lacks, so the jobs that pass through them are followed through the code.
    /// </summary>
    public class VideoPlayerModelTests
    {
        [Fact]
        public void ManualModesTurnGesturesIntoPtzEventsAndNoneIgnoresThem()
        {
            var ptz = new PtzModel();
            var moves = new List<string>();
            ptz.MoveStartOperationPerformed += (s, e) => moves.Add("start " + e.MoveAction);
            ptz.MoveStopOperationPerformed += (s, e) => moves.Add("stop " + e.MoveAction);
            ptz.VirtualJoystickOperationPerformed += (s, e) => moves.Add("joystick " + e.Pan + " " + e.Tilt);
            ptz.ScrollWheelOperationPerformed += (s, e) => moves.Add("wheel " + e.WheelDelta);

            // In the model's initial mode this start is dropped; no recorded entry mentions Left.
            ptz.HandleMoveStartOperation(PtzMoveAction.Left);
            ptz.Mode = PtzMode.ManualButtons;
            ptz.HandleMoveStartOperation(PtzMoveAction.Up);
            ptz.HandleMoveStopOperation(PtzMoveAction.Up);
            // In ManualButtons mode the joystick call is ignored; it is recorded only after
            // switching to ManualVirtualJoystick.
            ptz.HandleVirtualJoystickOperation(0.5, -1);
            ptz.Mode = PtzMode.ManualVirtualJoystick;
            ptz.HandleVirtualJoystickOperation(0.5, -1);
            // The wheel delta is passed on in ManualVirtualJoystick mode.
            ptz.HandleScrollWheelOperation(new Point(0.2, 0.2), -120);

            Assert.Equal(new List<string> { "start Up", "stop Up", "joystick 0.5 -1", "wheel -120" }, moves);
        }

        [Fact]
        public void PanoramicZoomStepsAtOnceAndStops()
        {
            var lens = new PanoramicLensModel();
            var actions = new List<PtzMoveAction>();
            lens.MoveRelativeActionOperationPerformed += (s, e) => actions.Add(e.Action);
            lens.ZoomContinuously(PanoramicLensModel.ZoomDirection.In);
            lens.ZoomContinuously(PanoramicLensModel.ZoomDirection.Out);
            // Stop raises no relative action, while In and Out each raise exactly one.
            lens.ZoomContinuously(PanoramicLensModel.ZoomDirection.Stop);
            Assert.Equal(new List<PtzMoveAction> { PtzMoveAction.In, PtzMoveAction.Out }, actions);
        }

        [Fact]
        public void AutoRenderingIsDirectUntilSomethingIsDrawnOverTheVideo()
        {
            var rendering = new RenderingMethodModel();
            var changes = 0;
            rendering.ActualRenderingMethodChanged += (s, e) => changes++;
            rendering.RenderingMethod = RenderingMethod.Auto;
            Assert.Equal(RenderingMethod.Direct, rendering.ActualRenderingMethod);
            // Shapes and a video effect over the picture switch Auto to Composite.
            rendering.ShapesOverlayControlsShown = true;
            rendering.VideoEffectShown = true;
            Assert.Equal(RenderingMethod.Composite, rendering.ActualRenderingMethod);
            rendering.RenderingMethod = RenderingMethod.Direct;
            Assert.Equal(RenderingMethod.Direct, rendering.ActualRenderingMethod);
            // The four writes above raised three change events in total.
            Assert.Equal(3, changes);
        }

        [Fact]
        public void StateTextAppearanceChangesOnlyOnRealChange()
        {
            var stateText = new StateTextModel();
            var changes = 0;
            stateText.StateTextAppearanceChanged += (s, e) => changes++;
            // ShowOnImage is already the appearance of a state nobody has set, as NoVideo shows
            // below, so this call raises nothing; only the first Hide counts.
            stateText.SetStateTextAppearance(StateTextId.ConnectionLost, StateTextAppearance.ShowOnImage);
            stateText.SetStateTextAppearance(StateTextId.ConnectionLost, StateTextAppearance.Hide);
            stateText.SetStateTextAppearance(StateTextId.ConnectionLost, StateTextAppearance.Hide);
            Assert.Equal(1, changes);
            Assert.Equal(StateTextAppearance.Hide, stateText.GetStateTextAppearance(StateTextId.ConnectionLost));
            Assert.Equal(StateTextAppearance.ShowOnImage, stateText.GetStateTextAppearance(StateTextId.NoVideo));
        }

        [Fact]
        public void DigitalZoomStepsStayInsideTheFeed()
        {
            var zoom = new DigitalZoomModel();
            zoom.DigitalZoomMove(PtzMoveAction.Left);
            // Without zoom a pan changes nothing and the rectangle stays Rect.Empty.
            Assert.Equal(Rect.Empty, zoom.ActualZoomRectangle);

            zoom.DigitalZoomMove(PtzMoveAction.In);
            var zoomed = zoom.ActualZoomRectangle;
            // One step in gives a rectangle 80 percent of the feed on each axis, centred with 0.1
            // on each side.
            Assert.Equal(new[] { 0.1, 0.1, 0.8, 0.8 }, new[] { zoomed.X, zoomed.Y, zoomed.Width, zoomed.Height }, new PrecisionComparer());
            zoom.DigitalZoomMove(PtzMoveAction.Left);
            zoom.DigitalZoomMove(PtzMoveAction.Left);
            // Two steps left end with X at the feed's left edge, not below it.
            Assert.Equal(0, zoom.ActualZoomRectangle.X);
            zoom.DigitalZoomMove(PtzMoveAction.Out);
            // One step out from this zoom returns to no zoom at all.
            Assert.Equal(Rect.Empty, zoom.ActualZoomRectangle);
        }
    }

    /// <summary>
    /// Compares doubles within 1e-9; GetHashCode returns the same value for every double, so values
    /// equal within the tolerance never land in different hash buckets.
    /// </summary>
    internal class PrecisionComparer : IEqualityComparer<double>
    {
        public bool Equals(double x, double y) => Math.Abs(x - y) < 1e-9;
        public int GetHashCode(double value) => 0;
    }
}
