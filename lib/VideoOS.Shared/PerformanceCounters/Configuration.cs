/*
 * Turns an XML string of counter definitions into a map from each category to the creation data of
 * its counters, for registering performance counters. Nothing is read until Parse is called, and
 * each call clears the map and fills it again. Malformed XML, a missing or empty required
 * attribute and an unknown counter type stop the parse and go to the error handler instead of
 * being thrown, so the categories read before the error stay in the map.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;

namespace VideoOS.Shared.PerformanceCounters
{
    /// <summary>A performance-counter category of a definition file.</summary>
    public class Category
    {
        public Category(string name, string help)
        {
            Name = name;
            Help = help;
        }

        public string Name { get; }

        public string Help { get; }
    }

    /// <summary>
    /// Performance-counter definitions read from XML:
    /// &lt;PerformanceCounters&gt;&lt;Category Name="" Help=""&gt;&lt;Counter Name="" Help="" Type="NumberOfItems32"/&gt;...&lt;/Category&gt;&lt;/PerformanceCounters&gt;
    /// Type is a <see cref="PerformanceCounterType"/> name. Errors go to the error handler given to the constructor.
    /// </summary>
    public class Configuration
    {
        private readonly string _xml;
        private readonly Action<Exception> _onError;

        public Configuration(string xml, Action<Exception> onError)
        {
            _xml = xml;
            _onError = onError;
        }

        public Dictionary<Category, IEnumerable<CounterCreationData>> Definitions { get; } = new Dictionary<Category, IEnumerable<CounterCreationData>>();

        public void Parse()
        {
            // Clearing first lets Parse be repeated without adding each category a second time.
            Definitions.Clear();
            try
            {
                foreach (var category in XDocument.Parse(_xml).Root.Elements("Category"))
                {
                    // ToList builds every counter now, inside the try, so one bad counter throws
                    // before its category is added; Enum.Parse matches the type name
                    // case-sensitively.
                    var counters = category.Elements("Counter").Select(counter => new CounterCreationData(
                        Required(counter, "Name"),
                        (string)counter.Attribute("Help") ?? string.Empty,
                        (PerformanceCounterType)Enum.Parse(typeof(PerformanceCounterType), Required(counter, "Type")))).ToList();
                    Definitions.Add(new Category(Required(category, "Name"), (string)category.Attribute("Help") ?? string.Empty), counters);
                }
            }
            catch (Exception ex) when (ex is System.Xml.XmlException || ex is ArgumentException || ex is FormatException)
            {
                _onError?.Invoke(ex);
            }
        }

        private static string Required(XElement element, string attribute)
        {
            string value = (string)element.Attribute(attribute);
            // An empty attribute counts as missing: Type="" on a Counter gives the message
            // "Counter without Type attribute".
            if (string.IsNullOrEmpty(value))
            {
                throw new FormatException(string.Format("{0} without {1} attribute", element.Name, attribute));
            }
            return value;
        }
    }
}
