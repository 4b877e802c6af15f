namespace VideoOS.Reporting.Web.Controls
{
    public partial class AlarmHeader
    {
        protected global::System.Web.UI.WebControls.Label Header6;

        protected global::System.Web.UI.WebControls.HyperLink hlDay;

        protected global::System.Web.UI.WebControls.Label LabelDay;

        protected global::System.Web.UI.WebControls.HyperLink hlWeek;

        protected global::System.Web.UI.WebControls.Label LabelWeek;

        protected global::System.Web.UI.WebControls.HyperLink hlMonth;

        protected global::System.Web.UI.WebControls.Label LabelMonth;

        protected global::System.Web.UI.WebControls.HyperLink hlSixMonth;

        protected global::System.Web.UI.WebControls.Label LabelSixMonth;

        protected global::System.Web.UI.WebControls.HyperLink hlYear;

        protected global::System.Web.UI.WebControls.Label LabelYear;

        protected global::System.Web.UI.WebControls.LinkButton LinkButtonPrint;

        protected global::System.Web.UI.WebControls.Image ImagePrint;

        protected global::System.Web.UI.WebControls.LinkButton LinkButtonRefresh;

        protected global::System.Web.UI.WebControls.Image ImageRefresh;

        protected global::System.Web.UI.WebControls.Label LabelSelectReportType;

        protected global::System.Web.UI.WebControls.DropDownList DropDownListReport;
    }
}
