namespace VideoOS.IM.Server.Service.DALImplementation.IncidentSequence
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using Annotations;

    using Common;

    using VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentSequence;
    using VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging;
    using VideoOS.IM.Common.Dto.DtoResponseObjectModels.IncidentSequence;
    using VideoOS.IM.Common.Service.Interfaces.IncidentSequence;
    using VideoOS.IM.Server.DataMapper.CustomMapperFramework;
    using VideoOS.IM.Server.Repository.Interfaces;
    using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentSequence;
    using VideoOS.IM.Server.RepositoryModel.RepoRequestObjectModels.Paging;
    using VideoOS.Utilities.Validation;

    /// <summary>
    /// This class implements the interface for CRUD operations and has our business logic for CRUD.
    /// This class has all the async methods to implement business logic
    /// </summary>
    public sealed class DtoIncidentSequenceDAL : DtoObjectBaseDAL, IDtoIncidentSequenceDAL
    {   
        /// <summary>
        /// Initializes a new instance of the <see cref="T:VideoOS.IM.Server.Service.DALImplementation.IncidentSequence.DtoIncidentSequenceDAL" /> class.
        /// Initializes a new instance of the <see cref="DtoIncidentSequenceDAL" /> class.
        /// </summary>
        /// <param name="inDbService">The in database service.</param>
        public DtoIncidentSequenceDAL(IRepositoryDAL inDbService)
            : base(inDbService)
        {
        }

        /// <summary>
        /// Create operation for the type DtoIncidentSequence.
        /// </summary>
        /// <param name="inObject">The in object.</param>
        /// <returns>
        /// Returns an ResponseModel
        /// </returns>
        public DtoIncidentSequenceResponse Create(DtoIncidentSequence inObject)
        {
           // Blocks the calling thread until CreateAsync completes and rethrows its exception
           // unwrapped, including the one for an invalid sequence.
           return CreateAsync(inObject).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Create operation for the type DtoIncidentSequence. This async method should be called from another async method of DtoIncidentSequenceDAL class.
        /// </summary>
        /// <param name="inObject">The in object.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>
        /// Returns a ResponseModel
        /// </returns>
        public async Task<DtoIncidentSequenceResponse> CreateAsync(DtoIncidentSequence inObject, CancellationToken cancellationToken = default)
        {
            // IsValid is read before anything else, so a sequence without valid start and end
            // times never reaches the repository. A null inObject throws here when IsValid is
            // read.
            if (!inObject.IsValid)
            {
                // The message names the start and end times; this is the only validation the shown
                // code applies to a sequence.
                throw new System.ArgumentNullException("Sequence start and/or end time cannot be null");
            }

            DtoIncidentSequenceResponse toRet = new DtoIncidentSequenceResponse();
            // dbObject is kept after the call because its Id is reloaded from the database once
            // the save succeeds.
            RepoIncidentSequence dbObject = inObject.Convert();
            var response = await _dbService.GetIncidentSequenceDAL().CreateAsync(dbObject, cancellationToken).ConfigureAwait(false);

            // The repository response replaces the empty one, so Success, messages and Value start
            // from the repository step.
            toRet = response.Convert();

            // The save runs only after a successful repository create. A failed create is returned
            // without saving.
            if (response.Success)
            {
                var saveResult = await _dbService.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
                // A failed save overrides Success and both messages, while Value keeps what the
                // repository produced.
                if (!saveResult.Success)
                {
                    toRet.Success = false;
                    toRet.Message = saveResult.Message;
                    toRet.MessageDescription = saveResult.MessageDescription;
                }
                else if(toRet?.Value != null)
                {
                    // Update the Id in the outgoing object
                    await _dbService.UpdateObjectPropertiesFromDbAsync(dbObject, cancellationToken).ConfigureAwait(false);
                    // The Id is copied from the reloaded storage object, so callers get the key
                    // the database assigned. This is skipped when Value is null.
                    toRet.Value.Id = dbObject.Id;
                }
            }

            return toRet;
        }

        /// <summary>
        /// Deletes the object by id passed.
        /// </summary>
        /// <param name="inObjectId">The in object id.</param>
        /// <returns>
        /// Returns a ResponseModel
        /// </returns>
        /// <exception cref="ArgumentException">The provided id {inObjectId} does not exist in database - inObjectId</exception>
        public DtoIncidentSequenceResponse Delete(long inObjectId)
        {
            // Blocks until DeleteAsync completes. The ArgumentException for an unknown id reaches
            // the caller unwrapped.
            return DeleteAsync(inObjectId).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Deletes the object by id passed. This async method should be called from another async method of DtoIncidentSequenceDAL class.
        /// </summary>
        /// <param name="inObjectId">The in object id.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>
        /// Returns a ResponseModel
        /// </returns>
        /// <exception cref="ArgumentException">The provided id {inObjectId} does not exist in database - inObjectId</exception>
        public async Task<DtoIncidentSequenceResponse> DeleteAsync(long inObjectId, CancellationToken cancellationToken = default)
        {
            DtoIncidentSequenceResponse toRet = new DtoIncidentSequenceResponse();

            // The existence check comes first, so an unknown id ends in an exception instead of a
            // failure response.
            if (await _dbService.GetIncidentSequenceDAL().ObjectExistAsync(inObjectId, cancellationToken).ConfigureAwait(false))
            {
                var response = await _dbService.GetIncidentSequenceDAL().DeleteAsync(inObjectId, cancellationToken).ConfigureAwait(false);

                toRet = response.Convert();

                if (response.Success)
                {
                    // The delete reaches the database only through this save. If the save fails,
                    // the response carries its messages with Success false.
                    var saveResult = await _dbService.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
                    if (!saveResult.Success)
                    {
                        toRet.Success = false;
                        toRet.Message = saveResult.Message;
                        toRet.MessageDescription = saveResult.MessageDescription;
                    }
                }
            }
            else
            {
                // Thrown for any id without a row, including zero and negative ids, before
                // anything is changed.
                throw new System.ArgumentException($"The provided id {inObjectId} does not exist in database", $"{nameof(inObjectId)}");
            }

            return toRet;
        }

        /// <summary>
        /// Deletes multiple objects whose ids are passed.
        /// </summary>
        /// <param name="inObjectIds">The in object ids.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        /// Returns an response with deleted objects
        /// </returns>
        /// <exception cref="ArgumentNullException">inObject - The input object cannot be null</exception>
        /// <exception cref="ArgumentException">Ids should have been provided - inObjectIds</exception>
        public async Task<DtoIncidentSequenceListResponse> DeleteRangeAsync([NotNull]HashSet<long> inObjectIds, CancellationToken cancellationToken = default)
        {
            // Null and empty sets are both rejected here, so the repository is never asked to
            // delete an empty range.
            inObjectIds.NullCheck("");
            if (!inObjectIds.Any()) { throw new System.ArgumentException($"Ids should have been provided.", $"{nameof(inObjectIds)}"); }

            // All ids go to the repository in one call. The HashSet means each id appears at most
            // once.
            var dbResponse = await _dbService.GetIncidentSequenceDAL().DeleteRangeAsync(inObjectIds, cancellationToken).ConfigureAwait(false);

            DtoIncidentSequenceListResponse toRet = dbResponse.Convert();

            // Saved only when the repository reported success for the whole range.
            if (dbResponse.Success)
            {
                var saveResult = await _dbService.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
                if (!saveResult.Success)
                {
                    toRet.Success = false;
                    toRet.Message = saveResult.Message;
                    toRet.MessageDescription = saveResult.MessageDescription;
                }
            }

            return toRet;
        }

        /// <summary>
        /// Gets the object by id.
        /// </summary>
        /// <param name="inId">The in object id.</param>
        /// <returns>
        /// Returns a ResponseModel
        /// </returns>
        public DtoIncidentSequenceResponse Get(long inId)
        {
            // Blocks until GetAsync completes and returns the converted repository response as it
            // stands.
            return GetAsync(inId).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Gets the object by id. This async method should be called from another async method of DtoIncidentSequenceDAL class.
        /// </summary>
        /// <param name="inId">The in object id.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>
        /// Returns a ResponseModel
        /// </returns>
        public async Task<DtoIncidentSequenceResponse> GetAsync(long inId, CancellationToken cancellationToken = default)
        {
            DtoIncidentSequenceResponse toRet = new DtoIncidentSequenceResponse();
            // No existence check is done. A missing id is reported only through the repository
            // response.
            var dbResponse = await _dbService.GetIncidentSequenceDAL().GetAsync(inId, cancellationToken).ConfigureAwait(false);

            return dbResponse.Convert();
        }

        /// <summary>
        /// Gets the list of the objects. If paging is not passed, it returns all objects.
        /// </summary>
        /// <param name="inPaging">The in paging.</param>
        /// <returns>
        /// Returns a ResponseModel
        /// </returns>
        public DtoIncidentSequenceListResponse GetList(DtoPaging inPaging = null)
        {
            // Blocks until GetListAsync completes. Null paging is documented to return all
            // sequences.
            return GetListAsync(inPaging).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Gets the list of the objects. If paging is not passed, it returns all objects. This async method should be called from another async method of DtoIncidentSequenceDAL class.
        /// </summary>
        /// <param name="inPaging">The in paging.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>
        /// Returns a ResponseModel
        /// </returns>
        public async Task<DtoIncidentSequenceListResponse> GetListAsync(DtoPaging inPaging = null, CancellationToken cancellationToken = default)
        {
            DtoIncidentSequenceListResponse toRet = new DtoIncidentSequenceListResponse();
            // Paging is converted even when null, and the converted value decides whether the
            // repository pages.
            RepositoryPaging repoPaging = inPaging.Convert();
            var dbResponse = await _dbService.GetIncidentSequenceDAL().GetListAsync(repoPaging, cancellationToken).ConfigureAwait(false);

            return dbResponse.Convert();
        }

        /// <summary>
        /// Update operation for the type DtoIncidentSequence.
        /// </summary>
        /// <param name="inObject">The in object id.</param>
        /// <returns>
        /// Returns a ResponseModel
        /// </returns>
        /// <exception cref="ArgumentException">The provided id {inObject.Id} does not exist in database - inObject</exception>
        public DtoIncidentSequenceResponse Update(DtoIncidentSequence inObject)
        {
            return UpdateAsync(inObject).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Update operation for the type DtoIncidentSequence. This async method should be called from another async method of DtoIncidentSequenceDAL class.
        /// </summary>
        /// <param name="inObject">The in object.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>
        /// Returns a ResponseModel
        /// </returns>
        /// <exception cref="ArgumentException">The provided id {inObject.Id} does not exist in database - inObject</exception>
        public async Task<DtoIncidentSequenceResponse> UpdateAsync(DtoIncidentSequence inObject, CancellationToken cancellationToken = default)
        {
            DtoIncidentSequenceResponse toRet = new DtoIncidentSequenceResponse();
            // A null object is checked as id 0. Unlike CreateAsync, no IsValid check is made
            // before updating.
            if (await _dbService.GetIncidentSequenceDAL().ObjectExistAsync(inObject?.Id ?? 0L, cancellationToken).ConfigureAwait(false))
            {
                // Conversion happens only after the id is known to exist, so an unknown id never
                // reaches the repository update.
                RepoIncidentSequence dbObject = inObject.Convert();
                var response = await _dbService.GetIncidentSequenceDAL().UpdateAsync(dbObject, cancellationToken).ConfigureAwait(false);

                toRet = response.Convert();

                if (response.Success)
                {
                    // The update reaches the database only through this save. If the save fails,
                    // Success becomes false and the save messages replace the repository's.
                    var saveResult = await _dbService.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
                    if (!saveResult.Success)
                    {
                        toRet.Success = false;
                        toRet.Message = saveResult.Message;
                        toRet.MessageDescription = saveResult.MessageDescription;
                    }
                }
            }
            else
            {
                // Thrown before any change is made. A null object is reported with id 0 and the
                // parameter name inObject.
                throw new System.ArgumentException($"The provided id {inObject?.Id ?? 0L} does not exist in database", $"{nameof(inObject)}");
            }

            return toRet;
        }
    }
}
