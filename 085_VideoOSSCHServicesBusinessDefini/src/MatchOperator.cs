/*
 * Holds a business-layer match operator name and description, both set by the constructor.
 * MatchOperator in Contracts.v1 is its serializable counterpart.
 */
namespace VideoOS.SCH.Services.Business.Definitions.Custom
{
   /// <summary>
	///  Business logic layer MatchOperator class.
	/// </summary>
	public class MatchOperator
	{
      #region Public Properties
      
      public string Name { get; set; }
      public string Description { get; set; }

      #endregion

      #region Constructor

      public MatchOperator(string name, string description)
      {
         Name = name;
         Description = description;
      }

      #endregion
	}
}
