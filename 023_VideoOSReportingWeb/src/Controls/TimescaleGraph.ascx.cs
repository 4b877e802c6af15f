// The site's history graph control (its .ascx and code-behind are missing from the part), written from its callers
// (the History*.aspx pages): one line series of history values over the chosen day, week or month, titled, with the
// value unit on the Y axis; the chart is built in code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.DataVisualization.Charting;
using System.Web.UI.WebControls;
using VideoOS.Reporting.Web.Plugin.Business.Model;
using Unit = VideoOS.Reporting.Web.Plugin.Live.Unit;

namespace VideoOS.Reporting.Web.Controls
{
    public partial class TimescaleGraph : UserControl
    {
        private readonly Label _header = new Label();
        private readonly Chart _chart = new Chart();

        public string ChartTitle { get; set; }

        public CultureInfo Culture { get; set; } = new CultureInfo("en-us");

        public Unit Unit { get; set; } = Unit.Percent;

        public Chart Chart => _chart;

        protected override void CreateChildControls()
        {
            Controls.Add(_header);
            Controls.Add(_chart);
        }

        public void Refresh(Timescale scale, List<HistoryData> data)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            _header.Text = ChartTitle;
            _chart.ChartAreas.Clear();
            _chart.Series.Clear();
            var area = _chart.ChartAreas.Add("ChartArea1");
            area.AxisX.Title = HttpContext.GetGlobalResourceObject("Global", "Time", Culture)?.ToString();
            area.AxisY.Title = HttpContext.GetGlobalResourceObject("Global", Unit.ToString(), Culture)?.ToString() ?? Unit.ToString();
            area.AxisX.LabelStyle.Format = scale == Timescale.Day ? "t" : "d";
            if (Unit == Unit.Percent)
            {
                area.AxisY.Minimum = 0;
                area.AxisY.Maximum = 100;
            }

            var series = _chart.Series.Add("History");
            series.ChartType = SeriesChartType.Line;
            series.XValueType = ChartValueType.DateTime;
            foreach (var point in data)
                series.Points.AddXY(point.Time, point.Value);
        }
    }
}
