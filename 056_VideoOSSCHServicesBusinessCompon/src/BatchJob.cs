using System;
using System.Runtime.Serialization;
using VideoOS.SCH.Services.DataAccess;
using VideoOS.SCH.Services.DataAccess.Generic;
using VideoOS.SCH.Services.Business.Definitions.Custom;
using System.Reflection;

namespace VideoOS.SCH.Services.Business.Components
{
    /// <summary>
    /// Defines behavior for Batch jobs
    /// </summary>
    public class BatchJob
    {
        /// <summary>
        /// Define BatchJob status values
        /// </summary>
        [DataContract(Namespace = ServiceContext.IpNameSpace)]
        public enum JobStatus
        {
            /// <summary>Job is in unknown state. It has perhaps not been executed yet since the service was started</summary>
            Unknown = 0,
            /// <summary>Not being executed right now</summary>
            Inactive = 1,
            /// <summary>Is being executed right now</summary>
            Active = 2
        }

        #region BC methods

        /// <summary>
        /// Gets the batch job definitions.
        /// </summary>
        /// <returns></returns>
        public static BatchJobDefinitions GetBatchJobDefinitions()
        {
            // Logged at Developer level together with the executing assembly version, so each
            // fetch of definitions shows which build served it.
            ServiceContext.Current.LogToServerLog((int)ServiceContext.LogTypeContext.BC,
                "Starting to execute BC.GetBatchJobDefinitions() "
                + "[assembly version: " + Assembly.GetExecutingAssembly().GetName().Version.ToString() + "]", VideoOS.SCH.Base.LogType.Developer);

            // A new object is filled from configuration on every call. The units differ: the
            // cleanup and registration intervals are in seconds, while the indicator update
            // interval is in milliseconds.
            BatchJobDefinitions batchJobDefinitions = new BatchJobDefinitions();
            
            batchJobDefinitions.DeleteExpiredSessionsJobIntervalSecs = ConfigSettings.DeleteExpiredSessionsJobIntervalSecs;
            batchJobDefinitions.DeleteNonSessionMessagesIntervalSecs = ConfigSettings.DeleteNonSessionMessagesIntervalSecs;
            batchJobDefinitions.ServiceRegistrationIntervalSecs = ConfigSettings.ServiceRegistrationIntervalSecs;
            batchJobDefinitions.SessionMsgIndicatorUpdateIntervalMs = ConfigSettings.SessionMsgIndicatorUpdateIntervalMs;
            batchJobDefinitions.SessionMsgIndicatorUsed = ConfigSettings.SessionMsgIndicatorUsed;

            return batchJobDefinitions;
        }

        /// <summary>
        /// Updates a LastJobMessage.
        /// </summary>
        /// <param name="batchJobID">Human readable batch job ID which is unique per job</param>
        /// <param name="lastJobMessage">The LastJobMessage to set</param>
        /// <param name="createJobIfNotExist">Create the job status for this job ID before updating (true), or not (false)</param>
        /// <returns>true if ok, false if failed</returns>
        public static bool SetLastJobMessage(string batchJobID, string lastJobMessage, bool createJobIfNotExist)
        {
            IBatchJobDataMgr batchJobMgr = GenericDataMgr.GetBatchJobDataMgr();

            // This branch runs only when creation is requested and no row exists. The new row
            // starts Inactive with a fixed 1900-01-01 date and already holds the message. The
            // creation result is returned, and no separate update follows.
            if (createJobIfNotExist && !batchJobMgr.JobStatusExist(batchJobID))
            {
                return batchJobMgr.CreateJobStatus(new BatchJobStatus(batchJobID, (int)BatchJob.JobStatus.Inactive, 0, new DateTime(1900, 1, 1, 0, 0, 0), lastJobMessage));
            }

            // With createJobIfNotExist false, the row is expected to exist already. The workflows
            // pass false only after ensuring the row or in jobs that created it at their start.
            return batchJobMgr.SetLastJobMessage(batchJobID, lastJobMessage);
        }


        /// <summary>
        /// Updates a LastJobMessage.
        /// </summary>
        /// <param name="batchJobID">Human readable batch job ID which is unique per job</param>
        /// <param name="lastJobMessage">The LastJobMessage to set</param>        
        /// <returns>true if ok, false if failed</returns>
        public static bool SetLastJobMessage(string batchJobID, string lastJobMessage)
        {
            // Defaults to creating the row, for callers that have not made sure it exists.
            return SetLastJobMessage(batchJobID, lastJobMessage, true);
        }
        
        /// <summary>
        /// Determines if a jobstatus exist
        /// </summary>
        /// <param name="batchJobID">The ID of the job in human readable text</param> 
        /// <returns>true if it exists otherwise false</returns> 
        public static bool JobStatusExist(string batchJobID)
        {
            return GenericDataMgr.GetBatchJobDataMgr().JobStatusExist(batchJobID);
        }

        /// <summary>
        /// Creates a job status
        /// </summary>
        /// <param name="batchJobStatus">BatchJobStatus object</param> 
        /// <returns>true if it was created otherwise false</returns> 
        public static bool CreateJobStatus(BatchJobStatus batchJobStatus)
        {
            return GenericDataMgr.GetBatchJobDataMgr().CreateJobStatus(batchJobStatus);
        }

        /// <summary>
        /// Updates the job status fields LastSuccess and Status.
        /// </summary>
        /// <param name="jobIDOfUpdatedRecord">Human readable batch job ID which is unique per job</param>
        /// <param name="statusOfUpdatedRecord">The status of the updated job record</param>
        /// <param name="statusToUpdate">The status to update in the job record</param>
        /// <returns>true if it was updated otherwise false</returns> 
        public static bool UpdateJobStatus(string jobIDOfUpdatedRecord, int statusOfUpdatedRecord, int statusToUpdate)
        {
            // Conditional form: the workflows pass Inactive as the expected current status and
            // Active as the new one, and count a false result as a failed start.
            return GenericDataMgr.GetBatchJobDataMgr().UpdateJobStatus(jobIDOfUpdatedRecord, statusOfUpdatedRecord, statusToUpdate);
        }

        /// <summary>
        /// Updates the job status fields LastSuccess and Status.
        /// </summary>
        /// <param name="jobIDOfUpdatedRecord">Human readable batch job ID which is unique per job</param>
        /// <param name="statusToUpdate">The status to update in the job record</param>
        /// <returns>true if it was updated otherwise false</returns> 
        public static bool UpdateJobStatus(string jobIDOfUpdatedRecord, int statusToUpdate)
        {
            // Unconditional form, used by the workflows in a finally block to return the job to
            // Inactive on every exit.
            return GenericDataMgr.GetBatchJobDataMgr().UpdateJobStatus(jobIDOfUpdatedRecord, statusToUpdate);
        }

        /// <summary>
        /// Increases the number of failed starts by one
        /// </summary>
        /// <param name="batchJobID">The ID of the job in human readable text</param> 
        /// <returns>true if it was created otherwise false</returns> 
        public static bool IncreaseNoofFailedStarts(string batchJobID)
        {
            return GenericDataMgr.GetBatchJobDataMgr().IncreaseNoofFailedStarts(batchJobID);
        }

        /// <summary>
        /// Update the job status fields LastSuccess and LastJobMessage.
        /// </summary>
        /// <param name="batchJobID">Human readable batch job ID which is unique per job</param>
        /// <param name="lastSuccess">The time of last success to update in the job record</param>
        /// <param name="lastJobMessage">The job message to update in the job record</param>   
        /// <returns>true if the update was ok, false if it failed</returns>
        public static bool SetLastSuccessInfo(string batchJobID, DateTime lastSuccess, string lastJobMessage)
        {
            // The workflows call this only after a fully successful run, passing a UTC timestamp.
            return GenericDataMgr.GetBatchJobDataMgr().SetLastSuccessInfo(batchJobID, lastSuccess, lastJobMessage);
        }
        #endregion BC methods
}
}
