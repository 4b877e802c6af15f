using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using VideoOS.IM.Common.Dto.DtoModels.Implementations.Incident;
using VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging;
using VideoOS.IM.Common.Dto.DtoResponseObjectModels.Incident;
using VideoOS.IM.Common.Service.Interfaces.Incident;
using VideoOS.IM.Server.DataMapper.CustomMapperFramework;
using VideoOS.IM.Server.Repository.Interfaces;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.Incident;
using VideoOS.IM.Server.RepositoryModel.RepoRequestObjectModels.Paging;
using VideoOS.IM.Server.RepositoryModel.ResponseObjectModels.Common;
using VideoOS.Utilities.Validation;
using VideoOS.IM.Server.Service.Annotations;

namespace VideoOS.IM.Server.Service.DALImplementation.Incident
{
    /// <summary>
    /// This class controls the Incidents in the system.
    /// </summary>
    public sealed class DtoIncidentDAL : Common.DtoObjectBaseDAL, IDtoIncidentDAL
    {
        /// <inheritdoc />
        public DtoIncidentDAL(IRepositoryDAL inDbService) : base(inDbService)
        {
        }

        #region Public interface methods

        /// <summary>
        /// Creates a new Incident in the database for a given DtoIncident.
        /// </summary>
        /// <param name="inObject">The DtoIncident that will be created.</param>
        /// <returns>The DtoIncidentResponse containing the created DtoIncident, on success otherwise a message of failure.</returns>
        public DtoIncidentResponse Create(DtoIncident inObject)
        {
            // Blocks the calling thread until the async path completes. ConfigureAwait(false)
            // inside CreateAsync keeps continuations off the caller's context, so this wait does
            // not deadlock on a single-threaded synchronization context.
            return CreateAsync(inObject).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Async Creates a new Incident in the database for a given DtoIncident.
        /// </summary>
        /// <param name="inObject">The DtoIncident that will be created.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>The DtoIncidentResponse containing the created DtoIncident, on success otherwise a message of failure.</returns>
        public async Task<DtoIncidentResponse> CreateAsync(DtoIncident inObject,
            CancellationToken cancellationToken = default)
        {
            var toRet = new DtoIncidentResponse();
            // Conversion happens before the repository call, and this same dbObject instance is
            // later refreshed from the database. That is where the generated Id comes from.
            var dbObject = inObject.Convert();
            var response = await _dbService
                .GetIncidentDAL()
                .CreateAsync(dbObject, cancellationToken)
                .ConfigureAwait(false);

            // The repository response is converted even on failure, so its Success, Message and
            // MessageDescription reach the caller unchanged.
            toRet = response.Convert();

            // If the repository rejected the object, nothing was staged, so SaveChanges is
            // skipped.
            if (!response.Success)
            {
                return toRet;
            }

            //Save the dbChanges.
            var savedObject = await _dbService.SaveChangesAsync(cancellationToken).ConfigureAwait(false);

            // A failed save keeps the converted value but marks the whole response as failed and
            // copies the save error over it. Callers must check Success rather than Value.
            if (!savedObject.Success)
            {
                toRet.Success = false;
                toRet.Message = savedObject.Message;
                toRet.MessageDescription = savedObject.MessageDescription;

                return toRet;
            }

            //Update id in value.
            if (toRet?.Value is not { })
            {
                // No value to stamp an Id onto, so the database refresh is skipped. The save has
                // already succeeded at this point.
                return toRet;
            }

            //Need to update the Properties.
            await _dbService.UpdateObjectPropertiesFromDbAsync(dbObject, cancellationToken).ConfigureAwait(false);
            // The Id only exists after SaveChangesAsync and the property refresh, so this line
            // must stay after both.
            toRet.Value.Id = dbObject.Id;

            return toRet;
        }

        /// <summary>
        /// Deletes the DtoIncident with the provided Id.
        /// </summary>
        /// <param name="inObjectId">The id of the DtoIncident object that will be deleted.</param>
        /// <returns>The DtoIncidentResponse containing no value, on success otherwise a message of failure.</returns>
        /// <exception cref="ArgumentException">Thrown when the provided id does not exist in the database.</exception>
        public DtoIncidentResponse Delete(long inObjectId)
        {
            // Synchronous wrapper. The ArgumentException from DeleteAsync for an unknown id
            // propagates directly, not wrapped in AggregateException, because
            // GetAwaiter().GetResult() is used.
            return DeleteAsync(inObjectId).GetAwaiter().GetResult();
        }
        
        /// <summary>
        /// Deletes the DtoIncident with the provided Id.
        /// </summary>
        /// <param name="inObjectId">The id of the DtoIncident object that will be deleted.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>The DtoIncidentResponse containing no value, on success otherwise a message of failure.</returns>
        /// <exception cref="ArgumentException">Thrown when the provided id does not exist in the database.</exception>
        public async Task<DtoIncidentResponse> DeleteAsync(long inObjectId,
            CancellationToken cancellationToken = default)
        {
            var toRet = new DtoIncidentResponse();
            
            // A missing id is treated as a caller error and thrown, not reported through the
            // response. Note that the existence check and the delete are two separate database
            // calls.
            if (await _dbService.GetIncidentDAL().ObjectExistAsync(inObjectId, cancellationToken).ConfigureAwait(false))
            {
                //We should not return deleted element. If required this may be changed.
                var response =
                    await _dbService.GetIncidentDAL().DeleteAsync(inObjectId, cancellationToken)
                        .ConfigureAwait(false);
                // The converted delete response is returned as is. The value it carries depends on
                // the repository conversion and is not cleared here.
                toRet = response.Convert();

                if (!response.Success)
                {
                    return toRet;
                }
            
                //Save the dbChanges.
                var savedObject = await _dbService.SaveChangesAsync(cancellationToken).ConfigureAwait(false);

                // On a failed save the repository delete was staged but not persisted. Only the
                // response flags are changed here.
                if (!savedObject.Success)
                {
                    toRet.Success = false;
                    toRet.Message = savedObject.Message;
                    toRet.MessageDescription = savedObject.MessageDescription;
                }
            }
            else
            {
                // Thrown instead of returning a failed response, so callers of Delete must handle
                // both an exception and Success == false.
                throw new ArgumentException(
                    $"The provided id {inObjectId} does not exist in database",nameof(inObjectId));
            }
            
            return toRet;
        }
        
        /// <summary>
        /// Async Deletes the a DtoIncidents based on HashSet of provided Ids.
        /// </summary>
        /// <param name="inObjectIds">The ids of the DtoIncident objects that will be deleted.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>The DtoIncidentListResponse containing the DtoIncident, on success otherwise a message of failure.</returns>
        public async Task<DtoIncidentListResponse> DeleteRangeAsync([NotNull] HashSet<long> inObjectIds, CancellationToken cancellationToken = default)
        {
            // A null set is rejected before the empty check, and an empty set is rejected as an
            // argument error. Unlike single Delete, ids that do not exist are not checked here and
            // are left to the repository.
            inObjectIds.NullCheck();
            if (inObjectIds.Any() == false)
            {
                throw new ArgumentException("Ids should have been provided.", nameof(inObjectIds));
            }

            // The HashSet guarantees each id is passed once, so duplicates never reach the
            // repository.
            RepositoryResponseBase<IEnumerable<RepoIncident>> response = await _dbService.GetIncidentDAL().DeleteRangeAsync(inObjectIds, cancellationToken).ConfigureAwait(false);

            DtoIncidentListResponse toRet = response.Convert();

            if (!response.Success)
            {
                return toRet;
            }
            
            //Save the dbChanges.
            RepositoryResponseBase<int> savedObjects = await _dbService.SaveChangesAsync(cancellationToken).ConfigureAwait(false);

            // All deletions are saved in one SaveChangesAsync call, so one failure reports the
            // whole range as failed.
            if (!savedObjects.Success)
            {
                toRet.Success = false;
                toRet.Message = savedObjects.Message;
                toRet.MessageDescription = savedObjects.MessageDescription;
            }

            return toRet;
        }

        /// <summary>
        /// Gets the DtoIncident, that exists with the provided.
        /// </summary>
        /// <param name="inId">The id of the DtoIncident that are requested.</param>
        /// <returns>The DtoIncidentResponse containing the requested DtoIncident, on success otherwise a message of failure.</returns>
        public DtoIncidentResponse Get(long inId)
        {
            // Synchronous wrapper that blocks on GetAsync.
            return GetAsync(inId).GetAwaiter().GetResult();
        }
        
        /// <summary>
        /// Async Gets the DtoIncident, that exists with the provided.
        /// </summary>
        /// <param name="inId">The id of the DtoIncident that are requested.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>The DtoIncidentResponse containing the requested DtoIncident, on success otherwise a message of failure.</returns>
        public async Task<DtoIncidentResponse> GetAsync(long inId, CancellationToken cancellationToken = default)
        {
            var toRet = new DtoIncidentResponse();
            var response = await _dbService.GetIncidentDAL().GetAsync(inId, cancellationToken).ConfigureAwait(false);
            // A missing id is not checked here. Whatever the repository reports for it is passed
            // through the conversion.
            return response.Convert();
        }

        /// <summary>
        /// Gets the a list of DtoIncident in the system.
        /// Using the paging to select the given elements.
        /// </summary>
        /// <param name="inPaging">The paging definition for the requested DtoIncident. Optional.</param>
        /// <returns>The DtoIncidentListResponse containing the DtoIncident, on success otherwise a message of failure.</returns>
        public DtoIncidentListResponse GetList(DtoPaging? inPaging = null)
        {
            // Synchronous wrapper that blocks on GetListAsync.
            return GetListAsync(inPaging).GetAwaiter().GetResult();
        }
        
        /// <summary>
        /// Gets the a list of DtoIncident in the system. Async version
        /// Using the paging to select the given elements.
        /// </summary>
        /// <param name="inPaging">The paging definition for the requested DtoIncident. Optional.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>The DtoIncidentListResponse containing the DtoIncident, on success otherwise a message of failure.</returns>
        public async Task<DtoIncidentListResponse> GetListAsync(DtoPaging? inPaging = null,
            CancellationToken cancellationToken = default)
        {
            var toRet = new DtoIncidentListResponse();
            // inPaging may be null. The conversion is called on the nullable value, and the
            // repository decides what a missing paging definition means.
            var convertedPaging = inPaging.Convert();
            var response = await _dbService.GetIncidentDAL().GetListAsync(convertedPaging, cancellationToken).ConfigureAwait(false);
            return response.Convert();
        }

        /// <summary>
        /// Updates the DtoIncident that exists with the provided DtoIncidentId.
        /// </summary>
        /// <param name="inObject">The DtoIncident object that will be updated.</param>
        /// <returns>The DtoIncidentResponse containing the updated DtoIncident, on success otherwise a message of failure.</returns>
        /// <exception cref="ArgumentException">Thrown when the provided id does not exist in the database.</exception>
        public DtoIncidentResponse Update(DtoIncident inObject)
        {
            // Synchronous wrapper. The ArgumentException for an unknown id propagates unwrapped.
            return UpdateAsync(inObject).GetAwaiter().GetResult();
        }
        
        /// <summary>
        /// Updates the DtoIncident that exists with the provided DtoIncidentId.
        /// </summary>
        /// <param name="inObject">The DtoIncident object that will be updated.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>The DtoIncidentResponse containing the updated DtoIncident, on success otherwise a message of failure.</returns>
        /// <exception cref="ArgumentException">Thrown when the provided id does not exist in the database.</exception>
        public async Task<DtoIncidentResponse> UpdateAsync(DtoIncident inObject, CancellationToken cancellationToken = default)
        {
            var toRet = new DtoIncidentResponse();
            
            // A null inObject is looked up as id 0, so it normally ends in the ArgumentException
            // below instead of a NullReferenceException.
            if (await _dbService.GetIncidentDAL().ObjectExistAsync(inObject?.Id ?? 0, cancellationToken).ConfigureAwait(false))
            {
                // Converted only after the existence check, so a failed lookup never builds a
                // repository object.
                var dbObject = inObject.Convert();
                //Perform the Update.
                var response =
                    await _dbService.GetIncidentDAL().UpdateAsync(dbObject, cancellationToken).ConfigureAwait(false);
                toRet = response.Convert();
            
                if (!response.Success)
                {
                    return toRet;
                }
                
                //Save the changes.
                var saveChanges = await _dbService.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
                    
                // Update results are staged and only persisted here. A failed save overrides the
                // success of the repository update.
                if (!saveChanges.Success)
                {
                    toRet.Success = false;
                    toRet.Message = saveChanges.Message;
                    toRet.MessageDescription = saveChanges.MessageDescription;
                }
            }
            else
            {
                // The message uses the same id that was checked, which is 0 when inObject is null.
                throw new ArgumentException(
                    $"The provided id {inObject?.Id ?? 0} does not exist in database",nameof(inObject));
            }

            return toRet;
        }

        #endregion Public interface methods
    }
}
