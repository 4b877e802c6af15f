using System.Collections.Generic;

namespace VideoOS.Common.Integration.Rule
{
    /// <summary>Name/value metadata that travels with an event into the rule system.</summary>
    public class EventMetaDataCollection : Dictionary<string, string>
    {
        public void SetMetadataAsString(string name, string value)
        {
            this[name] = value;
        }
    }

    /// <summary>Metadata names the rule system knows.</summary>
    public static class WellKnownMetaDataNames
    {
        /// <summary>Time the device says the event happened (round-trip text).</summary>
        public const string DriverEventTimestamp = "DriverEventTimestamp";
    }
}
