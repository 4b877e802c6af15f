namespace VideoOS.Reporting.Web.Controls
{
    public partial class FailoverServerStatus
    {
        protected System.Web.UI.WebControls.Image ImageServerError;

        protected System.Web.UI.WebControls.Image ImageServerOK;

        protected System.Web.UI.WebControls.Image ImageServerUnknown;

        protected System.Web.UI.WebControls.Label LabelLabel;
    }
}
