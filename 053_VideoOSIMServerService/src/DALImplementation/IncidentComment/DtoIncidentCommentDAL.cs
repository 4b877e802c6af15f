namespace VideoOS.IM.Server.Service.DALImplementation.IncidentComment
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using Annotations;

    using Common;

    using VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentComment;
    using VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging;
    using VideoOS.IM.Common.Dto.DtoResponseObjectModels.IncidentComment;
    using VideoOS.IM.Common.Service.Interfaces.IncidentComment;
    using VideoOS.IM.Server.DataMapper.CustomMapperFramework;
    using VideoOS.IM.Server.Repository.Interfaces;
    using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentComment;
    using VideoOS.IM.Server.RepositoryModel.RepoRequestObjectModels.Paging;
    using VideoOS.Utilities.Validation;

    /// <summary>
    /// This class implements the interface for CRUD operations and has our business logic for CRUD.
    /// This class has all the async methods to implement business logic
    /// </summary>
    public sealed class DtoIncidentCommentDAL : DtoObjectBaseDAL, IDtoIncidentCommentDAL
    {   
        /// <summary>
        /// Initializes a new instance of the <see cref="T:VideoOS.IM.Server.Service.DALImplementation.IncidentComment.DtoIncidentCommentDAL" /> class.
        /// Initializes a new instance of the <see cref="DtoIncidentCommentDAL" /> class.
        /// </summary>
        /// <param name="inDbService">The in database service.</param>
        public DtoIncidentCommentDAL(IRepositoryDAL inDbService)
            : base(inDbService)
        {
        }

        /// <summary>
        /// Create operation for the type DtoIncidentComment.
        /// </summary>
        /// <param name="inObject">The in object.</param>
        /// <returns>
        /// Returns an ResponseModel
        /// </returns>
        public DtoIncidentCommentResponse Create(DtoIncidentComment inObject)
        {
           // Blocks the calling thread until CreateAsync finishes and rethrows its exception
           // directly rather than wrapped in an AggregateException. The awaits inside use
           // ConfigureAwait(false), so their continuations do not need the caller's context.
           return CreateAsync(inObject).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Create operation for the type DtoIncidentComment. This async method should be called from another async method of DtoIncidentCommentDAL class.
        /// </summary>
        /// <param name="inObject">The in object.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>
        /// Returns a ResponseModel
        /// </returns>
        public async Task<DtoIncidentCommentResponse> CreateAsync(DtoIncidentComment inObject, CancellationToken cancellationToken = default)
        {
            DtoIncidentCommentResponse toRet = new DtoIncidentCommentResponse();
            // The repository works on the storage model, so the incoming transfer object is
            // converted first. dbObject is kept because its Id is read back after the save.
            RepoIncidentComment dbObject = inObject.Convert();
            var response = await _dbService.GetIncidentCommentDAL().CreateAsync(dbObject, cancellationToken).ConfigureAwait(false);

            // The response built from the repository step replaces the empty one above, so
            // Success, messages and Value all start from the repository result.
            toRet = response.Convert();

            // Changes are saved only when the repository step reported success. On failure the
            // repository response is returned as converted, and this method saves nothing.
            if (response.Success)
            {
                var saveResult = await _dbService.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
                // A failed save overrides Success and both messages with the save result, but
                // Value keeps what the repository step produced.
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
                    // The row is reloaded from the database after the save, so the outgoing Id is
                    // the one the database stored. This happens only when the save succeeded and a
                    // Value exists.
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
        public DtoIncidentCommentResponse Delete(long inObjectId)
        {
            // Synchronous wrapper that blocks until DeleteAsync completes and rethrows its
            // exception unwrapped, including the ArgumentException for an unknown id.
            return DeleteAsync(inObjectId).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Deletes the object by id passed. This async method should be called from another async method of DtoIncidentCommentDAL class.
        /// </summary>
        /// <param name="inObjectId">The in object id.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>
        /// Returns a ResponseModel
        /// </returns>
        /// <exception cref="ArgumentException">The provided id {inObjectId} does not exist in database - inObjectId</exception>
        public async Task<DtoIncidentCommentResponse> DeleteAsync(long inObjectId, CancellationToken cancellationToken = default)
        {
            DtoIncidentCommentResponse toRet = new DtoIncidentCommentResponse();

            // The existence check runs before the delete, so an unknown id ends in an exception
            // rather than in a failure response.
            if (await _dbService.GetIncidentCommentDAL().ObjectExistAsync(inObjectId, cancellationToken).ConfigureAwait(false))
            {
                var response = await _dbService.GetIncidentCommentDAL().DeleteAsync(inObjectId, cancellationToken).ConfigureAwait(false);

                // From here on the result reflects the repository delete. The save below can still
                // turn it into a failure.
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
                // Thrown for any id that has no row, including zero and negative ids, and raised
                // before any change is made.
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
        public async Task<DtoIncidentEvidenceListResponse> DeleteRangeAsync([NotNull]HashSet<long> inObjectIds, CancellationToken cancellationToken = default)
        {
            // Null and empty sets are both rejected before the repository is called, so the
            // repository never receives an empty range.
            inObjectIds.NullCheck("");
            if (!inObjectIds.Any()) { throw new System.ArgumentException($"Ids should have been provided.", $"{nameof(inObjectIds)}"); }

            // The whole set goes to the repository in one call. Because the ids are in a HashSet,
            // a duplicate id is passed only once.
            var dbResponse = await _dbService.GetIncidentCommentDAL().DeleteRangeAsync(inObjectIds, cancellationToken).ConfigureAwait(false);

            DtoIncidentEvidenceListResponse toRet = dbResponse.Convert();

            // Saved only when the repository step succeeded. A failed range delete is returned
            // without saving.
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
        public DtoIncidentCommentResponse Get(long inId)
        {
            // Blocks until GetAsync completes. The result comes only from the converted repository
            // response.
            return GetAsync(inId).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Gets the object by id. This async method should be called from another async method of DtoIncidentCommentDAL class.
        /// </summary>
        /// <param name="inId">The in object id.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>
        /// Returns a ResponseModel
        /// </returns>
        public async Task<DtoIncidentCommentResponse> GetAsync(long inId, CancellationToken cancellationToken = default)
        {
            DtoIncidentCommentResponse toRet = new DtoIncidentCommentResponse();
            // No existence check is done here. An unknown id is reported through whatever response
            // the repository returns.
            var dbResponse = await _dbService.GetIncidentCommentDAL().GetAsync(inId, cancellationToken).ConfigureAwait(false);

            return dbResponse.Convert();
        }

        /// <summary>
        /// Gets the list of the objects. If paging is not passed, it returns all objects.
        /// </summary>
        /// <param name="inPaging">The in paging.</param>
        /// <returns>
        /// Returns a ResponseModel
        /// </returns>
        public DtoIncidentEvidenceListResponse GetList(DtoPaging inPaging = null)
        {
            // Blocks until GetListAsync completes. A null paging argument is passed on as it is.
            return GetListAsync(inPaging).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Gets the list of the objects. If paging is not passed, it returns all objects. This async method should be called from another async method of DtoIncidentCommentDAL class.
        /// </summary>
        /// <param name="inPaging">The in paging.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>
        /// Returns a ResponseModel
        /// </returns>
        public async Task<DtoIncidentEvidenceListResponse> GetListAsync(DtoPaging inPaging = null, CancellationToken cancellationToken = default)
        {
            DtoIncidentEvidenceListResponse toRet = new DtoIncidentEvidenceListResponse();
            // Paging is converted even when null, and the repository receives the converted value.
            // A null argument is documented to return all objects.
            RepositoryPaging repoPaging = inPaging.Convert();
            var dbResponse = await _dbService.GetIncidentCommentDAL().GetListAsync(repoPaging, cancellationToken).ConfigureAwait(false);

            return dbResponse.Convert();
        }

        /// <summary>
        /// Update operation for the type DtoIncidentComment.
        /// </summary>
        /// <param name="inObject">The in object id.</param>
        /// <returns>
        /// Returns a ResponseModel
        /// </returns>
        /// <exception cref="ArgumentException">The provided id {inObject.Id} does not exist in database - inObject</exception>
        public DtoIncidentCommentResponse Update(DtoIncidentComment inObject)
        {
            return UpdateAsync(inObject).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Update operation for the type DtoIncidentComment. This async method should be called from another async method of DtoIncidentCommentDAL class.
        /// </summary>
        /// <param name="inObject">The in object.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>
        /// Returns a ResponseModel
        /// </returns>
        /// <exception cref="ArgumentException">The provided id {inObject.Id} does not exist in database - inObject</exception>
        public async Task<DtoIncidentCommentResponse> UpdateAsync(DtoIncidentComment inObject, CancellationToken cancellationToken = default)
        {
            DtoIncidentCommentResponse toRet = new DtoIncidentCommentResponse();
            // A null object is checked as id 0. If no row has id 0, the exception below reports 0.
            if (await _dbService.GetIncidentCommentDAL().ObjectExistAsync(inObject?.Id ?? 0L, cancellationToken).ConfigureAwait(false))
            {
                // Conversion happens only after the existence check, so an unknown id never
                // reaches the repository update.
                RepoIncidentComment dbObject = inObject.Convert();
                var response = await _dbService.GetIncidentCommentDAL().UpdateAsync(dbObject, cancellationToken).ConfigureAwait(false);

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
                // Thrown before any change is made. The parameter name given is inObject, not its
                // Id.
                throw new System.ArgumentException($"The provided id {inObject?.Id ?? 0L} does not exist in database", $"{nameof(inObject)}");
            }

            return toRet;
        }
    }
}
