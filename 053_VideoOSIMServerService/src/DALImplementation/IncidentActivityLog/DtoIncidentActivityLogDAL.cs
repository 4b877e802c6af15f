using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentActivityLog;
using VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging;
using VideoOS.IM.Common.Dto.DtoResponseObjectModels.IncidentActivityLog;
using VideoOS.IM.Common.Service.Interfaces.IncidentActivityLog;
using VideoOS.IM.Server.DataMapper.CustomMapperFramework;
using VideoOS.IM.Server.Repository.Interfaces;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentActivityLog;
using VideoOS.IM.Server.RepositoryModel.RepoRequestObjectModels.Paging;
using VideoOS.IM.Server.RepositoryModel.ResponseObjectModels.Common;
using VideoOS.IM.Server.Service.Annotations;

namespace VideoOS.IM.Server.Service.DALImplementation.IncidentActivityLog
{
    /// <summary>
    /// This class controls the IncidentActivityLogs in the system.
    /// </summary>
    public sealed class DtoIncidentActivityLogDAL : Common.DtoObjectBaseDAL, IDtoIncidentActivityLogDAL
    {
        /// <inheritdoc />
        public DtoIncidentActivityLogDAL(IRepositoryDAL inDbService) : base(inDbService)
        {
        }

        #region Public interface methods

        /// <summary>
        /// Creates a new IncidentActivityLog in the database for a given DtoIncidentActivityLog.
        /// </summary>
        /// <param name="inObject">The DtoIncidentActivityLog that will be created.</param>
        /// <returns>The DtoIncidentActivityLogResponse containing the created DtoIncidentActivityLog, on success otherwise a message of failure.</returns>
        public DtoIncidentActivityLogResponse Create(DtoIncidentActivityLog inObject)
        {
            // Blocks on CreateAsync. This is the only write path activity-log entries support.
            return CreateAsync(inObject).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Async Creates a new IncidentActivityLog in the database for a given DtoIncidentActivityLog.
        /// </summary>
        /// <param name="inObject">The DtoIncidentActivityLog that will be created.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>The DtoIncidentActivityLogResponse containing the created DtoIncidentActivityLog, on success otherwise a message of failure.</returns>
        public async Task<DtoIncidentActivityLogResponse> CreateAsync(DtoIncidentActivityLog inObject,
            CancellationToken cancellationToken = default)
        {
            var toRet = new DtoIncidentActivityLogResponse();
            // dbObject is kept so it can be refreshed from the database after the save, which is
            // where the generated Id comes from.
            var dbObject = inObject.Convert();
            var response = await _dbService
                .GetIncidentActivityLogDAL()
                .CreateAsync(dbObject, cancellationToken)
                .ConfigureAwait(false);

            // The repository response is converted regardless of outcome, so a repository failure
            // reaches the caller with its own message.
            toRet = response.Convert();

            // Skips SaveChanges when the repository did not accept the entry.
            if (!response.Success)
            {
                return toRet;
            }

            //Save the dbChanges.
            var savedObject = await _dbService.SaveChangesAsync(cancellationToken).ConfigureAwait(false);

            // A failed save replaces the success flag and messages. The value stays but was never
            // persisted.
            if (!savedObject.Success)
            {
                toRet.Success = false;
                toRet.Message = savedObject.Message;
                toRet.MessageDescription = savedObject.MessageDescription;
            } //Update id in value.
            else if (toRet?.Value is not null)
            {
                //Need to update the Properties.
                await _dbService.UpdateObjectPropertiesFromDbAsync(dbObject, cancellationToken).ConfigureAwait(false);
                // The Id is copied only after a successful save and property refresh. Before that
                // the database has not assigned one.
                toRet.Value.Id = dbObject.Id;
            }

            return toRet;
        }

        /// <summary>
        /// Activity logs cannot be deleted.
        /// </summary>
        /// <param name="inObjectId">The id of the DtoIncidentActivityLog object.</param>
        /// <returns>Never returns.</returns>
        /// <exception cref="InvalidOperationException">Always thrown, activity logs cannot be deleted.</exception>
        public DtoIncidentActivityLogResponse Delete(long inObjectId)
        {
            // Entries are append-only. Every delete overload throws without touching the
            // repository, so the log cannot be shortened through this class.
            throw new InvalidOperationException("Activity log cannot be deleted.");
        }
        
        /// <summary>
        /// Activity logs cannot be deleted.
        /// </summary>
        /// <param name="inObjectId">The id of the DtoIncidentActivityLog object.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>Never returns.</returns>
        /// <exception cref="InvalidOperationException">Always thrown, activity logs cannot be deleted.</exception>
        public Task<DtoIncidentActivityLogResponse> DeleteAsync(long inObjectId,
            CancellationToken cancellationToken = default)
        {
            // Throws synchronously instead of returning a faulted task, so the exception is raised
            // at the call, before any await.
            throw new InvalidOperationException("Activity log cannot be deleted.");
        }
        
        /// <summary>
        /// Activity logs cannot be deleted.
        /// </summary>
        /// <param name="inObjectIds">The ids of the DtoIncidentActivityLog objects.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>Never returns.</returns>
        /// <exception cref="InvalidOperationException">Always thrown, activity logs cannot be deleted.</exception>
        public Task<DtoIncidentActivityLogListResponse> DeleteRangeAsync([NotNull] HashSet<long> inObjectIds, CancellationToken cancellationToken = default)
        {
            // Throws for any argument, including null or empty sets. Nothing is validated first.
            throw new InvalidOperationException("Activity logs cannot be deleted.");
        }

        /// <summary>
        /// Gets the DtoIncidentActivityLog, that exists with the provided.
        /// </summary>
        /// <param name="inId">The id of the DtoIncidentActivityLog that are requested.</param>
        /// <returns>The DtoIncidentActivityLogResponse containing the requested DtoIncidentActivityLog, on success otherwise a message of failure.</returns>
        public DtoIncidentActivityLogResponse Get(long inId)
        {
            // Synchronous wrapper that blocks on GetAsync.
            return GetAsync(inId).GetAwaiter().GetResult();
        }
        
        /// <summary>
        /// Async Gets the DtoIncidentActivityLog, that exists with the provided.
        /// </summary>
        /// <param name="inId">The id of the DtoIncidentActivityLog that are requested.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>The DtoIncidentActivityLogResponse containing the requested DtoIncidentActivityLog, on success otherwise a message of failure.</returns>
        public async Task<DtoIncidentActivityLogResponse> GetAsync(long inId, CancellationToken cancellationToken = default)
        {
            var toRet = new DtoIncidentActivityLogResponse();
            var response = await _dbService.GetIncidentActivityLogDAL().GetAsync(inId, cancellationToken).ConfigureAwait(false);
            // Passes the repository result straight through the conversion. No existence check is
            // made for the id.
            return response.Convert();
        }

        /// <summary>
        /// Gets the a list of DtoIncidentActivityLog in the system.
        /// Using the paging to select the given elements.
        /// </summary>
        /// <param name="inPaging">The paging definition for the requested DtoIncidentActivityLog. Optional.</param>
        /// <returns>The DtoIncidentActivityLogListResponse containing the DtoIncidentActivityLog, on success otherwise a message of failure.</returns>
        public DtoIncidentActivityLogListResponse GetList(DtoPaging? inPaging = null)
        {
            // Synchronous wrapper that blocks on GetListAsync.
            return GetListAsync(inPaging).GetAwaiter().GetResult();
        }
        
        /// <summary>
        /// Gets the a list of DtoIncidentActivityLog in the system. Async version
        /// Using the paging to select the given elements.
        /// </summary>
        /// <param name="inPaging">The paging definition for the requested DtoIncidentActivityLog. Optional.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>The DtoIncidentActivityLogListResponse containing the DtoIncidentActivityLog, on success otherwise a message of failure.</returns>
        public async Task<DtoIncidentActivityLogListResponse> GetListAsync(DtoPaging? inPaging = null,
            CancellationToken cancellationToken = default)
        {
            var toRet = new DtoIncidentActivityLogListResponse();
            // A null paging definition is converted and passed on. The repository decides how an
            // unpaged request is served.
            var convertedPaging = inPaging.Convert();
            var response = await _dbService.GetIncidentActivityLogDAL().GetListAsync(convertedPaging, cancellationToken).ConfigureAwait(false);
            return response.Convert();
        }

        /// <summary>
        /// Activity logs cannot be updated.
        /// </summary>
        /// <param name="inObject">The DtoIncidentActivityLog object.</param>
        /// <returns>Never returns.</returns>
        /// <exception cref="InvalidOperationException">Always thrown, activity logs cannot be updated.</exception>
        public DtoIncidentActivityLogResponse Update(DtoIncidentActivityLog inObject)
        {
            // Entries are immutable once created. Both update overloads throw and never reach the
            // repository.
            throw new InvalidOperationException("Activity log cannot be updated.");
        }
        
        /// <summary>
        /// Activity logs cannot be updated.
        /// </summary>
        /// <param name="inObject">The DtoIncidentActivityLog object.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>Never returns.</returns>
        /// <exception cref="InvalidOperationException">Always thrown, activity logs cannot be updated.</exception>
        public Task<DtoIncidentActivityLogResponse> UpdateAsync(DtoIncidentActivityLog inObject, CancellationToken cancellationToken = default)
        {
            // Thrown directly rather than through a faulted task, so callers see it when they call
            // the method, not when they await it.
            throw new InvalidOperationException("Activity log cannot be updated.");
        }

        #endregion Public interface methods
    }
}
