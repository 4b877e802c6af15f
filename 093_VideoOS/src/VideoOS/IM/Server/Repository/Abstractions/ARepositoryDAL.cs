namespace VideoOS.IM.Server.Repository.Abstractions
{
    using System.Threading;
    using System.Threading.Tasks;

    using Interfaces;
    using Interfaces.DraftSequence;
    using Interfaces.DynamicalDataTypesAndOptions;
    using Interfaces.GlobalSettings;
    using Interfaces.Incident;
    using Interfaces.IncidentActivityLog;
    using Interfaces.IncidentCall;
    using Interfaces.IncidentComment;
    using Interfaces.IncidentSequence;

    using RepositoryModel.Model.Abstractions.Common;
    using RepositoryModel.ResponseObjectModels.Common;

    /// <summary>
    ///     Abstraction of Repository class.
    /// </summary>
    public abstract class ARepositoryDAL : IRepositoryDAL
    {
        /// <summary>
        ///     Gets, or sets IncidentDALService.
        /// </summary>
        public IRepositoryIncidentDAL IncidentDALService { get; set; }

        /// <summary>
        ///     Gets, or sets DraftSequenceDALService.
        /// </summary>
        public IRepositoryDraftSequenceDAL DraftSequenceDALService { get; set; }

        /// <summary>
        ///     Gets, or sets DynamicalDataTypesAndOptionsDALService.
        /// </summary>
        public IRepositoryDynamicalDataTypesAndOptionsDAL DynamicalDataTypesAndOptionsDALService { get; set; }

        /// <summary>
        ///     Gets, or sets IncidentCallDALService.
        /// </summary>
        public IRepositoryIncidentCallDAL IncidentCallDALService { get; set; }

        /// <summary>
        ///     Gets, or sets IncidentSequenceDALService.
        /// </summary>
        public IRepositoryIncidentSequenceDAL IncidentSequenceDALService { get; set; }

        /// <summary>
        ///     Gets, or sets IncidentCommentDALService.
        /// </summary>
        public IRepositoryIncidentCommentDAL IncidentCommentDALService { get; set; }

        /// <summary>
        ///     Gets, or sets IncidentActivityLogDALService.
        /// </summary>
        public IRepositoryIncidentActivityLogDAL IncidentActivityLogDALService { get; set; }

        /// <summary>
        ///     Gets, or sets GlobalSettingsDALService.
        /// </summary>
        public IRepositoryGlobalSettingsDAL GlobalSettingsDALService { get; set; }

        /// <summary>
        ///     Gets Incident DAL.
        /// </summary>
        /// <returns></returns>
        public virtual IRepositoryIncidentDAL GetIncidentDAL()
        {
            // Returns whatever was assigned to the property, with no check or lazy creation, so
            // this is null until IncidentDALService is set. Subclasses may override to supply the
            // store another way; callers should go through this method rather than the property.
            return IncidentDALService;
        }

        /// <summary>
        ///     Gets DraftSequence DAL.
        /// </summary>
        /// <returns></returns>
        public virtual IRepositoryDraftSequenceDAL GetDraftSequenceDAL()
        {
            // Null until DraftSequenceDALService is assigned; the getter adds nothing beyond the
            // property.
            return DraftSequenceDALService;
        }

        /// <summary>
        ///     Gets Dynamical Data Types And Options DAL.
        /// </summary>
        /// <returns></returns>
        public virtual IRepositoryDynamicalDataTypesAndOptionsDAL GetDynamicalDataTypesAndOptionsDAL()
        {
            // Null until DynamicalDataTypesAndOptionsDALService is assigned. Because the property
            // has a public setter, the store can be replaced at any time, and callers holding an
            // earlier result keep the old instance.
            return DynamicalDataTypesAndOptionsDALService;
        }

        /// <summary>
        ///     Gets Incident Call DAL.
        /// </summary>
        /// <returns></returns>
        public virtual IRepositoryIncidentCallDAL GetIncidentCallDAL()
        {
            // Null until IncidentCallDALService is assigned.
            return IncidentCallDALService;
        }

        /// <summary>
        ///     Gets Incident Sequence DAL.
        /// </summary>
        /// <returns></returns>
        public virtual IRepositoryIncidentSequenceDAL GetIncidentSequenceDAL()
        {
            // Null until IncidentSequenceDALService is assigned. This store is separate from the
            // draft sequence store returned by GetDraftSequenceDAL.
            return IncidentSequenceDALService;
        }

        /// <summary>
        ///     Gets Incident Comment DAL.
        /// </summary>
        /// <returns></returns>
        public virtual IRepositoryIncidentCommentDAL GetIncidentCommentDAL()
        {
            // Null until IncidentCommentDALService is assigned.
            return IncidentCommentDALService;
        }

        /// <summary>
        ///     Gets Incident Activity Log DAL.
        /// </summary>
        /// <returns></returns>
        public virtual IRepositoryIncidentActivityLogDAL GetIncidentActivityLogDAL()
        {
            // Null until IncidentActivityLogDALService is assigned.
            return IncidentActivityLogDALService;
        }

        /// <summary>
        ///     Gets GlobalSettings DAL.
        /// </summary>
        /// <returns></returns>
        public virtual IRepositoryGlobalSettingsDAL GetGlobalSettingsDAL()
        {
            // Null until GlobalSettingsDALService is assigned. SaveChangesAsync and
            // UpdateObjectPropertiesFromDbAsync are abstract, so persistence and reloading belong
            // to the derived class. The individual stores handed out here do not save on their own
            // through this type.
            return GlobalSettingsDALService;
        }

        /// <summary>
        ///     Save changes to database.
        /// </summary>
        /// <returns></returns>
        public abstract Task<RepositoryResponseBase<int>> SaveChangesAsync(CancellationToken cancellationToken);

        ///<summary>
        /// Method will update all properties of object from DB.
        /// Sometimes object does not contains all properties relations.
        /// </summary>  
        public abstract Task UpdateObjectPropertiesFromDbAsync(ARepoBaseEntity inObject, CancellationToken cancellationToken);
    }
}
