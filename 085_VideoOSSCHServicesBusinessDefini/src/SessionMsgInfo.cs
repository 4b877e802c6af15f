/*
 * Holds the message count and newest message creation time for one session ID, all set by the
 * constructor with no checks.
 */
using System;

namespace VideoOS.SCH.Services.Business.Definitions.Custom
{
	/// <summary>
	///  Business logic layer SessionMsgInfo class.
	/// </summary>
	public class SessionMsgInfo
	{
      #region Public Properties
      public Guid SessionId { get; set; }
      public int MsgCount { get; set; }
      public DateTime LatestMsgCreateTime { get; set; }
      
      #endregion

      #region Constructor
      public SessionMsgInfo(Guid sessionId, int msgCount, DateTime latestMsgCreateTime)
		{
         SessionId = sessionId;
			MsgCount = msgCount;
			LatestMsgCreateTime = latestMsgCreateTime;
		}
      #endregion

    }
}
