using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Web;
using System.Web.UI;
using VideoOS.Reporting.Web.Plugin.Business.Model;
using VideoOS.Reporting.Web.Plugin.Live;

namespace VideoOS.Reporting.Web.Controls
{
    /// <summary>
    /// User interface to view disk usage as a graph and text
    /// </summary>
    public partial class DiskUsagesGraph : UserControl
    {
        public string ChartTitle { get; set; }

        public string YAxisTitle { get; set; }

        /// <summary>
        /// Used for resource lookups and for the locale of the per-minute table.
        /// </summary>
        public CultureInfo Culture { get; set; } = new CultureInfo("en-us");

        /// <summary>
        /// Calculated with 8 datapoints
        /// </summary>
        private double YAxisMaximum { get; set; }

        private double YAxisInterval { get; set; }

        /// <summary>
        /// Decides both the Y axis title resource key and the factor applied to every data value.
        /// </summary>
        public Unit Unit { get; set; }

        /// <summary>
        /// Runs when the control is initialized.
        /// Sets up what look and feel the graph will have.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Init(object sender, EventArgs e)
        {
            Chart1.Serializer.Content = System.Web.UI.DataVisualization.Charting.SerializationContents.Appearance;
            Chart1.Serializer.SerializableContent += ",Chart.Series, Chart.Legends, Chart.ChartAreas, *.ChartArea, ChartArea.Axis*, Axis.*";

            // Template mode styles the series and areas declared in markup without the load wiping
            // them.
            Chart1.Serializer.IsTemplateMode = true;
            Chart1.Serializer.IsResetWhenLoading = false;
            // The template is picked by page theme, so each theme folder needs its own
            // DiskUsagesGraphTemplate.xml.
            Chart1.Serializer.Load(Server.MapPath(string.Format(CultureInfo.InvariantCulture, "~/App_Themes/{0}/DiskUsagesGraphTemplate.xml", Page.Theme)));
        }

        /// <summary>
        /// Used to convert bytes to kilobytes.
        /// </summary>
        private static double FromBytesToKB(double value)
        {
            // Binary units: 1 KB is 1024 bytes.
            return value / 1024;
        }

        /// <summary>
        /// Used to convert bytes to gigabytes.
        /// </summary>
        private static double FromBytesToGB(double value)
        {
            // Example: 1,073,741,824 bytes is 1 GB.
            return value / 1024 / 1024 / 1024;
        }

        /// <summary>
        /// Used to convert bytes to terrabytes.
        /// </summary>
        private static double FromBytesToTB(double value)
        {
            return value / 1024 / 1024 / 1024 / 1024;
        }

        /// <summary>
        /// Updates the graph with disk usage between timestamps and set size of X and Y axis.
        /// </summary>
        /// <param name="scale">The time interval for displaying the graph.</param>
        /// <param name="data">The data points for the disks usage.</param>
        /// <param name="maxValue">The total bytes that the disk have.</param>
        public void Refresh(Timescale scale, List<DiskHistoryData> data, long maxValue)
        {
            // Only data is checked; the other parameters are used as given.
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            Header1.Text = ChartTitle;
            Chart1.ChartAreas["ChartArea1"].AxisX.Title = HttpContext.GetGlobalResourceObject("Global", "Time", Culture).ToString();
            LabelDiskFree.Text = HttpContext.GetGlobalResourceObject("DiskDetails", "FreeSpace", Culture).ToString();
            LabelDiskMediaUsed.Text = HttpContext.GetGlobalResourceObject("DiskDetails", "MediaRecording", Culture).ToString();
            LabelDiskOtherUsed.Text = HttpContext.GetGlobalResourceObject("DiskDetails", "OtherData", Culture).ToString();

            double chartMaxValue;
            double yAxisInterval;

            if (Unit != Unit.None)
            {
                // The unit name is used as a resource key, so every unit other than None needs a
                // matching entry in the Global resources.
                YAxisTitle = HttpContext.GetGlobalResourceObject("Global", Unit.ToString(), Culture).ToString();
            }

            // Convert the byte values into the given unit.
            // Must be done for each usage to display it correctly
            chartMaxValue = maxValue;
            // The values in data are overwritten in place, so the caller's list holds converted
            // figures afterwards and a second Refresh with the same list would convert them again.
            switch (Unit)
            {
                case Unit.KB:
                    {
                        data.ForEach(v => v.FreeBytes = FromBytesToKB(v.FreeBytes));
                        data.ForEach(v => v.MediaBytes = FromBytesToKB(v.MediaBytes));
                        data.ForEach(v => v.OtherBytes = FromBytesToKB(v.OtherBytes));
                        chartMaxValue = FromBytesToKB(maxValue);
                        break;
                    }

                case Unit.GB:
                    {
                        data.ForEach(v => v.FreeBytes = FromBytesToGB(v.FreeBytes));
                        data.ForEach(v => v.MediaBytes = FromBytesToGB(v.MediaBytes));
                        data.ForEach(v => v.OtherBytes = FromBytesToGB(v.OtherBytes));
                        chartMaxValue = FromBytesToGB(maxValue);
                        break;
                    }

                case Unit.TB:
                    {
                        data.ForEach(v => v.FreeBytes = FromBytesToTB(v.FreeBytes));
                        data.ForEach(v => v.MediaBytes = FromBytesToTB(v.MediaBytes));
                        data.ForEach(v => v.OtherBytes = FromBytesToTB(v.OtherBytes));
                        chartMaxValue = FromBytesToTB(maxValue);
                        break;
                    }
            }

            // Calculate the max value for the Y axis, since the Disk usage is variable
            yAxisInterval = CalculateYAxisMax(ref chartMaxValue);

            // Applying various parameters
            YAxisMaximum = chartMaxValue;
            YAxisInterval = yAxisInterval;
            Chart1.ChartAreas["ChartArea1"].AxisY.Title = YAxisTitle;
            Chart1.ChartAreas["ChartArea1"].AxisY.Maximum = YAxisMaximum;
            Chart1.ChartAreas["ChartArea1"].AxisY.Interval = YAxisInterval;

            // Setting the interval of the X-Axis depending on the selected time interval and applies all needed values
            SetGraphScale(scale, data);

            // We have to reserve the right color for each data type, so we apply the needed chart type
            Chart1.Series["Series1"].XValueMember = "Time";
            Chart1.Series["Series1"].YValueMembers = "MediaBytes";
            Chart1.Series["Series1"].ChartType = System.Web.UI.DataVisualization.Charting.SeriesChartType.StackedArea;
            // Partly transparent fills keep the grid visible through the stacked areas.
            Chart1.Series["Series1"].Color = Color.FromArgb(120, Color.Red);

            Chart1.Series["Series2"].XValueMember = "Time";
            Chart1.Series["Series2"].YValueMembers = "OtherBytes";
            Chart1.Series["Series2"].ChartType = System.Web.UI.DataVisualization.Charting.SeriesChartType.StackedArea;
            Chart1.Series["Series2"].Color = Color.FromArgb(120, Color.Blue);

            Chart1.Series["Series3"].XValueMember = "Time";
            Chart1.Series["Series3"].YValueMembers = "FreeBytes";
            Chart1.Series["Series3"].ChartType = System.Web.UI.DataVisualization.Charting.SeriesChartType.StackedArea;
            Chart1.Series["Series3"].Color = Color.FromArgb(160, Color.Green);

            // Binds the source chosen in SetGraphScale.
            Chart1.DataBind();
        }

        /// <summary>
        /// Used to set an aesthetic Y interval and a nice max value
        /// </summary>
        /// <param name="max">For a 'nicer' looking graph, we have to update the max value of the Y axis to a number slightly above the one provided.</param>
        /// <returns>The interval between each value on the Y axis.</returns>
        private static double CalculateYAxisMax(ref double max)
        {
            double yAxisMaxvalue;
            double yAxisDataIntervalValue;
            int powerOfTenMultiplier = 0;

            // Number is divided by 8, since we will have 8 datapoints on the Y axis
            yAxisMaxvalue = max / 8;

            // If number is higher than 10, divide by 10 and save how many times we divided by 10
            // Meaning: divide until we have a 1 digit number
            while (yAxisMaxvalue > 10)
            {
                yAxisMaxvalue /= 10;
                powerOfTenMultiplier++;
            }

            // We round up the floating point.
            yAxisMaxvalue = Math.Ceiling(yAxisMaxvalue);

            // To get a satisfying look to the graph, values between 2 and 5 are extended to 5.
            // Everything above 5 extends to 10. For all else we do nothing.
            yAxisMaxvalue = (yAxisMaxvalue > 2) && (yAxisMaxvalue < 5) ? 5 : yAxisMaxvalue;
            // After rounding, 1 and 2 stay, 3 and 4 become 5, and 6 and up become 10.
            if (yAxisMaxvalue > 5)
            {
                yAxisMaxvalue = 10;
            }

            // Reverse the division we did on the value before adjusting it, so we can now multiply by the needed number to get back to our original digit number
            while (powerOfTenMultiplier > 0)
            {
                powerOfTenMultiplier--;
                yAxisMaxvalue *= 10;
            }

            // Last calculation to find the max value of the graph. 
            // We start at 0 and take however many times it takes to get past our supplied max value
            // For a satisfying look to the graph, we will have a little 'wiggle room' between our Max value and the top of the graph.
            for (int i = 0; i < 10; i++)
            {
                if ((yAxisMaxvalue * i) > max)
                {
                    // Save the recalculation and stop!
                    max = yAxisMaxvalue * i;
                    break;
                }
            }

            yAxisDataIntervalValue = yAxisMaxvalue;

            return yAxisDataIntervalValue;
        }

        /// <summary>
        /// Update the graph with a specific Time interval - min, 24h and 7d.
        /// </summary>
        /// <param name="scale">The time interval for displaying the graph.</param>
        /// <param name="data">The data points for the disk usage.</param>
        private void SetGraphScale(Timescale scale, IList<DiskHistoryData> data)
        {
            switch (scale)
            {
                case Timescale.Min:
                    {
                        // The data points are shown with their time of day as labels
                        var dataTable = new DataTable();
                        dataTable.Locale = Culture;
                        dataTable.Columns.Add("Time", Type.GetType("System.String"));
                        dataTable.Columns.Add("FreeBytes", Type.GetType("System.Double"));
                        dataTable.Columns.Add("MediaBytes", Type.GetType("System.Double"));
                        dataTable.Columns.Add("OtherBytes", Type.GetType("System.Double"));

                        foreach (DiskHistoryData disk in data)
                        {
                            // The short time format follows the thread culture, not the Culture
                            // property.
                            dataTable.Rows.Add(disk.Time.ToShortTimeString(), disk.FreeBytes, disk.MediaBytes, disk.OtherBytes);
                        }

                        // Clears any date interval type so the numeric intervals below count
                        // points, not time units.
                        Chart1.ChartAreas["ChartArea1"].AxisX.IntervalType = System.Web.UI.DataVisualization.Charting.DateTimeIntervalType.NotSet;
                        Chart1.ChartAreas["ChartArea1"].AxisX.Interval = 4;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Enabled = true;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Interval = 2;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.Enabled = true;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.Interval = 1;
                        Chart1.DataSource = dataTable;

                        break;
                    }

                case Timescale.Hour24:
                    {
                        // For the 24h timescale, we want 1 label for each day
                        Chart1.ChartAreas["ChartArea1"].AxisX.LabelStyle.Format = "dd-MM-yyyy";
                        Chart1.ChartAreas["ChartArea1"].AxisX.IntervalType = System.Web.UI.DataVisualization.Charting.DateTimeIntervalType.Days;
                        Chart1.ChartAreas["ChartArea1"].AxisX.Interval = 1;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Enabled = false;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.Enabled = false;
                        Chart1.DataSource = data;

                        break;
                    }

                case Timescale.Day7:
                    {
                        // For the 7d timescale, we want 1 label for each 7 days
                        Chart1.ChartAreas["ChartArea1"].AxisX.LabelStyle.Format = "dd-MM-yyyy";
                        // IntervalType is not set here, so it keeps whatever the template or an
                        // earlier call left.
                        Chart1.ChartAreas["ChartArea1"].AxisX.Interval = 7;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Enabled = true;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Interval = 1;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.Enabled = true;
                        Chart1.ChartAreas["ChartArea1"].AxisX.MinorTickMark.Interval = 1;
                        Chart1.DataSource = data;
                        break;
                    }
            }
        }
    }
}
