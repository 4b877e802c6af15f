/*
 * Summarizes session messages: the total count, the newest creation time, and the set of sessions
 * that have any.
 */
using System;
using System.Collections.Generic;

namespace VideoOS.SCH.Services.Business.Definitions.Custom
{
   public class SessionMsgIndicatorData
   {
		#region Public Properties
      public int TotalMsgCount { get; set; }
      public DateTime LatestMsgCreateTime { get; set; }
      public HashSet<Guid> SessionsWithMessages { get; set; }  
      #endregion

      #region Constructors
      public SessionMsgIndicatorData()
      {
         TotalMsgCount = 0;
         // Starts at the earliest DateTime, so any real creation time compares later. The empty
         // set lets callers add to it without a null check.
         LatestMsgCreateTime = DateTime.MinValue;
         SessionsWithMessages = new HashSet<Guid>();
      }
      #endregion
   }
}
