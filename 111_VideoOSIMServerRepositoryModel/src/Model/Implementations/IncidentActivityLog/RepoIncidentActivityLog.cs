using System;
using System.ComponentModel.DataAnnotations.Schema;
using VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.Incident;
using VideoOS.IM.Server.RepositoryModel.Model.Interfaces.IncidentActivityLog;

namespace VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentActivityLog
{
    /// <summary>
    /// This is database representation of the business entity RepoIncidentActivityLog
    /// </summary>
    public class RepoIncidentActivityLog : ARepoBaseEntity, IRepoIncidentActivityLog
    {
        /// <summary>
        /// Time when the log was recorded
        /// </summary>
        public DateTime? TimeOfActivityLog { get; set; }

        /// <summary>
        /// Description of action
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Full name of entity type. For example VideoOS.IM.Server.RepositoryModel.Model.Implementations.Incident.RepoIncident
        /// </summary>
        public string EntityType { get; set; }

        /// <summary>
        /// Id of related entity
        /// </summary>
        public string EntityId { get; set; }

        /// <summary>
        /// Old values in json format
        /// </summary>
        public string JsonOldValues { get; set; }

        /// <summary>
        /// New values in json format
        /// </summary>
        public string JsonNewValues { get; set; }

        /// <summary>
        /// This entity is part of Incident
        /// </summary>
        public long IncidentId { get; set; }

        /// <summary>
        /// This entity is part of Incident
        /// </summary>
        public virtual RepoIncident Incident { get; set; }
    }
}
