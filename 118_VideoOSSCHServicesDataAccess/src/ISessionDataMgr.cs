/*
 * Declares the session store, reached through GenericDataMgr.GetSessionDataMgr, which returns a
 * new SessionData for SQL Server or the shared in-memory AppData.Current. Sessions are keyed by
 * Guid and carry an expiry time.
 */
using VideoOS.SCH.Services.Business.Definitions.Custom;

namespace VideoOS.SCH.Services.DataAccess
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Data manager for any service session writes, deletes
    /// </summary>
    public interface ISessionDataMgr
    {
        /// <summary>
        /// The new session's Guid is returned through the out parameter.
        /// </summary>
        bool CreateSession(string clientName, string clientUserName, DateTime expiryTime, out Guid sessionID);
        Session GetSession(Guid sessionID);
        bool DeleteSession(Guid sessionID);
        bool SessionExists(Guid sessionID);
        List<Guid> GetSessionIDsWithExpiryTimeLessThan(DateTime expireTime);
        Dictionary<Guid, Session> GetAllSessions();
        void SetSessionExpireTime(IEnumerable<Guid> sessionIDs, DateTime expiryTime);
        List<ServiceChannelClient> GetAllClients();
    }
}
