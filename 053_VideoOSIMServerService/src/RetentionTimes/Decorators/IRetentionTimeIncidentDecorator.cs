using System.Collections.Generic;
using VideoOS.IM.Common.Dto.DtoModels.Implementations.Incident;
using VideoOS.IM.Common.Dto.DtoModels.Interfaces.Incident;
using VideoOS.IM.Common.Service.Properties;

namespace VideoOS.IM.Server.Service.RetentionTimes.Decorators
{
    /// <summary>
    /// Incident decorator interface for updating retention time.
    /// </summary>
    public interface IRetentionTimeIncidentDecorator : IDtoIncident
    {
        /// <summary>
        /// Update incidents retention times.
        /// </summary>
        /// <param name="dtoIncidents">Incidents</param>
        /// <param name="daysToKeepIncidents">Days to keep incidents</param>
        void Decorate([NotNull] IEnumerable<DtoIncident> dtoIncidents, int daysToKeepIncidents);
    }
}
