/*
 * Copies ErrorHeaderText from the base master into the ErrorHeader element's text on every page
 * load.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace VideoOS.Reporting.Web
{
    public partial class Site : BaseMaster
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ErrorHeader.InnerText = ErrorHeaderText;
        }
    }
}
