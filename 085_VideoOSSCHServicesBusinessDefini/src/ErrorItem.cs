/*
 * Holds a business-layer error number and text. It is separate from the serializable ErrorItem
 * classes of the same shape in Contracts and Contracts.v1.
 */
namespace VideoOS.SCH.Services.Business.Definitions.Custom
{
   /// <summary>
	///  Business logic layer ErrorItem class.
	/// </summary>
	public class ErrorItem
	{
      #region Public Properties

      public int ErrorNumber { get; set; }
      public string ErrorDescription { get; set; }

      #endregion

      #region Constructor

      public ErrorItem(int errorNumber, string errorDescription)
      {
         ErrorNumber = errorNumber;
         ErrorDescription = errorDescription;
      }

      #endregion      
	}
}
