/*
 * Records one batch job's state by ID: a status code, the count of failed starts, the time of its
 * last success and its last message. DiagBatchJobStatus carries the same five members for
 * diagnostics.
 */
using System;

namespace VideoOS.SCH.Services.Business.Definitions.Custom
{
	public class BatchJobStatus
	{
        #region Public Properties

        public String BatchJobID { get; set; }
        public int Status { get; set; }
        public int NoofFailedStarts { get; set; }
        public DateTime LastSuccess { get; set; }
        public String LastJobMessage { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// There is no parameterless constructor, so every instance is built with all five values
        /// given at once.
        /// </summary>
        public BatchJobStatus(String batchJobID, int status, int noofFailedStarts, DateTime lastSuccess, String lastJobMessage)
        {
            this.BatchJobID = batchJobID;
            this.Status = status;
            this.NoofFailedStarts = noofFailedStarts;
            this.LastSuccess = lastSuccess;
            this.LastJobMessage = lastJobMessage;
        }

        #endregion
      }
}
