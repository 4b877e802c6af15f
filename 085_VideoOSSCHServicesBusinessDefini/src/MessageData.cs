/*
 * A single key/value string pair of a message; Message keys its Data dictionary by this Key.
 */
namespace VideoOS.SCH.Services.Business.Definitions.Custom
{
   public class MessageData
   {
      #region Public Properties

      public string Key { get; set; }
      public string Value { get; set; }

      #endregion

      #region Constructors
      public MessageData(string key, string value)
      {
         Key = key;
         Value = value;
      }
      #endregion
   }
}
