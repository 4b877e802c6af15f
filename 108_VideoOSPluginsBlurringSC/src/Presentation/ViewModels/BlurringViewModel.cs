/*
 * Acts as the view model for one camera's blur controls. Blur reads its level from the cached
 * effect. A positive value written to Blur creates or updates the effect in the repository, and
 * zero or less removes it. BlurSliderLevel maps the range 0 to 1 onto levels 0 to 100. When the
 * view model is built, it adopts an existing effect or creates one at level 50. It listens for
 * removals so that it clears itself when the device's effect is removed elsewhere. Every change
 * raises notifications for Blur, the expiry, the slider and both commands' can-execute state.
 */
using System;
using VideoOS.Plugins.Blurring.SC.Domain.Interfaces;
using VideoOS.Plugins.Blurring.SC.Infrastructure.Interfaces;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;

namespace VideoOS.Plugins.Blurring.SC.Presentation.ViewModels
{
    internal sealed class BlurringViewModel : ViewModelBase
    {
        public const int DefaultBlurringLevel = 50;
        public const int FullBlurLevel = 100;

        public EventHandler BlurLevelChanged;

        private readonly Guid _deviceId;
        private IBlurEffect _blurEffect;
        private readonly IBlurEffectRepository _blurEffectRepository;
        public DelegateCommand DisableBlurring { get; set; }
        public DelegateCommand ApplyFullBlurring { get; set; }

        public double BlurSliderLevel
        {
            // For example, level 50 maps to a slider value of 0.5.
            get => Blur / (double)FullBlurLevel;
            set
            {
                // The product is truncated toward zero, so a slider value of 0.375 becomes level
                // 37. The checked cast throws OverflowException when the result is outside the int
                // range.
                Blur = checked((int)(value * FullBlurLevel));
                OnPropertyChanged(nameof(BlurSliderLevel));
            }
        }

        public int Blur
        {
            get => _blurEffect?.Level ?? 0;
            set
            {
                // Negative values go down the removal path as well.
                if (value > 0)
                {
                    _blurEffect = _blurEffectRepository.CreateOrUpdate(value, _deviceId);
                }
                else
                {
                    // _blurEffect may be null at this point, and the repository's Remove ignores
                    // null.
                    _blurEffectRepository.Remove(_blurEffect);
                    _blurEffect = null;
                }
                OnBlurLevelChanged();
            }
        }

        /// <summary>
        /// DateTime.MinValue means there is no blur. CountdownUserControl shows "-" for that value.
        /// </summary>
        public DateTime BlurringExpiringTime => _blurEffect?.ExpirationTime ?? DateTime.MinValue;

        internal BlurringViewModel(IBlurEffectRepository blurEffectRepository, Guid deviceId)
        {
            // Both commands' can-execute checks depend on Blur, so OnBlurLevelChanged has to
            // refresh them after every change.
            DisableBlurring = new DelegateCommand(_ => { Blur = 0; }, _ => Blur != 0);
            ApplyFullBlurring = new DelegateCommand(_ => { Blur = FullBlurLevel; }, _ => Blur != FullBlurLevel);

            _deviceId = deviceId;
            _blurEffectRepository = blurEffectRepository;

            // Opening the control on a camera that is not blurred starts a blur at level 50
            // immediately, through the Blur setter.
            _blurEffect = _blurEffectRepository.Get(_deviceId);
            if (_blurEffect == null)
            {
                Blur = DefaultBlurringLevel;
            }
            OnBlurLevelChanged();

            _blurEffectRepository.BlurEffectRemoved += BlurEffectRepository_BlurEffectRemoved;
        }

        private void BlurEffectRepository_BlurEffectRemoved(object sender, Guid deviceId)
        {
            // The removal event fires for every device, so only removals for this view model's
            // camera clear it.
            if (deviceId == _deviceId)
            {
                _blurEffect = null;
                OnBlurLevelChanged();
            }
        }

        private void OnBlurLevelChanged()
        {
            OnPropertyChanged(nameof(Blur));
            OnPropertyChanged(nameof(BlurringExpiringTime));
            OnPropertyChanged(nameof(BlurSliderLevel));
            ApplyFullBlurring.FireCanExecuteChanged();
            DisableBlurring.FireCanExecuteChanged();
        }

        public void Close()
        {
            // Only the local reference is dropped. The effect stays in the repository, so the blur
            // continues until it is removed.
            _blurEffect = null;
            OnBlurLevelChanged();
        }
    }
}
