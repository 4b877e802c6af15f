namespace VideoOS.Reporting.Web
{
    public partial class Site
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Head;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ErrorHeader;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager ScriptManager;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder Content;
    }
}
