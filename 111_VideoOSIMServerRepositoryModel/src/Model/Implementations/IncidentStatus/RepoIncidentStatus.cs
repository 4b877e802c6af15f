/*
 * Option entity for incident states that adds no members; all its value, name and audit fields
 * come from ARepoDynamicalDataTypesAndOptions and the base entity.
 */
using System.ComponentModel.DataAnnotations.Schema;


using VideoOS.IM.Server.RepositoryModel.CommonCode;
using VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.Incident;
using VideoOS.IM.Server.RepositoryModel.Model.Interfaces.IncidentStatus;
using VideoOS.IM.Common.GlobalDefinitions.Localization;

namespace VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentStatus
{
    public class RepoIncidentStatus : ARepoDynamicalDataTypesAndOptions, IRepoIncidentStatus
    {
    }
}
