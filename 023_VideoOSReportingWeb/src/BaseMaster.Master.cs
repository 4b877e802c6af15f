/*
 * Exposes to content pages whether the current request is an async postback, and holds a localized
 * error header text.
 */
using System.Web.UI;

namespace VideoOS.Reporting.Web
{
    public class BaseMaster : MasterPage
    {
        public virtual bool IsAsyncPostBack
        {
            get { return ScriptManager.GetCurrent(Page).IsInAsyncPostBack; }
        }

        public string ErrorHeaderText { get; set; }
    }
}
