/*
 * Shows one video feed together with its overlays, taking everything it displays from a MainModel
 * data context. When the data context changes, it points the six overlay containers at the model's
 * overlay collections and subscribes to the feed's video element changes. It then puts the current
 * video element into the holder panel. Separately, it copies the control's IsMouseOver state into
 * the model's behaviour model through a property-descriptor subscription that Close removes again.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Model;

namespace VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Control
{
    /// <summary>
    /// Interaction logic for VideoPlayerControl.xaml
    /// </summary>
    public partial class VideoPlayerControl : UserControl
    {
        #region Constructor

        public VideoPlayerControl()
        {
            InitializeComponent();

            // The property system keeps this value-changed subscription until RemoveValueChanged
            // is called for the same control and handler, which is what Close does.
            DependencyPropertyDescriptor isMouseOverPropertyDescriptor = DependencyPropertyDescriptor.FromProperty(IsMouseOverProperty, typeof(VideoPlayerControl));
            isMouseOverPropertyDescriptor.AddValueChanged(this, IsMouseOverPropertyChangedHandler);
        }

        #endregion

        #region Methods

        internal void Close()
        {
            // FromProperty with the same property and owner type as in the constructor is needed
            // so that this removal matches the earlier registration.
            DependencyPropertyDescriptor isMouseOverPropertyDescriptor = DependencyPropertyDescriptor.FromProperty(IsMouseOverProperty, typeof(VideoPlayerControl));
            isMouseOverPropertyDescriptor.RemoveValueChanged(this, IsMouseOverPropertyChangedHandler);
        }

        #endregion

        #region Properties

        private MainModel Model
        {
            // This is null when the data context is not a MainModel, and the handlers below
            // dereference it without checking, so they assume a MainModel is set.
            get { return DataContext as MainModel; }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// This runs on every data context change and ends with an immediate refresh, so the holder
        /// shows whatever video element the model already had when it was bound.
        /// </summary>
        private void VideoPlayerControl_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Bind overlay containers to the model's overlay collections
            _imageOverlayFollowDigitalZoomContainer.ImageOverlayItems = Model.ImageOverlayModel.ImageOverlaysFollowDigitalZoom;
            _imageOverlayFixedContainer.ImageOverlayItems = Model.ImageOverlayModel.ImageOverlaysFixed;
            _shapesOverlayFollowDigitalZoomContainer.ShapesOverlayItems = Model.ShapesOverlayModel.ShapesOverlaysFollowDigitalZoom;
            _shapesOverlayFixedContainer.ShapesOverlayItems = Model.ShapesOverlayModel.ShapesOverlaysFixed;
            _frameworkElementsOverlayFollowDigitalZoomContainer.FrameworkElementsOverlayItems = Model.FrameworkElementsOverlayModel.FrameworkElementsOverlaysFollowDigitalZoom;
            _frameworkElementsOverlayFixedContainer.FrameworkElementsOverlayItems = Model.FrameworkElementsOverlayModel.FrameworkElementsOverlaysFixed;

            // Add event handlers
            Model.VideoFeedModel.VideoElementChanged += Model_VideoElementChanged;

            // Initial update
            UpdateVideoElementHolder();
        }

        private void IsMouseOverPropertyChangedHandler(object sender, EventArgs eventArgs)
        {
            // This copies the control's current hover state into the model each time it flips.
            Model.BehaviourModel.IsMouseOver = IsMouseOver;
        }

        private void Model_VideoElementChanged(object sender, EventArgs e)
        {
            UpdateVideoElementHolder();
        }

        #endregion

        private void UpdateVideoElementHolder()
        {
            // Clearing first keeps at most one video control in the holder, and a null element
            // leaves the holder empty.
            _videoElementHolder.Children.Clear();

            if (Model.VideoFeedModel.VideoElement != null)
            {
                _videoElementHolder.Children.Add(Model.VideoFeedModel.VideoElement.Control);
            }
        }
    }
}
