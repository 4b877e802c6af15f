/*
 * Initialize subscribes to the client's new-viewer event and to the repository's level-changed and
 * removed events. Close unsubscribes from them and forgets every tracked view. Each new viewer is
 * wrapped in a BlurreableView that receives this handler and the repository. A camera's effect
 * reaches its views through OnBlurLevelChanged, or, for a viewer opened later, through the lookup
 * in OnNewImageViewer. Removal of an effect unblurs the camera's views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Platform.Client;
using VideoOS.Plugins.Blurring.SC.Application.Interfaces;
using VideoOS.Plugins.Blurring.SC.Domain;
using VideoOS.Plugins.Blurring.SC.Domain.Interfaces;
using VideoOS.Plugins.Blurring.SC.Infrastructure.Interfaces;
using VideoOS.Plugins.Common.Platform;

namespace VideoOS.Plugins.Blurring.SC.Application
{
    /// <summary>
    /// Wraps every image viewer the client opens and blurs or unblurs the viewers of a camera when
    /// its effect in the repository is set, changed or removed.
    /// </summary>
    internal sealed class BlurreableViewsHandler : IBlurreableViewsHandler
    {
        private readonly IBlurEffectRepository _blurEffectRepository;
        private readonly IPlatformProvider _platformProvider;
        /// <summary>
        /// All reads and writes of the list lock on the list itself.
        /// </summary>
        private readonly List<IBlurreableView> _views = new List<IBlurreableView>();

        public BlurreableViewsHandler(IBlurEffectRepository blurEffectRepository, IPlatformProvider platformProvider)
        {
            _blurEffectRepository = blurEffectRepository;
            _platformProvider = platformProvider;
        }

        public void Initialize()
        {
            _platformProvider.ClientControl.NewImageViewerControlEvent += OnNewImageViewer;
            _blurEffectRepository.BlurLevelChanged += OnBlurLevelChanged;
            _blurEffectRepository.BlurEffectRemoved += OnBlurEffectRemoved;
        }

        public void Close()
        {
            _platformProvider.ClientControl.NewImageViewerControlEvent -= OnNewImageViewer;
            _blurEffectRepository.BlurLevelChanged -= OnBlurLevelChanged;
            _blurEffectRepository.BlurEffectRemoved -= OnBlurEffectRemoved;
            // Clearing only drops the references; it does not call RemoveBlur on any view.
            lock (_views) _views.Clear();
        }

        public void RemoveView(IBlurreableView view)
        {
            lock (_views) _views.Remove(view);
        }

        private void OnNewImageViewer(ImageViewerAddOn imageViewer)
        {
            // The view is given this handler so that it can call RemoveView on itself.
            var view = new BlurreableView(imageViewer, this, _blurEffectRepository);
            lock (_views) _views.Add(view);
            // A camera already blurred elsewhere is blurred in the new viewer too.
            var effect = _blurEffectRepository.Get(view.DeviceId);
            if (effect != null) view.ApplyBlur(effect);
        }

        private void OnBlurLevelChanged(object sender, IBlurEffect effect)
        {
            foreach (var view in ViewsOf(effect.DeviceId)) view.ApplyBlur(effect);
        }

        private void OnBlurEffectRemoved(object sender, Guid deviceId)
        {
            foreach (var view in ViewsOf(deviceId)) view.RemoveBlur();
        }

        private List<IBlurreableView> ViewsOf(Guid deviceId)
        {
            // The matching views are returned as a copy taken under the lock. ApplyBlur and
            // RemoveBlur therefore run outside the lock, and a view that calls RemoveView during
            // the loop does not alter the list being iterated.
            lock (_views) return _views.Where(v => v.DeviceId == deviceId).ToList();
        }
    }
}
