namespace VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Model
{
  /// <summary>
  /// The video player's model, set as the VideoPlayerControl's DataContext. It creates the part models and
  /// hands each of them this model, through which they reach one another.
  /// </summary>
  public class MainModel
  {
    public MainModel()
    {
      VideoFeedModel.Init(this);
      DigitalZoomModel.Init(this);
      PanoramicLensModel.Init(this);
      PtzModel.Init(this);
      ShapesOverlayModel.Init(this);
    }

    internal VideoFeedModel VideoFeedModel { get; } = new VideoFeedModel();
    internal DigitalZoomModel DigitalZoomModel { get; } = new DigitalZoomModel();
    internal PanoramicLensModel PanoramicLensModel { get; } = new PanoramicLensModel();
    internal PtzModel PtzModel { get; } = new PtzModel();
    internal RenderingMethodModel RenderingMethodModel { get; } = new RenderingMethodModel();
    internal StateTextModel StateTextModel { get; } = new StateTextModel();
    internal BehaviourModel BehaviourModel { get; } = new BehaviourModel();
    internal ImageOverlayModel ImageOverlayModel { get; } = new ImageOverlayModel();
    internal ShapesOverlayModel ShapesOverlayModel { get; } = new ShapesOverlayModel();
    internal FrameworkElementsOverlayModel FrameworkElementsOverlayModel { get; } = new FrameworkElementsOverlayModel();
  }
}
