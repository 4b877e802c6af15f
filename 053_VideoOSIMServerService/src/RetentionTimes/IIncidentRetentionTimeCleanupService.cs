using System;
using System.Threading.Tasks;
using VideoOS.IM.Common.Service.Common;
using VideoOS.IM.Server.Service.Annotations;
using VideoOS.IM.Server.Service.RetentionTimes.Decorators;
using VideoOS.IM.Server.Service.Time;

namespace VideoOS.IM.Server.Service.RetentionTimes
{
    /// <summary>
    /// Retention time cleanup service.
    /// </summary>
    public interface IIncidentRetentionTimeCleanupService
    {
        /// <summary>
        /// Initializes apply incident retention service.
        /// </summary>
        /// <param name="retentionTimeIncidentDecorator">Incident retention time decorator.</param>
        /// <param name="timeProvider">Time provider.</param>
        /// <param name="dtoGlobalSettingsManager">Global settings manager.</param>
        void InitApplyIncidentRetentionAfter(
            [NotNull] IRetentionTimeIncidentDecorator retentionTimeIncidentDecorator,
            [NotNull] ITimeProvider timeProvider,
            [NotNull] IDtoGlobalSettingsManager dtoGlobalSettingsManager);

        /// <summary>
        /// Starts applying retention time cleanup service.
        /// </summary>
        Task StartApplyingRetentionTimeCleanupAsync(TimeSpan? interval = null);

        /// <summary>
        /// Stops applying retention time cleanup service.
        /// </summary>
        void StopApplyingRetentionTimeCleanup();
    }
}
