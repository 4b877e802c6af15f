namespace VideoOS.IM.Server.Repository.Interfaces
{
    using System.Threading;
    using System.Threading.Tasks;

    using DraftSequence;
    using DynamicalDataTypesAndOptions;
    using GlobalSettings;
    using Incident;
    using IncidentActivityLog;
    using IncidentCall;
    using IncidentComment;
    using IncidentSequence;

    using RepositoryModel.Model.Abstractions.Common;
    using RepositoryModel.ResponseObjectModels.Common;

    /// <summary>
    ///     Interface for Repository Database Access Layer.
    /// </summary>
    public interface IRepositoryDAL
    {
        /// <summary>
        ///     Get Incident DAL.
        /// </summary>
        /// <returns></returns>
        IRepositoryIncidentDAL GetIncidentDAL();

        /// <summary>
        ///     Get DraftSequence DAL.
        /// </summary>
        /// <returns></returns>
        IRepositoryDraftSequenceDAL GetDraftSequenceDAL();

        /// <summary>
        ///     Get Dynamical Data Types And Options DAL.
        /// </summary>
        /// <returns></returns>
        IRepositoryDynamicalDataTypesAndOptionsDAL GetDynamicalDataTypesAndOptionsDAL();

        /// <summary>
        ///     Get Incident Call DAL.
        /// </summary>
        /// <returns></returns>
        IRepositoryIncidentCallDAL GetIncidentCallDAL();

        /// <summary>
        ///     Get Incident Sequence DAL.
        /// </summary>
        /// <returns></returns>
        IRepositoryIncidentSequenceDAL GetIncidentSequenceDAL();

        /// <summary>
        ///     Get Incident Comment DAL.
        /// </summary>
        /// <returns></returns>
        IRepositoryIncidentCommentDAL GetIncidentCommentDAL();

        /// <summary>
        ///     Get Incident Activity Log DAL.
        /// </summary>
        /// <returns></returns>
        IRepositoryIncidentActivityLogDAL GetIncidentActivityLogDAL();

        /// <summary>
        ///     Get GlobalSettings DAL.
        /// </summary>
        /// <returns></returns>
        IRepositoryGlobalSettingsDAL GetGlobalSettingsDAL();

        /// <summary>
        ///     Save changes to database.
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<RepositoryResponseBase<int>> SaveChangesAsync(CancellationToken cancellationToken);

        /// <summary>
        ///     Method will update all properties of object from DB.
        ///     Sometimes object does not contains all properties relations.
        /// </summary>
        Task UpdateObjectPropertiesFromDbAsync(ARepoBaseEntity inObject, CancellationToken cancellationToken);
    }
}
