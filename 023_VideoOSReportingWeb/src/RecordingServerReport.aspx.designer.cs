namespace VideoOS.Reporting.Web
{
    public partial class RecordingServerReport
    {
        protected global::System.Web.UI.WebControls.Label LabelServerName;

        protected global::System.Web.UI.Timer ServerStatus_Timer;

        protected global::System.Web.UI.UpdatePanel UpdatePanel_ServerStatus;

        protected global::VideoOS.Reporting.Web.Controls.ServerStatus ServerStatus;

        protected global::System.Web.UI.Timer CPUUsage_Timer;

        protected global::System.Web.UI.UpdatePanel UpdatePanel_CPUUsage;

        protected global::VideoOS.Reporting.Web.Controls.LiveCounter CPUUsage;

        protected global::System.Web.UI.Timer MemoryAvailable_Timer;

        protected global::System.Web.UI.UpdatePanel UpdatePanel_MemoryAvailable;

        protected global::VideoOS.Reporting.Web.Controls.LiveCounter MemoryAvailable;

        protected global::System.Web.UI.WebControls.HyperLink hlRecordingServerHistory;

        protected global::System.Web.UI.WebControls.Label LabelRecordingServerHistory;

        protected global::System.Web.UI.WebControls.Label LabelDisks;

        protected global::System.Web.UI.WebControls.Repeater repDisks;

        protected global::System.Web.UI.WebControls.HyperLink hlDisksHistory;

        protected global::System.Web.UI.WebControls.Label LabelDisksHistory;

        protected global::System.Web.UI.WebControls.Label LabelStorage;

        protected global::System.Web.UI.WebControls.Repeater repStorage;

        protected global::System.Web.UI.WebControls.Label LabelNetwork;

        protected global::System.Web.UI.Timer Network_Timer;

        protected global::System.Web.UI.UpdatePanel UpdatePanel_Network;

        protected global::System.Web.UI.WebControls.DataGrid dgNetwork;

        protected global::System.Web.UI.WebControls.HyperLink hlNetworkHistory;

        protected global::System.Web.UI.WebControls.Label LabelNetworkHistory;

        protected global::System.Web.UI.WebControls.Label LabelCameras;

        protected global::System.Web.UI.Timer Cameras_Timer;

        protected global::System.Web.UI.UpdatePanel Update_Cameras;

        protected global::System.Web.UI.WebControls.DataGrid dgCameras;
    }
}
