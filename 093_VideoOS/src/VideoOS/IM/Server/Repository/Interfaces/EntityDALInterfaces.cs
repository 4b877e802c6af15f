// The per-record DAL contracts that IRepositoryDAL hands out, written from their callers (006, 053).

namespace VideoOS.IM.Server.Repository.Interfaces.Incident
{
    using VideoOS.IM.Server.RepositoryModel.Model.Implementations.Incident;

    /// <summary>
    /// Declares no members of its own; it only closes the common base DAL contract over long keys
    /// and RepoIncident records.
    /// </summary>
    public interface IRepositoryIncidentDAL : Common.IRepositoryObjectBaseDAL<long, RepoIncident> { }
}

namespace VideoOS.IM.Server.Repository.Interfaces.DraftSequence
{
    using VideoOS.IM.Server.RepositoryModel.Model.Implementations.DraftSequence;

    /// <summary>
    /// Same shape for draft sequences: long keys, RepoDraftSequence records, nothing added.
    /// </summary>
    public interface IRepositoryDraftSequenceDAL : Common.IRepositoryObjectBaseDAL<long, RepoDraftSequence> { }
}

namespace VideoOS.IM.Server.Repository.Interfaces.DynamicalDataTypesAndOptions
{
    using VideoOS.IM.Server.RepositoryModel.Model.Implementations.DynamicalDataTypesAndOptions;

    /// <summary>
    /// Same shape for RepoDynamicalDataTypesAndOptions records keyed by long.
    /// </summary>
    public interface IRepositoryDynamicalDataTypesAndOptionsDAL : Common.IRepositoryObjectBaseDAL<long, RepoDynamicalDataTypesAndOptions> { }
}

namespace VideoOS.IM.Server.Repository.Interfaces.IncidentCall
{
    using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentCall;

    /// <summary>
    /// Same shape for RepoIncidentCall records keyed by long.
    /// </summary>
    public interface IRepositoryIncidentCallDAL : Common.IRepositoryObjectBaseDAL<long, RepoIncidentCall> { }
}

namespace VideoOS.IM.Server.Repository.Interfaces.IncidentSequence
{
    using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentSequence;

    /// <summary>
    /// Same shape for RepoIncidentSequence records keyed by long.
    /// </summary>
    public interface IRepositoryIncidentSequenceDAL : Common.IRepositoryObjectBaseDAL<long, RepoIncidentSequence> { }
}

namespace VideoOS.IM.Server.Repository.Interfaces.IncidentComment
{
    using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentComment;

    /// <summary>
    /// Same shape for RepoIncidentComment records keyed by long.
    /// </summary>
    public interface IRepositoryIncidentCommentDAL : Common.IRepositoryObjectBaseDAL<long, RepoIncidentComment> { }
}

namespace VideoOS.IM.Server.Repository.Interfaces.IncidentActivityLog
{
    using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentActivityLog;

    /// <summary>
    /// Same shape for RepoIncidentActivityLog records keyed by long.
    /// </summary>
    public interface IRepositoryIncidentActivityLogDAL : Common.IRepositoryObjectBaseDAL<long, RepoIncidentActivityLog> { }
}

namespace VideoOS.IM.Server.Repository.Interfaces.GlobalSettings
{
    using VideoOS.IM.Server.RepositoryModel.Model.Implementations.GlobalSettings;

    /// <summary>
    /// Same shape for RepoGlobalSettings records keyed by long.
    /// </summary>
    public interface IRepositoryGlobalSettingsDAL : Common.IRepositoryObjectBaseDAL<long, RepoGlobalSettings> { }
}
