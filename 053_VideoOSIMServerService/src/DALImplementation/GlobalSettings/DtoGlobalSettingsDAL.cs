/*
 * Exposes global settings records to the service layer as DTOs by converting between DTO and
 * repository models around a repository taken from the shared database service. Every write
 * follows the same order: convert the DTO, stage the change through the global settings
 * repository, and only if that staging succeeds, commit with SaveChangesAsync. A failed commit is
 * folded into the returned response. Delete and Update first confirm that the id exists and throw
 * ArgumentException when it does not, while Get, GetList and DeleteRange pass straight through.
 * Each synchronous method blocks on its async twin without a cancellation token.
 */
namespace VideoOS.IM.Server.Service.DALImplementation.GlobalSettings
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using VideoOS.IM.Common.Dto.DtoModels.Implementations.GlobalSettings;
    using VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging;
    using VideoOS.IM.Common.Dto.DtoResponseObjectModels.GlobalSettings;
    using VideoOS.IM.Common.Service.Interfaces.GlobalSettings;
    using VideoOS.IM.Server.DataMapper.CustomMapperFramework;
    using VideoOS.IM.Server.Logger;
    using VideoOS.IM.Server.RepositoryModel.Model.Implementations.GlobalSettings;
    using VideoOS.IM.Server.RepositoryModel.RepoRequestObjectModels.Paging;
    using VideoOS.IM.Server.RepositoryModel.RepoResponseObjectModels.GlobalSettings;
    using VideoOS.IM.Server.RepositoryModel.ResponseObjectModels.Common;
    using VideoOS.IM.Server.Repository.Interfaces;
    using VideoOS.IM.Server.Repository.Interfaces.Common;

    using Annotations;
    using VideoOS.Utilities.Validation;

    #endregion

    /// <summary>
    /// Holds no state of its own; all database access goes through the _dbService field inherited
    /// from DtoObjectBaseDAL, which receives the IRepositoryDAL passed to the constructor.
    /// </summary>
    public sealed class DtoGlobalSettingsDAL : Common.DtoObjectBaseDAL, IDtoGlobalSettingsDAL
    {
        #region Constructors and Destructors

        public DtoGlobalSettingsDAL(

            [NotNull] IRepositoryDAL inDbService)

            : base(inDbService)
        {
        }

        #endregion

        public DtoGlobalSettingsResponse Create(

            [NotNull] DtoGlobalSettings inObject)
        {
            // Blocks on CreateAsync; GetAwaiter().GetResult() rethrows the original exception
            // instead of wrapping it in AggregateException, and this overload offers no way to
            // cancel.
            return CreateAsync(inObject).GetAwaiter().GetResult();
        }

        /// <inheritdoc />
        public async Task<DtoGlobalSettingsResponse> CreateAsync(

            [NotNull] DtoGlobalSettings inObject,
            CancellationToken cancellationToken = default)
        {
            var toRet = new DtoGlobalSettingsResponse();

            // The converted repository object is kept because after the commit it is refreshed
            // from the database and supplies the stored Id.
            var dbObject = inObject.Convert();

            var resRepo =
                await this._dbService.GetGlobalSettingsDAL().CreateAsync(dbObject, cancellationToken)
                    .ConfigureAwait(false);

            toRet = resRepo.Convert();

            // A failed staging step skips the commit, so the repository's failure, already
            // converted into toRet, is returned as is.
            if (resRepo.Success)
            {
                var resSave = await this._dbService.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
                if (resSave.Success == false)
                {
                    // A failed commit overrides only Success and the two message fields; Value
                    // keeps what the repository returned.
                    toRet.Success = false;
                    toRet.Message = resSave.Message;
                    toRet.MessageDescription = resSave.MessageDescription;
                }
                else
                {
                    if (toRet?.Value != null)
                    {
                        // Runs only after a successful commit and when the response has a value;
                        // for example, a record the database numbered 42 ends with toRet.Value.Id
                        // equal to 42.
                        await this._dbService.UpdateObjectPropertiesFromDbAsync(dbObject, cancellationToken)
                            .ConfigureAwait(false);
                        
                        //Entity might be updated by db engine, so we fetch the id|change tracking if any
                        toRet.Value.Id = dbObject.Id;
                    }
                }
            }

            return toRet;
        }

        public DtoGlobalSettingsResponse Delete(

            long inObjectId)
        {
            return DeleteAsync(inObjectId).GetAwaiter().GetResult();
        }

        /// <inheritdoc />
        public async Task<DtoGlobalSettingsResponse> DeleteAsync(

            long inObjectId,
            CancellationToken cancellationToken = default)
        {
            var toRet = new DtoGlobalSettingsResponse();

            // Existence is checked before deleting so that an unknown id throws instead of coming
            // back as a failed response.
            var exist = await this._dbService.GetGlobalSettingsDAL().ObjectExistAsync(inObjectId, cancellationToken)
                .ConfigureAwait(false);

            if (exist)
            {
                var resRepo = await this._dbService.GetGlobalSettingsDAL().DeleteAsync(inObjectId, cancellationToken)
                    .ConfigureAwait(false);

                toRet = resRepo.Convert();

                if (resRepo.Success)
                {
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
                // Raised outside the response model, so callers must catch it; the message embeds
                // the requested id.
                throw new ArgumentException($"The provided id {inObjectId} does not exist in database", nameof(inObjectId));
            }


            return toRet;
        }


        public async Task<DtoGlobalSettingsListResponse> DeleteRangeAsync(

            [NotNull] HashSet<long> inObjectIds,
            CancellationToken cancellationToken = default)
        {
            // Runs before Any(), which would throw ArgumentNullException on a null set.
            inObjectIds.NullCheck();

            // An empty set is rejected, and a HashSet cannot hold the same id twice; unlike
            // DeleteAsync, ids are not checked for existence, so unknown ids are left to the
            // repository's DeleteRangeAsync.
            if (inObjectIds.Any() == false)
            {
                throw new ArgumentException("Ids should have been provided.", nameof(inObjectIds));
            }

            var resRepo = await this._dbService.GetGlobalSettingsDAL().DeleteRangeAsync(inObjectIds, cancellationToken)
                .ConfigureAwait(false);

            // A list response is returned even though nothing is read; a commit failure is folded
            // into it the same way as for single deletes.
            var toRet = resRepo.Convert();

            if (resRepo.Success)
            {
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

        public DtoGlobalSettingsResponse Get(

            long inId)
        {
            return GetAsync(inId).GetAwaiter().GetResult();
        }

        /// <inheritdoc />
        public async Task<DtoGlobalSettingsResponse> GetAsync(

            long inId,
            CancellationToken cancellationToken = default)
        {
            // No existence check here: a missing id is reported however the repository's GetAsync
            // result reports it.
            var repoRes = await this._dbService.GetGlobalSettingsDAL().GetAsync(inId, cancellationToken)
                .ConfigureAwait(false);

            return repoRes.Convert();
        }

        public DtoGlobalSettingsListResponse GetList(

            DtoPaging inPaging = null)
        {
            return GetListAsync(inPaging).GetAwaiter().GetResult();
        }

        /// <inheritdoc />
        public async Task<DtoGlobalSettingsListResponse> GetListAsync(

            DtoPaging inPaging = null,
            CancellationToken cancellationToken = default)
        {
            // A null inPaging is passed to Convert as well; whatever paging model it yields
            // decides which page the repository returns.
            var paging = inPaging.Convert();

            var repoRes = await this._dbService.GetGlobalSettingsDAL().GetListAsync(paging, cancellationToken)
                .ConfigureAwait(false);

            return repoRes.Convert();
        }

        public DtoGlobalSettingsResponse Update(

            [NotNull] DtoGlobalSettings inObject)
        {
            return UpdateAsync(inObject).GetAwaiter().GetResult();
        }

        /// <inheritdoc />
        public async Task<DtoGlobalSettingsResponse> UpdateAsync(

            [NotNull] DtoGlobalSettings inObject,
            CancellationToken cancellationToken = default)
        {
            var toRet = new DtoGlobalSettingsResponse();

            // Existence is tested by the DTO's Id, with 0 used when inObject is null; an Id that
            // is not found ends in the ArgumentException below.
            var exist = await this._dbService.GetGlobalSettingsDAL().ObjectExistAsync(inObject?.Id ?? 0, cancellationToken)
                .ConfigureAwait(false);

            if (exist)
            {
                // Conversion happens only after the existence check, so an unknown id never
                // reaches the repository's UpdateAsync.
                var updatedObj = inObject.Convert();

                var resRepo = await this._dbService.GetGlobalSettingsDAL().UpdateAsync(updatedObj, cancellationToken)
                    .ConfigureAwait(false);

                toRet = resRepo.Convert();

                if (resRepo.Success)
                {
                    // Commit follows only a successful repository update; a failure that
                    // SaveChangesAsync reports is copied into the response, not thrown.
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
                throw new ArgumentException($"The provided id {inObject?.Id??0} does not exist in database", nameof(inObject));
            }

            return toRet;
        }
    }
}
