/*
 * Represents one client session: a Guid ID, the IDs of its messages, the client name and user
 * name, and an expiry time.
 */
using System;
using System.Collections.Generic;

namespace VideoOS.SCH.Services.Business.Definitions.Custom
{
	/// <summary>
	///  Business logic layer Session item class.
	/// </summary>
	public class Session
	{
      #region Public Properties

      public Guid ID { get; set; }
      public List<int> MessageIDs { get; set; }
      public string ClientName { get; set; }
      public string ClientUserName { get; set; }
      public DateTime ExpiryTime { get; set; }

      #endregion

      #region Constructors

      /// <summary>
      /// Leaves ID as Guid.Empty and MessageIDs null. The other constructor stores the given list
      /// itself, so later changes the caller makes to that list show here.
      /// </summary>
      public Session() { }
      public Session(Guid sessionID, List<int> messageIDs, string clientName, string clientUserName, DateTime expiryTime)
      {
         ID = sessionID;
         MessageIDs = messageIDs;
         ClientName = clientName;
         ClientUserName = clientUserName;
         ExpiryTime = expiryTime;
      }

      #endregion
   }
}
