/*
 * Groups the IDs of messages created for one session together with the latest creation time.
 */
using System;
using System.Collections.Generic;

namespace VideoOS.SCH.Services.Business.Definitions.Custom
{
	/// <summary>
	///  Business logic layer CreatedSessionMessageItem class.
	/// </summary>
	public class CreatedSessionMessageItem
   {
      #region Public Properties

      public Guid SessionID {get;set;}
		public Dictionary<int, int> MessageIDs { get; set; }
      public DateTime LatestMessageCreateTime { get; set; }
		            
      #endregion
        
      #region Constructors

      public CreatedSessionMessageItem()
		{
    
		}
      /// <summary>
      /// Starts MessageIDs with the given ID as both key and value, so (s, 42, t) gives {42: 42}.
      /// The dictionary works as a set, and adding an existing ID throws ArgumentException. The
      /// parameterless constructor leaves MessageIDs null.
      /// </summary>
      public CreatedSessionMessageItem(Guid sessionID, int messageID, DateTime latestMessageCreateTime)
		{
         SessionID = sessionID;

         MessageIDs = new Dictionary<int, int>();

         MessageIDs.Add(messageID, messageID);

         LatestMessageCreateTime = latestMessageCreateTime;
		}
      #endregion
	}
}
