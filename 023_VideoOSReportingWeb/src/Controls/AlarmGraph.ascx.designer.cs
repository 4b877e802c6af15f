namespace VideoOS.Reporting.Web.Controls
{
    public partial class AlarmGraph
    {
        protected global::System.Web.UI.WebControls.Label Header1;

        protected global::System.Web.UI.DataVisualization.Charting.Chart Chart1;
    }
}
