// The record interfaces the model classes of this assembly declare (no member is called through them).
namespace VideoOS.IM.Server.RepositoryModel.Model.Interfaces.Common
{
    /// <summary>
    /// Memberless base interface; every record interface below derives from it, either directly or
    /// through IRepoDynamicalDataTypesAndOptions.
    /// </summary>
    public interface IRepoBaseEntity { }
}

namespace VideoOS.IM.Server.RepositoryModel.Model.Interfaces.Incident
{
    /// <summary>
    /// Each record interface sits in its own namespace. Common.IRepoBaseEntity resolves by
    /// searching outward to VideoOS.IM.Server.RepositoryModel.Model.Interfaces.Common.
    /// </summary>
    public interface IRepoIncident : Common.IRepoBaseEntity { }
}

namespace VideoOS.IM.Server.RepositoryModel.Model.Interfaces.IncidentCall
{
    public interface IRepoIncidentCall : Common.IRepoBaseEntity { }
}

namespace VideoOS.IM.Server.RepositoryModel.Model.Interfaces.IncidentComment
{
    public interface IRepoIncidentComment : Common.IRepoBaseEntity { }
}

namespace VideoOS.IM.Server.RepositoryModel.Model.Interfaces.IncidentSequence
{
    public interface IRepoIncidentSequence : Common.IRepoBaseEntity { }
}

namespace VideoOS.IM.Server.RepositoryModel.Model.Interfaces.IncidentActivityLog
{
    public interface IRepoIncidentActivityLog : Common.IRepoBaseEntity { }
}

namespace VideoOS.IM.Server.RepositoryModel.Model.Interfaces.DraftSequence
{
    public interface IRepoDraftSequence : Common.IRepoBaseEntity { }
}

namespace VideoOS.IM.Server.RepositoryModel.Model.Interfaces.GlobalSettings
{
    public interface IRepoGlobalSettings : Common.IRepoBaseEntity { }
}

namespace VideoOS.IM.Server.RepositoryModel.Model.Interfaces.DynamicalDataTypesAndOptions
{
    public interface IRepoDynamicalDataTypesAndOptions : Common.IRepoBaseEntity { }
}

namespace VideoOS.IM.Server.RepositoryModel.Model.Interfaces.IncidentStatus
{
    /// <summary>
    /// Status and type both derive from IRepoDynamicalDataTypesAndOptions, so they are
    /// IRepoBaseEntity only indirectly.
    /// </summary>
    public interface IRepoIncidentStatus : DynamicalDataTypesAndOptions.IRepoDynamicalDataTypesAndOptions { }
}

namespace VideoOS.IM.Server.RepositoryModel.Model.Interfaces.IncidentType
{
    public interface IRepoIncidentType : DynamicalDataTypesAndOptions.IRepoDynamicalDataTypesAndOptions { }
}

namespace VideoOS.IM.Server.RepositoryModel.Annotations
{
    /// <summary>
    /// AttributeTargets.All lets this marker go on any declaration. It has no members and performs
    /// no null check itself.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.All)]
    public sealed class NotNullAttribute : System.Attribute { }
}
