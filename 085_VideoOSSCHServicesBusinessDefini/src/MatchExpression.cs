/*
 * Pairs a key/value MessageData with an operator name; the constructor stores both without any
 * checks.
 */
namespace VideoOS.SCH.Services.Business.Definitions.Custom
{
   public class MatchExpression
   {
		#region Public Properties
      public MessageData Data { get; set; }
      public string OperatorName { get; set; }

	  #endregion

		#region Constructors
      public MatchExpression(MessageData data, string operatorName)
      {
         Data = data;
         OperatorName = operatorName;
      }
      #endregion
   }
}
