/*
 * Keeps sessions, queued messages, message watches with their match expressions, match operators
 * and batch job status records in process memory, behind one static instance reached through
 * Current. Each public method takes the instance's single mutex, works on the private dictionaries
 * and list, and returns business objects built from the private nested classes rather than the
 * stored objects themselves. Messages come in through CreateMessage, which stores each message
 * once and links its ID to every interested session that exists. They go out through
 * GetAndDeleteSessionMessages, which unlinks them from a session in size-limited batches, and
 * DeleteNonSessionMessages then drops stored messages that no session still links. Watches point
 * at sessions by ID, so DeleteSession removes the session's watches before the session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using VideoOS.SCH.Base;
using VideoOS.SCH.Services;
using VbdCustom = VideoOS.SCH.Services.Business.Definitions.Custom;

namespace VideoOS.SCH.Services.DataAccess.Memory
{
    /// <summary>
    /// Dispenses session, Message, MessageWatch and batch job status data from memory.
    /// </summary>
    internal class AppData : ISessionDataMgr, IMessageDataMgr, IMessageWatchDataMgr, IBatchJobDataMgr
    {
        /// <summary>
        /// Created already owned by the thread that constructs the instance, so InitData can fill
        /// the operator table before any other thread can take the lock; InitData releases that
        /// ownership in its finally block. A Mutex belongs to the thread that owns it and may be
        /// re-entered by that thread, so every WaitOne below is paired with a ReleaseMutex in a
        /// finally block on the same thread.
        /// </summary>
        private Mutex _dbLock = new Mutex(true);

        /// <summary>
        /// The single instance handed out by Current; the static constructor sets it, and each
        /// ClearData call replaces it with a new instance.
        /// </summary>
        private static AppData _theData;

        /// <summary>
        /// Sessions keyed by session ID. Each session holds the IDs of the messages queued for it,
        /// and those IDs are expected to be keys of _messages, because several readers below index
        /// _messages directly with them.
        /// </summary>
        private Dictionary<Guid, Session> _sessions = new Dictionary<Guid, Session>();
        /// <summary>
        /// Each message is stored here once, keyed by the ID taken from _lastMessageID, however
        /// many sessions link to it. A message stays here after the last session unlinks it, until
        /// DeleteNonSessionMessages removes it.
        /// </summary>
        private Dictionary<int, Message> _messages = new Dictionary<int, Message>();
        /// <summary>
        /// Watches are kept in a flat list and are found by session ID and message type name.
        /// Several entries may share one pair, because CreateMessageWatch adds a watch without
        /// looking for an existing one.
        /// </summary>
        private List<MessageWatch> _watchers = new List<MessageWatch>();
        /// <summary>
        /// Operators keyed by name. Only InitData fills this table; no other method here adds to it
        /// or removes from it.
        /// </summary>
        private Dictionary<string, MatchOperator> _matchOperators = new Dictionary<string, MatchOperator>();

        /// <summary>
        /// Batch job records keyed by BatchJobID. CreateJobStatus refuses an ID that is already
        /// present, so each key maps to exactly one record.
        /// </summary>
        private Dictionary<string, BatchJobStatus> _batchJobStatus = new Dictionary<string, BatchJobStatus>();

        /// <summary>
        /// The last message ID handed out. It starts at 0, so the first stored message gets ID 1,
        /// and within one instance it only grows.
        /// </summary>
        private int _lastMessageID;

        /// <summary>
        /// Internal session record. MessageIDs is a set, so linking the same message twice leaves a
        /// single entry. GetAndDeleteSessionMessages drains the set in whatever order the set
        /// enumerates, which is not necessarily creation order.
        /// </summary>
        private class Session
        {
            public Guid ID { get; set; }
            public HashSet<int> MessageIDs { get; set; }
            public string ClientName { get; set; }
            public string ClientUserName { get; set; }
            public DateTime ExpiryTime { get; set; }

            public Session(Guid sessionID, HashSet<int> messageIDs, string clientName, string clientUserName, DateTime expiryTime)
            {
                ID = sessionID;
                MessageIDs = messageIDs;
                ClientName = clientName;
                ClientUserName = clientUserName;
                ExpiryTime = expiryTime;
            }

            /// <summary>
            /// Draws a new random ID with Guid.NewGuid; CreateSession gets its session IDs this way
            /// rather than from the caller.
            /// </summary>
            public Session(HashSet<int> messageIDs, string clientName, string clientUserName, DateTime expiryTime)
                : this(Guid.NewGuid(), messageIDs, clientName, clientUserName, expiryTime)
            {
            }
        }

        /// <summary>
        /// Stored message. Data is keyed by each item's own Key, and Created holds the UTC time
        /// stamped by CreateMessage.
        /// </summary>
        private class Message
        {
            public int ID { get; set; }
            public string MessageTypeName { get; set; }
            public System.DateTime Created { get; set; }
            public Dictionary<string, MessageData> Data { get; set; }

            public Message(int id, string messageTypeName, DateTime created, Dictionary<string, MessageData> data)
            {
                this.ID = id;
                this.MessageTypeName = messageTypeName;
                this.Created = created;
                this.Data = data;
            }
        }

        /// <summary>
        /// A key-value pair. It holds a message payload item, and inside MatchExpression it holds
        /// the key and value that a watch condition compares against.
        /// </summary>
        private class MessageData
        {
            public string Key { get; set; }
            public string Value { get; set; }

            public MessageData(string key, string value)
            {
                Key = key;
                Value = value;
            }
        }

        /// <summary>
        /// A session's interest in one message type name, narrowed by a list of match expressions.
        /// </summary>
        private class MessageWatch
        {
            public Guid SessionID { get; set; }
            public string MessageTypeName { get; set; }
            public List<MatchExpression> Expressions { get; set; }

            public MessageWatch(Guid sessionID, string messageTypeName, List<MatchExpression> data)
            {
                this.SessionID = sessionID;
                this.MessageTypeName = messageTypeName;
                // A null list is replaced by an empty one, so code that walks or appends to
                // Expressions never meets null.
                if (data == null)
                {
                    Expressions = new List<MatchExpression>();
                }
                else
                {
                    Expressions = data;
                }
            }

            public MessageWatch(Guid sessionID, string messageTypeName)
                : this(sessionID, messageTypeName, null)
            {
            }
        }

        /// <summary>
        /// One condition of a watch: a key, a value and an operator name. The constructor builds a
        /// new MessageData from the two strings.
        /// </summary>
        private class MatchExpression
        {
            public MessageData Data { get; set; }
            public string OperatorName { get; set; }

            public MatchExpression(string key, string value, string operatorName)
            {
                Data = new MessageData(key, value);
                OperatorName = operatorName;
            }
        }

        /// <summary>
        /// Name and description of an operator offered to clients. The only entries are the four
        /// that InitData creates.
        /// </summary>
        private class MatchOperator
        {
            public string Name { get; set; }
            public string Description { get; set; }

            public MatchOperator(string name, string description)
            {
                Name = name;
                Description = description;
            }
        }

        /// <summary>
        /// Mutable status record for one batch job. The update methods below change its fields in
        /// place while the lock is held, so no new record is created on update.
        /// </summary>
        private class BatchJobStatus
        {
            public string BatchJobID { get; set; }
            public int Status { get; set; }
            public int NoofFailedStarts { get; set; }
            public DateTime LastSuccess { get; set; }
            public string LastJobMessage { get; set; }

            public BatchJobStatus(string batchJobID,  int status, int noofFailedStarts, DateTime lastSuccess, string lastJobMessage)
            {
                BatchJobID = batchJobID;
                Status = status;
                NoofFailedStarts = noofFailedStarts;
                LastSuccess = lastSuccess;
                LastJobMessage = lastJobMessage;
            }
        }

        /// <summary>
        /// Builds a new instance and fills its operator table. Because the new instance's mutex is
        /// owned by the calling thread from construction, the finally block must release it on this
        /// same thread; without that release no other thread could ever acquire the lock. Called
        /// from the static constructor and from ClearData.
        /// </summary>
        private static void InitData()
        {
            _theData = new AppData();

            try
            {
                // Unfortunately these constants must be defined in the Service Channel
                const string equalsOperator = "equals";
                const string startsWithOperator = "startsWith";
                const string endsWithOperator = "endsWith";
                const string likeOperator = "like";

                // Initialize standard match operators
                string name = equalsOperator;
                // Dictionary.Add throws ArgumentException on a repeated key, so each of the four
                // operator names can be added only once per instance.
                _theData._matchOperators.Add(name,
                                      new MatchOperator(name,
                                                        "'Equals' operator. Returns true when the data value equals the match expression value."));

                name = startsWithOperator;
                _theData._matchOperators.Add(name,
                                      new MatchOperator(name,
                                                        "'Starts with' operator. Returns true when the data value starts with the match expression value."));

                name = endsWithOperator;
                _theData._matchOperators.Add(name,
                                      new MatchOperator(name,
                                                        "'Ends with' operator. Returns true when the data value ends with the match expression value."));

                name = likeOperator;
                _theData._matchOperators.Add(name,
                                      new MatchOperator(name,
                                                        "'Like' operator. Returns true when the match expression value is found somewhere in the data value."));
            }
            finally
            {
                // Gives up the ownership taken by new Mutex(true). This has to happen on the
                // thread that created the mutex, which is the thread running InitData.
                _theData._dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Static initialization class
        /// </summary>
        static AppData()
        {
            // Runs once, before the type is first used, so Current is set before any caller can
            // read it.
            InitData();
        }

        /// <summary>
        /// Gets the current instance
        /// </summary>
        public static AppData Current
        {
            // Reads the field without taking the lock. After ClearData it returns the new
            // instance.
            get { return _theData; }
        }

        /// <summary>
        /// Clears all data in in-memory stored data
        /// </summary>
        public void ClearData()
        {
            // Holds this instance's lock while InitData builds and assigns the replacement. The
            // replacement starts with no sessions, messages, watches or job records, with
            // _lastMessageID at 0, and with only the four standard operators.
            _dbLock.WaitOne();
            try
            {
                InitData();
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        #region ISessionDataMgr Members

        /// <summary>
        /// Validates session data
        /// </summary>
        /// <param name="clientName"></param>
        /// <param name="clientUserName"></param>
        /// <returns>False if validation fails</returns>
        private bool ValidateSessionData(string clientName, string clientUserName)
        {
            // Only ClientName is checked; an empty user name is accepted. On failure the error is
            // logged, and CreateSession returns false with Guid.Empty as the session ID.
            if (string.IsNullOrEmpty(clientName))
            {
                // Problem with arguments: Log error + return
                ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectNullException, "Invalid Session fields; null or empty ClientName not allowed.", LogType.Client);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates a session
        /// </summary>
        /// <param name="clientName"></param>
        /// <param name="clientUserName"></param>
        /// <param name="expiryTime"></param>
        /// <param name="sessionID"> </param>
        /// <returns></returns>
        public bool CreateSession(string clientName, string clientUserName, DateTime expiryTime, out Guid sessionID)
        {
            // Validation runs before the lock is taken, because it reads only the arguments.
            if (!ValidateSessionData(clientName, clientUserName))
            {
                sessionID = Guid.Empty;
                return false;
            }
            _dbLock.WaitOne();
            try
            {
                // The new session starts with an empty message set. Its ID comes from the Session
                // constructor, and the caller reads that ID back through the out parameter.
                Session data = new Session(new HashSet<int>(), clientName, clientUserName, expiryTime);
                _sessions.Add(data.ID, data);
                sessionID = data.ID;
                return true;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Gets session
        /// </summary>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        public VbdCustom.Session GetSession(Guid sessionID)
        {
            // Stays null when the ID is unknown, so callers get null rather than an exception for
            // a missing session.
            VbdCustom.Session sData = null;
            _dbLock.WaitOne();
            try
            {
                if (_sessions.ContainsKey(sessionID))
                {
                    // Make a memory-to-memory copy before the memory gets changed by another thread
                    Session data = _sessions[sessionID];
                    // ToList copies the ID set into a new list, so later changes to the session's
                    // set made under the lock do not show through the returned object.
                    sData = new VbdCustom.Session(data.ID, data.MessageIDs.ToList<int>(), data.ClientName, data.ClientUserName, data.ExpiryTime);
                }
                return sData;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Deletes a session
        /// </summary>
        /// <param name="sessionID"></param>
        public bool DeleteSession(Guid sessionID)
        {
            // Delete all watch items 
            bool msgWatchResult = false;
            bool sessResult = false;
            _dbLock.WaitOne();
            try
            {
                // Watches are removed first, for all message types of this session (a null type
                // name), so no watch is left pointing at a removed session. The session's queued
                // messages stay in _messages until DeleteNonSessionMessages removes them.
                msgWatchResult = DeleteMessageWatchersPrivate(sessionID, null);
                sessResult = _sessions.Remove(sessionID);
                if (!sessResult)
                {
                    ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.SessionRemoveFailed, "Failed to remove session " + sessionID + ".", LogType.Client);
                }
                // True only when both steps succeeded. For an unknown session ID, any watches for
                // that ID are still removed, but SessionRemoveFailed is logged and the result is
                // false.
                return (msgWatchResult & sessResult);
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Returns true if a session with the specified session ID exists
        /// </summary>
        /// <param name="sessionID">Session ID</param>
        /// <returns></returns>
        public bool SessionExists(Guid sessionID)
        {
            _dbLock.WaitOne();
            try
            {
                return _sessions.ContainsKey(sessionID);
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Gets Session ID's with expiry times less than time specified.
        /// </summary>
        /// <param name="expireTime"></param>
        /// <returns></returns>
        public List<Guid> GetSessionIDsWithExpiryTimeLessThan(DateTime expireTime)
        {
            _dbLock.WaitOne();
            try
            {
                // The comparison is strictly less than, so a session that expires exactly at
                // expireTime is not returned. ToList builds the list inside the lock, so the
                // caller can use it after the lock is released.
                return _sessions.Values.Where(session => session.ExpiryTime < expireTime).Select(session => session.ID).ToList<Guid>();
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Returns a list with all Sessions in the system.
        /// </summary>
        /// <returns></returns>
        public Dictionary<Guid, VbdCustom.Session> GetAllSessions()
        {
            _dbLock.WaitOne();
            try
            {
                // Create Business Object List
                Dictionary<Guid, VbdCustom.Session> sessions = new Dictionary<Guid, VbdCustom.Session>();
                foreach (Session session in _sessions.Values)
                {
                    // Each session becomes a business object with its own copy of the message ID
                    // list, keyed by the same session ID.
                    sessions.Add(session.ID, new VbdCustom.Session(session.ID, session.MessageIDs.ToList<int>(), session.ClientName, session.ClientUserName, session.ExpiryTime));
                }

                return sessions;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Sets session expire time
        /// </summary>
        /// <param name="sessionIDs">Session ID array</param>
        /// <param name="expiryTime">New expiry time</param>
        public void SetSessionExpireTime(IEnumerable<Guid> sessionIDs, DateTime expiryTime)
        {
            // A null list is logged and ignored, and no session is changed.
            if (sessionIDs == null)
            {
                // Problem with arguments: Log error + return
                ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.BDServiceNullException, "Invalid session ID array; null reference not allowed in SetSessionExpireTime().", LogType.Client);
                return;
            }
            _dbLock.WaitOne();
            try
            {
                // Unknown IDs are logged one at a time and skipped, while known IDs still receive
                // the new time, so a partly bad list is partly applied.
                foreach (Guid sessionID in sessionIDs)
                {
                    if (_sessions.ContainsKey(sessionID))
                    {
                        _sessions[sessionID].ExpiryTime = expiryTime;
                    }
                    else
                    {
                        ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.SessionNotFound, "Session not found in SetSessionExpireTime().", LogType.Client);
                    }
                }
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        #endregion

        #region Service Diagnostics processor methods
        /// <summary>
        /// Gets session  client info
        /// </summary>
        /// <returns></returns>
        public List<VbdCustom.ServiceChannelClient> GetAllClients()
        {
            _dbLock.WaitOne();
            try
            {
                List<VbdCustom.ServiceChannelClient> serviceChannelClients = new List<VbdCustom.ServiceChannelClient>();
                foreach (Session session in _sessions.Values)
                {
                    // Adds one entry per session, so a client with several sessions appears
                    // several times. The second constructor argument is always null here.
                    serviceChannelClients.Add(
                        new VbdCustom.ServiceChannelClient(session.ClientName, null)
                    );
                }
                return serviceChannelClients;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }
        #endregion

        #region IMessageDataMgr Members

        /// <summary>
        /// Validates message data
        /// </summary>
        /// <param name="messageTypeName"></param>
        /// <param name="messageData"> </param>
        /// <returns>False if validation fails</returns>
        private bool ValidateMessageData(string messageTypeName, Dictionary<string, VbdCustom.MessageData> messageData)
        {
            // The type name must be non-empty and every item Value must be non-empty; item keys
            // are not checked here. Checking stops at the first bad field, which is logged.
            if (string.IsNullOrEmpty(messageTypeName))
            {
                // Problem with arguments: Log error + return
                ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectNullException, "Invalid Message fields; null or empty MessageTypeName not allowed.", LogType.Client);
                return false;
            }

            foreach (VbdCustom.MessageData msgData in messageData.Values)
            {
                if (string.IsNullOrEmpty(msgData.Value))
                {
                    // Problem with arguments: Log error + return
                    ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectNullException, "Invalid MessageData fields; null or empty Value not allowed.", LogType.Client);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Creates a message and links it to the interested sessions
        /// </summary>
        /// <param name="messageTypeName"></param>
        /// <param name="messageData"> </param>
        /// <param name="interestedSessions"></param>
        /// <returns>The number of session links created</returns>
        public int CreateMessage(string messageTypeName, Dictionary<string, VbdCustom.MessageData> messageData, List<Guid> interestedSessions)
        {
            int linksCreated = 0;

            // Invalid input returns 0 before the lock is taken, and no message ID is used up.
            if (!ValidateMessageData(messageTypeName, messageData))
            {
                return 0;
            }

            _dbLock.WaitOne();
            try
            {
                // With no interested sessions nothing is stored and _lastMessageID does not
                // change, so the message is dropped and 0 is returned.
                if (interestedSessions.Count > 0)
                {
                    // Incrementing under the lock gives each stored message a distinct ID. For
                    // example, with _lastMessageID at 7 this message gets ID 8 and the field then
                    // holds 8.
                    int msgID = ++_lastMessageID;

                    var msgData = new Dictionary<string, MessageData>();
                    // Items are keyed again by their own Key rather than by the outer dictionary's
                    // key. If two items share a Key, Dictionary.Add throws ArgumentException.
                    foreach (VbdCustom.MessageData msgItem in messageData.Values)
                    {
                        msgData.Add(msgItem.Key, new MessageData(msgItem.Key, msgItem.Value));
                    }

                    // The message is stored even when none of the listed sessions exists. It then
                    // has no links and stays until DeleteNonSessionMessages removes it.
                    _messages.Add(msgID, new Message(msgID, messageTypeName, DateTime.UtcNow, msgData));

                    foreach (Guid intSessionID in interestedSessions)
                    {
                        if (_sessions.ContainsKey(intSessionID))
                        {
                            // The ID has just been issued, so this branch runs when the same
                            // session ID appears twice in interestedSessions. The repeat is
                            // logged, the set keeps one entry, and the repeat still counts as a
                            // link, so [A, A] returns 2.
                            if (_sessions[intSessionID].MessageIDs.Contains(msgID))
                            {
                                ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectDuplicateKey, "Newly created message ID (" + msgID + ") already exist in Session.MessageIDs.", LogType.Standard);
                            }
                            _sessions[intSessionID].MessageIDs.Add(msgID);
                            linksCreated++;
                        }
                        else
                        {
                            // Problem in mem data: Log error
                            ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DBMemReferentialIntegrity, "Referential integrity error: Session reference between AppData.Session and AppData.Message invalid.", LogType.Client);
                        }
                    }
                }
                // Counts only the sessions that were found. Unknown session IDs are logged as
                // referential errors and skipped.
                return linksCreated;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Delete session messages until max size is reached. Set flag to indicate more messages exist for the session
        /// </summary>
        /// <param name="sessionID"></param>
        /// <param name="returnMaxSize">The maximum return size in bytes. Must be > 0</param>
        /// <param name="moreMsgsToRet"> </param>
        /// <returns></returns>
        public Dictionary<int, VbdCustom.Message> GetAndDeleteSessionMessages(Guid sessionID, int returnMaxSize, out bool moreMsgsToRet)
        {
            // Stays null when the session is unknown or has no queued messages, so callers must
            // handle null as well as a non-empty dictionary.
            Dictionary<int, VbdCustom.Message> sessionMessages = null;

            _dbLock.WaitOne();
            try
            {
                if (_sessions.ContainsKey(sessionID))
                {
                    Session session = _sessions[sessionID];

                    if (session.MessageIDs.Count > 0)
                    {
                        var bmsgData = new Dictionary<string, VbdCustom.MessageData>();
                        sessionMessages = new Dictionary<int, VbdCustom.Message>();
                        int msgSize = 0;
                        // Loops until the session's set is empty or the size limit stops it early.
                        while (session.MessageIDs.Count > 0)
                        {
                            // Always takes the set's first element and removes that ID at the
                            // bottom of the loop, so each pass consumes one ID in the set's
                            // enumeration order.
                            int id = session.MessageIDs.ElementAt(0);
                            if (_messages.ContainsKey(id))
                            {
                                Message message = _messages[id];

                                // A new payload dictionary is created for each message, so the
                                // returned messages do not share one.
                                bmsgData = new Dictionary<string, VbdCustom.MessageData>();
                                foreach (MessageData msgItem in message.Data.Values)
                                {
                                    // msgSize is a running total over all messages taken in this
                                    // call, counted as string characters plus a fixed 42 per
                                    // message and the length of the type name. For example, with a
                                    // limit of 100 and each message holding key 'id', value '1234'
                                    // and type 'Alarm', each message costs 2+4+42+5 = 53. The
                                    // first message brings the total to 53 and the second to 106,
                                    // so only the first is returned.
                                    msgSize += msgItem.Key.Length;
                                    msgSize += msgItem.Value.Length;
                                    bmsgData.Add(msgItem.Key, new VbdCustom.MessageData(msgItem.Key, msgItem.Value));
                                }
                                //approx. 42 extra bytes for each Msg
                                msgSize += 42;
                                msgSize += message.MessageTypeName.Length;

                                // The message that pushes the total past the limit is neither
                                // returned nor unlinked from the session, so it stays queued for a
                                // later call. moreMsgsToRet is true only on this path.
                                if (msgSize > returnMaxSize)
                                {
                                    moreMsgsToRet = true;
                                    return sessionMessages;
                                }

                                // Only the session link is removed below; the stored message stays
                                // in _messages, where other sessions may still link to it.
                                sessionMessages.Add(message.ID, new VbdCustom.Message(message.ID, message.MessageTypeName, message.Created, bmsgData));
                            }
                            else
                            {
                                // Problem in mem data: Log error
                                ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DBMemMessageNotFound, "Referential integrity error: Message referenced in AppData.Sessions not found in AppData.Messages.", LogType.Client);
                            }
                            session.MessageIDs.Remove(id);
                        }
                    }
                }
                else
                {
                    // Problem with arguments: Log error + return
                    ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.SessionNotFound, "Unknown session in GetAndDeleteSessionMessages(); Session " + sessionID + " not found in memory data.", LogType.Client);
                }

                // Reached when the set was emptied, when the session had no messages, or when the
                // session was unknown.
                moreMsgsToRet = false;
                return sessionMessages;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Remove messages without assigned Client
        /// </summary>
        public bool DeleteNonSessionMessages()
        {
            bool success = true;
            _dbLock.WaitOne();
            try
            {
                // Get list of session messages
                Dictionary<int, string> sessMessages = new Dictionary<int, string>(); //message ID, message name
                // Collects every message ID that is still linked to any session. The dictionary
                // serves only as a set, and its values are null.
                foreach (Session session in _sessions.Values)
                {
                    foreach (int msgID in session.MessageIDs)
                    {
                        if (!sessMessages.ContainsKey(msgID))
                        {
                            sessMessages.Add(msgID, null);
                        }
                    }
                }

                // Get list of non-session messages
                foreach (int msgID in _messages.Values.Where(msg => (!sessMessages.ContainsKey(msg.ID))).Select(msg => msg.ID).ToList<int>())
                {
                    if (!_messages.Remove(msgID))
                    {
                        success = false;
                    }
                }
                // False if any removal reported that the key was absent; the remaining removals
                // still take place.
                return success;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Retrieves the last message ID added to the server.
        /// </summary>
        public int GetLastMessageID()
        {
            _dbLock.WaitOne();
            try
            {
                // Returns 0 until the first message is stored in this instance. It reports the
                // last ID issued, not the number of messages currently held.
                return _lastMessageID;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Gets messages until max size is reached. Set flag to indicate more messages exist
        /// </summary>
        /// <param name="returnMaxSize">The maximum return size in bytes. Must be > 0</param>
        /// <param name="moreMsgsToRet"> </param>
        public List<VbdCustom.Message> GetMessages(int returnMaxSize, out bool moreMsgsToRet)
        {
            // Unlike GetAndDeleteSessionMessages, this reads every stored message regardless of
            // session and removes nothing. It also tests the limit before adding a message, so the
            // message that crosses the limit is still included.
            int msgSize = 0;
            _dbLock.WaitOne();
            try
            {
                List<VbdCustom.Message> sessionMessages = new List<VbdCustom.Message>();
                Dictionary<string, VbdCustom.MessageData> bmsgData;
                foreach (Message message in _messages.Values.Select(message => message))
                {
                    // Example with a limit of 100 and messages costing 53 each: the first pass
                    // sees 0 and the second sees 53, so both messages are added; the third pass
                    // sees 106 and stops with moreMsgsToRet true. With exactly two messages the
                    // loop simply ends, and moreMsgsToRet is false even though the total is 106.
                    if (msgSize >= returnMaxSize)
                    {
                        moreMsgsToRet = true;
                        return sessionMessages;
                    }
                    bmsgData = new Dictionary<string, VbdCustom.MessageData>();
                    foreach (MessageData msgItem in message.Data.Values)
                    {
                        msgSize += msgItem.Key.Length;
                        msgSize += msgItem.Value.Length;
                        bmsgData.Add(msgItem.Key,
                            new VbdCustom.MessageData(msgItem.Key, msgItem.Value));
                    }
                    //approx. 42 extra bytes for each Msg
                    msgSize += 42;
                    msgSize += message.MessageTypeName.Length;

                    sessionMessages.Add(new VbdCustom.Message(message.ID, message.MessageTypeName, message.Created, bmsgData));
                }

                moreMsgsToRet = false;
                return sessionMessages;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Per session, the queued messages created after createTime (sessions without any are left out)
        /// </summary>
        public Dictionary<int, VbdCustom.CreatedSessionMessageItem> GetSessionMessagesLaterThan(DateTime createTime)
        {
            // The keys are running indices 0, 1, 2 in the order the sessions are visited; they are
            // neither session IDs nor message IDs.
            var result = new Dictionary<int, VbdCustom.CreatedSessionMessageItem>();
            _dbLock.WaitOne();
            try
            {
                foreach (Session session in _sessions.Values)
                {
                    VbdCustom.CreatedSessionMessageItem item = null;
                    foreach (int msgID in session.MessageIDs)
                    {
                        // Indexing _messages directly assumes every linked ID is stored; a
                        // dangling ID makes the indexer throw KeyNotFoundException. Created holds
                        // UTC time, so createTime should be given in UTC.
                        DateTime created = _messages[msgID].Created;
                        // Only messages created strictly after createTime are counted, and a
                        // session that has none produces no entry.
                        if (created <= createTime)
                        {
                            continue;
                        }
                        if (item == null)
                        {
                            // The first qualifying message creates the item from its ID and
                            // creation time. Later qualifying messages are added to MessageIDs and
                            // raise LatestMessageCreateTime whenever they are newer than the value
                            // it already holds.
                            item = new VbdCustom.CreatedSessionMessageItem(session.ID, msgID, created);
                            result.Add(result.Count, item);
                            continue;
                        }
                        item.MessageIDs.Add(msgID, msgID);
                        if (created > item.LatestMessageCreateTime)
                        {
                            item.LatestMessageCreateTime = created;
                        }
                    }
                }
                return result;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Gets the total session message count and the creation time of the latest message
        /// </summary>
        /// <param name="totalMsgCount"></param>
        /// <param name="latestMsgCreateTime"></param>
        public bool GetTotalSessionMsgInfo(out int totalMsgCount, out DateTime latestMsgCreateTime)
        {
            // Zero and DateTime.MinValue are the results when no session holds any message.
            totalMsgCount = 0;
            latestMsgCreateTime = DateTime.MinValue;

            _dbLock.WaitOne();
            try
            {
                foreach (Session session in _sessions.Values)
                {
                    // Counts links, not distinct messages: one message queued for three sessions
                    // adds 3 to the total.
                    totalMsgCount += session.MessageIDs.Count;

                    foreach (int msgID in session.MessageIDs)
                    {
                        // Indexes _messages directly, so every linked ID must be stored; otherwise
                        // KeyNotFoundException escapes.
                        if (_messages[msgID].Created > latestMsgCreateTime)
                        {
                            latestMsgCreateTime = _messages[msgID].Created;
                        }
                    }
                }

                // Always true when the method returns normally; failures show up only as
                // exceptions.
                return true;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Gets internal session and message queue infomation
        /// </summary>
        /// <returns></returns>
        public List<VbdCustom.SessionMsgInfo> GetSessionMsgInfoList()
        {
            List<VbdCustom.SessionMsgInfo> sessionMsgInfoList = new List<VbdCustom.SessionMsgInfo>();

            _dbLock.WaitOne();
            try
            {
                DateTime latestMsgTime;
                foreach (Session session in _sessions.Values)
                {
                    // Reset for each session, so a session with no messages reports
                    // DateTime.MinValue together with a count of 0.
                    latestMsgTime = DateTime.MinValue;
                    foreach (int msgID in session.MessageIDs)
                    {
                        if (_messages[msgID].Created > latestMsgTime)
                        {
                            latestMsgTime = _messages[msgID].Created;
                        }
                    }

                    sessionMsgInfoList.Add(new VbdCustom.SessionMsgInfo(session.ID, session.MessageIDs.Count, latestMsgTime));
                }

                return sessionMsgInfoList;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        #endregion

        #region IMessageWatchDataMgr Members

        /// <summary>
        /// Two expressions are equal when they have the same key, the same operator name and the
        /// same value. The strings are compared with ==, which is ordinal and case sensitive. This
        /// overload compares two business expressions.
        /// </summary>
        private bool EqualExpressions(VbdCustom.MatchExpression expr1, VbdCustom.MatchExpression expr2)
        {
            // Comparing the data objects as the match operator is case sensitive...
            if ((expr1.Data.Key == expr2.Data.Key) && (expr1.OperatorName == expr2.OperatorName) && (expr1.Data.Value == expr2.Data.Value))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The same rule, applied to two stored expressions.
        /// </summary>
        private bool EqualExpressions(MatchExpression expr1, MatchExpression expr2)
        {
            // Comparing the data objects as the match operator is case sensitive...
            if ((expr1.Data.Key == expr2.Data.Key) && (expr1.OperatorName == expr2.OperatorName) && (expr1.Data.Value == expr2.Data.Value))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The same rule across a stored expression and a business expression; used when matching
        /// caller input against stored watches.
        /// </summary>
        private bool EqualExpressions(MatchExpression expr1, VbdCustom.MatchExpression expr2)
        {
            // Comparing the data objects as the match operator is case sensitive...
            if ((expr1.Data.Key == expr2.Data.Key) && (expr1.OperatorName == expr2.OperatorName) && (expr1.Data.Value == expr2.Data.Value))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A pairwise scan in which each expression is compared with all earlier ones, so n
        /// expressions take up to n(n-1)/2 comparisons. For example, [a, b, a] returns true at the
        /// third element.
        /// </summary>
        internal bool CheckForDuplicateExpressions(List<VbdCustom.MatchExpression> busExpr)
        {
            List<VbdCustom.MatchExpression> tempExpressions = new List<VbdCustom.MatchExpression>();

            foreach (VbdCustom.MatchExpression expr1 in busExpr)
            {
                foreach (VbdCustom.MatchExpression expr2 in tempExpressions)
                {
                    if (EqualExpressions(expr1, expr2))
                    {
                        return true;
                    }
                }
                tempExpressions.Add(expr1);
            }
            
            return false;
        }

        /// <summary>
        /// True when any stored expression in the list equals matchExpr by key, operator and value.
        /// </summary>
        private bool ExpressionExistInList(MatchExpression matchExpr, List<MatchExpression> memExpressions)
        {
            foreach (MatchExpression tempExpr in memExpressions)
            {
                if (EqualExpressions(matchExpr, tempExpr))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Overload that searches a caller-supplied business list instead of a stored one.
        /// </summary>
        private bool ExpressionExistInList(MatchExpression memExpr, List<VbdCustom.MatchExpression> busExpressions)
        {
            foreach (VbdCustom.MatchExpression busExpr in busExpressions)
            {
                if (EqualExpressions(memExpr, busExpr))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Validates message watch data
        /// </summary>
        /// <param name="messageWatch"> </param>
        /// <returns>False if validation fails</returns>
        private bool ValidateMessageWatch(VbdCustom.MessageWatch messageWatch)
        {
            // Checks run in a fixed order and stop at the first failure: a non-empty type name;
            // then, for each expression, a non-empty operator name, non-null Data and a non-empty
            // key and value; then no duplicates within the list. Operator names are not checked
            // against _matchOperators.
            if (string.IsNullOrEmpty(messageWatch.MessageTypeName))
            {
                // Problem with arguments: Log error + return
                ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectNullException, "Invalid MessageWatch fields; null or empty MessageTypeName not allowed.", LogType.Client);
                return false;
            }

            foreach (VbdCustom.MatchExpression expr in messageWatch.Expressions)
            {
                if (string.IsNullOrEmpty(expr.OperatorName))
                {
                    // Problem with arguments: Log error + return
                    ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectNullException, "Invalid MatchExpression fields; null or empty OperatorName not allowed.", LogType.Client);
                    return false;
                }
                if (expr.Data == null)
                {
                    // Problem with arguments: Log error + return
                    ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectNullException, "Invalid MatchExpression fields; null MessageData not allowed.", LogType.Client);
                    return false;
                }
                else if (string.IsNullOrEmpty(expr.Data.Key) || string.IsNullOrEmpty(expr.Data.Value))
                {
                    // Problem with arguments: Log error + return
                    ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectNullException, "Invalid MatchExpression fields; null or empty MessageData Key or Value not allowed.", LogType.Client);
                    return false;
                }
            }

            if (CheckForDuplicateExpressions(messageWatch.Expressions))
            {
                // Problem with arguments: Log error + return
                ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectAlreadyExists, "Invalid MatchExpressions; duplicate expressions are not allowed.", LogType.Client);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds a watch with no expressions for an existing session. The type name is not
        /// validated, and no existing watch with the same pair is looked for, so repeated calls add
        /// further entries.
        /// </summary>
        public void CreateMessageWatch(Guid sessionID, string messageTypeName)
        {
            _dbLock.WaitOne();
            try
            {
                if (_sessions.ContainsKey(sessionID))
                {
                    _watchers.Add(new MessageWatch(sessionID, messageTypeName));
                }
                else
                {
                    // Problem in mem data: Log error
                    ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectInvalidReference, "Invalid session reference in MessageWatch; Session " + sessionID + " not found in memory data when creating a message watch.", LogType.Client);
                }
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        public int CreateMatchExpressions(VbdCustom.MessageWatch messageWatch)
        {
            int createCount = 0;

           _dbLock.WaitOne();
            try
            {
                // Need to make sure that the key-value pair is unique -> the service channel must look for duplicates and prevent them
                if (_sessions.ContainsKey(messageWatch.SessionID))
                {
                    if (!ValidateMessageWatch(messageWatch))
                    {
                        return createCount;
                    }

                    // Existing watches for exactly this session and type name, compared case
                    // sensitively.
                    List<MessageWatch> memMessageWatchers = GetMessageWatchersPrivate(messageWatch.SessionID, messageWatch.MessageTypeName);
                    // As all parameters are validated, the list of expressions can be assumed to be unique within itself
                    // Check before the for-loop to make sure the query is only performed once per create operation
                    List<MatchExpression> busExpressions = new List<MatchExpression>();
                    // Incoming expressions are rebuilt as stored MatchExpression objects, so the
                    // watch list holds its own instances rather than the caller's.
                    foreach (VbdCustom.MatchExpression expr in messageWatch.Expressions)
                    {
                        busExpressions.Add(new MatchExpression(expr.Data.Key, expr.Data.Value, expr.OperatorName));
                    }

                    // With no watch yet for the pair, one is created that holds all incoming
                    // expressions, and their count is returned.
                    if (memMessageWatchers.Count == 0)
                    {
                        this._watchers.Add(new MessageWatch(messageWatch.SessionID, messageWatch.MessageTypeName, busExpressions));
                        return busExpressions.Count;
                    }
                    else
                    {
                        // More than one watch for the pair is logged, but processing still
                        // continues over each of them.
                        if (memMessageWatchers.Count > 1)
                        {
                            // As all parameters are validated, the list of expressions can be assumed to be unique within itself
                            ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectAlreadyExists, "Invalid MatchExpressions; duplicate expressions are not allowed when creating a MessageWatch.", LogType.Client);
                        }

                        List<MatchExpression> expressionsToAdd = new List<MatchExpression>();

                        // Expressions already present in a watch are logged and skipped; the rest
                        // are appended, and createCount counts the appends. For example, if a
                        // watch holds x and the request is [x, y], x is logged, y is appended, and
                        // the method returns 1.
                        foreach (MessageWatch mw in memMessageWatchers)
                        {
                            // Check the busExpresisons got from the business tier service implementation
                            foreach (MatchExpression expr in busExpressions)
                            {
                                // If the expression does not already exist, then we must add it
                                if (ExpressionExistInList(expr, mw.Expressions))
                                {
                                    ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectAlreadyExists, "Invalid MatchExpression; duplicate expressions are not allowed when creating a MatchExpression.", LogType.Client);
                                }
                                else
                                {
                                    expressionsToAdd.Add(expr);
                                }
                            }

                            foreach (MatchExpression expr in expressionsToAdd)
                            {
                                mw.Expressions.Add(expr);
                                createCount++;
                            }
                        }
                    }
                }
                else
                {
                    // Problem in mem data: Log error
                    ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectInvalidReference, "Invalid session reference in MessageWatch; Session " + messageWatch.SessionID + " not found in memory data when creating match expressions.", LogType.Client);
                }

                return createCount;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Builds log text such as 'id' equals '42'; for each expression, with the entries run
        /// together and separated only by semicolons.
        /// </summary>
        private string CreateExprListForLog(MessageWatch watchItem)
        {
            string exprList = string.Empty;
            foreach (MatchExpression exp in watchItem.Expressions)
            {
                exprList += "'" + exp.Data.Key + "' " + exp.OperatorName + " '" + exp.Data.Value + "';";
            }
            return exprList;
        }

        /// <summary>
        /// Expects the caller to hold _dbLock, because it takes no lock itself. A null type name
        /// selects all of the session's watches; otherwise only watches with exactly that type name
        /// are selected.
        /// </summary>
        private bool DeleteMessageWatchersPrivate(Guid sessionID, string messageTypeName)
        {
            bool success = true;

            IEnumerable<MessageWatch> watchItems;

            if (messageTypeName == null)
            {
                // Remove all watch items for the supplied session ID
                watchItems = _watchers.Where(messageWatch => (messageWatch.SessionID == sessionID));
            }
            else
            {
                // Remove all watch items for the supplied session ID and message type name
                watchItems = _watchers.Where(messageWatch => ((messageWatch.SessionID == sessionID) && (messageWatch.MessageTypeName == messageTypeName)));
            }

            // ToList takes a snapshot of the lazy query, so removing from _watchers does not
            // disturb the enumeration; List<T> would otherwise throw InvalidOperationException.
            foreach (MessageWatch watchItem in watchItems.ToList())
            {
                // A failed removal is written to the server log and sets the result to false, and
                // the loop continues.
                if (!_watchers.Remove(watchItem))
                {
                    success = false;
                    ServiceContext.Current.LogToServerLog((int)ServiceContext.ErrorCodes.DbDataObjectNotFoundInCollection, "Failed to remove a watch item for session " + sessionID + ". Expressions: " + CreateExprListForLog(watchItem), LogType.Client);
                }
            }
            return success;
        }

        /// <summary>
        /// A null messageTypeName here behaves like DeleteMessageWatchers and removes all of the
        /// session's watches.
        /// </summary>
        public bool DeleteMessageWatch(Guid sessionID, string messageTypeName)
        {
            _dbLock.WaitOne();
            try
            {
                return DeleteMessageWatchersPrivate(sessionID, messageTypeName);
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        public bool DeleteMessageWatchers(Guid sessionID)
        {
            _dbLock.WaitOne();
            try
            {
                return DeleteMessageWatchersPrivate(sessionID, null);
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        public void DeleteMatchExpressions(VbdCustom.MessageWatch messageWatch)
        {
            _dbLock.WaitOne();
            try
            {
                // GetMessageWatchersPrivate throws ArgumentNullException for a null type name. The
                // session itself is not checked, so an unknown session simply finds no watches and
                // nothing changes.
                List<MessageWatch> watchItems = GetMessageWatchersPrivate(messageWatch.SessionID, messageWatch.MessageTypeName);
                List<MatchExpression> expressionsToRemove;

                foreach (MessageWatch watchItem in watchItems)
                {
                    expressionsToRemove = new List<MatchExpression>();

                    // Matches are collected first and removed afterwards, because removing from
                    // the list being enumerated would throw. The watch itself stays in place even
                    // when its last expression is removed.
                    foreach (MatchExpression exprToLookFor in watchItem.Expressions)
                    {
                        if (ExpressionExistInList(exprToLookFor, messageWatch.Expressions))
                        {
                            expressionsToRemove.Add(exprToLookFor);
                        }
                    }

                    foreach (MatchExpression exprToRemove in expressionsToRemove)
                    {
                        // List.Remove finds the entry by reference, since MatchExpression does not
                        // override Equals, and the entries to remove were taken from this same
                        // list.
                        if (!watchItem.Expressions.Remove(exprToRemove))
                        {
                            ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectNotFoundInCollection, "Failed to remove a watch item for session " + watchItem.SessionID + " and msgTypeName '" + watchItem.MessageTypeName + "'. Expressions: " + CreateExprListForLog(watchItem), LogType.Client);
                        }
                    }
                }
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Deletes MessageWatchers without reference to a session; i.e. watchers without session ID
        /// </summary>
        public bool DeleteMessageWatchOrphans()
        {
            // Remove all message watchers without matching session id
            bool success = true;
            _dbLock.WaitOne();
            try
            {
                // A watch counts as an orphan when its session ID is not a key of _sessions. The
                // query is turned into a list with ToList before any removal.
                List<MessageWatch> orphans = _watchers.Where(msgWatch => !_sessions.ContainsKey(msgWatch.SessionID)).ToList<MessageWatch>();

                foreach (MessageWatch orphan in orphans)
                {
                    if (!_watchers.Remove(orphan))
                    {
                        success = false;
                    }
                }
                return success;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Get all available match operators
        /// </summary>
        /// <param name="includeDescriptions"></param>
        public Dictionary<string, VideoOS.SCH.Services.Business.Definitions.Custom.MatchOperator> GetAllMatchOperators(bool includeDescriptions)
        {
            _dbLock.WaitOne();
            try
            {
                // Create Business Object List
                Dictionary<string, VideoOS.SCH.Services.Business.Definitions.Custom.MatchOperator> matchOperators = new Dictionary<string, VideoOS.SCH.Services.Business.Definitions.Custom.MatchOperator>();

                VbdCustom.MatchOperator matchOperator;
                foreach (MatchOperator matchOper in _matchOperators.Values)
                {
                    // With includeDescriptions false the description is passed as null, so callers
                    // receive the names only.
                    if (includeDescriptions)
                    {
                        matchOperator = new VbdCustom.MatchOperator(matchOper.Name, matchOper.Description);
                    }
                    else
                    {
                        matchOperator = new VbdCustom.MatchOperator(matchOper.Name, null);
                    }
                    // Keyed by operator name. The names cannot repeat, because they come from the
                    // keys of _matchOperators.
                    matchOperators.Add(matchOperator.Name, matchOperator);
                }
                return matchOperators;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Matches both fields case sensitively, unlike the overload below. Callers must hold the
        /// lock.
        /// </summary>
        private List<MessageWatch> GetMessageWatchersPrivate(Guid sessionID, string messageTypeName)
        {
            if (messageTypeName == null)
            {
                throw new ArgumentNullException("messageTypeName", "messageTypeName cannot be null when looking for MessageWatch'ers for a SessionID-MessageTypeName combination.");
            }
            return _watchers.Where(watch => ((watch.SessionID == sessionID) && (watch.MessageTypeName == messageTypeName))).ToList();
        }

        private List<VbdCustom.MessageWatch> GetMessageWatchersPrivate(string messageTypeName)
        {
            List<VbdCustom.MessageWatch> messageWatchers = new List<VbdCustom.MessageWatch>();

            IEnumerable<MessageWatch> watchers;

            // A null type name returns every watch. Otherwise the type name is matched ordinally
            // and case-insensitively, so 'Alarm' also finds watches stored as 'ALARM'.
            if (messageTypeName == null)
            {
                watchers = _watchers.Select(watch => watch);
            }
            else
            {
                watchers = _watchers.Where(watch => watch.MessageTypeName.Equals(messageTypeName, StringComparison.OrdinalIgnoreCase));
            }

            List<VbdCustom.MatchExpression> expressions;
            foreach (MessageWatch w in watchers)
            {
                // Each watch and each of its expressions is rebuilt as a business object, so
                // callers get new objects rather than the stored ones.
                expressions = new List<VbdCustom.MatchExpression>();
                foreach (MatchExpression expr in w.Expressions)
                {
                    expressions.Add(new VbdCustom.MatchExpression(new VbdCustom.MessageData(expr.Data.Key, expr.Data.Value), expr.OperatorName));
                }
                messageWatchers.Add(new VbdCustom.MessageWatch(w.SessionID, w.MessageTypeName, expressions));
            }
            return messageWatchers;
        }

        /// <summary>
        /// Gets MessageWatch instances
        /// </summary>
        /// <param name="messageTypeName"></param>
        public List<VideoOS.SCH.Services.Business.Definitions.Custom.MessageWatch> GetMessageWatchers(string messageTypeName)
        {
            _dbLock.WaitOne();
            try
            {
                return GetMessageWatchersPrivate(messageTypeName);
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Gets all MessageWatch instances
        /// </summary>
        public List<VideoOS.SCH.Services.Business.Definitions.Custom.MessageWatch> GetMessageWatchers()
        {
            _dbLock.WaitOne();
            try
            {
                // Passing null selects every watch, because GetMessageWatchersPrivate treats a
                // null type name that way.
                return GetMessageWatchersPrivate(null);
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        #endregion

        #region IBatchJobDataMgr Members

        /// <summary>
        /// Rejects a null record or an empty BatchJobID and logs a different error code for each
        /// case.
        /// </summary>
        private bool ValidateJobStatus(VideoOS.SCH.Services.Business.Definitions.Custom.BatchJobStatus batchJobStatus)
        {
            if (batchJobStatus == null)
            {
                // Problem with arguments: Log error + return
                ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.BDServiceNullException, "Invalid batch job object; null reference not allowed.", LogType.Client);
                return false;
            }

            if (string.IsNullOrEmpty(batchJobStatus.BatchJobID))
            {
                // Problem with arguments: Log error + return
                ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectIdNullException, "Invalid batch job object; null or empty BatchJobID not allowed.", LogType.Client);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Create BatchJobStatus object
        /// </summary>
        /// <param name="batchJobStatus"></param>
        public bool CreateJobStatus(VideoOS.SCH.Services.Business.Definitions.Custom.BatchJobStatus batchJobStatus)
        {
            // Validation happens outside the lock, because it reads only the argument.
            if (!ValidateJobStatus(batchJobStatus))
            {
                return false;
            }

            _dbLock.WaitOne();
            try
            {
                // A duplicate ID is logged and refused, and the existing record is left unchanged.
                if (_batchJobStatus.ContainsKey(batchJobStatus.BatchJobID))
                {
                    ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectAlreadyExists, "Cannot add BatchJobStatus, BatchJobID '" + batchJobStatus.BatchJobID + "' would not be unique.", LogType.Client);
                    return false;
                }
                // A new internal record is built from the caller's field values, so later changes
                // to the caller's object do not reach the stored record.
                var status = new BatchJobStatus(batchJobStatus.BatchJobID, batchJobStatus.Status, batchJobStatus.NoofFailedStarts, batchJobStatus.LastSuccess, batchJobStatus.LastJobMessage);

                _batchJobStatus.Add(status.BatchJobID, status);
                return true;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Get BatchJobStatus
        /// </summary>
        /// <param name="batchJobID">Batch job ID. If null or empty, return all status objects </param>
        /// <returns></returns>
        public List<VideoOS.SCH.Services.Business.Definitions.Custom.BatchJobStatus> GetBatchJobStatus(string batchJobID)
        {
            _dbLock.WaitOne();
            try
            {
                var batchJobStatusList = new List<VbdCustom.BatchJobStatus>();

                // Null or empty returns every record. An unknown ID returns an empty list, never
                // null.
                if (string.IsNullOrEmpty(batchJobID))
                {
                    // Return status for all batch jobs
                    foreach (BatchJobStatus status in _batchJobStatus.Values)
                    {
                        batchJobStatusList.Add(new VbdCustom.BatchJobStatus(status.BatchJobID, status.Status, status.NoofFailedStarts, status.LastSuccess, status.LastJobMessage));
                    }
                }
                else
                {
                    if (_batchJobStatus.ContainsKey(batchJobID))
                    {
                        var status = _batchJobStatus[batchJobID];

                        batchJobStatusList.Add(new VbdCustom.BatchJobStatus(status.BatchJobID, status.Status, status.NoofFailedStarts, status.LastSuccess, status.LastJobMessage));
                    }
                }

                return batchJobStatusList;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Update BatchJobStatus object
        /// </summary>
        /// <param name="batchJobStatus"></param>
        public bool UpdateJobStatus(VbdCustom.BatchJobStatus batchJobStatus)
        {
            // Overwrites status, failed start count, last success time and last message together;
            // the ID only selects which record is changed.
            if (!ValidateJobStatus(batchJobStatus))
            {
                return false;
            }
            _dbLock.WaitOne();
            try
            {
                if (!_batchJobStatus.ContainsKey(batchJobStatus.BatchJobID))
                {
                    ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectIdNotFound, "Cannot update BatchJobStatus; BatchJobID '" + batchJobStatus.BatchJobID + "' not found.", LogType.Client);
                    return false;
                }
                var currentStatusRecord = _batchJobStatus[batchJobStatus.BatchJobID];
                currentStatusRecord.Status = batchJobStatus.Status;
                currentStatusRecord.NoofFailedStarts = batchJobStatus.NoofFailedStarts;
                currentStatusRecord.LastSuccess = batchJobStatus.LastSuccess;
                currentStatusRecord.LastJobMessage = batchJobStatus.LastJobMessage;

                return true;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Conditional update of a BatchJobStatus object
        /// </summary>
        /// <param name="jobIDOfUpdatedRecord">The ID of the record to update</param>
        /// <param name="statusOfUpdatedRecord">The current status of the record to update. If this status is not correct, no update is performed</param>
        /// <param name="statusToUpdate">The new status of the updated record</param>
        /// <remarks>
        /// The method call will NOT fail if the condition are not fulfilled. 
        /// The false return value indicates that the record was NOT updated.
        /// </remarks>
        public bool UpdateJobStatus(string jobIDOfUpdatedRecord, int statusOfUpdatedRecord, int statusToUpdate)
        {
            // A compare-and-set done under the lock: the status changes only if it still equals
            // statusOfUpdatedRecord. For example, with stored status 1, the call (id, 1, 2) sets 2
            // and returns true; a second call (id, 1, 3) finds 2, logs and returns false, and the
            // status stays 2.
            _dbLock.WaitOne();
            try
            {
                if (!_batchJobStatus.ContainsKey(jobIDOfUpdatedRecord))
                {
                    ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectIdNotFound, "Cannot update BatchJobStatus; BatchJobID '" + jobIDOfUpdatedRecord + "' not found.", LogType.Client);
                    return false;
                }
                BatchJobStatus statusRecord = _batchJobStatus[jobIDOfUpdatedRecord];
                if (statusRecord.Status != statusOfUpdatedRecord)
                {
                    ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectSaveFailedReference, "Cannot update BatchJobStatus; BatchJobID '" + jobIDOfUpdatedRecord + "' and Status = " + statusOfUpdatedRecord + " not found.", LogType.Client);
                    return false;
                }
                statusRecord.Status = statusToUpdate;
                return true;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Update the JobStatus Status field
        /// </summary>
        /// <param name="jobIDOfUpdatedRecord">Job ID</param>
        /// <param name="statusToUpdate">New status</param>
        public bool UpdateJobStatus(string jobIDOfUpdatedRecord, int statusToUpdate)
        {
            // Unconditional status change; the other fields are left as they are.
            _dbLock.WaitOne();
            try
            {
                if (!_batchJobStatus.ContainsKey(jobIDOfUpdatedRecord))
                {
                    ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectIdNotFound, "Cannot update BatchJobStatus; BatchJobID '" + jobIDOfUpdatedRecord + "' not found.", LogType.Client);
                    return false;
                }

                var currentStatusRecord = _batchJobStatus[jobIDOfUpdatedRecord];
                currentStatusRecord.Status = statusToUpdate;
                return true;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Sets the last success time and message for the specified batch job
        /// </summary>
        /// <param name="batchJobID"></param>
        /// <param name="lastSuccess"></param>
        /// <param name="lastJobMessage"></param>
        public bool SetLastSuccessInfo(string batchJobID, DateTime lastSuccess, string lastJobMessage)
        {
            // Sets both fields together; the status and the failed start count stay unchanged.
            _dbLock.WaitOne();
            try
            {
                if (!_batchJobStatus.ContainsKey(batchJobID))
                {
                    ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectIdNotFound, "Cannot set last success info; BatchJobID '" + batchJobID + "' not found.", LogType.Client);
                    return false;
                }

                var currentStatusRecord = _batchJobStatus[batchJobID];
                currentStatusRecord.LastSuccess = lastSuccess;
                currentStatusRecord.LastJobMessage = lastJobMessage;
                
                return true;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }

        }

        /// <summary>
        /// Sets the last job message for the specified batch job
        /// </summary>
        /// <param name="batchJobID"></param>
        /// <param name="lastJobMessage"></param>
        public bool SetLastJobMessage(string batchJobID, string lastJobMessage)
        {
            // Changes only the message. LastSuccess is left as it is, unlike in
            // SetLastSuccessInfo.
            _dbLock.WaitOne();
            try
            {
                if (!_batchJobStatus.ContainsKey(batchJobID))
                {
                    ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectIdNotFound, "Cannot set last job message; BatchJobID '" + batchJobID + "' not found.", LogType.Client);
                    return false;
                }

                var currentStatusRecord = _batchJobStatus[batchJobID];
                currentStatusRecord.LastJobMessage = lastJobMessage;

                return true;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Increments the no of failed starts for the specified batch job with 1
        /// </summary>
        /// <param name="batchJobID"></param>
        /// <returns></returns>
        public bool IncreaseNoofFailedStarts(string batchJobID)
        {
            // Adds one to the stored count in place, so 2 becomes 3. The count goes down again
            // only through the full UpdateJobStatus overload or by deleting and recreating the
            // record.
            _dbLock.WaitOne();
            try
            {
                if (!_batchJobStatus.ContainsKey(batchJobID))
                {
                    ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectIdNotFound, "Cannot increase NoofFailedStarts; BatchJobID '" + batchJobID + "' not found.", LogType.Client);
                    return false;
                }
                var currentStatusRecord = _batchJobStatus[batchJobID];
                currentStatusRecord.NoofFailedStarts++;

                return true;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Delete a JobStatus object
        /// </summary>
        /// <param name="batchJobID">The unique job ID of the status object to delete</param>
        public bool DeleteJobStatus(string batchJobID)
        {
            // Null or empty is rejected before the lock is taken. An unknown ID is logged and
            // returns false.
            if (string.IsNullOrEmpty(batchJobID))
            {
                // Problem with arguments: Log error + return
                ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.BDServiceInvalidArgument, "Invalid batch job ID; null or empty reference not allowed in DeleteJobStatus().", LogType.Client);
                return false;
            }
            _dbLock.WaitOne();
            try
            {
                if (!_batchJobStatus.ContainsKey(batchJobID))
                {
                    ServiceContext.Current.AddErrAndLog((int)ServiceContext.ErrorCodes.DbDataObjectIdNotFound, "Cannot delete BatchJobStatus; BatchJobID '" + batchJobID + "' not found.", LogType.Client);
                    return false;
                }
                _batchJobStatus.Remove(batchJobID);
                return true;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Check if a BatchJobStatus object exist
        /// </summary>
        /// <param name="batchJobID"></param>
        public bool JobStatusExist(string batchJobID)
        {
            _dbLock.WaitOne();
            try
            {
                //Checking key existence has to be based on batchJobID only
                if (_batchJobStatus.ContainsKey(batchJobID))
                {
                    return true;
                }
                return false;
            }
            finally
            {
                _dbLock.ReleaseMutex();
            }
        }

        #endregion
    }
}
