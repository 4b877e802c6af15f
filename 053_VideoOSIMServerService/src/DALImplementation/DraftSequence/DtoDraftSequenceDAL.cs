/*
 * Adapts the draft sequence repository to the DTO layer. Each operation converts its input to the
 * repository model, calls the draft sequence DAL from _dbService, and converts the result back.
 * Create, Update, Delete and DeleteRange commit with SaveChangesAsync only when the repository
 * step succeeded. When the commit fails, its failure is copied into the response. The synchronous
 * methods block on their async counterparts, and Update and Delete throw ArgumentException for an
 * id that is not in the database.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using VideoOS.IM.Common.Service.Interfaces.DraftSequence;
using VideoOS.IM.Common.Dto.DtoModels.Implementations.DraftSequence;
using VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging;
using VideoOS.IM.Common.Dto.DtoResponseObjectModels.DraftSequence;
using VideoOS.IM.Common.Service.Properties;
using VideoOS.IM.Server.DataMapper.CustomMapperFramework;
using VideoOS.IM.Server.Repository.Interfaces;
using VideoOS.IM.Server.RepositoryModel.ResponseObjectModels.Common;
using VideoOS.IM.Server.Service.DALImplementation.Common;
using RepoDraftSequence = VideoOS.IM.Server.RepositoryModel.Model.Implementations.DraftSequence.RepoDraftSequence;
using DtoDraftSequence = VideoOS.IM.Common.Dto.DtoModels.Implementations.DraftSequence.DtoDraftSequence;
using VideoOS.Utilities.Validation;

namespace VideoOS.IM.Server.Service.DALImplementation.DraftSequence
{
    /// <inheritdoc cref="IDtoDraftSequenceDAL"/>
    public sealed class DtoDraftSequenceDAL : DtoObjectBaseDAL, IDtoDraftSequenceDAL
    {
        /// <summary>
        /// Hands the repository service to the base class; every method here reaches the database
        /// through the base's _dbService.
        /// </summary>
        public DtoDraftSequenceDAL(IRepositoryDAL inDbService)
            : base(inDbService)
        {
        }

        public DtoDraftSequenceResponse Create(DtoDraftSequence inObject)
        {
            // Blocks the caller until CreateAsync completes; the same pattern is used by every
            // synchronous method in this class.
            return CreateAsync(inObject, default).GetAwaiter().GetResult();
        }

        public async Task<DtoDraftSequenceResponse> CreateAsync(DtoDraftSequence inObject, CancellationToken cancellationToken = default)
        {
            var toRet = new DtoDraftSequenceResponse();
            // Kept in a variable because this same repository object is refreshed after the save
            // to read its database-assigned Id.
            var dbObject = inObject.Convert();

            var dbCreatedResult = await _dbService.GetDraftSequenceDAL().CreateAsync(dbObject, cancellationToken).ConfigureAwait(false);
            // The response first reflects only the repository step; the later steps can only
            // downgrade it or fill in the Id.
            toRet = dbCreatedResult.Convert();

            // Commits only a successful add, so a rejected object is never saved.
            if (dbCreatedResult.Success)
            {
                var dbSaveResult = await _dbService.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
                if (!dbSaveResult.Success)
                {
                    // The add reported success but the commit failed, so the response is marked
                    // failed with the save's messages.
                    toRet.Success = false;
                    toRet.Message = dbSaveResult.Message;
                    toRet.MessageDescription = dbSaveResult.MessageDescription;
                }
                else if (toRet?.Value != null)
                {
                    // Reloads the saved object so its key is known; for example, if the database
                    // assigns 42, the returned Value.Id becomes 42.
                    await _dbService.UpdateObjectPropertiesFromDbAsync(dbObject, cancellationToken).ConfigureAwait(false);
                    toRet.Value.Id = dbObject.Id;
                }
            }

            return toRet;
        }

        public DtoDraftSequenceResponse Delete(long inObjectId)
        {
            return DeleteAsync(inObjectId, default).GetAwaiter().GetResult();
        }

        public async Task<DtoDraftSequenceResponse> DeleteAsync(long inObjectId, CancellationToken cancellationToken = default)
        {
            var toRet = new DtoDraftSequenceResponse();

            // A missing id throws rather than returning a failed response, so callers must handle
            // the exception.
            if (await _dbService.GetDraftSequenceDAL().ObjectExistAsync(inObjectId, cancellationToken).ConfigureAwait(false))
            {
                var dbDeletedResult = await _dbService.GetDraftSequenceDAL().DeleteAsync(inObjectId, cancellationToken).ConfigureAwait(false);
                toRet = dbDeletedResult.Convert();

                if (dbDeletedResult.Success)
                {
                    // Runs only after a successful delete, matching the commit rule in
                    // CreateAsync.
                    var dbSaveResult = await _dbService.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
                    if (!dbSaveResult.Success)
                    {
                        toRet.Success = false;
                        toRet.Message = dbSaveResult.Message;
                        toRet.MessageDescription = dbSaveResult.MessageDescription;
                    }
                }
            }
            else
            {
                throw new System.ArgumentException($"The provided id {inObjectId} does not exist in database", nameof(inObjectId));
            }

            return toRet;
        }

        public async Task<DtoDraftSequenceListResponse> DeleteRangeAsync([NotNull] HashSet<long> inObjectIds, CancellationToken cancellationToken = default)
        {
            inObjectIds.NullCheck();

            // An empty set is rejected before any repository call; the HashSet type already rules
            // out duplicate ids.
            if (!inObjectIds.Any())
            {
                throw new System.ArgumentException("Ids should have been provided.", nameof(inObjectIds));
            }

            // Unlike DeleteAsync, there is no per-id existence check here; how unknown ids are
            // treated depends on the repository DAL's result.
            var dbResult = await _dbService.GetDraftSequenceDAL().DeleteRangeAsync(inObjectIds, cancellationToken).ConfigureAwait(false);
            var toRet = dbResult.Convert();

            if (dbResult.Success)
            {
                var dbSaveResult = await _dbService.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
                if (!dbSaveResult.Success)
                {
                    toRet.Success = false;
                    toRet.Message = dbSaveResult.Message;
                    toRet.MessageDescription = dbSaveResult.MessageDescription;
                }
            }

            return toRet;
        }

        public DtoDraftSequenceResponse Get(long inId)
        {
            return GetAsync(inId, default).GetAwaiter().GetResult();
        }

        public async Task<DtoDraftSequenceResponse> GetAsync(long inId, CancellationToken cancellationToken = default)
        {
            var toRet = new DtoDraftSequenceResponse();

            // Read-only, so there is no existence check and no save; the converted repository
            // result is returned as is.
            var dbObject = await _dbService.GetDraftSequenceDAL().GetAsync(inId, cancellationToken).ConfigureAwait(false);
            toRet = dbObject.Convert();

            return toRet;
        }

        public DtoDraftSequenceListResponse GetList(DtoPaging inPaging = null)
        {
            return GetListAsync(inPaging, default).GetAwaiter().GetResult();
        }

        public async Task<DtoDraftSequenceListResponse> GetListAsync(DtoPaging inPaging = null, CancellationToken cancellationToken = default)
        {
            var toRet = new DtoDraftSequenceListResponse();

            // The default null paging is passed to Convert unchanged, and its result selects the
            // page the repository returns.
            var repoPaging = inPaging.Convert();
            var dbListObjects = await _dbService.GetDraftSequenceDAL().GetListAsync(repoPaging, cancellationToken).ConfigureAwait(false);
            toRet = dbListObjects.Convert();

            return toRet;
        }

        public DtoDraftSequenceResponse Update(DtoDraftSequence inObject)
        {
            return UpdateAsync(inObject, default).GetAwaiter().GetResult();
        }

        public async Task<DtoDraftSequenceResponse> UpdateAsync(DtoDraftSequence inObject, CancellationToken cancellationToken = default)
        {
            var toRet = new DtoDraftSequenceResponse();

            // A null inObject is looked up as id 0 instead of failing here, and the exception
            // message then reports 0.
            if (await _dbService.GetDraftSequenceDAL().ObjectExistAsync(inObject?.Id ?? default, cancellationToken).ConfigureAwait(false))
            {
                // The DTO is converted only after its id is confirmed to exist.
                var dbObject = inObject.Convert();
                var dbUpdated = await _dbService.GetDraftSequenceDAL().UpdateAsync(dbObject, cancellationToken).ConfigureAwait(false);
                toRet = dbUpdated.Convert();

                if (dbUpdated.Success)
                {
                    // Commits only a successful update; a failed commit overrides the success flag
                    // and messages below.
                    var dbSaveResult = await _dbService.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
                    if (!dbSaveResult.Success)
                    {
                        toRet.Success = false;
                        toRet.Message = dbSaveResult.Message;
                        toRet.MessageDescription = dbSaveResult.MessageDescription;
                    }
                }
            }
            else
            {
                throw new System.ArgumentException($"The provided id {inObject?.Id ?? default} does not exist in database", nameof(inObject));
            }

            // Reached only for an existing id; the response carries either the update's outcome or
            // the save failure.
            return toRet;
        }
    }
}
