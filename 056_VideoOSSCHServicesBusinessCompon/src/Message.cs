/*
 * Posts messages to sessions and hands them back out. On the producing side, each message is
 * validated, MessageWatch picks the sessions whose watch expressions accept its data, and the data
 * manager stores it with those session IDs. On the consuming side, a session's pending messages
 * come from the data manager, and the SessionMsgIndicator cache can skip that read. Validation and
 * size problems are reported as ServiceContext errors, and each stored or read message is traced
 * to the message log.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VideoOS.SCH.Base;
using VideoOS.SCH.Services.Business.Definitions.Custom;
using VideoOS.SCH.Services.DataAccess;
using VideoOS.SCH.Services.DataAccess.Generic;

namespace VideoOS.SCH.Services.Business.Components
{
	public class Message
	{
		#region Private methods

		/// <summary>
		/// Checks the type name first, then each entry's key and value, and stops at the first
		/// failure, so only one error is logged per message; for example, a 31-character type name
		/// yields -205004 before any data entry is looked at.
		/// </summary>
		private bool ValidateMessageData(Definitions.Custom.Message message)
		{
			if(string.IsNullOrEmpty(message.MessageTypeName))
			{
				ServiceContext.Current.AddErrAndLog(-205000, "Invalid Message fields; null or empty MessageTypeName not allowed.");
				return false;
			}	
			if(message.MessageTypeName.Length > 30)
			{
				ServiceContext.Current.AddErrAndLog(-205004, "Invalid Message fields; Message type name too long, cannot exceed " + 30 + " characters.");
				return false;
			}
			foreach(MessageData msgData in message.Data.Values)
			{
				if(string.IsNullOrEmpty(msgData.Key))
				{
					ServiceContext.Current.AddErrAndLog(-205005, "Invalid MessageData fields; null or empty key not allowed.");
					return false;
				}	
				if(msgData.Key.Length > 25)
				{
					ServiceContext.Current.AddErrAndLog(-205006, "Invalid MessageData fields; Data key length too long, cannot exceed " + 25 + " characters.");
					return false;
				}
				if(string.IsNullOrEmpty(msgData.Value))
				{
					ServiceContext.Current.AddErrAndLog(-205001, "Invalid MessageData fields; null or empty Value not allowed.");
					return false;
				}	
				if(msgData.Value.Length > 50)
				{
                    ServiceContext.Current.AddErrAndLog(-205003, "Invalid MessageData fields; Data value length too long, cannot exceed " + 50 + " characters.");
					return false;
				}
			}
			return true;
		}

		#endregion Private methods

		#region Message producer methods

		/// <summary>
		/// TrimEnd with a char array strips every trailing character that appears anywhere in
		/// stringToRemove, not just one copy of the string; with "; " the text "a=1; b=2; " becomes
		/// "a=1; b=2".
		/// </summary>
		private static void RemoveTrailingString(string stringToRemove, ref string stringToTrim)
		{
			if((stringToTrim != null) && stringToTrim.EndsWith(stringToRemove))
			{
				stringToTrim = stringToTrim.TrimEnd(stringToRemove.ToCharArray());
			}
		}
		private List<string> GetMessageTraceItems(Definitions.Custom.Message message, string eventType, int noofConnectedSessions, string clientSession)
		{
			// C# concatenation treats null as empty, so the first entry needs no special case; a
			// non-null but empty Data leaves this null, and it prints as "Data={}".
			string msgData = null;
			if(message.Data == null)
			{
				msgData = "null";
			}
			else
			{
				foreach(MessageData msgD in message.Data.Values)
				{
					msgData += msgD.Key + "=" + msgD.Value + "; ";
				}
				RemoveTrailingString("; ", ref msgData);
			}
			
			return new List<string>() {
				"MessageTypeName=" + message.MessageTypeName,
				"MessageID=" + message.ID,
				"EventType=" + eventType,
				"NoofSessions=" + noofConnectedSessions,
				"clientSession=" + clientSession,
				"Created=" + message.Created.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo),
				"Data={" + msgData + "}" 
			};
		}

		public int CreateMessages(Definitions.Custom.Message[] messages)
		{
			if(messages == null)
			{
				ServiceContext.Current.AddErrAndLog(-200004, "Argument Message array cannot be null in CreateMessages()");
				return 0;
			}
			int noofCreatedMsgs = 0;
			int noofMessages = 0;	// this is the number of messages created
			IMessageDataMgr msgMgr = GenericDataMgr.GetMessageDataMgr();
			MessageWatch msgWatch = new MessageWatch();
			foreach(Definitions.Custom.Message message in messages)
			{
				// An invalid message is skipped with its error already logged, and the rest of the
				// array is still processed.
				if(ValidateMessageData(message))
				{ 
					// Receivers come from the watch expressions registered at this moment, and
					// whatever count CreateMessage returns is added to the total.
					noofCreatedMsgs = msgMgr.CreateMessage(message.MessageTypeName, message.Data, msgWatch.GetInterestedSessionIDs(message.MessageTypeName, message.Data));
					noofMessages += noofCreatedMsgs;  
					ServiceContext.Current.LogToMessageLog(() => GetMessageTraceItems(message, "Created", noofCreatedMsgs, null));
				}
			}
			return noofMessages;
		}

		#endregion Message producer methods

		#region Message consumer methods

		private Dictionary<int, Definitions.Custom.Message> CheckForMessagesPrivate(Guid sessionID)
		{
			Dictionary<int, Definitions.Custom.Message> msgs = null;
			bool dataTooBigOneRowFound = false;
			// With the cache enabled, a session it doesn't list gets null without a database read;
			// this result is only as current as the cache's last update.
			if(ConfigSettings.SessionMsgIndicatorUsed)
			{
				if(!SessionMsgIndicator.Current.HasSessionMsgs(sessionID))
				{
					return null;
				}
			}
			msgs = GenericDataMgr.GetMessageDataMgr().GetAndDeleteSessionMessages(sessionID, ConfigSettings.MaxResponseDataSize, out dataTooBigOneRowFound);
			// An empty result with the flag set is reported as one message being too big for
			// MaxResponseDataSize.
			if(msgs != null && msgs.Count == 0 && dataTooBigOneRowFound == true)
			{
				ServiceContext.Current.AddErrAndLog(-205002,
					"Message size in one message is too big. 'MaxResponseDataSize' = " + ConfigSettings.MaxResponseDataSize + ".");
			}
			if(msgs != null)
			{
				foreach(Definitions.Custom.Message message in msgs.Values)
				{
					ServiceContext.Current.LogToMessageLog(() => GetMessageTraceItems(message, "Read", 1, sessionID.ToString()));
				}
			}
			return msgs;
		}

		public int GetMillisecsToWaitForMessages(int millisecsRequest)
		{
			// Caps the client's request at the configured maximum: a request for 60000 with a
			// limit of 30000 gives 30000.
			return Math.Min(millisecsRequest, ConfigSettings.MaxNoofMillisecsToWaitForMessages);
		}

		
		/// <summary>
		/// Collects pending messages on current session
		/// </summary>
		/// <param name="millisecsToWaitForMessages">How many millisecs the client asks to wait for messages, if no messages are pending when the method is called.</param>
		/// <returns>The pending messages, or null if there are none</returns>
		public Definitions.Custom.Message[] CheckForMessages(Guid sessionID, int millisecsToWaitForMessages)
		{
			Session.SetSessionExpireTime(sessionID);
			// A -201000 error already in the service context makes the call return null before any
			// read; the session's expiry time was still refreshed above.
			foreach(var sysErr in ServiceContext.Current.Errors)
			{
                if (sysErr.ErrorNumber == -201000)
				{
					// Tell the client that some system error has occurred, it might be a good idea
					// to tell the administrators as well..
					return null;
				}
			}
			Dictionary<int, Definitions.Custom.Message> messages = CheckForMessagesPrivate(sessionID);
			if(messages != null && messages.Count > 0)
				return messages.Values.ToArray<Definitions.Custom.Message>();
			int waitMillisecs = GetMillisecsToWaitForMessages(millisecsToWaitForMessages);
			if(waitMillisecs > 0)
			{
				return null;
			}
			return null;
		}

		public bool DeleteNonSessionMessages()
		{
			return GenericDataMgr.GetMessageDataMgr().DeleteNonSessionMessages();
		}

		#endregion Message consumer methods
	}
}
