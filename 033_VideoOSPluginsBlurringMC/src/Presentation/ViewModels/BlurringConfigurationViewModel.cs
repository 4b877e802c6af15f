/*
 * Exposes the blurring timeout to the configuration view in whole minutes, kept between 1 and
 * 9999. Every accepted change writes straight into the wrapped configuration object and raises
 * property and configuration change notifications. The new value is compared against the one
 * captured at construction, both to report unsaved changes and to decide whether an audit entry is
 * written.
 */
using System;
using System.Windows.Input;
using VideoOS.Plugins.Blurring.Common.Domain;
using VideoOS.Plugins.Blurring.Common.Infrastructure.Interfaces;
using VideoOS.Plugins.Common.MC;
using VideoOS.Plugins.Common.MC.Configuration;
using VideoOS.UI.Common.WPF.Annotations;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;

namespace VideoOS.Plugins.Blurring.MC.Presentation.ViewModels
{
    public sealed class BlurringConfigurationViewModel : PluginConfigurationViewModel
    {
        private readonly BlurringConfiguration _blurringConfiguration;
        private readonly IBlurringAuditLogger _auditLogger;
        /// <summary>
        /// Minutes value at construction; HasChanges and audit logging compare against it.
        /// </summary>
        private readonly int _previousMinutes;

        public override bool HasChanges => TimeoutMinutes != _previousMinutes;

        public int TimeoutMinutes
        {
            // Casting truncates, so a stored timeout of 90.5 minutes reads as 90.
            get { return (int)_blurringConfiguration.Timeout.TotalMinutes; }
            set
            {
                // Out-of-range or unchanged values are silently dropped, so stepping 1 down to 0
                // or 9999 up to 10000 leaves the timeout as is and raises no events.
                if (value != TimeoutMinutes && value >= 1 && value <= 9999)
                {
                    _blurringConfiguration.Timeout = TimeSpan.FromMinutes(value);
                    OnPropertyChanged(nameof(TimeoutMinutes));
                    OnConfigurationChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        ///  Increment unit number
        /// </summary>
        public ICommand IncrementTimeout
        {
            get
            {
                // A new command is built on each read of the property.
                return new DelegateCommand(OnTimeoutUnitIncrement,
                    obj => TimeoutMinutes <= 9999);
            }
        }

        /// <summary>
        /// Decrement unit number
        /// </summary>
        public ICommand DecrementTimeout
        {
            get
            {
                return new DelegateCommand(OnTimeoutUnitDecrement, obj => TimeoutMinutes >= 1);
            }
        }

        public BlurringConfigurationViewModel(
            [NotNull] BlurringConfiguration configuration,
            [NotNull] IPluginConfigurationRepository configurationRepository,
            [NotNull] IBlurringAuditLogger auditLogger) : base(configuration, configurationRepository)
        {
            _blurringConfiguration = configuration;
            _auditLogger = auditLogger;
            _previousMinutes = TimeoutMinutes;
        }

        private void OnTimeoutUnitIncrement(object obj)
        {
            this.TimeoutMinutes += 1;
        }

        private void OnTimeoutUnitDecrement(object obj)
        {
            this.TimeoutMinutes -= 1;
        }

        public override void Clear()
        {
            // Do nothing
        }

        public override void Fill()
        {
            OnPropertyChanged(nameof(TimeoutMinutes));
        }

        protected override void AuditLogConfigurationChanges()
        {
            // Only a difference from the construction value is logged, so changing 5 to 10 and
            // back to 5 writes nothing.
            if (TimeoutMinutes != _previousMinutes)
            {
                _auditLogger.TimerSettingModifiedAsync(TimeoutMinutes);
            }
        }
    }
}
