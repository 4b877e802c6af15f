/*
 * Entity for one camera's recorded span from StartTime to EndTime that can belong to an incident,
 * to a draft sequence, or to both. It reports itself for activity logging: GetLoggingParameters()
 * lists id, camera title and the two times, and the overload with previous values lists only those
 * that differ, falling back to the full list when no earlier RepoIncidentSequence is passed.
 * CameraId, OrderNumber and both keys are not logged.
 */
using System;
using VideoOS.IM.Server.RepositoryModel.CommonCode;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.Incident;
using VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common;
using VideoOS.IM.Server.RepositoryModel.Model.Interfaces.IncidentSequence;
using System.Collections.Generic;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.DraftSequence;
using VideoOS.IM.Server.RepositoryModel.Model.Interfaces.Common;
using VideoOS.IM.Common.GlobalDefinitions.Localization;
using System.Globalization;

namespace VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentSequence
{
    public class RepoIncidentSequence : ARepoBaseEntity, IRepoIncidentSequence, ILoggingParametersProvider
    {
        /// <summary>
        /// Not nullable, so an unset camera reads as Guid.Empty.
        /// </summary>
        public Guid CameraId { get; set; }

        public string CameraTitle { get; set; }

        public DateTime? StartTime { get; set; }

        public DateTime? EndTime { get; set; }

        public int OrderNumber { get; set; }

        public long? IncidentId { get; set; }

        public virtual RepoIncident Incident { get; set; }

        /// <summary>
        /// Both keys are nullable, so a sequence can exist with neither an incident nor a draft.
        /// </summary>
        public long? DraftSequenceId { get; set; }

        public virtual RepoDraftSequence DraftSequence { get; set; }

        /// <summary>
        /// Start and end times always report DateTime as their type, even when null, and null times
        /// become empty strings; a camera title over 100 characters is cut and ends in "...".
        /// </summary>
        public IEnumerable<LocalizableDescriptionParameter> GetLoggingParameters()
        {
            var loggingParameters = new List<LocalizableDescriptionParameter>
                                        {
                                            new LocalizableDescriptionParameter(nameof(Id), Id.GetType(), Id.ToString(CultureInfo.InvariantCulture)),
                                            new LocalizableDescriptionParameter(nameof(CameraTitle), CameraTitle?.GetType() ?? typeof(string), CameraTitle.Truncate()),
                                            new LocalizableDescriptionParameter(nameof(StartTime), StartTime.GetValueOrDefault().GetType(), StartTime?.ToString(CultureInfo.InvariantCulture)??string.Empty),
                                            new LocalizableDescriptionParameter(nameof(EndTime), EndTime.GetValueOrDefault().GetType(), EndTime?.ToString(CultureInfo.InvariantCulture)??string.Empty)
                                        };
            return loggingParameters;
        }

        public IEnumerable<LocalizableDescriptionParameter> GetLoggingParameters(IRepoBaseEntity previousValues)
        {
            var loggingParameters = new List<LocalizableDescriptionParameter>();
            // A null or differently typed argument fails this cast and yields the full list
            // instead of a diff.
            var oldRepoIncidentSequencenValuse = previousValues as RepoIncidentSequence;
            if (oldRepoIncidentSequencenValuse == null)
                return GetLoggingParameters();


            if (!Equals(oldRepoIncidentSequencenValuse.Id, Id))
                loggingParameters.Add(new LocalizableDescriptionParameter(nameof(Id), Id.GetType(), Id.ToString(CultureInfo.InvariantCulture)));

            if (!Equals(oldRepoIncidentSequencenValuse.CameraTitle, CameraTitle))
                loggingParameters.Add(new LocalizableDescriptionParameter(nameof(CameraTitle), CameraTitle?.GetType() ?? typeof(string), CameraTitle.Truncate()));

            // Object.Equals on the boxed nullable times treats two nulls as equal, so clearing an
            // already empty time adds nothing.
            if (!Equals(oldRepoIncidentSequencenValuse.StartTime, StartTime))
                loggingParameters.Add(new LocalizableDescriptionParameter(nameof(StartTime), StartTime.GetValueOrDefault().GetType(), StartTime?.ToString(CultureInfo.InvariantCulture) ?? string.Empty));

            if (!Equals(oldRepoIncidentSequencenValuse.EndTime, EndTime))
                 loggingParameters.Add(new LocalizableDescriptionParameter(nameof(EndTime), EndTime.GetValueOrDefault().GetType(), EndTime?.ToString(CultureInfo.InvariantCulture) ?? string.Empty));

            return loggingParameters;
        }
    }
}
