using System;
using System.Collections.Generic;
using System.Linq;

using VideoOS.SCH.Base;
using VideoOS.SCH.Services.Business.Definitions.Custom;
using VideoOS.SCH.Services.DataAccess;
using VideoOS.SCH.Services.DataAccess.Generic;

namespace VideoOS.SCH.Services.Business.Components
{
	/// <summary>
	/// Manages per-session watches: a message type plus match expressions on its data values, used
	/// to decide who receives a produced message.
	/// </summary>
	public class MessageWatch
	{
		#region Public methods

		public List<MatchOperator> GetMatchOperators()
		{
			return new List<MatchOperator>(GenericDataMgr.GetMessageWatchDataMgr().GetAllMatchOperators(true).Values);
		}

		/// <summary>
		/// Verifies that a message watch item's operator name and data key/value are not Null or Empty and within limits.
		/// Error messages are added to service context errors if any verification error is found, and returns false. 
		/// </summary>
		/// <param name="messageWatch"></param>
		/// <returns></returns>
		public bool ValidateMessageWatch(Definitions.Custom.MessageWatch messageWatch, Dictionary<string, MatchOperator> allOperators)
		{
            // MessageTypeName
			if(string.IsNullOrEmpty(messageWatch.MessageTypeName))
			{
				// Checks run in order and stop at the first failure. Each expression's operator
				// must also exist in allOperators, compared case-insensitively.
				ServiceContext.Current.AddErrAndLog(-204005, "Invalid MessageWatch fields; null or empty MessageTypeName not allowed.");
				return false;
			}	
			if(messageWatch.MessageTypeName.Length > 30)
			{
                ServiceContext.Current.AddErrAndLog(-204006, "Invalid MessageWatch fields; Message type name too long, cannot exceed " + 30 + " characters.");
				return false;
			}
			// Operator Name
			foreach(MatchExpression matchExpr in messageWatch.Expressions)
			{
				if(string.IsNullOrEmpty(matchExpr.OperatorName))
				{
					ServiceContext.Current.AddErrAndLog(-203002, "Invalid MessageWatch fields; null or empty Operator Name not allowed.");
					return false;
				}	
				if(!allOperators.Keys.Contains(matchExpr.OperatorName, StringComparer.OrdinalIgnoreCase))
				{
					string op = matchExpr.OperatorName;
					if(op == null)
						op = string.Empty;

                    ServiceContext.Current.AddErrAndLog(-203003, string.Format(DataAccess.Utility.SysCult, "Invalid operator was '{0}'.", op));
					return false;
				}

				// Message data key
				if(string.IsNullOrEmpty(matchExpr.Data.Key))
				{
					ServiceContext.Current.AddErrAndLog(-204007, "Invalid MessageWatch fields; null or empty Data Key not allowed.");
					return false;
				}
				if(matchExpr.Data.Key.Length > 25)
				{
                    ServiceContext.Current.AddErrAndLog(-204008, "Invalid MessageWatch fields; Message Data Key too long, cannot exceed " + 25 + " characters.");
					return false;
				}

				// Message data value
				if(string.IsNullOrEmpty(matchExpr.Data.Value))
				{
					ServiceContext.Current.AddErrAndLog(-204009, "Invalid MessageWatch fields; null or empty Data Value not allowed.");
					return false;
				}
				if(matchExpr.Data.Value.Length > 50)
				{
                    ServiceContext.Current.AddErrAndLog(-204010, "Invalid MessageWatch fields; Message Data Value too long, cannot exceed " + 50 + " characters.");
					return false;
				}
			}
			
			return true;
		}

		#region Add methods

		/// <summary>
		/// Adds a message type for which to listen to on a session. This must be added first before expressions can be added.
		/// </summary>
		/// <param name="sessionID"></param>
		/// <param name="messageTypeName"></param>
		public void AddMessageWatch(Guid sessionID, string messageTypeName)
		{
			GenericDataMgr.GetMessageWatchDataMgr().CreateMessageWatch(sessionID, messageTypeName);
		}

		/// <summary>
		/// Add message type watch matching expressions for a session to the database.
		/// </summary>
		/// <param name="watchItems">Watch items to insert into database</param>
		/// <returns>Number of MatchExpressions added.</returns>
		public int AddMatchExpressions(IEnumerable<Definitions.Custom.MessageWatch> watchItems)
		{
			int noofItemsCreated = 0;
			
			if(watchItems == null)
			{
				ServiceContext.Current.AddErrAndLog(-200004, "Argument MessageWatch array cannot be null in AddMessageWatchItems()");
				return 0;
			}
			IMessageWatchDataMgr msgWatchMgr = GenericDataMgr.GetMessageWatchDataMgr();
			// The operators are loaded once for the whole batch, not once per item.
			Dictionary<string, MatchOperator> allOperators = msgWatchMgr.GetAllMatchOperators(false);
			// A set is used so each session's expiry is refreshed once, however many of its items
			// were added. Only sessions where something was created are refreshed.
			HashSet<Guid> sessionIDs = new HashSet<Guid>();
			foreach(Definitions.Custom.MessageWatch item in watchItems)
			{
				if(ValidateMessageWatch(item, allOperators))
				{
					// Counts watch items that created at least one expression, not individual
					// expressions.
					if(msgWatchMgr.CreateMatchExpressions(item) > 0)
					{
						sessionIDs.Add(item.SessionID);
						noofItemsCreated++;
					}
				}
			}
			Session.SetSessionExpireTime(sessionIDs);
			return noofItemsCreated;
		}

		#endregion Add methods

		#region Remove methods

		/// <summary>
		/// Removes a message type name watch for a session, this means that watchers for this message type will also be removed.
		/// </summary>
		/// <param name="sessionID"></param>
		/// <param name="messageTypeName"></param>
		public bool RemoveMessageWatch(Guid sessionID, string messageTypeName)
		{
			return GenericDataMgr.GetMessageWatchDataMgr().DeleteMessageWatch(sessionID, messageTypeName);
		}

		/// <summary>
		/// Removes all matching expressions on a session
		/// </summary>
		/// <param name="messageWatchList">The items containing session, message type and all watches</param>
		public void RemoveMatchExpressions(IEnumerable<Definitions.Custom.MessageWatch> messageWatchList)
		{
			if(messageWatchList == null)
			{
				ServiceContext.Current.AddErrAndLog(-200004, "Argument MessageWatch array cannot be null in RemoveMatchExpressions()");
				return;
			}
			IMessageWatchDataMgr msgWatchMgr = GenericDataMgr.GetMessageWatchDataMgr();
			foreach(Definitions.Custom.MessageWatch messageWatch in messageWatchList)
			{
				msgWatchMgr.DeleteMatchExpressions(messageWatch);
				// The expiry is refreshed once per item, so a session listed several times is
				// refreshed several times.
				Session.SetSessionExpireTime(messageWatch.SessionID);
			}
		}

        /// <summary>
        /// Remove all of a session's message watchers. 
        /// This is the same as removing all the message types for the session there is no reason to call this if the 
        /// complete session is to be terminated (see EndSession()).
        /// </summary>
        /// <param name="sessionID">Session identifier</param>
        public void RemoveMessageWatchers(Guid sessionID)
        {
            GenericDataMgr.GetMessageWatchDataMgr().DeleteMessageWatchers(sessionID);
            Session.SetSessionExpireTime(sessionID);
        }

		#endregion Remove methods

		#region Production message matching

		/// <summary>
		/// Matches a watcher's expression against the data of a produced message.
		/// </summary>
		/// <param name="matchExpr">Watcher expression to match with</param>
		/// <param name="messageData">Data of the produced message</param>
		/// <returns>True if the expression does not match the message data, its operator is invalid or its data key is not found; False if it matches</returns>
		private bool BreakingMatchFound(MatchExpression matchExpr, Dictionary<string, MessageData> messageData)
		{
			// The first data key matching case-insensitively decides the result. Values are
			// compared ignoring case, and "like" means substring containment. For example, "like"
			// with "cam" matches "Camera1".
			foreach(MessageData msgData in messageData.Values)
			{
				if(matchExpr.Data.Key.Equals(msgData.Key, StringComparison.OrdinalIgnoreCase))
				{
					if(matchExpr.OperatorName.Equals("equals", StringComparison.OrdinalIgnoreCase))
					{
						if(!matchExpr.Data.Value.Equals(msgData.Value, StringComparison.OrdinalIgnoreCase))
								return true;
						else
							return false;
					}
					if(matchExpr.OperatorName.Equals("startsWith", StringComparison.OrdinalIgnoreCase))
					{
						if(!msgData.Value.StartsWith(matchExpr.Data.Value, StringComparison.OrdinalIgnoreCase))
							return true;
						else
							return false;
					}
					if(matchExpr.OperatorName.Equals("endsWith", StringComparison.OrdinalIgnoreCase))
					{
						if(!msgData.Value.EndsWith(matchExpr.Data.Value, StringComparison.OrdinalIgnoreCase))
							return true;
						else
							return false;
					}
					if(matchExpr.OperatorName.Equals("like", StringComparison.OrdinalIgnoreCase))
					{
						if(msgData.Value.IndexOf(matchExpr.Data.Value, StringComparison.OrdinalIgnoreCase) < 0)
							return true;
						else
							return false;
					}
                    // An unrecognised operator excludes the watch from this message and logs an
                    // error.
                    ServiceContext.Current.AddErrAndLog(-203003, "Invalid operator name found in message watch data: '" + matchExpr.OperatorName + "'.");
					return true;
				}
			}
			// no data keys found. This could mean that:
			// - Operator name was invalid
			// or
			// - The message type in message is incorrectly defined, i.e. a data key is missing in the message received here.
			// An exception is thrown to notify client that the message type is not enforced and the status is unknown, because 
			// exceptions will be catched by service exception handler and automatically logged.
			if(ConfigSettings.MessageTypeEnforced)
                throw new ServiceChannelException(-204004, "Message watch data key not found in message type.");
			// Without enforcement, a missing key just excludes this watch.
			return true;	// data key not found, match not done
		}
		
		/// <summary>
		/// Method scans through entire message watch table and returns all sessions that have expressions interested in a message.
		/// </summary>
		/// <param name="messageTypeName">Message type name (typically new message about to be entered)</param>
		/// <param name="messageData">Actual message data of new message (equal to the argument 'messageTypeName')</param>
		/// <returns>List of interested session IDs</returns>
		public List<Guid> GetInterestedSessionIDs(string messageTypeName, Dictionary<string, MessageData> messageData)
		{
			// All expressions of a watch must pass (AND). A watch with no expressions matches
			// every message of its type.
			List<Guid> intendedReceiversList = new List<Guid>();
			bool noPass;
			foreach(Definitions.Custom.MessageWatch messageWatch in GenericDataMgr.GetMessageWatchDataMgr().GetMessageWatchers(messageTypeName))
			{
				noPass = false;
				foreach(MatchExpression matchExpr in messageWatch.Expressions)
				{
					if(BreakingMatchFound(matchExpr, messageData))
					{
						noPass = true;
						break;
					}
				}
				if(!noPass)
				{
					intendedReceiversList.Add(messageWatch.SessionID);
				}
			}
			// Distinct is needed because one session can have several watches on the same type.
			return intendedReceiversList.Distinct().ToList();
		}

		#endregion Production message matching

		/// <summary>
		/// Delete message watches that have no session associated.
		/// </summary>
		/// <remarks>
		/// The FK constraint on "WatchedMessageTypes" table was created with "ON DELETE RESTRICT" action - 
		/// "sessionId" need to be deleted from child table "MatchExpressions" first because there is also a 
		/// FK constraint between these tables.
		/// </remarks>
		/// <returns></returns>
		public bool DeleteMessageWatchOrphans()
		{
			return GenericDataMgr.GetMessageWatchDataMgr().DeleteMessageWatchOrphans();
		}

		#endregion Public methods
	}
}
