/*
 * Keeps one image viewer's blur in step with the shared repository. When live video starts, it
 * looks up the effect for the viewer's camera and either applies it or clears a leftover blur.
 * When live video stops, it clears the blur. When the viewer closes, it detaches its three
 * handlers and asks the views handler to drop this view. ApplyBlur sets a WPF blur as the viewer's
 * video effect and adds a notification overlay only once, remembering the overlay's id. RemoveBlur
 * clears both the effect and the overlay. IsBlurred reports only whether some video effect is
 * currently set.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using VideoOS.Plugins.Blurring.SC.Application.Interfaces;
using VideoOS.Plugins.Blurring.SC.Domain.Interfaces;
using VideoOS.Plugins.Blurring.SC.Infrastructure.Interfaces;
using VideoOS.Plugins.Blurring.SC.Presentation.Views;
using VideoOS.Platform.Client;
using VideoOS.UI.Common.WPF.Annotations;
using System.Windows.Media.Effects;

namespace VideoOS.Plugins.Blurring.SC.Domain
{
    internal sealed class BlurreableView : IBlurreableView
    {
        /// <summary>
        /// The blur radius is the level times this value. For example, level 50 gives radius 25 and
        /// level 100 gives radius 50.
        /// </summary>
        private const double LevelToBlurRadiusCoefficient = 0.5;
        /// <summary>
        /// When the viewer has no camera, this falls back to Guid.Empty. The repository lookup then
        /// finds only an effect that was stored for Guid.Empty.
        /// </summary>
        public Guid DeviceId => _imageViewer.CameraFQID?.ObjectId ?? Guid.Empty;
        public bool IsBlurred => _imageViewer.VideoEffect != null;

        /// <summary>
        /// Guid.Empty here means no overlay is shown. Any other value is the id returned by
        /// ActiveElementsOverlayAdd, which RemoveBlur needs in order to remove that overlay.
        /// </summary>
        private Guid _blurredViewNotificationControlId;

        private readonly ImageViewerAddOn _imageViewer;
        private readonly IBlurreableViewsHandler _blurreableViewsHandler;
        private readonly IBlurEffectRepository _blurEffectRepository;

        public BlurreableView([NotNull]ImageViewerAddOn imageViewer, [NotNull] IBlurreableViewsHandler blurreableViewsHandler, [NotNull]IBlurEffectRepository blurEffectRepository)
        {
            _imageViewer = imageViewer;
            _blurreableViewsHandler = blurreableViewsHandler;
            _blurEffectRepository = blurEffectRepository;

            _imageViewer.StartLiveEvent += ImageViewer_StartLive;
            _imageViewer.StopLiveEvent += ImageViewer_StopLive;
            _imageViewer.CloseEvent += ImageViewer_Close;
        }

        public void ApplyBlur(IBlurEffect effect)
        {
            // Outside live mode, nothing changes. The stored effect is picked up later in
            // ImageViewer_StartLive.
            if (!_imageViewer.InLiveMode)
            {
                return;
            }
            // A new effect object is created on every call, so a level change replaces the
            // previous blur instead of modifying it.
            var blurEffect = new System.Windows.Media.Effects.BlurEffect
            {
                Radius = effect.Level * LevelToBlurRadiusCoefficient,
                RenderingBias = RenderingBias.Performance,
                KernelType = KernelType.Box,
            };
            _imageViewer.VideoEffect = blurEffect;

            // This guard keeps repeated ApplyBlur calls, such as those from level changes, from
            // stacking extra notification overlays.
            if (_blurredViewNotificationControlId == Guid.Empty)
            {
                var items = new List<FrameworkElement>
                {
                    new BlurredViewNotificationControl()
                };

                var parameters = new ActiveElementsOverlayRenderParameters()
                {
                    Placement = OverlayPlacement.BottomRight,
                    ShowAlways = true,
                    ZOrder = 1
                };

                _blurredViewNotificationControlId = _imageViewer.ActiveElementsOverlayAdd(items, parameters);
            }
        }

        public void RemoveBlur()
        {
            _imageViewer.VideoEffect = null;
            // Resetting the id to Guid.Empty afterwards lets the next ApplyBlur add the overlay
            // again.
            if (_blurredViewNotificationControlId != Guid.Empty)
            {
                _imageViewer.ActiveElementsOverlayRemove(_blurredViewNotificationControlId);
                _blurredViewNotificationControlId = Guid.Empty;            
            }
        }

        private void ImageViewer_StartLive(object sender, EventArgs e)
        {
            var effect = _blurEffectRepository.Get(DeviceId);
            if (effect != null)
            {
                ApplyBlur(effect);
                return;
            }
            // Reaching this point means there is no stored effect for the camera but a blur is
            // still set, so the leftover blur is cleared.
            if (IsBlurred)
            {
                RemoveBlur();
            }
        }
        
        private void ImageViewer_StopLive(object sender, EventArgs e)
        {
            if (IsBlurred)
            {
                RemoveBlur();
            }
        }
        
        private void ImageViewer_Close(object sender, EventArgs e)
        {
            // Detaching all three handlers before removal means a closed viewer no longer drives
            // this object.
            _imageViewer.CloseEvent -= ImageViewer_Close;
            _imageViewer.StartLiveEvent -= ImageViewer_StartLive;
            _imageViewer.StopLiveEvent -= ImageViewer_StopLive;
            _blurreableViewsHandler?.RemoveView(this);
        }
    }
}
