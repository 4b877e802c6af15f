/*
 * Runs a repeating background pass that deletes incidents once their retention time has passed.
 * InitApplyIncidentRetentionAfter must be called once before anything else. It stores the
 * decorator, the time provider and the settings manager, and it fixes the starting retention time.
 * StartApplyingRetentionTimeCleanupAsync then runs the loop. Each pass gets a fresh DAL, loads the
 * incidents created at or after the starting time, shifts their creation times forward by the days
 * to keep, and deletes those whose shifted time is not later than now.
 * StopApplyingRetentionTimeCleanup cancels the shared token, which ends the loop and any DAL calls
 * that are using that token.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using VideoOS.IM.Common.Dto.DtoModels.Abstractions.Common;
using VideoOS.IM.Common.Dto.DtoModels.Implementations.Incident;
using VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging;
using VideoOS.IM.Common.GlobalDefinitions.Enums.Filtering;
using VideoOS.IM.Common.GlobalDefinitions.Utilities;
using VideoOS.IM.Common.Service.Abstractions;
using VideoOS.IM.Common.Service.Common;
using VideoOS.IM.Server.Service.Annotations;
using VideoOS.IM.Server.Service.RetentionTimes.Decorators;
using VideoOS.IM.Server.Service.Time;
using VideoOS.Utilities.Validation;

namespace VideoOS.IM.Server.Service.RetentionTimes
{
    /// <summary>
    /// Background service that takes care of incidents filtered by retention times.
    /// </summary>
    public sealed class IncidentRetentionTimeCleanupService :
           IIncidentRetentionTimeCleanupService
    {
        #region Private Properties

        /// <summary>
        /// The single instance is created on first access of Instance, and at that point the
        /// constructor invokes the background DAL factory.
        /// </summary>
        private static readonly Lazy<IIncidentRetentionTimeCleanupService> LazyInstance = new Lazy<IIncidentRetentionTimeCleanupService>(() => new IncidentRetentionTimeCleanupService());

        [NotNull]
        private readonly CancellationTokenSource _isStopped = new CancellationTokenSource();

        [NotNull]
        private readonly ReaderWriterLockSlim _initializedLock = new ReaderWriterLockSlim();

        [NotNull]
        private readonly ReaderWriterLockSlim _incidentRetentionTimeRunningLock = new ReaderWriterLockSlim();

        [NotNull]
        private ADtoDAL _dDtoDAL;

        [NotNull]
        private IRetentionTimeIncidentDecorator _retentionTimeIncidentDecorator;

        [NotNull]
        private IDtoGlobalSettingsManager _dtoGlobalSettingsManager;

        [NotNull]
        private ITimeProvider _timeProvider;

        [NotNull]
        private TimeSpan _interval;

        /// <summary>
        /// This value is the lower bound of the TimeCreated filter, so incidents created before it
        /// are never loaded for deletion.
        /// </summary>
        private DateTime _startingIncidentRetentionTime;

        private bool _isInitialized;

        private bool _isIncidentRetentionTimeRunning;
        #endregion

        #region Constructors and init
        internal IncidentRetentionTimeCleanupService()
        {
            _dDtoDAL = (ADtoDAL)GlobalWebApiAppDALInstanceSelector.GetDtoDALImplementationForBackground();
        }

        public static IIncidentRetentionTimeCleanupService Instance => LazyInstance.Value;
        #endregion

        #region Private Methods
        /// <summary>
        /// Falls back to Constants.DaysToKeepIncidentsDefault when the settings manager or its
        /// option instance is null, or when no days value is stored.
        /// </summary>
        private int DaysToKeepIncidentsFromDb
        {
            get
            {
                // The refresh is called on the DAL, but the value is read from the manager that
                // was passed to InitApplyIncidentRetentionAfter.
                _dDtoDAL.RefreshGlobalSettingsManager();

                if (_dtoGlobalSettingsManager?.ManagerOptionInstance is null)
                {
                    return Constants.DaysToKeepIncidentsDefault;
                }

                if (_dtoGlobalSettingsManager.ManagerOptionInstance.IncidentExtendedPropsConfig.DaysToKeepIncidents != null)
                {
                    return (int)_dtoGlobalSettingsManager.ManagerOptionInstance.IncidentExtendedPropsConfig.DaysToKeepIncidents;
                }

                return Constants.DaysToKeepIncidentsDefault;
            }
        }
        #endregion

        #region Public Properties

        public bool IsInitialized
        {
            get
            {
                _initializedLock.EnterReadLock();
                try
                {
                    return _isInitialized;
                }
                finally
                {
                    _initializedLock.ExitReadLock();
                }
            }

            private set
            {
                _initializedLock.EnterWriteLock();
                try
                {
                    _isInitialized = value;
                }
                finally
                {
                    _initializedLock.ExitWriteLock();
                }
            }
        }

        public bool IsIncidentRetentionTimeRunning
        {
            get
            {
                _incidentRetentionTimeRunningLock.EnterReadLock();
                try
                {
                    // Reading this flag before initialization throws, so
                    // StartApplyingRetentionTimeCleanupAsync checks IsInitialized first.
                    if (!IsInitialized)
                    {
                        throw new InvalidOperationException($"{nameof(InitApplyIncidentRetentionAfter)} should be called first.");
                    }

                    return _isIncidentRetentionTimeRunning;
                }
                finally
                {
                    _incidentRetentionTimeRunningLock.ExitReadLock();
                }
            }

            private set
            {
                _incidentRetentionTimeRunningLock.EnterWriteLock();
                try
                {
                    _isIncidentRetentionTimeRunning = value;
                }
                finally
                {
                    _incidentRetentionTimeRunningLock.ExitWriteLock();
                }
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// A second call throws. The starting retention time comes from the stored settings, or
        /// from the time provider when none is stored.
        /// </summary>
        public void InitApplyIncidentRetentionAfter([NotNull] IRetentionTimeIncidentDecorator retentionTimeIncidentDecorator, [NotNull] ITimeProvider timeProvider, [NotNull] IDtoGlobalSettingsManager dtoGlobalSettingsManager)
        {
            if (IsInitialized)
            {
                throw new InvalidOperationException($"{nameof(InitApplyIncidentRetentionAfter)} has already been called..");
            }

            // The flag is set before the null checks below run.
            IsInitialized = true;

            retentionTimeIncidentDecorator.NullCheck();
            dtoGlobalSettingsManager.NullCheck();
            timeProvider.NullCheck();

            _retentionTimeIncidentDecorator = retentionTimeIncidentDecorator;
            _dtoGlobalSettingsManager = dtoGlobalSettingsManager;
            _timeProvider = timeProvider;
            // The current provider time is the default starting point; it is kept only when there
            // is no option instance.
            _startingIncidentRetentionTime = _timeProvider.LocalTime;

            if (_dtoGlobalSettingsManager.ManagerOptionInstance != null)
            {
                if (_dtoGlobalSettingsManager.ManagerOptionInstance.IncidentExtendedPropsConfig.StartingIncidentRetentionTime == null)
                {
                    // On the first run the current time is written into the settings and saved, so
                    // later runs reuse the same starting point.
                    _dtoGlobalSettingsManager.ManagerOptionInstance.IncidentExtendedPropsConfig.StartingIncidentRetentionTime = _startingIncidentRetentionTime;

                    _dDtoDAL.SaveChangedGlobalSettingsToDb(_dtoGlobalSettingsManager?.ManagerOptionInstance);

                    return;
                }

                // A stored starting time overrides the one just taken from the time provider.
                _startingIncidentRetentionTime = _dtoGlobalSettingsManager.ManagerOptionInstance.IncidentExtendedPropsConfig.StartingIncidentRetentionTime.Value;
            }
        }

        /// <summary>
        /// This method starts the background process that will handle the deletion of incidents based on retention time of incident, object/end state and/or object/time
        /// </summary>
        /// <returns>Task</returns>
        public Task StartApplyingRetentionTimeCleanupAsync(TimeSpan? interval = null)
        {
            if (!IsInitialized)
            {
                throw new InvalidOperationException($"{nameof(InitApplyIncidentRetentionAfter)} should be called first.");
            }

            if (IsIncidentRetentionTimeRunning)
            {
                throw new InvalidOperationException($"{nameof(StartApplyingRetentionTimeCleanupAsync)} is currently running. '{nameof(StopApplyingRetentionTimeCleanup)}' must be called before trying to starting the process again");
            }

            IsIncidentRetentionTimeRunning = true;

            // A null interval means one pass per day.
            _interval = interval ?? TimeSpan.FromDays(1);

            // Returns the whole loop task, which completes only after a stop request.
            return Task.Run(DeleteIncidentsBasedOnRetentionTimeBackgroundAsync);
        }

        /// <summary>
        /// This method stop the background process that will handle the deletion of incidents based on retention time of incident, object/end state and/or object/time
        /// </summary>
        public void StopApplyingRetentionTimeCleanup()
        {
            // Cancelling ends pending list or delete calls that use the token, and the while
            // condition stops further passes.
            _isStopped.Cancel();
        }
        #endregion

        #region Private Methods

        private async Task DeleteIncidentsBasedOnRetentionTimeBackgroundAsync()
        {

            // The condition is checked only after each delay, so a stop request that arrives
            // during a wait takes effect once that wait ends.
            while (!_isStopped.IsCancellationRequested)
            {
                try
                {
                    // The DAL is fetched again from the background factory on every pass rather
                    // than reused from the previous pass.
                    EstablishNewConnectionWithDb();

                    var incidentsToBeDeleted = await GetIncidentsIdToBeDeletedAsync();

                    // ToHashSet enumerates the deferred query here, so the comparison with the
                    // current time happens at this point.
                    await _dDtoDAL.GetIncidentDAL().DeleteRangeAsync(incidentsToBeDeleted.ToHashSet(), _isStopped.Token);
                }
                catch (Exception)
                {
                    // A failed pass is skipped; the next one runs after the interval.
                }

                // This delay does not take the cancellation token, so a pass and its wait always
                // run to completion.
                await Task.Delay(_interval);
            }

            // Reached when the loop ends after a stop request; a failed pass does not end it.
            IsIncidentRetentionTimeRunning = false;
        }

        private void EstablishNewConnectionWithDb()
        {
            _dDtoDAL = (ADtoDAL)GlobalWebApiAppDALInstanceSelector.GetDtoDALImplementationForBackground();
        }

        private async Task<IEnumerable<long>> GetIncidentsIdToBeDeletedAsync()
        {
            // A failed or null list result yields an empty list, so that pass deletes nothing.
            var dtoIncidents = (await GetIncidentsWhereRetentionTimeCanBeAppliedAsync()).ToList();

            // The days value is read on every pass, so a setting that changes is picked up on the
            // next pass.
            _retentionTimeIncidentDecorator.Decorate(dtoIncidents, DaysToKeepIncidentsFromDb);

            // Incidents with a null creation time are never selected, because the lifted
            // comparison is false. For example, with 30 days to keep, an incident created 40 days
            // ago is shifted to 10 days ago and is deleted; one created 20 days ago is shifted to
            // 10 days from now and is kept.
            return dtoIncidents.Where(x => x.TimeCreated <= _timeProvider.LocalTime).Select(x => x.Id);
        }

        private async Task<IEnumerable<DtoIncident>> GetIncidentsWhereRetentionTimeCanBeAppliedAsync()
        {
            var dtoPaging = GetIncidentFromStartingRetentionTimeFilter();

            var incidentsFromDb = await _dDtoDAL.GetIncidentDAL().GetListAsync(dtoPaging, _isStopped.Token);

            if (incidentsFromDb != null && incidentsFromDb.Success)
            {
                return incidentsFromDb.Value;
            }

            return Enumerable.Empty<DtoIncident>();
        }

        private DtoPaging GetIncidentFromStartingRetentionTimeFilter()
        {
            // One page of int.MaxValue items loads every match at once; the filter keeps
            // TimeCreated greater than or equal to the starting time, written in invariant
            // culture.
            return new DtoPaging
            {
                CountPerPage = int.MaxValue,
                Filters = new Dictionary<string, string> { { nameof(ADtoBaseEntity.TimeCreated), _startingIncidentRetentionTime.ToString(CultureInfo.InvariantCulture) } },
                FiltersType = new Dictionary<string, string> { { nameof(ADtoBaseEntity.TimeCreated), EFilterTypes.GreaterOrEqual.ToString() } },
            };
        }
        #endregion
    }
}
