namespace VideoOS.IM.Server.Repository.Interfaces.Common
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using RepositoryModel.RepoRequestObjectModels.Paging;
    using RepositoryModel.ResponseObjectModels.Common;

    /// <summary>
    ///     Common interface for all DALs.
    /// </summary>
    public interface IRepositoryObjectBaseDAL<TIdType, TRepo>
    {
        /// <summary>
        ///     Check if object exist in database by input id.
        /// </summary>
        /// <param name="inId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<bool> ObjectExistAsync(TIdType inId, CancellationToken cancellationToken);

        /// <summary>
        ///     Read repo object from db by object id.
        /// </summary>
        /// <param name="inId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<RepositoryResponseBase<TRepo>> GetAsync(TIdType inId, CancellationToken cancellationToken);

        /// <summary>
        ///     Get repo object list from db by list of ids and support paging.
        /// </summary>
        /// <param name="inRepoPaging"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<RepositoryResponseBase<IEnumerable<TRepo>>> GetListAsync(RepositoryPaging inRepoPaging,
            CancellationToken cancellationToken);

        /// <summary>
        ///     Update repo object in db. Will throw exception if object does not exist.
        /// </summary>
        /// <param name="inObject"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<RepositoryResponseBase<TRepo>> UpdateAsync(TRepo inObject, CancellationToken cancellationToken);

        /// <summary>
        ///     Create repo object in db.
        /// </summary>
        /// <param name="inObject"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<RepositoryResponseBase<TRepo>> CreateAsync(TRepo inObject, CancellationToken cancellationToken);

        /// <summary>
        ///     Delete repo object in db. Will throw exception if object does not exist.
        /// </summary>
        /// <param name="inObject"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<RepositoryResponseBase<TRepo>> DeleteAsync(TRepo inObject, CancellationToken cancellationToken);

        /// <summary>
        ///     Delete repo object in db by object id. Will throw exception if object does not exist.
        /// </summary>
        /// <param name="inId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<RepositoryResponseBase<TRepo>> DeleteAsync(TIdType inId, CancellationToken cancellationToken);

        /// <summary>
        ///     Delete list of repo objects in db by object id.
        /// </summary>
        /// <param name="inIds"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<RepositoryResponseBase<IEnumerable<TRepo>>> DeleteRangeAsync(HashSet<TIdType> inIds,
            CancellationToken cancellationToken);
    }
}
