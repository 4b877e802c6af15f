/*
 * Shifts each incident's creation time forward by the number of days to keep, so that callers can
 * compare the shifted time directly against the current time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using VideoOS.IM.Common.Dto.DtoModels.Abstractions.Common;
using VideoOS.IM.Common.Dto.DtoModels.Abstractions.Incident;
using VideoOS.IM.Common.Dto.DtoModels.Implementations.Incident;
using VideoOS.IM.Common.Dto.DtoModels.Interfaces.Common;
using VideoOS.IM.Common.Dto.DtoModels.Interfaces.Incident;
using VideoOS.IM.Server.Service.Annotations;
using VideoOS.Utilities.Validation;

namespace VideoOS.IM.Server.Service.RetentionTimes.Decorators
{
    /// <summary>
    /// Handles decorating incidents that are to be deleted.
    /// </summary>
    public sealed class RetentionTimeIncidentDecorator
        : IRetentionTimeIncidentDecorator, IDtoIncident, IDtoBaseEntity
    {
        public void Decorate(IEnumerable<DtoIncident> dtoIncidents, int daysToKeepIncidents)
        {
            // The null check runs first, before the incidents are enumerated.
            dtoIncidents.NullCheck();

            if (daysToKeepIncidents < 0)
            {
                // Zero is accepted and leaves every creation time unchanged.
                throw new ArgumentException($"The provided number should be higher or equal than zero.", nameof(daysToKeepIncidents));
            }

            // ToList fixes the sequence once; each item is changed in place, so the caller's list
            // sees the new times.
            Parallel.ForEach(dtoIncidents.ToList(), dtoIncident =>
            {
                DtoIncident dtoIncidentToSetValue = dtoIncident;

                // A null creation time stays null. For example, a time 40 days ago with 30 days to
                // keep becomes 10 days ago.
                dtoIncidentToSetValue.TimeCreated = dtoIncident.TimeCreated?.AddDays(daysToKeepIncidents);
            });
        }
    }
}
