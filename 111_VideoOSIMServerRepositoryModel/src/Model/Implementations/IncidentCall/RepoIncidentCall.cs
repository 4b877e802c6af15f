/*
 * Entity for a call linked to an incident, with called, arrived and departed times and free-text
 * notes, that also reports itself for activity logging. GetLoggingParameters() lists id, the three
 * times and notes as name, type and invariant-culture text; the overload taking previous values
 * lists only those whose value differs and falls back to the full list when no earlier
 * RepoIncidentCall is given. IncidentId and Incident are the key and navigation to the owning
 * RepoIncident and are not logged.
 */
using System;
using VideoOS.IM.Server.RepositoryModel.CommonCode;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.Incident;
using VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common;
using VideoOS.IM.Server.RepositoryModel.Model.Interfaces.IncidentCall;
using System.Collections.Generic;
using VideoOS.IM.Server.RepositoryModel.Model.Interfaces.Common;
using VideoOS.IM.Common.GlobalDefinitions.Localization;
using System.Globalization;

namespace VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentCall
{
    public class RepoIncidentCall : ARepoBaseEntity, IRepoIncidentCall, ILoggingParametersProvider
    {
        public DateTime? Called { get; set; }

        public DateTime? Arrived { get; set; }

        public DateTime? Departed { get; set; }

        public string Notes { get; set; }

        public long? IncidentId { get; set; }

        public virtual RepoIncident Incident { get; set; }

        #region Implementation of ILoggingParametersProvider

        /// <summary>
        /// Nullable times always report DateTime as their type, because GetValueOrDefault yields a
        /// DateTime even for null, while a null time is written as an empty string.
        /// </summary>
        public IEnumerable<LocalizableDescriptionParameter> GetLoggingParameters()
        {
            var loggingParameters = new List<LocalizableDescriptionParameter>
                                        {
                                            new LocalizableDescriptionParameter(nameof(Id), Id.GetType(), Id.ToString(CultureInfo.InvariantCulture)),
                                            new LocalizableDescriptionParameter(nameof(Called), Called.GetValueOrDefault().GetType(), Called?.ToString(CultureInfo.InvariantCulture)??string.Empty),
                                            new LocalizableDescriptionParameter(nameof(Arrived), Arrived.GetValueOrDefault().GetType(), Arrived?.ToString(CultureInfo.InvariantCulture)??string.Empty),
                                            new LocalizableDescriptionParameter(nameof(Departed), Departed.GetValueOrDefault().GetType(), Departed?.ToString(CultureInfo.InvariantCulture)??string.Empty),
                                            new LocalizableDescriptionParameter(nameof(Notes), Notes?.GetType() ?? typeof(string), Notes.Truncate())
                                        };
            return loggingParameters;       
        }


        public IEnumerable<LocalizableDescriptionParameter> GetLoggingParameters(IRepoBaseEntity previousValues)
        {
            var loggingParameters = new List<LocalizableDescriptionParameter>();
            // A null argument or an entity of another type fails this cast, so the caller gets
            // every parameter rather than an empty diff.
            var oldRepoIncidentCallValuse = previousValues as RepoIncidentCall;
            if (oldRepoIncidentCallValuse == null)
                return GetLoggingParameters();
            

            // Static object.Equals compares the boxed values, so two null times count as equal and
            // strings compare by content; if nothing differs, the returned list is empty.
            if (!Equals(oldRepoIncidentCallValuse.Id, Id))
                loggingParameters.Add(new LocalizableDescriptionParameter(nameof(Id), Id.GetType(), Id.ToString(CultureInfo.InvariantCulture)));

            if (!Equals(oldRepoIncidentCallValuse.Called, Called))
                loggingParameters.Add(new LocalizableDescriptionParameter(nameof(Called), Called.GetValueOrDefault().GetType(), Called?.ToString(CultureInfo.InvariantCulture) ?? string.Empty));

            if (!Equals(oldRepoIncidentCallValuse.Arrived, Arrived))
                loggingParameters.Add(new LocalizableDescriptionParameter(nameof(Arrived), Arrived.GetValueOrDefault().GetType(), Arrived?.ToString(CultureInfo.InvariantCulture) ?? string.Empty));

            if (!Equals(oldRepoIncidentCallValuse.Departed, Departed))
                loggingParameters.Add(new LocalizableDescriptionParameter(nameof(Departed), Departed.GetValueOrDefault().GetType(), Departed?.ToString(CultureInfo.InvariantCulture) ?? string.Empty));

            if (!Equals(oldRepoIncidentCallValuse.Notes, Notes))
                loggingParameters.Add(new LocalizableDescriptionParameter(nameof(Notes), Notes?.GetType() ?? typeof(string), Notes.Truncate()));

            return loggingParameters;
        }

        #endregion
    }
}
