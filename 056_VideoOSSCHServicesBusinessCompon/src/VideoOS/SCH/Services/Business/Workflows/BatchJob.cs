using System;
using System.Linq;
using VideoOS.SCH.Services.Business.Components;
using VideoOS.SCH.Services.Business.Definitions.Custom;
using VideoOS.SCH.Base;
using BC = VideoOS.SCH.Services.Business.Components;

namespace VideoOS.SCH.Services.Business.Workflows
{
    /// <summary>
    /// Implements the batch jobs
    /// </summary>
    public class BatchJob
    {
        /// <summary>
        /// Exception messages are truncated if they are longer than this
        /// </summary>
        private const int MaxExceptionMsgLengthToLog = 270;

        #region Job names

        /// <summary>
        /// Human readable name for the session cleanup job
        /// </summary>
        public static string SessionCleanupJobName
        {
            get
            {
                // The job name is the key of its status row. Changing a suffix makes the job start
                // a new row and leaves the old one in place.
                return Application.GetServerName() + "_SessionCleanup";
            }
        }

        /// <summary>
        /// Human readable name for the delete non-session messages job
        /// </summary>
        public static string DeleteNonSessionMessagesJobName
        {
            get
            {
                return Application.GetServerName() + "_MessageCleanup";
            }
        }

        /// <summary>
        /// Human readable name for the session message indicator update job
        /// </summary>
        public static string SessionMsgIndicatorUpdateJobName
        {
            get
            {
                return Application.GetServerName() + "_SessionMsgIndicatorUpdate";
            }
        }

        #endregion Job names

        #region Job execution methods

        /// <summary>
        /// Delete expired sessions and orphaned session related data (message watch rows with no session)
        /// </summary>
        /// <returns>true if OK, false if failed</returns>
        public bool SessionCleanup()
        {
            bool sessionBatchOK;
            bool orphanedDataCleanupOK;
            string infoMsg = null;
            string errMsg = null;

            // First update (or create if missing) the batch job status and start time of the job.
            // Note: This is required here due to the "detached child entities" problem since the ADO.NET Entity framework is used.
            //       See class diagram in CoreDescLocal-Part3-DataAccessAndSecurity.vsd (for more explanation).
            if (!BC.BatchJob.JobStatusExist(SessionCleanupJobName))
            {
                // The row starts Inactive so the conditional Inactive-to-Active update just below
                // can succeed on a first run.
                BC.BatchJob.CreateJobStatus(new BatchJobStatus(SessionCleanupJobName,
                                                               (int)BC.BatchJob.JobStatus.Inactive,
                                                               0,
                                                               new DateTime(1900, 1, 1, 0, 0, 0),
                                                               null));
            }

            // A false result is only counted as a failed start; the cleanup still runs.
            if (!BC.BatchJob.UpdateJobStatus(SessionCleanupJobName, (int)BC.BatchJob.JobStatus.Inactive, (int)BC.BatchJob.JobStatus.Active))
            {
                BC.BatchJob.IncreaseNoofFailedStarts(SessionCleanupJobName);
            }

            try
            {
                BC.Session sessionBC = new BC.Session();
                sessionBatchOK = sessionBC.DeleteExpiredSessions();

                if (sessionBatchOK)
                {
                    infoMsg = "Delete expired sessions OK.";
                }
                else
                {
                    infoMsg = "Delete expired sessions failed.";
                }

                // This snapshot lets the second count report only errors added by the orphan
                // cleanup. For example, 2 here and 5 afterwards gives "Number of errors: 2." and
                // then "Number of errors: 3.".
                int noOfSessionErrors = ServiceContext.Current.Errors.Count;
                infoMsg = infoMsg + " Number of errors: " + noOfSessionErrors.ToString() + ".";

                BC.MessageWatch messageWatchBC = new BC.MessageWatch();
                orphanedDataCleanupOK = messageWatchBC.DeleteMessageWatchOrphans();

                if (orphanedDataCleanupOK)
                {
                    infoMsg += " Delete msg watch orphans OK.";
                }
                else
                {
                    infoMsg += " Delete msg watch orphans failed.";
                }

                infoMsg = infoMsg + " Number of errors: " + (ServiceContext.Current.Errors.Count - noOfSessionErrors).ToString() + ".";

                // Lists the error number of every error in the context, covering both steps.
                foreach (ErrorItem error in ServiceContext.Current.Errors)
                {
                    if (errMsg == null)
                    {
                        // Appending to null yields just the number, so the list has no leading
                        // separator, e.g. "101, 205".
                        errMsg += error.ErrorNumber.ToString();
                    }
                    else
                    {
                        errMsg = errMsg + ", " + error.ErrorNumber.ToString();
                    }
                }

                // The server log is written only when at least one error exists. Otherwise the
                // summary goes only into the job status row.
                if (errMsg != null)
                {
                    infoMsg = infoMsg + " {" + errMsg + "}";

                    // Log the returned data
                    ServiceContext.Current.LogToServerLog((int)ServiceContext.LogTypeContext.BC, infoMsg, LogType.Operator);
                }

                // LastSuccess advances only when both steps succeed. False is passed because the
                // row was ensured at the start.
                if (sessionBatchOK && orphanedDataCleanupOK)
                {
                    BC.BatchJob.SetLastSuccessInfo(SessionCleanupJobName, DateTime.UtcNow, infoMsg);
                }
                else
                {
                    BC.BatchJob.SetLastJobMessage(SessionCleanupJobName, infoMsg, false);
                }

                return sessionBatchOK && orphanedDataCleanupOK;
            }
            catch (Exception ex)
            {
                // Note: The format of the log message is re-used in the WinEventLog logging in this service wrapper BL service.
                string exMsg = "<null message>";
                // Messages longer than 270 characters are cut and marked with "...", so at most
                // 273 characters reach the job row.
                if (ex.Message != null)
                {
                    if (ex.Message.Length > MaxExceptionMsgLengthToLog)
                    {
                        exMsg = ex.Message.Substring(0, MaxExceptionMsgLengthToLog) + "...";
                    }
                    else
                    {
                        exMsg = ex.Message;
                    }
                }

                BC.BatchJob.SetLastJobMessage(SessionCleanupJobName, "Exception occurred: " + exMsg, false);

                // Rethrown with the original stack trace after the message is stored; the finally
                // block still resets the status.
                throw;
            }
            finally
            {
                // Runs on every exit, including the rethrow, so the next run finds the row
                // Inactive and its conditional start succeeds.
                BC.BatchJob.UpdateJobStatus(SessionCleanupJobName, (int)BC.BatchJob.JobStatus.Inactive);
            }
        }

        /// <summary>
        /// Delete non-session messages from the message pool table
        /// </summary>
        /// <returns></returns>
        public bool MessageCleanup()
        {
            bool messageBatchOK;
            string infoMsg = null;
            string errMsg = null;

            // First update (or create if missing) the batch job status and start time of the job.
            // Note: This is required here due to the "detached child entities" problem since the ADO.NET Entity framework is used.
            //       See class diagram in CoreDescLocal-Part3-DataAccessAndSecurity.vsd (for more explanation).
            if (!BC.BatchJob.JobStatusExist(DeleteNonSessionMessagesJobName))
            {
                // Same creation step as in SessionCleanup, so the Inactive-to-Active update below
                // has a row to act on.
                BC.BatchJob.CreateJobStatus(new BatchJobStatus(DeleteNonSessionMessagesJobName,
                                                               (int)BC.BatchJob.JobStatus.Inactive,
                                                               0,
                                                               new DateTime(1900, 1, 1, 0, 0, 0),
                                                               null));
            }

            if (!BC.BatchJob.UpdateJobStatus(DeleteNonSessionMessagesJobName, (int)BC.BatchJob.JobStatus.Inactive, (int)BC.BatchJob.JobStatus.Active))
            {
                BC.BatchJob.IncreaseNoofFailedStarts(DeleteNonSessionMessagesJobName);
            }

            try
            {
                BC.Message messageBC = new BC.Message();
                messageBatchOK = messageBC.DeleteNonSessionMessages();

                if (messageBatchOK)
                {
                    infoMsg = "Delete non-session messages OK.";
                }
                else
                {
                    infoMsg = "Delete non-session messages failed.";
                }

                // With a single step, this count covers every error in the context.
                infoMsg = infoMsg + " Number of errors: " + ServiceContext.Current.Errors.Count.ToString() + ".";

                foreach (ErrorItem error in ServiceContext.Current.Errors)
                {
                    if (errMsg == null)
                    {
                        // Each ErrorItem is appended in its string form, not by ErrorNumber as in
                        // SessionCleanup.
                        errMsg += error;
                    }
                    else
                    {
                        errMsg = errMsg + ", " + error;
                    }
                }

                if (errMsg != null)
                {
                    infoMsg = infoMsg + " {" + errMsg + "}";

                    // Log the returned data
                    ServiceContext.Current.LogToServerLog((int)ServiceContext.LogTypeContext.BC, infoMsg, LogType.Operator);
                }

                // Only a successful delete stamps LastSuccess with the current UTC time.
                if (messageBatchOK)
                {
                    BC.BatchJob.SetLastSuccessInfo(DeleteNonSessionMessagesJobName, DateTime.UtcNow, infoMsg);
                }
                else
                {
                    BC.BatchJob.SetLastJobMessage(DeleteNonSessionMessagesJobName, infoMsg, false);
                }

                return messageBatchOK;
            }
            catch (Exception ex)
            {
                // Note: The format of the log message is re-used in the WinEventLog logging in this service wrapper BL service.
                string exMsg = "<null message>";
                if (ex.Message != null)
                {
                    if (ex.Message.Length > MaxExceptionMsgLengthToLog)
                    {
                        exMsg = ex.Message.Substring(0, MaxExceptionMsgLengthToLog) + "...";
                    }
                    else
                    {
                        exMsg = ex.Message;
                    }
                }

                BC.BatchJob.SetLastJobMessage(DeleteNonSessionMessagesJobName, "Exception occurred: " + exMsg, false);

                throw;
            }
            finally
            {
                messageBatchOK = BC.BatchJob.UpdateJobStatus(DeleteNonSessionMessagesJobName, (int)BC.BatchJob.JobStatus.Inactive);
            }
        }

        /// <summary>
        /// Update the session message indicator.
        /// </summary>
        /// <returns></returns>
        public bool SessionMsgIndicatorUpdate()
        {
            bool messageBatchOK;
            string infoMsg = null;
            string errMsg = null;

            // This job has no status-row setup and no Active/Inactive tracking. Its row is written
            // only on failure or exception, so a successful run leaves it untouched.
            try
            {
                messageBatchOK = SessionMsgIndicatorUpdater.UpdateSessionMsgIndicatorData();

                if (!messageBatchOK)
                {
                    infoMsg = "Update of session message indicator failed. Number of errors: " + ServiceContext.Current.Errors.Count.ToString() + ".";
                    foreach (ErrorItem error in ServiceContext.Current.Errors)
                    {
                        if (errMsg == null)
                        {
                            errMsg += error;
                        }
                        else
                        {
                            errMsg = errMsg + ", " + error;
                        }
                    }

                    // With no recorded errors the message keeps only the count, and it is still
                    // logged below.
                    if (errMsg != null)
                    {
                        infoMsg = infoMsg + " {" + errMsg + "}";
                    }

                    // Log the returned data
                    ServiceContext.Current.LogToServerLog((int)ServiceContext.LogTypeContext.BC, infoMsg, LogType.Operator);

                    // Passing true creates the row on the first failure, because this job never
                    // creates it beforehand.
                    BC.BatchJob.SetLastJobMessage(SessionMsgIndicatorUpdateJobName, infoMsg, true);
                }

                return messageBatchOK;
            }
            catch (Exception ex)
            {
                // Note: The format of the log message is re-used in the WinEventLog logging in this service wrapper BL service.
                string exMsg = "<null message>";
                if (ex.Message != null)
                {
                    if (ex.Message.Length > MaxExceptionMsgLengthToLog)
                    {
                        exMsg = ex.Message.Substring(0, MaxExceptionMsgLengthToLog) + "...";
                    }
                    else
                    {
                        exMsg = ex.Message;
                    }
                }

                // Passing true creates the row here for the same reason, before the exception is
                // rethrown.
                BC.BatchJob.SetLastJobMessage(SessionMsgIndicatorUpdateJobName, "Exception occurred: " + exMsg, true);

                throw;
            }
        }

        #endregion Job execution methods
    }
}
