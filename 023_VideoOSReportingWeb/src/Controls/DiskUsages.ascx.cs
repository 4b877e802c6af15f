/*
 * Draws a chart from three byte counts and writes one caption for each of them. Callers must set
 * the values, titles, value strings and units before Page_Load runs, because Page_Load reads them
 * once. It binds a one-column table to Series1 of the chart and fills the three labels. The
 * numbers drive only the chart and the strings only the labels, so nothing here keeps the two in
 * step.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web.UI;

namespace VideoOS.Reporting.Web.Controls
{
    /// <summary>
    /// User interface to visually present disk usage based on parameters
    /// </summary>
    public partial class DiskUsages : UserControl
    {
        // Holds the titles printed next to the graph
        public string FreeSpaceTitle { get; set; }

        public string MediaRecordingsTitle { get; set; }

        public string OtherDataTitle { get; set; }

        /// <summary>
        /// Shown as given in the label; it is not computed from FreeSpaceValue.
        /// </summary>
        public string FreeSpaceValueString { get; set; }

        public string MediaRecordingsValueString { get; set; }

        public string OtherDataValueString { get; set; }

        public long FreeSpaceValue { get; set; }

        public long MediaRecordingsValue { get; set; }

        public long OtherDataValue { get; set; }

        public string FreeSpaceUnit { get; set; }

        public string MediaRecordingsUnit { get; set; }

        public string OtherDataUnit { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Generating a table and applying it to the graph
            var dataTable = new DataTable();
            dataTable.Locale = CultureInfo.InvariantCulture;
            dataTable.Columns.Add("Total", Type.GetType("System.Int64"));
            // The row order (free, media, other) matches the order of the custom palette colors
            // set below (green, red, blue).
            dataTable.Rows.Add(FreeSpaceValue);
            dataTable.Rows.Add(MediaRecordingsValue);
            dataTable.Rows.Add(OtherDataValue);
            Chart1.DataSource = dataTable;
            Chart1.Series["Series1"].YValueMembers = "Total";
            Chart1.Series[0]["PieLabelStyle"] = "Disabled";
            Chart1.Palette = System.Web.UI.DataVisualization.Charting.ChartColorPalette.None;
            Chart1.PaletteCustomColors = new System.Drawing.Color[] { System.Drawing.Color.Green, System.Drawing.Color.Red, System.Drawing.Color.Blue };
            Chart1.DataBind();

            // Formatting the three labels below the graph, according to parameters
            LabelFreeSpace.Text = string.Format(CultureInfo.InvariantCulture, "{0} ({1} {2})", FreeSpaceTitle, FreeSpaceValueString, FreeSpaceUnit);
            // Each label reads title, then the value string and unit in brackets, e.g. title
            // Media, string 40 and unit GB give "Media (40 GB)".
            LabelMediaRecordings.Text = string.Format(CultureInfo.InvariantCulture, "{0} ({1} {2})", MediaRecordingsTitle, MediaRecordingsValueString, MediaRecordingsUnit);
            LabelOtherData.Text = string.Format(CultureInfo.InvariantCulture, "{0} ({1} {2})", OtherDataTitle, OtherDataValueString, OtherDataUnit);
        }
    }
}
