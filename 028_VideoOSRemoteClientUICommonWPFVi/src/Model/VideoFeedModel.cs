/*
 * Holds the display state of a single video feed and raises a separate changed event for each
 * property, only when the new value differs from the stored one. Mode and LiveStatusData depend on
 * each other: leaving Live mode clears the live status, and a non-null live status is accepted
 * only while the mode is Live. Every event starts with an empty delegate, so setters raise it
 * without a null check. Listeners such as the video player control react to VideoElementChanged by
 * rebuilding their display. Init stores the owning MainModel.
 */
using System;
using System.Windows.Media.Effects;

namespace VideoOS.RemoteClient.UI.Common.WPF.VideoPlayer.Model
{
    internal class VideoFeedModel
    {
        #region Members

        private MainModel                   _mainModel;
        private IVideoElement               __videoElement;
        /// <summary>
        /// This starts as ImageInfo.Empty rather than null.
        /// </summary>
        private ImageInfo                   __imageInfo = ImageInfo.Empty;
        private ConnectionState             __connectionState;
        private Mode                        __mode;
        private string                      __videoDiagnosticInfo;
        private LiveStatusData              __liveStatusData;
        private VideoDiagnosticInfoLevel    __videoDiagnosticInfoLevel;
        /// <summary>
        /// This defaults to true, so assigning true before any other value raises no
        /// VideoKeepAspectRatioChanged.
        /// </summary>
        private bool                        __videoKeepAspectRatio = true;
        private Effect                      __videoEffect;

        #endregion

        #region Properties

        public IVideoElement VideoElement
        {
            get { return __videoElement; }
            set
            {
                // The comparison is by reference for this interface type, so assigning the same
                // instance again raises no event.
                if (__videoElement != value)
                {
                    __videoElement = value;
                    // The event fires after the field is updated, so handlers that read
                    // VideoElement see the new element.
                    VideoElementChanged(this, EventArgs.Empty);
                }
            }
        }

        public ImageInfo ImageInfo
        {
            get { return __imageInfo; }
            set
            {
                if (__imageInfo != value)
                {
                    __imageInfo = value;
                    ImageInfoChanged(this, EventArgs.Empty);
                }
            }
        }

        public ConnectionState ConnectionState
        {
            get
            {
                return __connectionState;
            }
            set
            {
                if (__connectionState != value)
                {
                    __connectionState = value;
                    ConnectionStateChanged(this, EventArgs.Empty);
                }
            }
        }

        public Mode Mode
        {
            get { return __mode; }
            set
            {
                if (__mode != value)
                {
                    __mode = value;
                    // For example, switching from Live to another mode while live status is set
                    // raises LiveStatusDataChanged first and ModeChanged second, so ModeChanged
                    // handlers already see null status.
                    if (value != Mode.Live)
                    {
                        // Reset LiveStatusData
                        LiveStatusData = null;
                    }

                    ModeChanged(this, EventArgs.Empty);
                }
            }
        }

        public string VideoDiagnosticInfo
        {
            get
            {
                return __videoDiagnosticInfo;
            }
            set
            {
                // String inequality compares text, so assigning an equal string from another
                // source raises nothing.
                if (__videoDiagnosticInfo != value)
                {
                    __videoDiagnosticInfo = value;
                    VideoDiagnosticInfoChanged(this, EventArgs.Empty);
                }
            }
        }

        public LiveStatusData LiveStatusData
        {
            get { return __liveStatusData; }
            set
            {
                if (__liveStatusData != value)
                {
                    // Null is always accepted, but a non-null value outside Live mode is dropped
                    // silently with no event; for example, in another mode, setting a status
                    // leaves the property null.
                    if (value == null || Mode == Mode.Live)
                    {
                        __liveStatusData = value;
                        LiveStatusDataChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public VideoDiagnosticInfoLevel VideoDiagnosticInfoLevel
        {
            get { return __videoDiagnosticInfoLevel; }
            set
            {
                if (__videoDiagnosticInfoLevel != value)
                {
                    __videoDiagnosticInfoLevel = value;
                    VideoDiagnosticInfoLevelChanged(this, EventArgs.Empty);
                }
            }
        }

        public bool VideoKeepAspectRatio
        {
            get { return __videoKeepAspectRatio; }
            set
            {
                if (__videoKeepAspectRatio != value)
                {
                    __videoKeepAspectRatio = value;
                    VideoKeepAspectRatioChanged(this, EventArgs.Empty);
                }
            }
        }

        public Effect VideoEffect
        {
            get { return __videoEffect; }
            set
            {
                if (__videoEffect != value)
                {
                    __videoEffect = value;
                    VideoEffectChanged(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// The empty delegates keep each event non-null even after every subscriber has
        /// unsubscribed, so the setters can raise them directly.
        /// </summary>
        public event EventHandler VideoElementChanged = delegate { };
        public event EventHandler ImageInfoChanged = delegate { };
        public event EventHandler ConnectionStateChanged = delegate { };
        public event EventHandler ModeChanged = delegate { };
        public event EventHandler VideoDiagnosticInfoChanged = delegate { };
        public event EventHandler LiveStatusDataChanged = delegate { };
        public event EventHandler VideoDiagnosticInfoLevelChanged = delegate { };
        public event EventHandler VideoKeepAspectRatioChanged = delegate { };
        public event EventHandler VideoEffectChanged = delegate { };

        #endregion

        internal void Init(MainModel mainModel)
        {
            _mainModel = mainModel;
        }

        /// <summary>
        /// These auto-properties raise no changed event, so listeners are not told when they
        /// change.
        /// </summary>
        public string CameraName { get; set; }
        public string CameraAddress { get; set; }
        public bool Multicast { get; set; }
    }
}
