/*
 * Renders a stacked column chart of time-stamped values. Page_Init loads the chart's look from an
 * XML template in the current page theme. Callers then invoke Refresh with a timescale and the
 * data. Refresh sets the titles, derives a rounded y-axis scale from the peak value, picks x-axis
 * label and grid intervals for the timescale, and binds the list to the single series. Set the
 * title properties before calling Refresh, because it reads them. YAxisMaximum and YAxisInterval
 * hold the scale chosen by the most recent Refresh.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.UI;
using System.Web.UI.DataVisualization.Charting;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using VideoOS.Reporting.Web.Plugin.Business.Model;

namespace VideoOS.Reporting.Web.Controls
{
    public partial class AlarmGraph : UserControl
    {
        /// <summary>
        /// Refresh copies these into the header label and the two axis titles, so assign them
        /// before calling it.
        /// </summary>
        public string ChartTitle { get; set; } = string.Empty;
        public string XAxisTitle { get; set; } = string.Empty;
        public string YAxisTitle { get; set; } = string.Empty;
        public CultureInfo Culture { get; set; } = new CultureInfo("en-us");

        /// <summary>
        /// Each Refresh overwrites this with the computed axis top, so a value set beforehand has
        /// no effect on the chart.
        /// </summary>
        public double YAxisMaximum { get; set; }

        public double YAxisInterval { get; set; }

        private void Page_Init(object sender, EventArgs e)
        {
            // Loads appearance content plus the listed series, legend, chart area and axis
            // properties in template mode without a reset, so settings the XML leaves out keep
            // their existing values.
            Chart1.Serializer.Content = SerializationContents.Appearance;
            Chart1.Serializer.SerializableContent += ",Chart.Series, Chart.Legends, Chart.ChartAreas, *.ChartArea, ChartArea.Axis*, Axis.*";
            Chart1.Serializer.IsTemplateMode = true;
            Chart1.Serializer.IsResetWhenLoading = false;
            // The path depends on Page.Theme, so each theme folder needs its own
            // AlarmGraphTemplate.xml. Refresh later indexes ChartArea1 and Series1, which must
            // exist by the time it runs.
            Chart1.Serializer.Load(Server.MapPath(string.Format(CultureInfo.InvariantCulture, "~/App_Themes/{0}/AlarmGraphTemplate.xml", Page.Theme)));
        }

        public void Refresh(AlarmTimescale scale, IList<HistoryData> data)
        {
            if (data == null) throw new ArgumentNullException("data");

            Header1.Text = ChartTitle;

            Chart1.ChartAreas["ChartArea1"].AxisY.Title = YAxisTitle;

            Chart1.ChartAreas["ChartArea1"].AxisX.Title = XAxisTitle;

            Chart1.Series["Series1"].ChartType = SeriesChartType.StackedColumn;

            // An empty list gives a peak of 0, which falls into the fixed scale in the else branch
            // below.
            var maxValue = data.Count > 0 ? data.Max(m => m.Value) : 0;
            if (maxValue > 10)
            {
                // Takes a step near one seventh of the peak and rounds it to 2, 5 or 10 times a
                // power of ten. For example, a peak of 100 gives 14.29, which is scaled down once
                // to 1.43, ceiled to 2 and scaled back to 20.
                var deviation = maxValue / 7;

                var axidPower = 0;
                // Divides by ten until the value is at most 10, counting the divisions so the loop
                // further down can restore the magnitude.
                while (deviation > 10)
                {
                    axidPower++;
                    deviation = deviation / 10;
                }
                deviation = Math.Ceiling(deviation);
                // After the ceiling the value is between 2 and 10. A 3 or 4 becomes 5, anything
                // from 6 to 10 becomes 10, and 2 and 5 stay as they are.
                if (deviation > 2 && deviation < 5)
                {
                    deviation = 5;
                }
                else
                    if (deviation > 5)
                {
                    deviation = 10;
                }
                while (axidPower > 0)
                {
                    axidPower--;
                    deviation = deviation * 10;
                }
                // The axis top is the first multiple of the step that is strictly above the peak,
                // so the tallest column stays below the top. A peak of 100 with step 20 gives a
                // top of 120, not 100. A peak of 30 gives step 5 and top 35.
                for (int i = 0; i < 10; i++)
                {
                    if (deviation * i > maxValue)
                    {
                        maxValue = deviation * i;
                        break;
                    }
                }

                YAxisMaximum = maxValue;
                YAxisInterval = deviation;
            }
            else
            {
                // Peaks of 10 or less, including an empty list, get a fixed top of 10 with steps
                // of 2.
                YAxisMaximum = 10;
                YAxisInterval = 2;
            }
            this.Chart1.ChartAreas["ChartArea1"].AxisY.Maximum = YAxisMaximum;
            this.Chart1.ChartAreas["ChartArea1"].AxisY.Interval = YAxisInterval;

            if (data.Count > 0)
            {
                // The first and last items set the x range, so the list is expected in time order.
                // ToOADate gives the double the chart uses for dates. With no data the axis bounds
                // stay as they were.
                this.Chart1.ChartAreas["ChartArea1"].AxisX.Minimum = data.First().Time.ToOADate();
                this.Chart1.ChartAreas["ChartArea1"].AxisX.Maximum = data.Last().Time.ToOADate();
            }

            // Each case sets the label format and intervals for its span. Properties a case does
            // not set keep whatever the template or an earlier call left. A scale outside these
            // five cases changes no x-axis setting.
            switch (scale)
            {
                case AlarmTimescale.Day:
                    // Labels every two hours offset by one hour, with minor grid lines and tick
                    // marks every hour.
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.LabelStyle.Format = "HH:mm";
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.IntervalType = DateTimeIntervalType.Hours;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.Interval = 2;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.IntervalOffset = 1;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Enabled = true;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.IntervalType = DateTimeIntervalType.Hours;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Interval = 1;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.Enabled = true;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.IntervalType = DateTimeIntervalType.Hours;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.Interval = 1;



                    break;
                case AlarmTimescale.Week:
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.LabelStyle.Format = "dd-MM-yyyy";
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.IntervalType = DateTimeIntervalType.Days;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.Interval = 1;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.IntervalOffset = 0;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Enabled = false;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.Enabled = false;
                    break;
                case AlarmTimescale.Month:
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.LabelStyle.Format = "dd-MM-yyyy";
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.Interval = 7;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.IntervalOffset = 0;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Enabled = true;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Interval = 1;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.Enabled = true;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.Interval = 1;

                    break;
                case AlarmTimescale.SixMonth:
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.IntervalType = DateTimeIntervalType.Months;

                    this.Chart1.ChartAreas["ChartArea1"].AxisX.LabelStyle.Format = "dd-MM-yyyy";
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.Interval = 1;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Enabled = false;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.Enabled = false;

                    break;
                case AlarmTimescale.Year:
                    this.Chart1.Series["Series1"].XValueType = ChartValueType.DateTime;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.IntervalType = DateTimeIntervalType.Months;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.LabelStyle.Format = "dd-MM-yyyy";

                    this.Chart1.ChartAreas["ChartArea1"].AxisX.IntervalType = DateTimeIntervalType.Months;
                    // Labels every third month offset by one month, with a minor grid line and
                    // tick mark each month.
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.Interval = 3;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.IntervalOffset = 1;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Enabled = true;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.IntervalType = DateTimeIntervalType.Months;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Interval = 1;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.Enabled = true;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.IntervalType = DateTimeIntervalType.Months;
                    this.Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.Interval = 1;

                    break;
            }

            Chart1.DataSource = data;
            // A PointWidth above 1 makes each column wider than the spacing between points, so
            // neighbouring columns overlap rather than leave gaps.
            Chart1.Series["Series1"]["PointWidth"] = "1.9";
            // These member names must match the Time and Value properties of HistoryData, because
            // DataBind reads them from each item.
            Chart1.Series["Series1"].XValueMember = "Time";
            Chart1.Series["Series1"].YValueMembers = "Value";
            Chart1.DataBind();
        }
    }
}
