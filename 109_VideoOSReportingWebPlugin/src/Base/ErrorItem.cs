/*
 * Holds one error number and an optional description. ReportServerException stores these and shows
 * the first in its Message.
 */
namespace VideoOS.Reporting.Web.Plugin.Base
{
    /// <summary>
    /// Object for error details
    /// </summary>
    public class ErrorItem
    {
        public int ErrorNumber { get; set; }
        public string ErrorDescription { get; set; }

        public ErrorItem(int errorNumber, string errorDescription)
        {
            this.ErrorNumber = errorNumber;
            this.ErrorDescription = errorDescription;
        }
    }
}
