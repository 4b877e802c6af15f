/*
 * Stores and reads client sessions in SQL Server tables through the DatabaseConnection wrapper,
 * opening a new connection from ConfigSettings.SQLServerConnectionString in each method that
 * reaches the database and disposing it when the method ends. A session is a Sessions row (ID,
 * client name, optional user name, expiry time) plus the message IDs held in SessionMsgs, and the
 * read methods combine these into Session objects. Writes run inside a ReadCommitted transaction
 * that is committed on success and rolled back before a DatabaseException is rethrown. No state is
 * kept between calls, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using VideoOS.SCH.Services.Business.Definitions.Custom;
using VideoOS.Utilities.Database;
using VideoOS.SCH.Base;

namespace VideoOS.SCH.Services.DataAccess.SQLServer
{
    /// <summary>
    /// Interface for manipulating session data in a SQL database.
    /// </summary>
    public class SessionData : ISessionDataMgr
    {
        /// <summary>
        /// Create a new session.
        /// </summary>
        /// <param name="clientName">Client name</param>
        /// <param name="clientUserName">User name</param>
        /// <param name="expiryTime">Expiry date/time</param>
        /// <param name="sessionID">[OUT] Session ID for the new session</param>
        /// <returns>True if the session was successfully created. False otherwise</returns>
        public bool CreateSession(string clientName, string clientUserName,
            DateTime expiryTime, out Guid sessionID)
        {
            // Both name columns are sent below as VarChar of length 50 and the expiry as DateTime,
            // matching the four placeholders in this statement.
            const string cmdText = "insert into Sessions (SessionID, " +
                "ClientName, " +
                "ClientUserName, " +
                "ExpiryTime) values (@SessionID, @ClientName, " +
                    "@ClientUserName, @ExpiryTime)";

            using (DatabaseConnection dbConn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                using (DatabaseTransaction dbTran = dbConn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    try
                    {
                        using (DatabaseCommand dbCommand = dbConn.CreateCommand(cmdText))
                        {
                            DatabaseParameter param;
                            // The ID is generated here rather than by the database, so the caller
                            // learns it through the out parameter once the insert is committed.
                            sessionID = Guid.NewGuid();
                            param = new DatabaseParameter("@SessionID", SqlDbType.UniqueIdentifier);
                            param.Value = sessionID;
                            dbCommand.AddParameter(param);

                            param = new DatabaseParameter("@ClientName", SqlDbType.VarChar, 50);
                            param.Value = clientName;
                            dbCommand.AddParameter(param);

                            param = new DatabaseParameter("@ClientUserName", SqlDbType.VarChar, 50);
                            // A null user name is stored as SQL NULL, while the client name has no
                            // such check and is passed as given.
                            if (clientUserName == null)
                                param.Value = DBNull.Value;
                            else
                                param.Value = clientUserName;
                            dbCommand.AddParameter(param);

                            param = new DatabaseParameter("@ExpiryTime", SqlDbType.DateTime);
                            param.Value = expiryTime;
                            dbCommand.AddParameter(param);

                            dbCommand.ExecuteNonQuery();
                        }

                        // Only the commit path returns, so the method either yields true or
                        // throws; a DatabaseException rolls back the insert and propagates to the
                        // caller.
                        dbTran.Commit();
                        return true;
                    }
                    catch (DatabaseException)
                    {
                        // An error occured
                        dbTran.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Get details for a session from the database.
        /// </summary>
        /// <param name="sessionID">Session ID for the session</param>
        /// <returns>The session details</returns>
        public VideoOS.SCH.Services.Business.Definitions.Custom.Session GetSession(Guid sessionID)
        {
            //-----------------------------------------
            // Get message IDs
            //-----------------------------------------
            List<int> message_ids = new List<int>();
            // Message IDs are read first, in a separate query on the same connection, so they can
            // be handed to the Session constructor; an unknown session gives an empty list here.
            string cmd = "SELECT MsgID FROM SessionMsgs where SessionID = @SessionID";
            using (DatabaseConnection dbConn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                using (DatabaseCommand cmd2 = dbConn.CreateCommand(cmd))
                {
                    cmd2.AddParameter(new DatabaseParameter("@SessionID", sessionID));
                    using (DatabaseDataReader reader = cmd2.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            message_ids.Add(reader.GetInt32(0));
                        }
                    }
                }



                //-----------------------------------------
                // Get session from db
                //-----------------------------------------
                string clientUsername = null;
                // If no Sessions row matches, null is returned and the message IDs read above are
                // discarded.
                cmd = "select SessionID, ClientName, ClientUserName, ExpiryTime from Sessions where SessionID = @SessionID";
                using (DatabaseCommand cmd4 = dbConn.CreateCommand(cmd))
                {
                    cmd4.AddParameter(new DatabaseParameter("@SessionID", sessionID));
                    using (DatabaseDataReader reader2 = cmd4.ExecuteReader())
                    {
                        if (reader2.Read())
                        {
                            // CreateSession can store NULL in ClientUserName, so a NULL is mapped
                            // back to a null string; ClientName is read without a null check.
                            if (!reader2.IsDBNull(2))
                                clientUsername = reader2.GetString(2);

                            return new Session(reader2.GetGuid(0), message_ids, reader2.GetString(1),
                                clientUsername, reader2.GetDateTime(3));
                        }
                        else
                            return null;
                    }
                }
            }
        }

        /// <summary>
        /// Remove a session from the database.
        /// This will also remove all associated message match expressions.
        /// </summary>
        /// <param name="sessionID">Session ID</param>
        /// <returns>True if the session was successfully removed. False otherwise</returns>
        public bool DeleteSession(Guid sessionID)
        {
            // Rows keyed by the session in the three related tables are removed before the
            // Sessions row itself, and all four deletes share one transaction.
            const string cmd_exprs = "delete from MatchExpressions where SessionID = @SessionID";
            const string cmd_msgWatchers = "delete from MessageWatchers where SessionID = @SessionID";
            const string cmd_msgs = "delete from SessionMsgs where SessionID = @SessionID";
            const string cmd_session = "delete from Sessions where SessionID = @SessionID";

            using (DatabaseConnection dbConn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                using (DatabaseTransaction dbTran = dbConn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    try
                    {
                        using (DatabaseCommand cmd1 = dbConn.CreateCommand(cmd_exprs))
                        {
                            cmd1.AddParameter(new DatabaseParameter("@SessionID", sessionID));
                            cmd1.ExecuteNonQuery();
                        }

                        using (DatabaseCommand cmd2 = dbConn.CreateCommand(cmd_msgWatchers))
                        {
                            cmd2.AddParameter(new DatabaseParameter("@SessionID", sessionID));
                            cmd2.ExecuteNonQuery();
                        }

                        using (DatabaseCommand cmd3 = dbConn.CreateCommand(cmd_msgs))
                        {
                            cmd3.AddParameter(new DatabaseParameter("@SessionID", sessionID));
                            cmd3.ExecuteNonQuery();
                        }

                        using (DatabaseCommand cmd4 = dbConn.CreateCommand(cmd_session))
                        {
                            cmd4.AddParameter(new DatabaseParameter("@SessionID", sessionID));
                            cmd4.ExecuteNonQuery();
                        }

                        // Deleting an unknown ID affects no rows but still commits and returns
                        // true; a DatabaseException undoes every delete done so far and is
                        // rethrown.
                        dbTran.Commit();
                        return true;
                    }
                    catch (DatabaseException)
                    {
                        // An error occured
                        dbTran.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Check if the specified session exists.
        /// </summary>
        /// <param name="sessionID">Session ID</param>
        /// <returns>True if the session exists</returns>
        public bool SessionExists(Guid sessionID)
        {
            const string cmdText = "select COUNT(*) from Sessions where SessionID = @SessionID";

            using (DatabaseConnection dbConn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                using (DatabaseCommand dbCommand = dbConn.CreateCommand(cmdText))
                {
                    dbCommand.AddParameter(new DatabaseParameter("@SessionID", sessionID));
                    // COUNT(*) comes back as an int, and only a count of exactly one counts as
                    // existing, so zero matching rows gives false.
                    if ((int)dbCommand.ExecuteScalar() == 1)
                        return true;
                    else
                        return false;
                }
            }
        }

        /// <summary>
        /// Get session IDs for all sessions whose session expiry time is less than the specified session expire time.
        /// </summary>
        /// <param name="expireTime">Expiry time</param>
        /// <returns>Session IDs of all expired sessions</returns>
        public List<Guid> GetSessionIDsWithExpiryTimeLessThan(DateTime expireTime)
        {
            List<Guid> sessionIDs = new List<Guid>();
            // The comparison is strict: a session whose ExpiryTime equals expireTime is not
            // returned. When nothing matches, an empty list is returned, never null.
            string cmd = "SELECT SessionID FROM Sessions where ExpiryTime < @ExpiryTime";
            using (DatabaseConnection dbConn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                using (DatabaseCommand cmd2 = dbConn.CreateCommand(cmd))
                {
                    cmd2.AddParameter(new DatabaseParameter("@ExpiryTime", expireTime));
                    using (DatabaseDataReader reader = cmd2.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            sessionIDs.Add(reader.GetGuid(0));
                        }
                    }
                }
            }

            return sessionIDs;
        }

        /// <summary>
        /// Get all sessions from the database.
        /// </summary>
        /// <returns>Dictionary containing the sessions with the session ID as the key</returns>
        public Dictionary<Guid, Session> GetAllSessions()
        {
            Dictionary<Guid, Session> sessions = new Dictionary<Guid, Session>();

            List<int> message_ids = new List<int>();
            Session session = null;
            string cmd;

            using (DatabaseConnection dbConn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                // Get sessions
                //-------------
                cmd = "SELECT s.SessionID, s.ClientName, s.ClientUserName, s.ExpiryTime, sm.MsgID FROM Sessions AS s ";
                // The LEFT OUTER JOIN yields one row per session message, and a single row with a
                // NULL MsgID for a session that has none, so such sessions are still returned.
                cmd += "LEFT OUTER JOIN SessionMsgs AS sm ON s.SessionID = sm.SessionID ";
                // Ordering by SessionID keeps all rows of a session together. The loop below
                // relies on this to start a new Session only when the ID changes; otherwise a
                // session could be split and Dictionary.Add would throw on the repeated key.
                cmd += "ORDER BY s.SessionID";

                using (DatabaseCommand cmd2 = dbConn.CreateCommand(cmd))
                {
                    using (DatabaseDataReader reader2 = cmd2.ExecuteReader())
                    {
                        // For rows (A,1), (A,2), (B,NULL) the loop builds A with message IDs 1 and
                        // 2 and B with none, and B is stored by the check after the loop.
                        while (reader2.Read())
                        {
                            // If new session ID (different from last), create a new session
                            if (session == null || session.ID != reader2.GetGuid(0))
                            {
                                // A finished session is stored only when the next ID appears, and
                                // a new list is allocated so the next Session is not built with
                                // the previous one's list object.
                                if (session != null)
                                {
                                    sessions.Add(session.ID, session);
                                    message_ids = new List<int>();
                                }

                                string clientUsername;
                                if (reader2.IsDBNull(2))
                                    clientUsername = null;
                                else
                                    clientUsername = reader2.GetString(2);

                                session = new Session(reader2.GetGuid(0), message_ids, reader2.GetString(1),
                                    clientUsername, reader2.GetDateTime(3));
                            }

                            // Read message IDs for session
                            if (!reader2.IsDBNull(4))
                                session.MessageIDs.Add(reader2.GetInt32(4));
                        }

                        // Add the last one
                        if (session != null)
                            sessions.Add(session.ID, session);
                    }
                }
            }

            // Returns an empty dictionary when the Sessions table has no rows.
            return sessions;
        }

        /// <summary>
        /// Set the session expire time for existing sessions.
        /// </summary>
        /// <param name="sessionIDs">Session IDs</param>
        /// <param name="expiryTime">Expire time</param>
        public void SetSessionExpireTime(IEnumerable<Guid> sessionIDs, DateTime expiryTime)
        {
            // A null collection is logged as an error through the service context, and the method
            // returns without touching the database.
            if (sessionIDs == null)
            {
                ServiceContext.Current.AddErrAndLog((int)GeneralError.NullArgumentNotAllowed, "Invalid session ID array; null reference not allowed in SetSessionExpireTime().", LogType.SERVICE_LOG);
                return;
            }

            // An empty collection does nothing, and this branch also keeps the trimming below from
            // running on a null string.
            if (sessionIDs.Count() > 0)
            {
                string ids = null;
                // Each ID is quoted and followed by a comma, so two IDs give 'id1','id2', once the
                // trailing comma is cut off.
                foreach (Guid sid in sessionIDs)
                    ids += "'" + sid.ToString() + "',";
                ids = ids.Substring(0, ids.Length - 1);

                using (DatabaseConnection dbConn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
                {
                    using (DatabaseTransaction dbTran = dbConn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                    {
                        try
                        {
                            // The quoted IDs are placed directly into the IN list, while the
                            // expiry time goes through a parameter; IDs with no matching row are
                            // simply not updated.
                            string cmdText = "update Sessions set ExpiryTime = @ExpiryTime where SessionID in (" + ids + ")";
                            using (DatabaseCommand dbCommand = dbConn.CreateCommand(cmdText))
                            {
                                dbCommand.AddParameter(new DatabaseParameter("@ExpiryTime", expiryTime));
                                dbCommand.ExecuteNonQuery();
                            }

                            // The update is committed before returning, and a DatabaseException
                            // rolls it back and is rethrown.
                            dbTran.Commit();
                            return;
                        }
                        catch (DatabaseException)
                        {
                            // An error occured
                            dbTran.Rollback();
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get all applications.
        /// </summary>
        /// <returns>The clients of all sessions</returns>
        public List<ServiceChannelClient> GetAllClients()
        {
            List<ServiceChannelClient> retList = new List<ServiceChannelClient>();
            // One client is returned per Sessions row, so a client name used by several sessions
            // appears several times; the second constructor argument is always null here.
            string cmd = "select ClientName from Sessions";

            using (DatabaseConnection dbConn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                using (DatabaseCommand dbCommand = dbConn.CreateCommand(cmd))
                {
                    using (DatabaseDataReader reader = dbCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            retList.Add(new ServiceChannelClient(reader.GetString(0), null));
                        }
                    }
                }
            }

            return retList;
        }
    }
}
