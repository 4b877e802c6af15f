// Stand-in for the ASP.NET chart control (System.Web.UI.DataVisualization.Charting), which Mono does not ship: the
// members the reporting site (023) calls. It keeps chart areas, series and their points (added or bound from the data
// source by member name), reads the names of areas, series and legends from a template file, and renders each series as
// a plain list of its points; no image is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Linq;

namespace System.Web.UI.DataVisualization.Charting
{
    public enum SeriesChartType { Point, Line, Column, StackedColumn, StackedArea, Pie, Doughnut, Area, Bar }

    public enum ChartValueType { Auto, Double, Int32, DateTime, String }

    public enum DateTimeIntervalType { Auto, NotSet, Number, Years, Months, Weeks, Days, Hours, Minutes, Seconds }

    public enum ChartColorPalette { None, BrightPastel, Bright, Pastel }

    [Flags]
    public enum SerializationContents { Default = 1, Data = 2, Appearance = 4, All = 7 }

    public abstract class ChartNamedElement
    {
        public string Name { get; set; }
    }

    public class ChartNamedElementCollection<T> : List<T> where T : ChartNamedElement, new()
    {
        public T this[string name] =>
            this.FirstOrDefault(e => e.Name == name) ?? throw new ArgumentException("No chart element named " + name);

        public T Add(string name)
        {
            var element = new T { Name = name };
            Add(element);
            return element;
        }
    }

    public class Grid
    {
        public bool Enabled { get; set; }
        public double Interval { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
    }

    public class TickMark : Grid
    {
    }

    public class LabelStyle
    {
        public string Format { get; set; }
    }

    public class Axis
    {
        public string Title { get; set; }
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public Grid MinorGrid { get; } = new Grid();
        public TickMark MinorTickMark { get; } = new TickMark();
    }

    public class ChartArea : ChartNamedElement
    {
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
    }

    public class Legend : ChartNamedElement
    {
    }

    public class DataPoint
    {
        public object XValue { get; set; }
        public double[] YValues { get; set; }
    }

    public class DataPointCollection : List<DataPoint>
    {
        public DataPoint AddXY(object xValue, params object[] yValues)
        {
            var point = new DataPoint { XValue = xValue, YValues = yValues.Select(y => Convert.ToDouble(y, CultureInfo.InvariantCulture)).ToArray() };
            Add(point);
            return point;
        }
    }

    public class Series : ChartNamedElement
    {
        private readonly Dictionary<string, string> _customProperties = new Dictionary<string, string>();

        public SeriesChartType ChartType { get; set; }
        public ChartValueType XValueType { get; set; }
        public Color Color { get; set; }
        public string XValueMember { get; set; }
        public string YValueMembers { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();

        public string this[string name]
        {
            get => _customProperties.TryGetValue(name, out var value) ? value : null;
            set => _customProperties[name] = value;
        }
    }

    public class ChartSerializer
    {
        private readonly Chart _chart;

        internal ChartSerializer(Chart chart)
        {
            _chart = chart;
        }

        /// <summary>
        /// Load reads none of these settings in this stub, while the chart serializer uses Content
        /// and SerializableContent to choose what it restores and uses IsTemplateMode to keep the
        /// chart's data.
        /// </summary>
        public SerializationContents Content { get; set; }
        public string SerializableContent { get; set; } = string.Empty;
        public bool IsTemplateMode { get; set; }
        public bool IsResetWhenLoading { get; set; } = true;

        /// <summary>Takes the chart areas, series and legends that the file names (as elements with a Name attribute).</summary>
        public void Load(string fileName)
        {
            if (IsResetWhenLoading)
            {
                _chart.ChartAreas.Clear();
                _chart.Series.Clear();
                _chart.Legends.Clear();
            }
            foreach (var element in XDocument.Load(fileName).Descendants())
            {
                var name = (string)element.Attribute("Name");
                if (name == null)
                    continue;
                if (element.Name.LocalName == "ChartArea" && !_chart.ChartAreas.Any(a => a.Name == name))
                    _chart.ChartAreas.Add(name);
                else if (element.Name.LocalName == "Series" && !_chart.Series.Any(s => s.Name == name))
                    _chart.Series.Add(name);
                else if (element.Name.LocalName == "Legend" && !_chart.Legends.Any(l => l.Name == name))
                    _chart.Legends.Add(name);
            }
        }
    }

    [ParseChildren(true)]
    public class Chart : DataBoundControl
    {
        public Chart()
        {
            Serializer = new ChartSerializer(this);
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ChartNamedElementCollection<Series> Series { get; } = new ChartNamedElementCollection<Series>();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ChartNamedElementCollection<ChartArea> ChartAreas { get; } = new ChartNamedElementCollection<ChartArea>();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ChartNamedElementCollection<Legend> Legends { get; } = new ChartNamedElementCollection<Legend>();

        public ChartSerializer Serializer { get; }
        /// <summary>
        /// The palette, colours, chart types and axis settings are only stored here, and Render
        /// reads none of them, while the chart control uses them to draw its image.
        /// </summary>
        public ChartColorPalette Palette { get; set; }
        public Color[] PaletteCustomColors { get; set; } = new Color[0];

        /// <summary>Each series with value members gets one point per data item (a row or an object), by member name.</summary>
        protected override void PerformDataBinding(IEnumerable data)
        {
            if (data == null)
                return;
            foreach (var series in Series.Where(s => !string.IsNullOrEmpty(s.YValueMembers)))
            {
                series.Points.Clear();
                foreach (var item in data)
                {
                    var x = string.IsNullOrEmpty(series.XValueMember) ? null : DataBinder.GetPropertyValue(item, series.XValueMember);
                    series.Points.AddXY(x, series.YValueMembers.Split(',').Select(m => DataBinder.GetPropertyValue(item, m.Trim())).ToArray());
                }
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.RenderBeginTag(HtmlTextWriterTag.Ul);
            foreach (var series in Series)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Li);
                writer.WriteEncodedText(series.Name + ": " + string.Join("; ", series.Points.Select(p =>
                    (p.XValue == null ? string.Empty : Convert.ToString(p.XValue, CultureInfo.InvariantCulture) + " = ") +
                    string.Join(", ", p.YValues.Select(y => y.ToString(CultureInfo.InvariantCulture))))));
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }
    }
}
