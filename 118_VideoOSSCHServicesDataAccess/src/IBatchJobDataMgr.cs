/*
 * Declares the batch job status store, reached through GenericDataMgr.GetBatchJobDataMgr, which
 * returns a new BatchJobData for SQL Server or the shared in-memory AppData.Current object.
 * Statuses are addressed by a string batch job ID.
 */
using VideoOS.SCH.Services.Business.Definitions.Custom;

namespace VideoOS.SCH.Services.DataAccess
{
    using System.Collections.Generic;

    public interface IBatchJobDataMgr
    {
        bool CreateJobStatus(BatchJobStatus batchJobStatus);
        List<BatchJobStatus> GetBatchJobStatus(string batchJobID);
        bool UpdateJobStatus(BatchJobStatus batchJobStatus);
        /// <summary>
        /// This overload takes two int status values, while the overload below takes only the
        /// status to set.
        /// </summary>
        bool UpdateJobStatus(string jobIDOfUpdatedRecord, int statusOfUpdatedRecord, int statusToUpdate);

        bool UpdateJobStatus(string jobIDOfUpdatedRecord, int statusToUpdate);
        bool SetLastSuccessInfo(string batchJobID, System.DateTime lastSuccess, string lastJobMessage);
        bool SetLastJobMessage(string batchJobID, string lastJobMessage);
        bool DeleteJobStatus(string batchJobID);

        bool JobStatusExist(string batchJobID);

        bool IncreaseNoofFailedStarts(string batchJobID);
    }
}
