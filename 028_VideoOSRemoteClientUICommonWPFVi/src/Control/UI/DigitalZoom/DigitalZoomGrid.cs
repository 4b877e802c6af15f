using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Model;
using VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Util;

namespace VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Control.UI.DigitalZoom
{
  /// <summary>
  /// The grid that holds the video element and the overlays that follow digital zoom. It scales and moves the video
  /// holder and the layers named "...FollowDigitalZoom..." so that the model's ActualZoomRectangle fills the grid, and
  /// hands the mouse gestures (drag: rectangle, click: centre, wheel) to the PTZ model, relative to the grid.
  /// </summary>
  public class DigitalZoomGrid : Grid
  {
    /// <summary>A press and release closer than this (pixels) is a click, not a rectangle.</summary>
    private const double DragThreshold = 4;

    private MainModel _model;
    private Point? _dragStart;

    public DigitalZoomGrid()
    {
      Background = Brushes.Transparent;
      ClipToBounds = true;
      DataContextChanged += (s, e) =>
      {
        if (_model != null)
          _model.DigitalZoomModel.ActualZoomRectangleChanged -= OnZoomChanged;
        _model = DataContext as MainModel;
        if (_model != null)
          _model.DigitalZoomModel.ActualZoomRectangleChanged += OnZoomChanged;
        ApplyZoom();
      };
      SizeChanged += (s, e) => ApplyZoom();
    }

    private void OnZoomChanged(object sender, System.EventArgs e) => ApplyZoom();

    private void ApplyZoom()
    {
      var zoom = _model?.DigitalZoomModel.ActualZoomRectangle ?? Rect.Empty;
      Transform transform = Transform.Identity;
      if (!zoom.IsEmpty && zoom.Width > 0 && zoom.Height > 0)
      {
        var group = new TransformGroup();
        group.Children.Add(new TranslateTransform(-zoom.X * ActualWidth, -zoom.Y * ActualHeight));
        group.Children.Add(new ScaleTransform(1 / zoom.Width, 1 / zoom.Height));
        transform = group;
      }
      foreach (UIElement child in Children)
      {
        var name = (child as FrameworkElement)?.Name ?? "";
        if (name == "_videoElementHolder" || name.Contains("FollowDigitalZoom"))
          child.RenderTransform = transform;
      }
    }

    protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
    {
      base.OnMouseLeftButtonDown(e);
      _dragStart = e.GetPosition(this);
      CaptureMouse();
    }

    protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
    {
      base.OnMouseLeftButtonUp(e);
      ReleaseMouseCapture();
      if (_model == null || _dragStart == null)
        return;
      var start = _dragStart.Value;
      var end = e.GetPosition(this);
      _dragStart = null;
      if ((end - start).Length < DragThreshold)
        _model.PtzModel.HandleCenterOperation(Normalization.NormalizeValue(end, new Rect(RenderSize)));
      else
        _model.PtzModel.HandleRectagleOperation(Normalization.NormalizeValue(new Rect(start, end), new Rect(RenderSize)));
    }

    protected override void OnMouseWheel(MouseWheelEventArgs e)
    {
      base.OnMouseWheel(e);
      _model?.PtzModel.HandleScrollWheelOperation(Normalization.NormalizeValue(e.GetPosition(this), new Rect(RenderSize)), e.Delta);
    }
  }
}
