/*
 * Incident sequence DAL that runs each create, update and delete through the generic base and then
 * recomputes the parent incident's Start and End. Start becomes the earliest and End the latest of
 * all start and end times across that incident's sequences. The recompute writes through a new
 * RepositoryIncidentDAL on the same context, so both changes share one change tracker. Errors in
 * the recompute are logged and swallowed, and the caller always gets the base operation's response
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using VideoOS.IM.Server.Logger;
using VideoOS.IM.Server.Repository.EntityFramework.Context;
using VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Common;
using VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.Incident;
using VideoOS.IM.Server.Repository.Interfaces.IncidentSequence;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.Incident;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentSequence;
using VideoOS.IM.Server.RepositoryModel.ResponseObjectModels.Common;

namespace VideoOS.IM.Server.Repository.EntityFramework.DALImplementation.IncidentSequence
{
    internal class RepositoryIncidentSequenceDAL : RepositoryEntityObjectBaseDAL<RepoIncidentSequence>, IRepositoryIncidentSequenceDAL
    {
        public RepositoryIncidentSequenceDAL(IncidentManagerContext inDb) : base(inDb)
        {
        }

        #region CRUD operations

        public override async Task<RepositoryResponseBase<RepoIncidentSequence>> CreateAsync(RepoIncidentSequence inObject, CancellationToken cancellationToken)
        {
            // If the base call leaves Value null, the recompute throws. That exception is caught
            // below, so the caller still receives the base response as it was.
            RepositoryResponseBase<RepoIncidentSequence> toRet = await base.CreateAsync(inObject, cancellationToken);

            // Set StartTime and EndTime part of the Incident
            try
            {
                await UpdateIncidentStartEndTimeAsync(toRet, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                LoggerProvider.Instance.Logger.LogError(String.Format("Error happened while creating {0}: {1}", nameof(RepoIncidentSequence), ex));
            }

            return toRet;
        }

        public override async Task<RepositoryResponseBase<RepoIncidentSequence>> DeleteAsync(RepoIncidentSequence inObject, CancellationToken cancellationToken)
        {
            // The incident id is captured first so that the incident can still be recomputed from
            // its remaining sequences once this one is removed.
            long? removedIncidentId = inObject.IncidentId;
            RepositoryResponseBase<RepoIncidentSequence> toRet = await base.DeleteAsync(inObject, cancellationToken);

            // Set StartTime and EndTime part of the Incident
            try
            {
                if (removedIncidentId != null)
                {
                    await UpdateIncidentStartEndTimeAsync(removedIncidentId.Value, cancellationToken).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                LoggerProvider.Instance.Logger.LogError(String.Format("Error happened while deleting {0}: {1}", nameof(RepoIncidentSequence), ex));
            }

            return toRet;
        }

        /// <summary>
        /// The id lookup runs as a synchronous query before the delete. When no sequence has inId,
        /// removedIncidentId is null and no recompute happens.
        /// </summary>
        public override async Task<RepositoryResponseBase<RepoIncidentSequence>> DeleteAsync(long inId, CancellationToken cancellationToken)
        {
            // Get IncidentId before deleting sequence
            long? removedIncidentId = db.IncidentSequence.FirstOrDefault(o => o.Id == inId)?.IncidentId;

            RepositoryResponseBase<RepoIncidentSequence> toRet = await base.DeleteAsync(inId, cancellationToken);

            // Set StartTime and EndTime part of the Incident
            try
            {
                if (removedIncidentId != null)
                {
                    await UpdateIncidentStartEndTimeAsync(removedIncidentId.Value, cancellationToken).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                LoggerProvider.Instance.Logger.LogError(String.Format("Error happened while deleting {0}: {1}", nameof(RepoIncidentSequence), ex));
            }

            return toRet;
        }

        public override async Task<RepositoryResponseBase<RepoIncidentSequence>> UpdateAsync(RepoIncidentSequence inObject, CancellationToken cancellationToken)
        {
            // The recompute uses the returned entity's IncidentId. Moving a sequence to another
            // incident therefore refreshes only the new incident, not the one it left.
            RepositoryResponseBase<RepoIncidentSequence> toRet = await base.UpdateAsync(inObject, cancellationToken);

            // Set StartTime and EndTime part of the Incident
            try
            {
                await UpdateIncidentStartEndTimeAsync(toRet, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                LoggerProvider.Instance.Logger.LogError(String.Format("Error happened while updating {0}: {1}", nameof(RepoIncidentSequence), ex));
            }

            return toRet;
        }

        #endregion

        #region Auxiliary functions
        
        // update Incident 'Start' and 'End' time function after new sequence was added
        private async Task UpdateIncidentStartEndTimeAsync(RepositoryResponseBase<RepoIncidentSequence> responseIncidentSequence, CancellationToken cancellationToken)
        {
            // Only a positive incident id triggers a lookup. A null Value throws here, and every
            // caller catches and logs that exception.
            if (db != null && responseIncidentSequence.Value.IncidentId != null && responseIncidentSequence.Value.IncidentId > 0)
            {
                await UpdateIncidentStartEndTimeAsync(responseIncidentSequence.Value.IncidentId.Value, cancellationToken).ConfigureAwait(false);
            }
        }

        // update Incident 'Start' and 'End' time function after new sequence was added
        private async Task UpdateIncidentStartEndTimeAsync(long incidentId, CancellationToken cancellationToken)
        {
            // Find returns the incident already tracked by the context when there is one, and
            // otherwise queries the database. If the incident is missing or its SequencesList is
            // null, nothing is changed.
            RepoIncident incident = db.Incidents.Find(incidentId);
            if (incident != null && incident.SequencesList != null)
            {
                List<DateTime> seqsStart = incident.SequencesList.Where(o => o.StartTime != null).Select(l => l.StartTime.Value).ToList();
                List<DateTime> seqsEnd = incident.SequencesList.Where(o => o.EndTime != null).Select(o => o.EndTime.Value).ToList();

                // Starts and ends go into one pool, so the minimum and maximum are taken over all
                // times together. Example: sequences 10:00–10:05 and 10:02 with no end give Start
                // 10:00 and End 10:05. A single sequence with only a start of 09:00 gives both
                // Start and End 09:00.
                List<DateTime> seqsBothStartEnd = new List<DateTime>();
                if (seqsStart.Any())
                    seqsBothStartEnd.AddRange(seqsStart);
                if (seqsEnd.Any())
                    seqsBothStartEnd.AddRange(seqsEnd);

                // When no sequence has any time, the incident keeps its current Start and End and
                // no update is issued.
                if (seqsBothStartEnd.Any())
                {
                    DateTime minSeqStartTime = seqsBothStartEnd.Min();
                    DateTime maxSeqEndTime = seqsBothStartEnd.Max();

                    incident.Start = minSeqStartTime;
                    incident.End = maxSeqEndTime;
                    // A fresh RepositoryIncidentDAL over the same context writes the incident
                    // through the base update path, so the change lands in the shared change
                    // tracker.
                    await new RepositoryIncidentDAL(db).UpdateAsync(incident, cancellationToken).ConfigureAwait(false);
                }
            }
        }
        #endregion
    }
}
