namespace VideoOS.Reporting.Web
{
    public partial class FailoverServerReport
    {
        protected global::System.Web.UI.Timer Timer;

        protected global::System.Web.UI.WebControls.Label LabelServerName;

        protected global::System.Web.UI.UpdatePanel UpdatePanel_ServerStatus;

        protected global::VideoOS.Reporting.Web.Controls.FailoverServerStatus FailoverServerStatus;

        protected global::System.Web.UI.UpdatePanel UpdatePanel_CPUUsage;

        protected global::VideoOS.Reporting.Web.Controls.LiveCounter CPUUsage;

        protected global::System.Web.UI.UpdatePanel UpdatePanel_MemoryAvailable;

        protected global::VideoOS.Reporting.Web.Controls.LiveCounter MemoryAvailable;

        protected global::System.Web.UI.WebControls.HyperLink hlHistory;

        protected global::System.Web.UI.WebControls.Label LabelHistory;

        protected global::System.Web.UI.WebControls.Label LabelMonitoredRecordingServers;

        protected global::System.Web.UI.Timer MonitoredRecordingServers_Timer;

        protected global::System.Web.UI.UpdatePanel Update_MonitoredRecordingServers;

        protected global::System.Web.UI.WebControls.DataGrid dgRecordingServers;
    }
}
