/*
 * Stores and reads message watches in SQL Server: a MessageWatchers row per session ID and message
 * type name, and any number of MatchExpressions rows (data key, data value, operator name) under
 * it. Each public method opens its own connection from ConfigSettings.SQLServerConnectionString,
 * and every write runs in a ReadCommitted transaction that commits after its last statement or, on
 * DatabaseException, rolls back and rethrows. Writes put the watcher row in before its expressions
 * and take expressions out before watchers. Reads use a left outer join, so a watcher with no
 * expressions still comes back as one row with null expression columns, and the rows are folded
 * into MessageWatch objects. The private helpers take the caller's connection so their statements
 * run alongside the caller's other work on it.
 */
using System;
using System.Data;
using System.Collections.Generic;
using VideoOS.Utilities.Database;
using VideoOS.SCH.Base;
using VideoOS.SCH.Services;
using VideoOS.SCH.Services.Business.Definitions.Custom;

namespace VideoOS.SCH.Services.DataAccess.SQLServer
{
    /// <summary>
    /// The class has no fields; every public method opens and disposes its own connection, so
    /// nothing is carried from one call to the next.
    /// </summary>
    public class MessageWatchData : IMessageWatchDataMgr
    {
        //-------------------------------- Create Message Watcher --------------------------------//
        #region Create MessageWatcher

        /// <summary>
        /// Creates a MessageWatch in the database for the specified MessageTypeName.
        /// A MessageWatch is the association between a watcher (SessionID) and what messages that watcher is interested in.
        /// </summary>
        /// <param name="sessionID">The session ID for the watcher; usually the SCH subscriber's session ID.</param>
        /// <param name="messageTypeName">The message type name the watcher is interested in.</param>
        public void CreateMessageWatch(Guid sessionID, string messageTypeName)
        {
            using (DatabaseConnection conn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                // Only DatabaseException is caught below; any other exception type leaves through
                // the using blocks without the explicit Rollback call.
                using (DatabaseTransaction transaction = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    try
                    {
                        // Unlike CreateMatchExpressions, no lookup for an existing watcher is made
                        // first, so if the database rejects the insert the DatabaseException is
                        // rolled back and rethrown to the caller.
                        InsertMessageWatcher(conn, sessionID, messageTypeName);
                        transaction.Commit();
                    }
                    catch (DatabaseException)
                    {
                        transaction.Rollback();
                        // A bare throw keeps the original exception and its stack trace after the
                        // rollback.
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Queries the database for watchers for the specified MessageWatch.
        /// </summary>
        /// <param name="conn">The database connection.</param>
        /// <param name="sessionID">The session ID of the watcher.</param>
        /// <param name="msgTypeName">The message type name the watcher is interested in.</param>
        private MessageWatch GetMessageWatcher(DatabaseConnection conn, Guid sessionID, String msgTypeName)
        {
            String sqlCmd;
            DatabaseParameter parameter;
            // Stays null when no row matches, which CreateMatchExpressions takes to mean the
            // watcher does not exist yet.
            MessageWatch messageWatch = null;

            // RTRIM strips the padding of the fixed-length Char columns (as the Char parameters
            // declare them), so names read back compare equal to unpadded strings; MsgDataValue is
            // NVarChar and is left as is.
            sqlCmd = "SELECT mw.SessionID, RTRIM(mw.MsgTypeName) AS MsgTypeName, RTRIM(me.MsgDataKey) AS MsgDataKey, me.MsgDataValue, RTRIM(me.MatchOprName) as MatchOprName ";
            // The left outer join returns one row for a watcher with no expressions, with columns
            // 2 to 4 null, so such a watcher is still found.
            sqlCmd += "FROM MessageWatchers AS mw LEFT OUTER JOIN ";
            sqlCmd += "MatchExpressions AS me ON mw.SessionID = me.SessionID AND mw.MsgTypeName = me.MsgTypeName ";
            sqlCmd += "WHERE (mw.SessionID = @SessionID) AND (mw.MsgTypeName = @MsgTypeName)";
            using (DatabaseCommand command = conn.CreateCommand(sqlCmd))
            {
                parameter = new DatabaseParameter("@SessionID", SqlDbType.UniqueIdentifier);
                parameter.Value = sessionID;
                command.AddParameter(parameter);

                parameter = new DatabaseParameter("@MsgTypeName", SqlDbType.Char, 30);
                parameter.Value = msgTypeName;
                command.AddParameter(parameter);


                using (DatabaseDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        // The WHERE clause pins both SessionID and MsgTypeName, so every row
                        // belongs to the same watcher and only the first row needs to build it.
                        if (messageWatch == null)
                        {
                            messageWatch = new MessageWatch(dataReader.GetGuid(0), dataReader.GetString(1));
                        }

                        // A watcher with two expressions yields two rows and one MessageWatch with
                        // two expressions added; a watcher with none yields one row and no
                        // expression is added.
                        if (!dataReader.IsDBNull(2)) // MatchExpressions may be null; i.e. message watch with no data to match
                        {
                            messageWatch.Expressions.Add(
                                new MatchExpression(
                                    new Business.Definitions.Custom.MessageData(dataReader.GetString(2), dataReader.GetString(3)),
                                    dataReader.GetString(4)));
                        }
                    }
                }
            }

            return messageWatch;
        }

        /// <summary>
        /// Inserts a MessageWatch into the database
        /// </summary>
        /// <param name="conn">The database connection.</param>
        /// <param name="sessionID">The session ID.</param>
        /// <param name="msgTypeName">The message type name.</param>

        private void InsertMessageWatcher(DatabaseConnection conn, Guid sessionID, String msgTypeName)
        {
            // Inserts exactly one watcher row with no check for an existing one; callers decide
            // whether it is needed, and it runs on the connection passed in.
            String sqlCmd = "insert into MessageWatchers (SessionID, MsgTypeName) ";
            sqlCmd += "values (@SessionID, @MsgTypeName)";

            DatabaseParameter parameter;

            using (DatabaseCommand command = conn.CreateCommand(sqlCmd))
            {
                parameter = new DatabaseParameter("@SessionID", SqlDbType.UniqueIdentifier);
                parameter.Value = sessionID;
                command.AddParameter(parameter);

                parameter = new DatabaseParameter("@MsgTypeName", SqlDbType.Char, 30);
                parameter.Value = msgTypeName;
                command.AddParameter(parameter);

                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts a list of match expressions into the database. The message watcher must previously exist.
        /// </summary>
        /// <param name="conn">The database connection.</param>
        /// <param name="sessionID">The session ID.</param>
        /// <param name="msgTypeName">The message type name.</param>
        /// <param name="matchExpressions">A list of match expressions.</param>
        /// <returns>
        /// The number of match expressions inserted.
        /// </returns>
        private int InsertMatchExpressions(DatabaseConnection conn, Guid sessionID, String msgTypeName, List<MatchExpression> matchExpressions)
        {
            String sqlCmd;
            DatabaseParameter parameter;

            // Counts only statements whose ExecuteNonQuery returned; if one throws, the exception
            // propagates and no count is returned.
            int expressionsInserted = 0;

            // based on FK, message watcher must exist
            foreach (MatchExpression matchExpression in matchExpressions)
            {
                // A new command with fresh parameters is built per expression; for example three
                // expressions issue three inserts and return 3, and an empty list issues none and
                // returns 0.
                sqlCmd = "insert into MatchExpressions (SessionID, MsgTypeName, MsgDataKey, MsgDataValue, MatchOprName) ";
                sqlCmd += "values (@SessionID, @MsgTypeName, @MsgDataKey, @MsgDataValue, @MatchOprName)";
                using (DatabaseCommand command = conn.CreateCommand(sqlCmd))
                {
                    parameter = new DatabaseParameter("@SessionID", SqlDbType.UniqueIdentifier);
                    parameter.Value = sessionID;
                    command.AddParameter(parameter);

                    parameter = new DatabaseParameter("@MsgTypeName", SqlDbType.Char, 30);
                    parameter.Value = msgTypeName;
                    command.AddParameter(parameter);

                    // Column widths are key Char(20), value NVarChar(50) and operator Char(10),
                    // matching the parameters used again in DeleteMatchExpressions.
                    parameter = new DatabaseParameter("@MsgDataKey", SqlDbType.Char, 20);
                    parameter.Value = matchExpression.Data.Key;
                    command.AddParameter(parameter);

                    parameter = new DatabaseParameter("@MsgDataValue", SqlDbType.NVarChar, 50);
                    parameter.Value = matchExpression.Data.Value;
                    command.AddParameter(parameter);

                    parameter = new DatabaseParameter("@MatchOprName", SqlDbType.Char, 10);
                    parameter.Value = matchExpression.OperatorName;
                    command.AddParameter(parameter);

                    command.ExecuteNonQuery();
                    expressionsInserted++;
                }
            }

            return expressionsInserted;
        }

        /// <summary>
        /// Determines if two match expressions are equal.
        /// </summary>
        /// <param name="expr1">The expr1.</param>
        /// <param name="expr2">The expr2.</param>
        private bool EqualExpressions(MatchExpression expr1, MatchExpression expr2)
        {
            // Key, operator and value must all match with ordinary case-sensitive string equality;
            // since stored keys and operators are read back trimmed, an incoming key such as "abc
            // " does not equal a stored "abc".
            if ((expr1.Data.Key == expr2.Data.Key) &&
                (expr1.OperatorName == expr2.OperatorName) &&
                (expr1.Data.Value == expr2.Data.Value))
                return true;

            return false;
        }

        /// <summary>
        /// Determines if an expression exists in the list.
        /// </summary>
        /// <param name="expr1">The expression.</param>
        /// <param name="expressions">The expressions.</param>
        private bool ExpressionExistInList(MatchExpression expr1, List<MatchExpression> expressions)
        {
            // A null list is treated as empty and yields false; otherwise the list is scanned in
            // order and stops at the first equal expression.
            if (expressions != null)
            {
                foreach (MatchExpression expr2 in expressions)
                {
                    if (EqualExpressions(expr1, expr2))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Creates or adds to the list of match expressions in the database for a particular MessageWatch.
        /// Attempts to create MatchExpressions for nonexistent MessageWatches will result in the creation of the
        /// MessageWatch and the MatchExpressions, if any, provided.
        /// </summary>
        /// <param name="messageWatch">The message watch.</param>
        /// <returns>
        /// The number of MatchExpressions created.
        /// </returns>
        public int CreateMatchExpressions(MessageWatch messageWatch)
        {
            MessageWatch currentMessageWatch;
            int expressionsCreated = 0;

            using (DatabaseConnection conn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                using (DatabaseTransaction transaction = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    try
                    {
                        // The current watcher and its stored expressions are read on the same
                        // connection as the inserts that follow.
                        currentMessageWatch = GetMessageWatcher(conn, messageWatch.SessionID, messageWatch.MessageTypeName);

                        // A null result means no watcher row exists, so it is inserted first and
                        // the expression inserts below can refer to it.
                        if (currentMessageWatch == null)
                        {
                            InsertMessageWatcher(conn, messageWatch.SessionID, messageWatch.MessageTypeName);
                        }

                        // Collects only the expressions that will be inserted, so the returned
                        // count excludes any that are skipped.
                        List<MatchExpression> listExpressions = new List<MatchExpression>();
                        foreach (MatchExpression expr in messageWatch.Expressions)
                        {
                            // Duplicates are judged only against expressions already stored; when
                            // the watcher was just inserted, currentMessageWatch is null and every
                            // incoming expression is kept.
                            if (currentMessageWatch != null && ExpressionExistInList(expr, currentMessageWatch.Expressions))
                            {
                                // A duplicate is logged and reported through the service context
                                // but not thrown, so the rest go ahead; for example stored {A} and
                                // incoming {A, B} logs one error, inserts B and returns 1.
                                ServiceContext.Current.AddErrAndLog((int)AppDataError.UniqueKeyCheckFailed, "Invalid MatchExpression; duplicate expressions are not allowed when creating a MatchExpression.", LogType.Critical);
                            }
                            else
                            {
                                listExpressions.Add(expr);
                            }
                        }

                        // With nothing left to insert this returns 0, yet a newly inserted watcher
                        // row is still committed below.
                        expressionsCreated = InsertMatchExpressions(conn, messageWatch.SessionID, messageWatch.MessageTypeName, listExpressions);

                        transaction.Commit();
                    }
                    catch (DatabaseException)
                    {
                        transaction.Rollback();
                        throw;
                    }
                }
            }

            return expressionsCreated;
        }

        #endregion Create MessageWatcher

        //-------------------------------- Delete Message Watcher --------------------------------//
        #region Delete MessageWatcher

        /// <summary>
        /// Deletes the message watchers for the specified sessionId.
        /// </summary>
        /// <param name="sessionID">The session ID.</param>
        public bool DeleteMessageWatchers(Guid sessionID)
        {
            String sqlCmd;
            DatabaseParameter parameter;

            using (DatabaseConnection conn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                using (DatabaseTransaction transaction = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    try
                    {
                        // Expressions are deleted before watchers because expression rows refer to
                        // watcher rows; this removes every message type watched by the session.
                        sqlCmd = "delete from MatchExpressions where SessionID = @SessionID";

                        using (DatabaseCommand command = conn.CreateCommand(sqlCmd))
                        {
                            parameter = new DatabaseParameter("@SessionID", SqlDbType.UniqueIdentifier);
                            parameter.Value = sessionID;
                            command.AddParameter(parameter);

                            command.ExecuteNonQuery();
                        }

                        // Removes all watcher rows for the session whatever their message type; no
                        // rows matching is not an error.
                        sqlCmd = "delete from MessageWatchers where SessionID = @SessionID";

                        using (DatabaseCommand command = conn.CreateCommand(sqlCmd))
                        {
                            parameter = new DatabaseParameter("@SessionID", SqlDbType.UniqueIdentifier);
                            parameter.Value = sessionID;
                            command.AddParameter(parameter);

                            command.ExecuteNonQuery();
                        }

                        transaction.Commit();
                    }
                    catch (DatabaseException)
                    {
                        transaction.Rollback();
                        throw;
                    }

                    // Reached only after a commit, so the result is always true; failures surface
                    // as rethrown exceptions, never as false.
                    return true;
                }
            }
        }

        /// <summary>
        /// Deletes a message watcher.
        /// </summary>
        /// <param name="sessionID">The session ID.</param>
        /// <param name="messageTypeName">Name of the message type.</param>
        public bool DeleteMessageWatch(Guid sessionID, string messageTypeName)
        {
            String sqlCmd;
            DatabaseParameter parameter;

            using (DatabaseConnection conn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                using (DatabaseTransaction transaction = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    try
                    {
                        // Same order as DeleteMessageWatchers, limited to one session and message
                        // type pair.
                        sqlCmd = "delete from MatchExpressions where SessionID = @SessionID and MsgTypeName = @MsgTypeName";

                        using (DatabaseCommand command = conn.CreateCommand(sqlCmd))
                        {
                            parameter = new DatabaseParameter("@SessionID", SqlDbType.UniqueIdentifier);
                            parameter.Value = sessionID;
                            command.AddParameter(parameter);

                            parameter = new DatabaseParameter("@MsgTypeName", SqlDbType.Char, 30);
                            parameter.Value = messageTypeName;
                            command.AddParameter(parameter);

                            command.ExecuteNonQuery();
                        }

                        // The watcher row goes after its expressions have been removed; if no
                        // watcher exists, both deletes affect nothing and the method still returns
                        // true.
                        sqlCmd = "delete from MessageWatchers where SessionID = @SessionID and MsgTypeName = @MsgTypeName";

                        using (DatabaseCommand command = conn.CreateCommand(sqlCmd))
                        {
                            parameter = new DatabaseParameter("@SessionID", SqlDbType.UniqueIdentifier);
                            parameter.Value = sessionID;
                            command.AddParameter(parameter);

                            parameter = new DatabaseParameter("@MsgTypeName", SqlDbType.Char, 30);
                            parameter.Value = messageTypeName;
                            command.AddParameter(parameter);

                            command.ExecuteNonQuery();
                        }

                        transaction.Commit();
                    }
                    catch (DatabaseException)
                    {
                        transaction.Rollback();
                        throw;
                    }

                    // True is returned whether or not any row was deleted.
                    return true;
                }
            }
        }


        /// <summary>
        /// Deletes a list of match expressions for a particular MessageWatch  Note it is not an error to delete
        /// expressions that do not exist, nor to attempt to delete match expressions for a nonexistant MessageWatch.
        /// </summary>
        /// <param name="messageWatch">The message watch.</param>
        public void DeleteMatchExpressions(MessageWatch messageWatch)
        {
            String sqlCmd;
            DatabaseParameter parameter;

            using (DatabaseConnection conn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                using (DatabaseTransaction transaction = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    try
                    {
                        // The filter omits MatchOprName, so expressions are removed by key and
                        // value whatever their operator; stored (k, v, op1) and (k, v, op2) are
                        // both removed by one expression with key k and value v.
                        sqlCmd = "delete from MatchExpressions where SessionID = @SessionID and MsgTypeName = @MsgTypeName and MsgDataKey = @MsgDataKey and MsgDataValue = @MsgDataValue";

                        // One delete per expression inside a single transaction; an empty
                        // Expressions list commits without issuing any statement.
                        foreach (MatchExpression expression in messageWatch.Expressions)
                        {
                            using (DatabaseCommand command = conn.CreateCommand(sqlCmd))
                            {
                                parameter = new DatabaseParameter("@SessionID", SqlDbType.UniqueIdentifier);
                                parameter.Value = messageWatch.SessionID;
                                command.AddParameter(parameter);

                                parameter = new DatabaseParameter("@MsgTypeName", SqlDbType.Char, 30);
                                parameter.Value = messageWatch.MessageTypeName;
                                command.AddParameter(parameter);

                                parameter = new DatabaseParameter("@MsgDataKey", SqlDbType.Char, 20);
                                parameter.Value = expression.Data.Key;
                                command.AddParameter(parameter);

                                parameter = new DatabaseParameter("@MsgDataValue", SqlDbType.NVarChar, 50);
                                parameter.Value = expression.Data.Value;
                                command.AddParameter(parameter);

                                // A delete that matches no row is not an error, so expressions or
                                // watchers that do not exist are passed over.
                                command.ExecuteNonQuery();
                            }
                        }

                        transaction.Commit();
                    }
                    catch (DatabaseException)
                    {
                        transaction.Rollback();
                        throw;
                    }
                }
            }

        }

        /// <summary>
        /// Deletes the message watch orphans; there is nothing to delete, so this always returns true.
        /// </summary>
        public bool DeleteMessageWatchOrphans()
        {
            return true;
        }

        #endregion Delete MessageWatcher

        //-------------------------------- Query Message Watcher --------------------------------//
        #region Query MessageWatcher

        /// <summary>
        /// Gets all match operators.
        /// </summary>
        /// <param name="includeDescriptions">if set to <c>true</c> includes descriptions.</param>
        public Dictionary<string, MatchOperator> GetAllMatchOperators(bool includeDescriptions)
        {
            // Keys are the trimmed operator names; a name returned twice would make Dictionary.Add
            // throw.
            Dictionary<string, MatchOperator> results = new Dictionary<string, MatchOperator>();

            MatchOperator matchOpr;

            using (DatabaseConnection conn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                // A read-only query with no transaction; the connection is disposed when the using
                // block ends.
                String sqlCmd = "select RTRIM(MatchOprName) AS MatchOprName, MatchOprDescr from MatchOperators";

                using (DatabaseCommand command = conn.CreateCommand(sqlCmd))
                {
                    using (DatabaseDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            // The description is null both when it is not requested and when the
                            // stored column is null.
                            if (includeDescriptions && !dataReader.IsDBNull(1))
                            {
                                matchOpr = new MatchOperator(dataReader.GetString(0), dataReader.GetString(1));
                            }
                            else
                            {
                                matchOpr = new MatchOperator(dataReader.GetString(0), null);
                            }
                            results.Add(dataReader.GetString(0),matchOpr);
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Gets the message watches.
        /// </summary>
        /// <param name="messageTypeName">Name of the message type - may be null for all message types.</param>
        private List<MessageWatch> GetMessageWatchersPrivate(String messageTypeName)
        {
            List<MessageWatch> watchers = new List<MessageWatch>();
            // Handed to the first watch built; a new list is created before each later watch so
            // that no two watches are given the same list instance.
            List<MatchExpression> matchExpressions = new List<MatchExpression>();
            MessageWatch messageWatch = null;

            using (DatabaseConnection conn = new DatabaseConnection(ConfigSettings.SQLServerConnectionString))
            {
                String sqlCmd;
                DatabaseParameter parameter;

                sqlCmd = "SELECT mw.SessionID, RTRIM(mw.MsgTypeName) AS MsgTypeName, RTRIM(me.MsgDataKey) AS MsgDataKey, me.MsgDataValue, RTRIM(me.MatchOprName) AS MatchOprName ";
                sqlCmd += "FROM MessageWatchers AS mw LEFT OUTER JOIN ";
                sqlCmd += "MatchExpressions AS me ON mw.SessionID = me.SessionID AND mw.MsgTypeName = me.MsgTypeName ";
                // A null name adds no WHERE clause, so watchers of every message type are
                // returned.
                if ( messageTypeName != null )
                {
                    sqlCmd += "WHERE mw.MsgTypeName = @MsgTypeName";
                }
                // Ordering keeps all rows of one watcher together, which the loop below relies on;
                // without it one watcher's rows could be split into several MessageWatch objects.
                sqlCmd += " ORDER BY mw.SessionID, mw.MsgTypeName";
                using (DatabaseCommand command = conn.CreateCommand(sqlCmd))
                {
                    if ( messageTypeName != null )
                    {
                        parameter = new DatabaseParameter("@MsgTypeName", SqlDbType.Char, 30);
                        parameter.Value = messageTypeName;
                        command.AddParameter(parameter);
                    }

                    using (DatabaseDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            // A new watch starts whenever SessionID or type changes; rows
                            // (S1,T1,k1), (S1,T1,k2), (S1,T2,null), (S2,T1,k3) give three watches
                            // holding two, zero and one expressions.
                            if (messageWatch == null ||
                                (messageWatch.SessionID != dataReader.GetGuid(0) ||
                                messageWatch.MessageTypeName != dataReader.GetString(1)))
                            {
                                // The finished watch is added only when the next watcher's first
                                // row arrives, and a fresh list is made for the next watch.
                                if (messageWatch != null)
                                {
                                    watchers.Add(messageWatch);

                                    matchExpressions = new List<MatchExpression>();
                                }

                                messageWatch = new MessageWatch(dataReader.GetGuid(0), dataReader.GetString(1), matchExpressions);
                            }

                            // Rows from the outer join with null expression columns create the
                            // watch but add no expression.
                            if (!dataReader.IsDBNull(2)) // MatchExpressions may be null; i.e. message watch with no data to match
                            {
                                messageWatch.Expressions.Add(
                                    new MatchExpression(
                                        new Business.Definitions.Custom.MessageData(dataReader.GetString(2), dataReader.GetString(3)),
                                        dataReader.GetString(4)));
                            }
                        }
                        // The last watch has no following row to flush it, so it is added here; an
                        // empty result leaves the list empty.
                        if (messageWatch != null)
                        {
                            watchers.Add(messageWatch);
                        }
                    }
                }
            }

            return watchers;
        }
 

        /// <summary>
        /// Gets the message watches for all message types.
        /// </summary>
        public List<MessageWatch> GetMessageWatchers()
        {
            // Passing null selects every message type in the shared query.
            return GetMessageWatchersPrivate(null);
        }

        /// <summary>
        /// Gets the message watches for a particular message type.
        /// </summary>
        /// <param name="messageTypeName">Name of the message type.</param>
        public List<MessageWatch> GetMessageWatchers(string messageTypeName)
        {
            // Passing null here behaves the same as the parameterless overload.
            return GetMessageWatchersPrivate(messageTypeName);
        }

        #endregion Query MessageWatch
    }
}
