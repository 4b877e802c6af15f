using System;
using System.Collections.Generic;

using VideoOS.SCH.Base;
using VideoOS.SCH.Services.Business.Definitions.Custom;
using VideoOS.SCH.Services.DataAccess;
using VideoOS.SCH.Services.DataAccess.Generic;

namespace VideoOS.SCH.Services.Business.Components
{
	public class Session
	{
		/// <summary>
		/// Sliding window. For example, a timeout of 300 s and a last activity at 12:00:00 UTC give
		/// an expiry of 12:05:00 UTC.
		/// </summary>
		internal static DateTime GetSessionExpiryTime(DateTime lastActiveTime)
		{
			return lastActiveTime.AddSeconds(ConfigSettings.SCHSessionTimeoutSecs);	// sliding session timeout window
		}

		internal static void SetSessionExpireTime(IEnumerable<Guid> sessionIDs)
		{
			// UTC is used here and in DeleteExpiredSessions, so stored expiry times and the
			// comparison use the same clock.
			GenericDataMgr.GetSessionDataMgr().SetSessionExpireTime(sessionIDs, GetSessionExpiryTime(DateTime.UtcNow));
		}

		internal static void SetSessionExpireTime(Guid sessionID)
		{
			SetSessionExpireTime(new Guid[] { sessionID });
		}

		/// <summary>
		/// The client name is required and may be 1–50 characters. The user name may be null but
		/// may not exceed 50 characters. Both length failures on the client name use the same code,
		/// -201003.
		/// </summary>
		private bool ValidateSessionData(string clientName, string clientUserName)
		{
			if(string.IsNullOrEmpty(clientName))
			{
				ServiceContext.Current.AddErrAndLog(-201003, "Invalid Session data; null or empty ClientName not allowed.");
				return false;
			}	
			if(clientName.Length > 50)
			{
				ServiceContext.Current.AddErrAndLog(-201003, "Invalid Session data; Client name too long, cannot exceed " + 50 + " characters.");
				return false;
			}
			if(clientUserName != null &&
			   clientUserName.Length > 50)
			{
				ServiceContext.Current.AddErrAndLog(-201005, "Invalid Session data; Client user name too long, cannot exceed " + 50 + " characters.");
				return false;
			}
			return true;
		}

		#region Public methods
		/// <summary>
		/// Begin/initiate a client session with the message channel
		/// </summary>
		/// <param name="clientName">Any name identifying the client</param>
		/// <param name="sessionID">On output: The unique ID (GUID) of the new session assigned by the system.</param>
		/// <returns>True if session has been successfully started, False if not.</returns>
		public bool BeginSession(string clientName, out Guid sessionID, out int recommendedMsgChkInterval)
		{
			recommendedMsgChkInterval = ConfigSettings.RecommendedMsgChkIntervalMs;
			string clientUser;

			clientUser = ServiceContext.Current.ClientUserID;
			if(!string.IsNullOrEmpty(ServiceContext.Current.ClientUserDomain))
			{
				clientUser = ServiceContext.Current.ClientUserDomain + @"\" + clientUser;
			}
			if(string.IsNullOrEmpty(clientUser))
			{
				clientUser = "Anonymous";
			}
			if(!this.ValidateSessionData(clientName, clientUser))
			{
				sessionID = Guid.Empty;
				recommendedMsgChkInterval = 0;  // don't want clients to send messages
				return false;
			}
			// The new session starts with a full timeout window counted from now.
			return GenericDataMgr.GetSessionDataMgr().CreateSession(clientName, clientUser, GetSessionExpiryTime(DateTime.UtcNow), out sessionID);
		}
		/// <summary>
		/// End/terminate an ongoing client session with the message channel. All message watch expressions are removed
		/// and any pending message is no longer kept.
		/// </summary>
		/// <param name="sessionID">The unique ID (GUID) of the session to end/terminate.</param>
		/// <returns>True if session has been successfully terminated, False if not.</returns>
		public bool EndSession(Guid sessionID)
		{
			return GenericDataMgr.GetSessionDataMgr().DeleteSession(sessionID);
		}

		/// <summary>
		/// Collects all connected clients
		/// </summary>
		/// <returns>List of connected clients</returns>
		public List<ServiceChannelClient> GetAllClients()
		{
			return GenericDataMgr.GetSessionDataMgr().GetAllClients();	
		}

		/// <summary>
		/// Delete expired message channel sessions and related stuff.
		/// For each expired session the following is deleted:
		/// - The session table row.
		/// - Session messages on Messages table.
		/// - Non Session messages on Messages table where the number of intended receivers are now 0, which might have happened
		///   since the sessions deleted could have be interested in them. The intended receiver column was decremented.
		/// - Messages watchers for the expired session on the database.
		/// </summary>
		/// <returns>True if no errors occurred, False is some error occurred during the deletion process. Number of errors might vary depending on the DBMS engine used.</returns>
		public bool DeleteExpiredSessions()
		{
			bool retVal = true;
			
			ISessionDataMgr sessionMgr = GenericDataMgr.GetSessionDataMgr();
			// The expired IDs are read first and then deleted one at a time. One failed delete
			// does not stop the others, but it makes the result false.
			foreach(Guid id in sessionMgr.GetSessionIDsWithExpiryTimeLessThan(DateTime.UtcNow))
			{
				if(!sessionMgr.DeleteSession(id))
					retVal = false;
			}
			return retVal;
		}

		#endregion Public methods
	}
}
