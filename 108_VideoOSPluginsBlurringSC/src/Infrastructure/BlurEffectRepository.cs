/*
 * Keeps blur effects in memory and announces changes through events. CreateOrUpdate keeps at most
 * one effect per device. Create adds an effect with that device's configured timeout and raises
 * BlurEffectCreated. Every CreateOrUpdate call raises BlurLevelChanged, whether the effect was new
 * or existing. Remove raises BlurEffectRemoved with the device id, but only for an effect that is
 * actually stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Plugins.Blurring.SC.Domain;
using VideoOS.Plugins.Blurring.SC.Domain.Interfaces;
using VideoOS.Plugins.Blurring.SC.Infrastructure.Interfaces;
using VideoOS.UI.Common.WPF.Annotations;

namespace VideoOS.Plugins.Blurring.SC.Infrastructure
{
    internal class BlurEffectRepository : IBlurEffectRepository
    {
        private readonly IBlurDefaultTimeoutProvider _blurDefaultTimeoutProvider;

        public event EventHandler<Guid> BlurEffectRemoved;
        public event EventHandler<IBlurEffect> BlurEffectCreated;
        public event EventHandler<IBlurEffect> BlurLevelChanged;
        /// <summary>
        /// This returns the first effect whose DeviceId matches, or null when there is none.
        /// </summary>
        public IBlurEffect Get(Guid deviceId) => _blurEffects.FirstOrDefault(x => x.DeviceId == deviceId);
        private readonly List<IBlurEffect> _blurEffects;

        public BlurEffectRepository([NotNull]IBlurDefaultTimeoutProvider blurDefaultTimeoutProvider)
        {
            _blurDefaultTimeoutProvider = blurDefaultTimeoutProvider;
            _blurEffects = new List<IBlurEffect>();
        }
        
        /// <summary>
        /// The live list itself is returned, not a copy. Callers see later changes, and any edits
        /// they make skip the events.
        /// </summary>
        public List<IBlurEffect> GetAll()
        {
            return _blurEffects;
        }

        private IBlurEffect Create(int value, Guid deviceId)
        {
            var blurEffect = new BlurEffect(value, deviceId, _blurDefaultTimeoutProvider.GetTimeout(deviceId));
            _blurEffects.Add(blurEffect);
            BlurEffectCreated?.Invoke(this, blurEffect);
            return blurEffect;
        }

        /// <summary>
        /// For a device that has no effect yet, BlurEffectCreated fires first and then
        /// BlurLevelChanged.
        /// </summary>
        public IBlurEffect CreateOrUpdate(int blurLevel, Guid deviceId)
        {
            var effect = Get(deviceId);
            if (effect == null)
            {
                effect = Create(blurLevel, deviceId);
            }
            else
            {
                // Updating the level keeps the original start time, so the expiry is not extended.
                effect.Level = blurLevel;
            }
            BlurLevelChanged?.Invoke(this, effect);
            return effect;
        }

        public void Remove(IBlurEffect effect)
        {
            // Passing null or an effect that is not stored returns without raising an event.
            // BlurringViewModel can pass null here.
            if (!_blurEffects.Contains(effect))
            {
                return;
            }

            _blurEffects.Remove(effect);
            BlurEffectRemoved?.Invoke(this, effect.DeviceId);
        }
    }
}
