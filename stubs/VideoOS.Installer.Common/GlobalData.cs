// Stand-in for the installer framework's VideoOS.Installer.Common: the installer's global data (properties, paths,
// selected features), kept in memory for the whole run. The host (or a test) sets values before it calls a plug-in.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using VideoOS.Installer.Logging;

namespace VideoOS.Installer.Common
{
    public static class GlobalData
    {
        private static readonly Dictionary<string, string> Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The store itself; the installer manager hands it to plug-ins as its Parameters.</summary>
        public static Dictionary<string, string> Parameters => Values;

        /// <summary>OEM names of the product being installed.</summary>
        public static OemHelper OemHelper { get; set; } = new OemHelper();

        public static bool TryGetValue(string name, out string value)
        {
            lock (Values)
            {
                return Values.TryGetValue(name, out value);
            }
        }

        public static bool HasParameter(string name) => TryGetValue(name, out _);

        /// <summary>Sets a value; location names the code that set it and goes to the log.</summary>
        public static void SetValue(string name, string value, string location = null)
        {
            lock (Values)
            {
                Values[name] = value;
            }
            LogManager.Write(string.Format(CultureInfo.InvariantCulture, "GlobalData: {0} set by {1}", name, location ?? "(unknown)"), TraceEventType.Verbose);
        }

        public static void RemoveValue(string name)
        {
            lock (Values)
            {
                Values.Remove(name);
            }
        }

        /// <summary>True when the value is "true", "yes" or "1" (any case); false when missing or anything else.</summary>
        public static bool GetValueAsBoolean(string name) => GetValueAsNullableBoolean(name) ?? false;

        /// <summary>Null when the value is missing, else as <see cref="GetValueAsBoolean"/>.</summary>
        public static bool? GetValueAsNullableBoolean(string name)
        {
            lock (Values)
            {
                return Values.GetValueAsNullableBoolean(name);
            }
        }

        /// <summary>A copy of all values.</summary>
        public static Dictionary<string, string> ToDict()
        {
            lock (Values)
            {
                return new Dictionary<string, string>(Values, StringComparer.OrdinalIgnoreCase);
            }
        }

        /// <summary>Removes all values (a new installer run).</summary>
        public static void Clear()
        {
            lock (Values)
            {
                Values.Clear();
            }
        }
    }
}
