namespace VideoOS.Reporting.Web.Controls
{
    public partial class DiskUsages
    {
        protected System.Web.UI.DataVisualization.Charting.Chart Chart1;

        protected System.Web.UI.WebControls.Label LabelFreeSpace;

        protected System.Web.UI.WebControls.Label LabelMediaRecordings;

        protected System.Web.UI.WebControls.Label LabelOtherData;
    }
}
