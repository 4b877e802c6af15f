/*
 * Entity for a comment on an incident, holding user text, comment text and the incident key, that
 * reports itself for activity logging. The parameterless GetLoggingParameters lists id and
 * comment; the overload with previous values lists only the ones that changed and returns the full
 * list when the previous entity is not a RepoIncidentComment.
 */
using System.ComponentModel.DataAnnotations.Schema;
using VideoOS.IM.Server.RepositoryModel.CommonCode;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.Incident;
using VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common;
using VideoOS.IM.Server.RepositoryModel.Model.Interfaces.IncidentComment;
using VideoOS.IM.Server.RepositoryModel.Model.Interfaces.Common;
using System.Collections.Generic;
using VideoOS.IM.Common.GlobalDefinitions.Localization;
using System.Globalization;

namespace VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentComment
{
    public class RepoIncidentComment : ARepoBaseEntity, IRepoIncidentComment, ILoggingParametersProvider
    {
        public string User { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// Not nullable, unlike the keys on calls and sequences, so every comment needs an
        /// incident.
        /// </summary>
        public long IncidentId { get; set; }

        public virtual RepoIncident Incident { get; set; }

        public IEnumerable<LocalizableDescriptionParameter> GetLoggingParameters()
        {
            // A comment longer than 100 characters is logged as its first 100 plus "..."; User is
            // not logged.
            return new List<LocalizableDescriptionParameter>
                       {
                           new LocalizableDescriptionParameter(nameof(Id), Id.GetType(), Id.ToString(CultureInfo.InvariantCulture)),
                           new LocalizableDescriptionParameter(nameof(Comment), Comment?.GetType() ?? typeof(string), Comment.Truncate())
                       };
        }

        public IEnumerable<LocalizableDescriptionParameter> GetLoggingParameters(IRepoBaseEntity previousValues)
        {
            var loggingParameters = new List<LocalizableDescriptionParameter>();
            var oldRepoIncidentCommentValuse = previousValues as RepoIncidentComment;
            if (oldRepoIncidentCommentValuse == null)
                return GetLoggingParameters();
            // With equal ids and an unchanged comment, the result is an empty list.
            if (!Equals(oldRepoIncidentCommentValuse.Id, Id))
                loggingParameters.Add(new LocalizableDescriptionParameter(nameof(Id), Id.GetType(), Id.ToString(CultureInfo.InvariantCulture)));
            if (!Equals(oldRepoIncidentCommentValuse.Comment, Comment))
                loggingParameters.Add(new LocalizableDescriptionParameter(nameof(Comment), Comment?.GetType() ?? typeof(string), Comment.Truncate()));
            return loggingParameters;
        }
    }
}
