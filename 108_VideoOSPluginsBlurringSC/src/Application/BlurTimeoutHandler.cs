/*
 * Initialize subscribes to the repository's created and removed events and to the timer's timeout,
 * then schedules once. Close undoes those subscriptions and stops the timer. Each reschedule stops
 * the timer first and restarts it for the effect with the earliest ExpirationTime, so at most one
 * timeout is pending. A timeout removes every effect that is due and then schedules the next one.
 */
using System;
using System.Linq;
using VideoOS.Plugins.Blurring.SC.Domain.Interfaces;
using VideoOS.Plugins.Blurring.SC.Infrastructure.Interfaces;

namespace VideoOS.Plugins.Blurring.SC.Application
{
    /// <summary>
    /// Removes each blur effect when it expires: the one-shot timer is set for the effect that
    /// expires first, and set again after every change and every timeout.
    /// </summary>
    internal sealed class BlurTimeoutHandler
    {
        private readonly IBlurEffectRepository _blurEffectRepository;
        private readonly ITimer _timer;

        public BlurTimeoutHandler(IBlurEffectRepository blurEffectRepository, ITimer timer)
        {
            _blurEffectRepository = blurEffectRepository;
            _timer = timer;
        }

        public void Initialize()
        {
            _blurEffectRepository.BlurEffectCreated += OnEffectsChanged;
            _blurEffectRepository.BlurEffectRemoved += OnEffectRemoved;
            _timer.OnTimeout += OnTimeout;
            Schedule();
        }

        public void Close()
        {
            _blurEffectRepository.BlurEffectCreated -= OnEffectsChanged;
            _blurEffectRepository.BlurEffectRemoved -= OnEffectRemoved;
            _timer.OnTimeout -= OnTimeout;
            _timer.Stop();
        }

        private void OnEffectsChanged(object sender, IBlurEffect effect) => Schedule();

        private void OnEffectRemoved(object sender, Guid deviceId) => Schedule();

        private void OnTimeout(object sender, EventArgs e)
        {
            // The due effects are collected into a list before any Remove call, so removing them
            // does not change the sequence being enumerated.
            foreach (var expired in _blurEffectRepository.GetAll().Where(x => x.TimeLeft <= TimeSpan.Zero).ToList())
            {
                _blurEffectRepository.Remove(expired);
            }
            Schedule();
        }

        private void Schedule()
        {
            _timer.Stop();
            var next = _blurEffectRepository.GetAll().OrderBy(x => x.ExpirationTime).FirstOrDefault();
            // With no effects left, the timer stays stopped until a create or remove event
            // schedules again.
            if (next == null) return;
            var timeLeft = next.TimeLeft;
            // An effect that is already past due, say with TimeLeft at -2 s, gets a 1 ms timer.
            // OnTimeout then runs almost at once rather than the timer being started with a
            // non-positive interval.
            _timer.Start(timeLeft > TimeSpan.Zero ? timeLeft : TimeSpan.FromMilliseconds(1));
        }
    }
}
