/*
 * Stores and reads batch job status rows in a SQL Server table named BatchJobStatus. Each public
 * method opens its own connection from ConfigSettings.SQLServerConnectionString, runs one
 * parameterized statement and disposes the connection before returning, so no state is shared
 * between calls besides the table itself. The methods that write wrap their statement in a
 * ReadCommitted transaction, commit on success, and roll back and rethrow on a DatabaseException.
 * The two read methods run without a transaction. Job messages are cut to MaxJobMessageLength
 * before they are written, and null messages are stored as SQL NULL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VideoOS.SCH.Services.Business.Definitions.Custom;
using VideoOS.Utilities.Database;

namespace VideoOS.SCH.Services.DataAccess.SQLServer
{
    /// <summary>
    /// This class provides access to batch job data stored on microsoft SQL server.
    /// </summary>
    public class BatchJobData : IBatchJobDataMgr
    {
        /// <summary>
        /// Upper bound on stored job message length, used both to size the VarChar parameter and to
        /// cut longer messages, so the two always agree.
        /// </summary>
        private const int MaxJobMessageLength = 1000;

        /// <summary>
        /// Returns the message unchanged when it is null or at most MaxJobMessageLength characters;
        /// otherwise returns its first MaxJobMessageLength characters, so a 1500-character message
        /// comes back with 1000 and one of exactly 1000 is untouched.
        /// </summary>
        private string TruncateJobMessage(string jobMessage)
        {
            if (jobMessage != null)
            {
                // Substring is only reached for lengths above the limit, so it never runs past the
                // end of the string.
                if (jobMessage.Length > MaxJobMessageLength)
                {
                    jobMessage = jobMessage.Substring(0, MaxJobMessageLength);
                }
            }
            return jobMessage;
        }

        #region IBatchJobDataMgr Members

        /// <summary>
        /// Creates an entry for a batch job status.
        /// </summary>       
        /// <param name="batchJobStatus">Object containaing the batch job status info.</param>
        /// <returns>A value indicating whether entry was created or not.</returns>
        public bool CreateJobStatus(BatchJobStatus batchJobStatus)
        {
            // Reading the connection string throws ServiceChannelException when the app setting is
            // missing or empty, before any database work starts.
            using (DatabaseConnection conn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                // The insert runs in its own transaction so a DatabaseException can undo it
                // through the catch block below.
                using (DatabaseTransaction dbTrn = conn.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    try
                    {
                        // Parameter names in the text must match the names added below; all five
                        // columns are written, so a new row never relies on column defaults for
                        // them.
                        string query = "insert into BatchJobStatus (BatchJobID, [Status], NoofFailedStarts, LastSuccess, LastJobMessage)";
                        query += " values (@BatchJobID, @Status, @NoofFailedStarts, @LastSuccess, @LastJobMessage)";

                        using (DatabaseCommand cmd = conn.CreateCommand(query))
                        {
                            DatabaseParameter param;
                            // Job IDs are sent as fixed-length char(50), so the database pads
                            // shorter IDs with trailing spaces; GetBatchJobStatus trims them back
                            // off.
                            param = new DatabaseParameter("@BatchJobID", SqlDbType.Char, 50);
                            param.Value = batchJobStatus.BatchJobID;
                            cmd.AddParameter(param);

                            param = new DatabaseParameter("@Status", SqlDbType.SmallInt);
                            param.Value = batchJobStatus.Status;
                            cmd.AddParameter(param);

                            param = new DatabaseParameter("@NoofFailedStarts", SqlDbType.Int);
                            param.Value = batchJobStatus.NoofFailedStarts;
                            cmd.AddParameter(param);

                            param = new DatabaseParameter("@LastSuccess", SqlDbType.DateTime);
                            param.Value = batchJobStatus.LastSuccess;
                            cmd.AddParameter(param);

                            // The parameter size is tied to MaxJobMessageLength so that a
                            // truncated message always fits.
                            param = new DatabaseParameter("@LastJobMessage", SqlDbType.VarChar, MaxJobMessageLength);
                            // A null message is mapped to DBNull.Value so the column is written as
                            // SQL NULL; GetBatchJobStatus turns that NULL back into null.
                            if (batchJobStatus.LastJobMessage == null)
                            {
                                param.Value = DBNull.Value;
                            }
                            else
                            {
                                param.Value = TruncateJobMessage(batchJobStatus.LastJobMessage);

                            }
                            cmd.AddParameter(param);

                            // A duplicate job ID or any other database failure surfaces here as an
                            // exception and goes to the catch block, not to a false result.
                            cmd.ExecuteNonQuery();
                        }
                        dbTrn.Commit();
                        // Returns true or throws; this method has no path that returns false.
                        return true;
                    }
                    catch (DatabaseException)
                    {
                        // Only DatabaseException triggers the explicit rollback; the exception is
                        // rethrown unchanged so callers still see the original failure.
                        dbTrn.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Gets job status of a specific batch job or all batch jobs.
        /// </summary>
        /// <param name="batchJobID">Batch job ID or null to obtain the job status for all jobs.</param>
        /// <returns>A list of job status records matching the given job id criteria.</returns>
        public List<BatchJobStatus> GetBatchJobStatus(string batchJobID)
        {
            // Filled row by row and returned even when no rows match, so callers get an empty list
            // rather than null.
            List<BatchJobStatus> statusList = new List<BatchJobStatus>();
            
            using(DatabaseConnection conn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                // RTRIM removes the char(50) padding so returned IDs equal the IDs that were
                // stored; the column order here fixes the ordinals 0 to 4 read below.
                string query = "select RTRIM(BatchJobID) AS BatchJobID, Status, NoofFailedStarts, LastSuccess, LastJobMessage from BatchJobStatus ";
                // A null or empty ID leaves the query without a where clause, which returns status
                // for every job; for example, passing "" yields all rows, not a lookup of an empty
                // ID.
                if(!string.IsNullOrEmpty(batchJobID))
                {
                    query += "where BatchJobID = @BatchJobID";
                } 
                
                using (DatabaseCommand cmd = conn.CreateCommand(query))
                {
                    // The same test as above decides whether the parameter is added, keeping the
                    // query text and its parameters in step.
                    if(!string.IsNullOrEmpty(batchJobID))
                    {
                        DatabaseParameter param = new DatabaseParameter("@BatchJobID", SqlDbType.Char, 50);
                        param.Value = batchJobID;
                        cmd.AddParameter(param);
                    }

                    using (DatabaseDataReader dr = cmd.ExecuteReader())
                    {
                        // No transaction is used for this read, so each row reflects committed
                        // data at the time it is read under the connection's default isolation.
                        while (dr.Read())
                        {
                            string jobMsg;                            
                            // Ordinal 4 is LastJobMessage, the only column checked for NULL before
                            // reading.
                            if (dr.IsDBNull(4))
                            {
                                jobMsg = null;
                            }
                            else
                            {
                                jobMsg = dr.GetString(4);
                            }

                            // Status is read as a 16-bit value to match the smallint parameter
                            // used when writing, and NoofFailedStarts as a 32-bit value to match
                            // its int parameter.
                            statusList.Add(new BatchJobStatus(dr.GetString(0), dr.GetInt16(1), dr.GetInt32(2), dr.GetDateTime(3), jobMsg));
                        }
                    }
                }
            }
            return statusList;
        }

        /// <summary>
        /// Updates a job status record.
        /// </summary>
        /// <param name="batchJobStatus">The object containing status information to update.</param>
        /// <returns>A value indicating whether update was performed or not.</returns>
        /// <remarks>
        /// No update is performed when the job status record does not exist. It is the primary function
        /// of this method to update an existing job status record.
        /// </remarks>
        public bool UpdateJobStatus(BatchJobStatus batchJobStatus)
        {
            // Writes every column of an existing row in one statement; it never inserts, so a
            // missing row yields false rather than a new record.
            using (DatabaseConnection conn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                using (DatabaseTransaction dbTrn = conn.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    try
                    {
                        // Status, failure count, last success and message are all replaced at
                        // once, so fields the caller leaves at default values overwrite what was
                        // stored.
                        string query = "update BatchJobStatus set Status = @Status, NoofFailedStarts = @NoofFailedStarts, LastSuccess = @LastSuccess, LastJobMessage = @LastJobMessage ";
                        query += "where BatchJobID = @BatchJobID";

                        int noofRecordsUpdated;
                        using (DatabaseCommand cmd = conn.CreateCommand(query))
                        {
                            DatabaseParameter param;
                            param = new DatabaseParameter("@BatchJobID", SqlDbType.Char, 50);
                            param.Value = batchJobStatus.BatchJobID;
                            cmd.AddParameter(param);

                            param = new DatabaseParameter("@Status", SqlDbType.SmallInt);
                            param.Value = batchJobStatus.Status;
                            cmd.AddParameter(param);

                            param = new DatabaseParameter("@NoofFailedStarts", SqlDbType.Int);
                            param.Value = batchJobStatus.NoofFailedStarts;
                            cmd.AddParameter(param);

                            param = new DatabaseParameter("@LastSuccess", SqlDbType.DateTime);
                            param.Value = batchJobStatus.LastSuccess;
                            cmd.AddParameter(param);

                            param = new DatabaseParameter("@LastJobMessage", SqlDbType.VarChar, MaxJobMessageLength);
                            if (batchJobStatus.LastJobMessage == null)
                            {
                                param.Value = DBNull.Value;
                            }
                            else
                            {
                                param.Value = TruncateJobMessage(batchJobStatus.LastJobMessage);

                            }
                            cmd.AddParameter(param);
                            
                            // The affected-row count is kept so the result can be decided after
                            // the transaction commits.
                            noofRecordsUpdated = cmd.ExecuteNonQuery();
                        }
                        // The commit happens before the count is checked, so a false result still
                        // leaves a committed transaction; with zero rows matched nothing was
                        // changed.
                        dbTrn.Commit();
                        // Success means exactly one row matched the job ID; zero rows, meaning no
                        // such job, gives false.
                        if (noofRecordsUpdated == 1)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    catch (DatabaseException)
                    {
                        dbTrn.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the status of a job status record witht the given job ID.
        /// </summary>
        /// <param name="jobIDOfUpdatedRecord">The job ID of record to be updated.</param>
        /// <param name="statusOfUpdatedRecord">The status of record to be updated.</param>
        /// <param name="statusToUpdate">The new status value.</param>
        /// <returns>A value indicating whether update was performed or not.</returns>
        public bool UpdateJobStatus(string jobIDOfUpdatedRecord, int statusOfUpdatedRecord, int statusToUpdate)
        {
            // Conditional status change: the row is updated only when its current status still
            // equals statusOfUpdatedRecord, letting a caller move a job from one status to another
            // only if no other change got there first.
            using (DatabaseConnection conn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                using (DatabaseTransaction dbTrn = conn.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    try
                    {
                        // The new status uses its own parameter name, @NewStatus, so it cannot be
                        // confused with the expected current status in the where clause.
                        string query = "update BatchJobStatus set Status = @NewStatus ";
                        // Both conditions must hold; for example, a row stored with status 2 and a
                        // call expecting status 1 matches nothing, so no update happens.
                        query += "where BatchJobID = @BatchJobID and Status = @Status";

                        int noofRecordsUpdated;
                        using (DatabaseCommand cmd = conn.CreateCommand(query))
                        {
                            DatabaseParameter param;
                            param = new DatabaseParameter("@BatchJobID", SqlDbType.Char, 50);
                            param.Value = jobIDOfUpdatedRecord;
                            cmd.AddParameter(param);

                            param = new DatabaseParameter("@Status", SqlDbType.SmallInt);
                            param.Value = statusOfUpdatedRecord;
                            cmd.AddParameter(param);

                            param = new DatabaseParameter("@NewStatus", SqlDbType.SmallInt);
                            param.Value = statusToUpdate;
                            cmd.AddParameter(param);

                            // The row count is the only signal of whether the expected status was
                            // found.
                            noofRecordsUpdated = cmd.ExecuteNonQuery();
                        }
                        dbTrn.Commit();
                        // True means the transition happened; false means the job is missing or
                        // its status differed from the expected value.
                        if (noofRecordsUpdated == 1)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    catch (DatabaseException)
                    {
                        dbTrn.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the status of a job status record witht the given job ID.
        /// </summary>
        /// <param name="jobIDOfUpdatedRecord">The job ID of record to be updated.</param>
        /// <param name="statusToUpdate">The new status value.</param>
        /// <returns>A value indicating whether update was performed or not.</returns>
        public bool UpdateJobStatus(string jobIDOfUpdatedRecord, int statusToUpdate)
        {
            // Unconditional status change: the status is set whatever its current value, unlike
            // the three-argument overload above.
            using (DatabaseConnection conn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                using (DatabaseTransaction dbTrn = conn.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    try
                    {
                        // Only the Status column is touched; failure count, last success and
                        // message stay as stored.
                        string query = "update BatchJobStatus set Status = @Status ";
                        query += "where BatchJobID = @BatchJobID";

                        int noofRecordsUpdated;
                        using (DatabaseCommand cmd = conn.CreateCommand(query))
                        {
                            DatabaseParameter param;
                            param = new DatabaseParameter("@BatchJobID", SqlDbType.Char, 50);
                            param.Value = jobIDOfUpdatedRecord;
                            cmd.AddParameter(param);

                            param = new DatabaseParameter("@Status", SqlDbType.SmallInt);
                            param.Value = statusToUpdate;
                            cmd.AddParameter(param);

                            noofRecordsUpdated = cmd.ExecuteNonQuery();
                        }
                        dbTrn.Commit();
                        // False here only tells the caller that no row had this job ID, since the
                        // status itself is not compared.
                        if (noofRecordsUpdated == 1)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    catch (DatabaseException)
                    {
                        dbTrn.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Set last success info values in batch job status data.
        /// </summary>
        /// <param name="batchJobID">The batch job ID to use in identifying which execution status info to update.</param>
        /// <param name="lastSuccess">Date and time of last success.</param>
        /// <param name="lastJobMessage">The job completion messgae associated to last success.</param>
        /// <returns>A value indicating whether set was performed or not.</returns>
        public bool SetLastSuccessInfo(string batchJobID, DateTime lastSuccess, string lastJobMessage)
        {
            // Records a successful run by setting both the success time and its message in one
            // statement, so the two cannot be updated apart from each other.
            using (DatabaseConnection conn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                using (DatabaseTransaction dbTrn = conn.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    try
                    {
                        // Status and NoofFailedStarts are left as they are; resetting them is up
                        // to other calls.
                        string query = "update BatchJobStatus set LastSuccess = @LastSuccess, LastJobMessage = @LastJobMessage ";
                        query += "where BatchJobID = @BatchJobID";

                        int noofRecordsUpdated;
                        using (DatabaseCommand cmd = conn.CreateCommand(query))
                        {
                            DatabaseParameter param;
                            param = new DatabaseParameter("@BatchJobID", SqlDbType.Char, 50);
                            param.Value = batchJobID;
                            cmd.AddParameter(param);

                            param = new DatabaseParameter("@LastSuccess", SqlDbType.DateTime);
                            param.Value = lastSuccess;
                            cmd.AddParameter(param);

                            // The message goes through the same null-to-DBNull and truncation
                            // steps as in CreateJobStatus, so stored messages never exceed
                            // MaxJobMessageLength.
                            param = new DatabaseParameter("@LastJobMessage", SqlDbType.VarChar, MaxJobMessageLength);
                            if (lastJobMessage == null)
                            {
                                param.Value = DBNull.Value;
                            }
                            else
                            {
                                param.Value = TruncateJobMessage(lastJobMessage);
                            }
                            cmd.AddParameter(param);

                            noofRecordsUpdated = cmd.ExecuteNonQuery();
                        }
                        dbTrn.Commit();
                        // Returns false when no row has this job ID; nothing is inserted in that
                        // case.
                        if (noofRecordsUpdated == 1)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    catch (DatabaseException)
                    {
                        dbTrn.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Set last job completion message in batch job status data.
        /// </summary>
        /// <param name="batchJobID">The batch job ID to use in identifying which execution status info to update.</param>
        /// <param name="lastJobMessage">The job completion messgae associated to last success.</param>
        /// <returns>A value indicating whether set was performed or not.</returns>
        public bool SetLastJobMessage(string batchJobID, string lastJobMessage)
        {
            // Changes only the message column, leaving the last success time as it was, for a
            // message that is not tied to a successful run.
            using (DatabaseConnection conn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                using (DatabaseTransaction dbTrn = conn.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    try
                    {
                        // Passing null clears the stored message to SQL NULL instead of leaving it
                        // unchanged.
                        string query = "update BatchJobStatus set LastJobMessage = @LastJobMessage ";
                        query += "where BatchJobID = @BatchJobID";

                        int noofRecordsUpdated;
                        using (DatabaseCommand cmd = conn.CreateCommand(query))
                        {
                            DatabaseParameter param;
                            param = new DatabaseParameter("@BatchJobID", SqlDbType.Char, 50);
                            param.Value = batchJobID;
                            cmd.AddParameter(param);

                            param = new DatabaseParameter("@LastJobMessage", SqlDbType.VarChar, MaxJobMessageLength);
                            if (lastJobMessage == null)
                            {
                                param.Value = DBNull.Value;
                            }
                            else
                            {
                                // For example, a 1200-character message is stored as its first
                                // 1000 characters.
                                param.Value = TruncateJobMessage(lastJobMessage);
                            }
                            cmd.AddParameter(param);

                            noofRecordsUpdated = cmd.ExecuteNonQuery();
                        }
                        dbTrn.Commit();
                        if (noofRecordsUpdated == 1)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    catch (DatabaseException)
                    {
                        dbTrn.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Increases the number of failed starts by one for the given ID.
        /// </summary>
        /// <param name="batchJobID">The batch job ID to use in identifying the execution status info to update.</param>
        /// <returns>A value indicating whether update was performed or not.</returns>
        public bool IncreaseNoofFailedStarts(string batchJobID)
        {
            // Adds one to the failure counter for a job without reading it first.
            using (DatabaseConnection conn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                using (DatabaseTransaction dbTrn = conn.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    try
                    {
                        // The increment is computed by the database inside the update, so the new
                        // value comes from the stored one; for example, a stored count of 3
                        // becomes 4 even if the caller holds an older copy of the row.
                        string query = "update BatchJobStatus set NoofFailedStarts = NoofFailedStarts + 1 ";
                        query += "where BatchJobID = @BatchJobID";

                        int noofRecordsUpdated;
                        using (DatabaseCommand cmd = conn.CreateCommand(query))
                        {
                            DatabaseParameter param;
                            param = new DatabaseParameter("@BatchJobID", SqlDbType.Char, 50);
                            param.Value = batchJobID;
                            cmd.AddParameter(param);

                            noofRecordsUpdated = cmd.ExecuteNonQuery();
                        }
                        dbTrn.Commit();
                        // False means no row had this job ID, in which case no counter was
                        // changed.
                        if (noofRecordsUpdated == 1)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    catch (DatabaseException)
                    {
                        dbTrn.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the batch job status data with a given job ID.
        /// </summary>
        /// <param name="batchJobID">The batch job ID of batch ojb status info to delete.</param>
        /// <returns>A value indicating whether delete was performed or not.</returns>
        public bool DeleteJobStatus(string batchJobID)
        {
            // Removes the status row for one job; there is no cascading or follow-up work in this
            // method.
            using (DatabaseConnection conn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                using (DatabaseTransaction dbTrn = conn.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    try
                    {
                        // Rows are matched by the char(50) ID, the same key used by the other
                        // methods here.
                        string query = "delete from BatchJobStatus where BatchJobID = @BatchJobID";

                        int noofRecordsUpdated;
                        using (DatabaseCommand cmd = conn.CreateCommand(query))
                        {
                            DatabaseParameter param;
                            param = new DatabaseParameter("@BatchJobID", SqlDbType.Char, 50);
                            param.Value = batchJobID;
                            cmd.AddParameter(param);

                            noofRecordsUpdated = cmd.ExecuteNonQuery();
                        }
                        dbTrn.Commit();
                        // True only when exactly one row was deleted; a job ID with no row gives
                        // false rather than an error.
                        if (noofRecordsUpdated == 1)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    catch (DatabaseException)
                    {
                        dbTrn.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether job status data with the given job ID exists or not.
        /// </summary>
        /// <param name="batchJobID">The batch job ID of batch ojb status info to check.</param>
        /// <returns>A value indicating whether job status entry for the given ID exists or not.</returns>
        public bool JobStatusExist(string batchJobID)
        {
            // Read-only check with no transaction; the answer can change as soon as the connection
            // is closed.
            using (DatabaseConnection conn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                // COUNT(*) always returns one row with a single value, so ExecuteScalar has a
                // result even when no row matches.
                string query = "select COUNT(*) from BatchJobStatus where BatchJobID = @BatchJobID";
           
                using (DatabaseCommand cmd = conn.CreateCommand(query))
                {
                    DatabaseParameter param = new DatabaseParameter("@BatchJobID", SqlDbType.Char, 50);
                    param.Value = batchJobID;
                    cmd.AddParameter(param);
                    // COUNT(*) yields an int in SQL Server, which is why the cast to int is used.
                    int res = (int)cmd.ExecuteScalar();
                    // Only a count of exactly one counts as existing; a count of zero returns
                    // false, and so would any count above one.
                    if (res == 1)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        #endregion
    }
}
