using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using VideoOS.Reporting.Web.Plugin.Business.Model;

namespace VideoOS.Reporting.Web.Controls
{
    /// <summary>
    /// Interface to view requested Alarm Summary as a graph and text
    /// </summary>
    public partial class AlarmSummaryGraph : UserControl
    {
        /// <summary>
        /// Shown as the header label text on each Refresh.
        /// </summary>
        public string ChartTitle { get; set; } = string.Empty;

        public string XAxisTitle { get; set; } = string.Empty;

        public string YAxisTitle { get; set; } = string.Empty;

        /// <summary>
        /// Only stored here; Refresh does not read it, so label and axis text come from the title
        /// properties.
        /// </summary>
        public CultureInfo Culture { get; set; } = new CultureInfo("en-us");

        /// <summary>
        /// Calculated with 7 datapoints.
        /// Takes the highest count of alarms and then add a 'nice' number of max and interval
        /// </summary>
        private double YAxisMaximum { get; set; }

        private double YAxisInterval { get; set; }

        /// <summary>
        /// Runs when the control is initialized.
        /// Sets up what look and feel the graph will have.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Init(object sender, EventArgs e)
        {
            // Loads only appearance, widened by the list below, so the theme template can style
            // series, legends, chart areas and axes without bringing in data.
            Chart1.Serializer.Content = System.Web.UI.DataVisualization.Charting.SerializationContents.Appearance;
            Chart1.Serializer.SerializableContent += ",Chart.Series, Chart.Legends, Chart.ChartAreas, *.ChartArea, ChartArea.Axis*, Axis.*";

            // Template mode applies the file's styling to the series and areas declared in markup,
            // and keeping existing content stops the load from wiping them.
            Chart1.Serializer.IsTemplateMode = true;
            Chart1.Serializer.IsResetWhenLoading = false;
            // The template is picked by page theme, so each theme folder needs its own
            // AlarmGraphTemplate.xml.
            Chart1.Serializer.Load(Server.MapPath(string.Format(CultureInfo.InvariantCulture, "~/App_Themes/{0}/AlarmGraphTemplate.xml", Page.Theme)));
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Updates the graph with alarms and set size of X and Y axis.
        /// </summary>
        /// <param name="responseTime">The response time used for returning the alarms</param>
        /// <param name="data">Data points with alarm count</param>
        public void Refresh(ResponseTime responseTime, IList<SummaryData> data)
        {
            // Named lookups "ChartArea1" and "Series1" below must match the names in the markup
            // and template.
            Header1.Text = ChartTitle;

            Chart1.ChartAreas["ChartArea1"].AxisY.Title = YAxisTitle;
            Chart1.ChartAreas["ChartArea1"].AxisX.Title = XAxisTitle;

            // Make sure the Series type is correct
            Chart1.Series["Series1"].ChartType = System.Web.UI.DataVisualization.Charting.SeriesChartType.StackedColumn;

            // Find max count or set default
            double chartMaxValue = data.Max(m => m.Value);
            // Max throws InvalidOperationException when data is empty, so callers must pass at
            // least one point. Counts of 10 or less use the fixed 0..10 scale in steps of 2.
            if (chartMaxValue > 10)
            {
                // Do calculations with the highest count of alarms and 'nice' numbers
                double yAxisInterval = chartMaxValue / 7; // we want 7 datapoints on Y-Axis
                // Example: a highest count of 100 gives 100/7 = 14.3, one division to 1.43,
                // rounded up to 2, stays 2, times 10 is a step of 20, and the top becomes 6 x 20 =
                // 120.
                int powerOfTenMultiplier = 0;

                // Scales the step down to at most 10 and counts the divisions so they can be
                // undone below.
                while (yAxisInterval > 10)
                {
                    yAxisInterval /= 10;
                    powerOfTenMultiplier++;
                }
                yAxisInterval = Math.Ceiling(yAxisInterval);

                // Make sure there is a 'niceness' when creating values in interval-steps on the Y-Axis. Ex: 0,2,4,... OR 0,5,10,.. instead of 0,3,6,...
                yAxisInterval = yAxisInterval > 2 && yAxisInterval < 5 ? 5 : yAxisInterval;
                // A step of 1 or 2 stays as is, 3 and 4 become 5, anything from 6 up becomes 10.
                if (yAxisInterval > 5)
                {
                    yAxisInterval = 10; // if value is higher, use 10 instead
                }

                while (powerOfTenMultiplier > 0)
                {
                    powerOfTenMultiplier--;
                    yAxisInterval *= 10;
                }

                // To get a satisfying look to the graph, find the max Y-Axis value that is higher than the highest alarm count
                for (int i = 0; i < 10; i++)
                {
                    // The top is the first multiple of the step strictly above the highest count,
                    // so the tallest column never touches the top of the chart.
                    if (yAxisInterval * i > chartMaxValue)
                    {
                        chartMaxValue = yAxisInterval * i;
                        break;
                    }
                }

                YAxisMaximum = chartMaxValue;
                YAxisInterval = yAxisInterval;
            }
            else
            {
                // Default values for return data
                YAxisMaximum = 10;
                YAxisInterval = 2;
            }

            // Set X/Y axis look, based on response time
            Chart1.ChartAreas["ChartArea1"].AxisY.Maximum = YAxisMaximum;
            Chart1.ChartAreas["ChartArea1"].AxisY.Interval = YAxisInterval;

            // The X interval decides how many column labels are printed; for denser periods labels
            // go on every second or fourth column, with minor marks between them.
            switch (responseTime)
            {
                case ResponseTime.Second:
                    {
                        // 60 beams
                        Chart1.ChartAreas["ChartArea1"].AxisX.Interval = 1;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Enabled = false;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.Enabled = false;
                        break;
                    }

                case ResponseTime.Hour:
                    {
                        // 24 beams
                        Chart1.ChartAreas["ChartArea1"].AxisX.Interval = 2;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Enabled = true;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Interval = 1;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.Enabled = true;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.Interval = 1;
                        break;
                    }

                case ResponseTime.Day:
                    {
                        // 14 beams
                        Chart1.ChartAreas["ChartArea1"].AxisX.Interval = 4;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Enabled = true;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Interval = 2;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.Enabled = true;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.Interval = 2;
                        break;
                    }

                case ResponseTime.Week:
                    {
                        // 7 beams
                        Chart1.ChartAreas["ChartArea1"].AxisX.Interval = 1;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Enabled = false;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.Enabled = false;
                        break;
                    }

                case ResponseTime.Month:
                    {
                        // 31 beams
                        Chart1.ChartAreas["ChartArea1"].AxisX.Interval = 1;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Enabled = false;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.Enabled = false;
                        break;
                    }

                case ResponseTime.Year:
                    {
                        // 12 beams
                        Chart1.ChartAreas["ChartArea1"].AxisX.Interval = 2;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Enabled = true;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Interval = 1;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.Enabled = true;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.Interval = 1;
                        break;
                    }

                // Minor grid and tick settings are left as the previous call or the template set
                // them.
                case ResponseTime.Period:
                    {
                        // any number of beams
                        Chart1.ChartAreas["ChartArea1"].AxisX.Interval = 1;
                        break;
                    }
            }

            // A custom property of the column chart; 1.8 lets neighbouring columns overlap
            // slightly.
            Chart1.Series["Series1"]["PointWidth"] = "1.8";

            // Populate data points
            Chart1.Series["Series1"].XValueMember = "SummaryStep";
            // Binds by property name, so SummaryData must expose SummaryStep and Value.
            Chart1.Series["Series1"].YValueMembers = "Value";
            Chart1.DataSource = data;
            Chart1.DataBind();
        }
    }
}
