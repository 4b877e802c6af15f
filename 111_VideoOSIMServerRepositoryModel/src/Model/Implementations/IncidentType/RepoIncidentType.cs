using VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common;
using VideoOS.IM.Server.RepositoryModel.Model.Interfaces.IncidentType;

namespace VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentType
{
    /// <summary>
    /// This is database representation of the business entity IncidentType
    /// </summary>
    public class RepoIncidentType : ARepoDynamicalDataTypesAndOptions, IRepoIncidentType
    {
    }
}
