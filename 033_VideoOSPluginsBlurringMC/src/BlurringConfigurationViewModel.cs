/*
 * Exposes the blurring timeout as whole minutes for the configuration UI, writing each accepted
 * change straight into the configuration object. The value at construction is kept as a baseline
 * for reporting pending changes and deciding whether to audit-log the new timeout.
 */
using VideoOS.Plugins.Blurring.Common;
using VideoOS.Plugins.Blurring.Common.AuditLog;
using VideoOS.Plugins.Common.MC;
using VideoOS.Plugins.Common.MC.Configuration;
using VideoOS.Plugins.Common.Settings;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;
using VideoOS.Utilities.Validation;
using System;
using System.Windows.Input;

namespace VideoOS.Plugins.Blurring.MC
{
  public sealed class BlurringConfigurationViewModel : PluginConfigurationViewModel
  {
    private readonly BlurringConfiguration _blurringConfiguration;
    private readonly int _previousMinutes;
    private readonly IBlurringAuditLogger _auditLogger;

    public override bool HasChanges => TimeoutMinutes != _previousMinutes;

    public int TimeoutMinutes
    {
      // Fractional minutes are truncated: a 90-second timeout reads as 1.
      get => (int)_blurringConfiguration.Timeout.TotalMinutes;
      set
      {
        // Unchanged or out-of-range values are ignored, so 0 or 10000 leave the timeout as it is
        // and raise no change events.
        if (value == TimeoutMinutes || value < 1 || value > 9999)
          return;

        _blurringConfiguration.Timeout = TimeSpan.FromMinutes(value);
        OnPropertyChanged(nameof(TimeoutMinutes));
        OnConfigurationChanged(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Each access builds a new command whose can-execute check mirrors the setter's 1 to 9999
    /// range.
    /// </summary>
    public ICommand IncrementTimeout => new DelegateCommand(OnTimeoutUnitIncrement, x => TimeoutMinutes < 9999);
    public ICommand DecrementTimeout => new DelegateCommand(OnTimeoutUnitDecrement, x => TimeoutMinutes > 1);

    public BlurringConfigurationViewModel(BlurringConfiguration configuration, IPluginConfigurationRepository configurationRepository, IBlurringAuditLogger auditLogger)
      : base(configuration, configurationRepository)
    {
      configuration.NullCheck(nameof(configuration));
      auditLogger.NullCheck(nameof(auditLogger));
      _blurringConfiguration = configuration;
      _auditLogger = auditLogger;

      // Taken after the configuration field is set, since the getter reads it.
      _previousMinutes = TimeoutMinutes;
    }

    private void OnTimeoutUnitIncrement(object obj)
    {
      TimeoutMinutes++;
    }

    private void OnTimeoutUnitDecrement(object obj)
    {
      TimeoutMinutes--;
    }

    public override void Clear()
    {
    }

    public override void Fill()
    {
      OnPropertyChanged(nameof(TimeoutMinutes));
    }

    protected override void AuditLogConfigurationChanges()
    {
      // Logs only when the timeout differs from the construction-time value.
      if (TimeoutMinutes != _previousMinutes)
      {
        _auditLogger.TimerSettingModifiedAsync(TimeoutMinutes);
      }
    }
  }
}
