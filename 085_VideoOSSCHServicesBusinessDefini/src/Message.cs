/*
 * Represents one message: a numeric ID, a type name, a creation time, and data items keyed by
 * their own Key.
 */
using System;
using System.Collections.Generic;

namespace VideoOS.SCH.Services.Business.Definitions.Custom
{
   public class Message
   {
      #region Public Properties

      public int ID { get; set; }
      public string MessageTypeName { get; set; }
      public DateTime Created { get; set; }
      public Dictionary<string, MessageData> Data { get; set; }

      #endregion

      #region Constructors

      /// <summary>
      /// Rebuilds Data from the values of the given dictionary, keyed by each MessageData.Key
      /// rather than the caller's keys, so {"x": ("a","1")} becomes {"a": ("a","1")}. Null data
      /// gives an empty dictionary, and two values with the same Key make Add throw.
      /// </summary>
      public Message(int id, string messageTypeName, DateTime created, Dictionary<string, MessageData> data)
      {
         ID = id;
         MessageTypeName = messageTypeName;
         Created = created;
         Data = new Dictionary<string, MessageData>();

         if (data != null)
         {
            foreach (var msgData in data.Values)
            {
               Data.Add(msgData.Key, msgData);
            }
         }
      }
      #endregion
   }
}
