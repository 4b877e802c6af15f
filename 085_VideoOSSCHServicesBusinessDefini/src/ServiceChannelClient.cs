/*
 * Holds a client's name and the groups it belongs to. The constructor stores the caller's list
 * itself rather than a copy.
 */
using System.Collections.Generic;

namespace VideoOS.SCH.Services.Business.Definitions.Custom
{
   public class ServiceChannelClient
   {
      #region	Public Properties

      public string Name { get; set; }
      public List<string> MemberGroups { get; set; }

      #endregion

      #region Constructor

      public ServiceChannelClient(string name, List<string> memberGroups)
      {
         Name = name;
         MemberGroups = memberGroups;
      }

      #endregion
   }
}
