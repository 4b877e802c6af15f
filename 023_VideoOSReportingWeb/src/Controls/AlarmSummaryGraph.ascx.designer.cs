namespace VideoOS.Reporting.Web.Controls
{
    public partial class AlarmSummaryGraph
    {
        protected System.Web.UI.WebControls.Label Header1;

        protected System.Web.UI.DataVisualization.Charting.Chart Chart1;
    }
}
