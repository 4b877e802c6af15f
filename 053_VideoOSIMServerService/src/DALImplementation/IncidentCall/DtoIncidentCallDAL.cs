/*
 * Adapts incident call records between the DTO layer and the repository layer, reaching the
 * incident call repository through the inherited database service on every call. Create, Update,
 * Delete and DeleteRange stage a change through that repository and then call SaveChangesAsync on
 * the same service. The commit happens only when staging reported success, and a failed commit
 * becomes an unsuccessful response rather than an exception. Delete and Update throw
 * ArgumentException for ids the repository says do not exist. The non-async methods wait
 * synchronously on the async ones, passing the default cancellation token.
 */
namespace VideoOS.IM.Server.Service.DALImplementation.IncidentCall
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentCall;
    using VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging;
    using VideoOS.IM.Common.Dto.DtoResponseObjectModels.IncidentCall;
    using VideoOS.IM.Common.Service.Interfaces.IncidentCall;
    using VideoOS.IM.Server.DataMapper.CustomMapperFramework;
    using VideoOS.IM.Server.Logger;
    using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentCall;
    using VideoOS.IM.Server.RepositoryModel.RepoRequestObjectModels.Paging;
    using VideoOS.IM.Server.RepositoryModel.RepoResponseObjectModels.IncidentCall;
    using VideoOS.IM.Server.RepositoryModel.ResponseObjectModels.Common;
    using VideoOS.IM.Server.Repository.Interfaces;
    using VideoOS.IM.Server.Repository.Interfaces.Common;

    using Annotations;
    using VideoOS.Utilities.Validation;

    #endregion

    /// <summary>
    /// Keeps no fields of its own; every method reaches storage through _dbService from
    /// DtoObjectBaseDAL, supplied by the constructor.
    /// </summary>
    public sealed class DtoIncidentCallDAL : Common.DtoObjectBaseDAL, IDtoIncidentCallDAL
    {
        #region Constructors and Destructors

        public DtoIncidentCallDAL(

            [NotNull] IRepositoryDAL inDbService)

            : base(inDbService)
        {
        }

        #endregion

        public DtoIncidentCallResponse Create(

            [NotNull] DtoIncidentCall inObject)
        {
            // Synchronous wrapper: the calling thread waits for CreateAsync to finish, and any
            // exception surfaces unwrapped.
            return CreateAsync(inObject).GetAwaiter().GetResult();
        }

        /// <inheritdoc />
        public async Task<DtoIncidentCallResponse> CreateAsync(

            [NotNull] DtoIncidentCall inObject,
            CancellationToken cancellationToken = default)
        {
            var toRet = new DtoIncidentCallResponse();

            // dbObject must stay the same instance passed to the repository, since
            // UpdateObjectPropertiesFromDbAsync later reloads it to read the stored Id.
            var dbObject = inObject.Convert();

            var resRepo =
                await this._dbService.GetIncidentCallDAL().CreateAsync(dbObject, cancellationToken)
                    .ConfigureAwait(false);

            toRet = resRepo.Convert();

            // Nothing is saved when staging fails; the converted repository result already holds
            // that failure.
            if (resRepo.Success)
            {
                var resSave = await this._dbService.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
                if (resSave.Success == false)
                {
                    // Success is forced to false and the commit's messages replace the
                    // repository's, but Value is not cleared.
                    toRet.Success = false;
                    toRet.Message = resSave.Message;
                    toRet.MessageDescription = resSave.MessageDescription;
                }
                else
                {
                    // Guarded so the id copy only happens when the conversion produced a value;
                    // for example, a record the database numbered 7 comes back with Value.Id set
                    // to 7.
                    if (toRet?.Value != null)
                    {
                        await this._dbService.UpdateObjectPropertiesFromDbAsync(dbObject, cancellationToken)
                            .ConfigureAwait(false);
                        
                        //Entity might be updated by db engine, so we fetch the id|change tracking if any
                        toRet.Value.Id = dbObject.Id;
                    }
                }
            }

            return toRet;
        }

        public DtoIncidentCallResponse Delete(

            long inObjectId)
        {
            return DeleteAsync(inObjectId).GetAwaiter().GetResult();
        }

        /// <inheritdoc />
        public async Task<DtoIncidentCallResponse> DeleteAsync(

            long inObjectId,
            CancellationToken cancellationToken = default)
        {
            var toRet = new DtoIncidentCallResponse();

            // Looking the id up before deletion turns an unknown id into an exception rather than
            // a failed response.
            var exist = await this._dbService.GetIncidentCallDAL().ObjectExistAsync(inObjectId, cancellationToken)
                .ConfigureAwait(false);

            if (exist)
            {
                var resRepo = await this._dbService.GetIncidentCallDAL().DeleteAsync(inObjectId, cancellationToken)
                    .ConfigureAwait(false);

                toRet = resRepo.Convert();

                if (resRepo.Success)
                {
                    // The commit follows only a successful repository delete, and its own failure
                    // is merged into toRet below.
                    var resSave = await this._dbService.SaveChangesAsync(cancellationToken).ConfigureAwait(false);

                    if (resSave.Success == false)
                    {
                        toRet.Success = false;
                        toRet.Message = resSave.Message;
                        toRet.MessageDescription = resSave.MessageDescription;
                    }
                }
            }
            else
            {
                // Callers get this exception instead of a DtoIncidentCallResponse when the id is
                // absent.
                throw new ArgumentException($"The provided id {inObjectId} does not exist in database", nameof(inObjectId));
            }


            return toRet;
        }


        public async Task<DtoIncidentCallListResponse> DeleteRangeAsync(

            [NotNull] HashSet<long> inObjectIds,
            CancellationToken cancellationToken = default)
        {
            // Validated first because the Any() call below would throw ArgumentNullException on
            // null.
            inObjectIds.NullCheck();

            // Zero ids is an error; no per-id existence check follows, so ids that are not present
            // are handled by the repository's DeleteRangeAsync.
            if (inObjectIds.Any() == false)
            {
                throw new ArgumentException("Ids should have been provided.", nameof(inObjectIds));
            }

            var resRepo = await this._dbService.GetIncidentCallDAL().DeleteRangeAsync(inObjectIds, cancellationToken)
                .ConfigureAwait(false);

            var toRet = resRepo.Convert();

            if (resRepo.Success)
            {
                // A single SaveChangesAsync call follows the whole range delete, and only when the
                // repository reported success.
                var resSave = await this._dbService.SaveChangesAsync(cancellationToken).ConfigureAwait(false);

                if (resSave.Success == false)
                {
                    toRet.Success = false;
                    toRet.Message = resSave.Message;
                    toRet.MessageDescription = resSave.MessageDescription;
                }
            }

            return toRet;
        }

        public DtoIncidentCallResponse Get(

            long inId)
        {
            return GetAsync(inId).GetAwaiter().GetResult();
        }

        /// <inheritdoc />
        public async Task<DtoIncidentCallResponse> GetAsync(

            long inId,
            CancellationToken cancellationToken = default)
        {
            // Unlike Delete and Update, there is no existence check; the repository result for a
            // missing id is converted and returned as is.
            var repoRes = await this._dbService.GetIncidentCallDAL().GetAsync(inId, cancellationToken)
                .ConfigureAwait(false);

            return repoRes.Convert();
        }

        public DtoIncidentCallListResponse GetList(

            DtoPaging inPaging = null)
        {
            return GetListAsync(inPaging).GetAwaiter().GetResult();
        }

        /// <inheritdoc />
        public async Task<DtoIncidentCallListResponse> GetListAsync(

            DtoPaging inPaging = null,
            CancellationToken cancellationToken = default)
        {
            // Paging defaults to null and is converted even then; the converted model, not this
            // method, decides which page is read.
            var paging = inPaging.Convert();

            var repoRes = await this._dbService.GetIncidentCallDAL().GetListAsync(paging, cancellationToken)
                .ConfigureAwait(false);

            return repoRes.Convert();
        }

        public DtoIncidentCallResponse Update(

            [NotNull] DtoIncidentCall inObject)
        {
            return UpdateAsync(inObject).GetAwaiter().GetResult();
        }

        /// <inheritdoc />
        public async Task<DtoIncidentCallResponse> UpdateAsync(

            [NotNull] DtoIncidentCall inObject,
            CancellationToken cancellationToken = default)
        {
            var toRet = new DtoIncidentCallResponse();

            // Existence is tested by the DTO's Id, with 0 used when inObject is null.
            var exist = await this._dbService.GetIncidentCallDAL().ObjectExistAsync(inObject?.Id ?? 0, cancellationToken)
                .ConfigureAwait(false);

            if (exist)
            {
                var updatedObj = inObject.Convert();

                // Reached only for an existing id; the repository stages the converted object, and
                // the save below persists it.
                var resRepo = await this._dbService.GetIncidentCallDAL().UpdateAsync(updatedObj, cancellationToken)
                    .ConfigureAwait(false);

                toRet = resRepo.Convert();

                if (resRepo.Success)
                {
                    var resSave = await this._dbService.SaveChangesAsync(cancellationToken).ConfigureAwait(false);

                    // A commit failure that SaveChangesAsync reports is copied into the response
                    // rather than thrown.
                    if (resSave.Success == false)
                    {
                        toRet.Success = false;
                        toRet.Message = resSave.Message;
                        toRet.MessageDescription = resSave.MessageDescription;
                    }
                }
            }
            else
            {
                throw new ArgumentException($"The provided id {inObject?.Id??0} does not exist in database", nameof(inObject));
            }

            return toRet;
        }
    }
}
