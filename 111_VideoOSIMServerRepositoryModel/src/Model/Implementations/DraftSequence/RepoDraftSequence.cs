/*
 * Entity that groups video sequences under a title, time stamp, description and user id;
 * SequenceList is the many side of the relation that RepoIncidentSequence points back to through
 * DraftSequenceId.
 */
using System;
using VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentSequence;
using VideoOS.IM.Server.RepositoryModel.Model.Interfaces.DraftSequence;
using System.Collections.Generic;
using VideoOS.IM.Server.RepositoryModel.Model.Interfaces.Common;
using VideoOS.IM.Common.GlobalDefinitions.Localization;
using VideoOS.IM.Server.RepositoryModel.CommonCode;

namespace VideoOS.IM.Server.RepositoryModel.Model.Implementations.DraftSequence
{
    public class RepoDraftSequence : ARepoBaseEntity, IRepoDraftSequence
    {
        public string Title { get; set; }

        public DateTime? TimeStamp { get; set; }

        public string Description { get; set; }

        public string DraftSequenceIdentificationMsUSerId { get; set; }

        /// <summary>
        /// Virtual, so Entity Framework proxies can load the list lazily.
        /// </summary>
        public virtual List<RepoIncidentSequence> SequenceList { get; set; }
    }
}
