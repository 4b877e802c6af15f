namespace VideoOS.Reporting.Web.Controls
{
    public partial class DiskUsagesGraph
    {
        protected System.Web.UI.WebControls.Label Header1;

        protected System.Web.UI.WebControls.Label LabelDiskFree;

        protected System.Web.UI.WebControls.Label LabelDiskMediaUsed;

        protected System.Web.UI.WebControls.Label LabelDiskOtherUsed;

        protected System.Web.UI.DataVisualization.Charting.Chart Chart1;
    }
}
