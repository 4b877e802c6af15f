/*
 * Ties a session ID and a message type name to a list of match expressions.
 */
using System;
using System.Collections.Generic;

namespace VideoOS.SCH.Services.Business.Definitions.Custom
{
   public class MessageWatch
   {
      #region Public Properties

      public Guid SessionID { get; set; }
      public string MessageTypeName { get; set; }
      public List<MatchExpression> Expressions { get; set; }

	  #endregion

      #region Constructors

      public MessageWatch(Guid sessionID, string messageTypeName, List<MatchExpression> expressions)
      {
         SessionID = sessionID;
         MessageTypeName = messageTypeName;
         Expressions = expressions;
		}
      /// <summary>
      /// Gives the watch a fresh empty list, so Expressions is non-null. The three-argument form
      /// stores the caller's list as is, null included.
      /// </summary>
      public MessageWatch(Guid sessionID, string messageTypeName)
            : this(sessionID, messageTypeName, new List<MatchExpression>())
        {
        }
		#endregion
	}
}
