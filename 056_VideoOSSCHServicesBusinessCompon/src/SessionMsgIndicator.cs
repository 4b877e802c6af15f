/*
 * Holds a process-wide in-memory record of which sessions have pending messages, along with the
 * total count and the newest creation time, so a message check can skip the database for sessions
 * not listed. A single instance is created in the static constructor and reached through Current.
 * Every read and write takes that instance's Mutex, waiting without a timeout, and releases it in
 * finally. SessionMsgIndicatorUpdater refills it through UpdateData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using VideoOS.SCH.Services.Business.Definitions.Custom;

namespace VideoOS.SCH.Services.Business.Components
{
    public class SessionMsgIndicator
    {
        /// <summary>
        /// The mutex is created already owned by the constructing thread, and InitData releases it
        /// once _theData is assigned, so other threads calling into the new instance wait until
        /// then.
        /// </summary>
        private Mutex _dataLock = new Mutex(true);
        private static SessionMsgIndicator _theData;

        private int _totalMsgCount = 0;
        private DateTime _latestMsgCreateTime = DateTime.MinValue;
        private HashSet<Guid> _sessionsWithMessages = new HashSet<Guid>();

        private static void InitData()
        {
            _theData = new SessionMsgIndicator();
            try
            {
            }
            finally
            {
                _theData._dataLock.ReleaseMutex();
            }
        }
        
        static SessionMsgIndicator()
        {
            InitData();
        }

        public static SessionMsgIndicator Current
        {
            get
            {
                return _theData;
            }
        }

        /// <summary>
        /// Replaces the singleton with a fresh instance rather than clearing fields; the lock held
        /// here belongs to the old instance, and code that kept a reference to the old instance
        /// still sees its old data.
        /// </summary>
        public void ClearData()
        {
            _dataLock.WaitOne(-1);
            try
            {
                InitData();
            }
            finally
            {
                _dataLock.ReleaseMutex();
            }
        }
        public int TotalMsgCount
        {
            get
            {
                _dataLock.WaitOne(-1);
                try
                {
                    return _totalMsgCount;
                }
                finally
                {
                    _dataLock.ReleaseMutex();
                }
            }
        }
        public DateTime LatestMsgCreateTime
        {
            get
            {
                _dataLock.WaitOne(-1);
                try
                {
                    return _latestMsgCreateTime;
                }
                finally
                {
                    _dataLock.ReleaseMutex();
                }
            }
        }
        public bool HasSessionMsgs(Guid sessionId)
        {
            _dataLock.WaitOne(-1);
            try
            {
                return _sessionsWithMessages.Contains(sessionId);
            }
            finally
            {
                _dataLock.ReleaseMutex();
            }
        }

        public void UpdateData(SessionMsgIndicatorData newData)
        {
            _dataLock.WaitOne(-1);
            try
            {
                _totalMsgCount = newData.TotalMsgCount;
                _latestMsgCreateTime = newData.LatestMsgCreateTime;
                // The incoming set is stored by reference, not copied, so later changes to
                // newData's set show up in the cache.
                _sessionsWithMessages = newData.SessionsWithMessages;
            }
            finally
            {
                _dataLock.ReleaseMutex();
            }
        }

        public SessionMsgIndicatorData GetAllCacheData()
        {
            SessionMsgIndicatorData data = new SessionMsgIndicatorData();
            _dataLock.WaitOne(-1);
            try
            {
                data.LatestMsgCreateTime = _latestMsgCreateTime;
                data.TotalMsgCount = _totalMsgCount;
                // Copies the set element by element, so the returned data can be changed without
                // touching the cache.
                foreach (Guid g in _sessionsWithMessages)
                {
                    data.SessionsWithMessages.Add(g);
                }
                return data;
            }
            finally
            {
                _dataLock.ReleaseMutex();
            }
        }

    }
}
