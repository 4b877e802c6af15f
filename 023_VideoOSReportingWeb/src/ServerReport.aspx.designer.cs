namespace VideoOS.Reporting.Web
{
    public partial class ServerReport
    {
        protected global::System.Web.UI.Timer Timer;

        protected global::System.Web.UI.WebControls.Label LabelServerName;

        protected global::System.Web.UI.UpdatePanel CPUUsage_UpdatePanel;

        protected global::VideoOS.Reporting.Web.Controls.LiveCounter CPUUsage;

        protected global::System.Web.UI.UpdatePanel MemoryAvailable_UpdatePanel;

        protected global::VideoOS.Reporting.Web.Controls.LiveCounter MemoryAvailable;

        protected global::System.Web.UI.WebControls.HyperLink hlHistory;

        protected global::System.Web.UI.WebControls.Label LabelHistory;
    }
}
