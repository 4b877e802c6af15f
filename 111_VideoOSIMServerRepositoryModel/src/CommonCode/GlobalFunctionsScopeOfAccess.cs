/*
 * Turns a fully qualified type name into a human-readable title for five incident-related kinds:
 * incident, call, sequence, comment and activity log. The single static method compares its input
 * with the Type.ToString() names of the repository classes first and then of the matching DTO
 * classes, so a Repo name and a Dto name yield the same title. Anything else, including null,
 * empty or whitespace input, gets the fallback text.
 */
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.Incident;



namespace VideoOS.IM.Server.RepositoryModel.CommonCode
{
    public class GlobalFunctionsScopeOfAccess
    {

        /// <summary>
        /// Matching is exact and case-sensitive, so a short name such as "RepoIncident" without its
        /// namespace does not match and gets the fallback.
        /// </summary>
        public static string GetClassTitleFromClassName(string inClassName)
        {
            var nullString = "Unknown type";

            if (!string.IsNullOrWhiteSpace(inClassName))
            {
                // Type.ToString() gives the namespace-qualified name, so callers must pass that
                // form; these names are rebuilt on every call.
                var incidentStr1 = typeof(RepoIncident).ToString();
                var incidentCallStr1 = typeof(Model.Implementations.IncidentCall.RepoIncidentCall).ToString();
                var incidentSequenceStr1 = typeof(Model.Implementations.IncidentSequence.RepoIncidentSequence).ToString();
                var incidentCommentStr1 = typeof(Model.Implementations.IncidentComment.RepoIncidentComment).ToString();
                var incidentActivityLogStr1 = typeof(Model.Implementations.IncidentActivityLog.RepoIncidentActivityLog).ToString();

                if (inClassName == incidentStr1) return "Incident";
                if (inClassName == incidentCallStr1) return "Incident Call";
                // Sequence types are shown to users as video clips.
                if (inClassName == incidentSequenceStr1) return "Incident Video Clip";
                if (inClassName == incidentCommentStr1) return "Incident Comment";
                if (inClassName == incidentActivityLogStr1) return "Incident ActivityLog";

                var incidentStr2 = typeof(VideoOS.IM.Common.Dto.DtoModels.Implementations.Incident.DtoIncident).ToString();
                var incidentCallStr2 = typeof(VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentCall.DtoIncidentCall).ToString();
                var incidentSequenceStr2 = typeof(VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentSequence.DtoIncidentSequence).ToString();
                var incidentCommentStr2 = typeof(VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentComment.DtoIncidentComment).ToString();
                var incidentActivityLogStr2 = typeof(VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentActivityLog.DtoIncidentActivityLog).ToString();

                if (inClassName == incidentStr2) return "Incident";
                if (inClassName == incidentCallStr2) return "Incident Call";
                if (inClassName == incidentSequenceStr2) return "Incident Video Clip";
                if (inClassName == incidentCommentStr2) return "Incident Comment";
                if (inClassName == incidentActivityLogStr2) return "Incident ActivityLog";
            }

            return nullString;
        }
    }
}
