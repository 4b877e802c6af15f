using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using VideoOS.Common.Integration.Definition.Schema;

namespace VideoOS.Common.Integration
{
    /// <summary>A setting whose value changed, in its section ("hardware" or a device hwid).</summary>
    public class SettingChangedEventData
    {
        public SettingChangedEventData(string section, string name, string valueBefore, string valueAfter)
        {
            Section = section;
            Name = name;
            ValueBefore = valueBefore;
            ValueAfter = valueAfter;
        }

        public string Section { get; }

        public string Name { get; }

        public string ValueBefore { get; }

        public string ValueAfter { get; }
    }

    /// <summary>
    /// The current settings of a hardware by section. As XML: &lt;settings&gt;&lt;settings hwid="hardware"&gt;&lt;setting
    /// name=".." value=".."/&gt;...&lt;/settings&gt;...&lt;/settings&gt;.
    /// </summary>
    public class DriverSettings
    {
        /// <summary>
        /// One serializer is shared because creating an XmlSerializer is costly.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(SettingsList));
        private readonly Dictionary<string, Dictionary<string, string>> _sections = new Dictionary<string, Dictionary<string, string>>();

        public static DriverSettings Parse(string settingsXml)
        {
            var settings = new DriverSettings();
            settings.Update(settingsXml);
            return settings;
        }

        public string GetValue(string section, string name)
        {
            // Returns null for an unknown section or name.
            lock (_sections)
                return _sections.TryGetValue(section, out var values) && values.TryGetValue(name, out var value) ? value : null;
        }

        /// <summary>Takes the values of the XML and returns those that differ from before.</summary>
        public SettingChangedEventData[] Update(string settingsXml)
        {
            var changes = new List<SettingChangedEventData>();
            // Null or empty XML changes nothing and returns an empty array.
            if (string.IsNullOrEmpty(settingsXml)) return changes.ToArray();
            settingsType[] sections;
            // The XML is parsed before the lock is taken, so a malformed document throws without
            // touching the stored values.
            using (var reader = new StringReader(settingsXml))
                sections = ((SettingsList)Serializer.Deserialize(reader)).settings ?? new settingsType[0];
            lock (_sections)
            {
                foreach (var section in sections)
                {
                    // Sections only accumulate: a section or setting missing from this XML keeps
                    // its earlier value, and nothing is ever removed.
                    if (!_sections.TryGetValue(section.hwid, out var values))
                        _sections[section.hwid] = values = new Dictionary<string, string>();
                    foreach (var setting in section.setting ?? new settingType[0])
                    {
                        // A new name leaves before null, so it is reported with ValueBefore null.
                        // An unchanged value is not reported; "5" then "6" gives one change from
                        // "5" to "6".
                        values.TryGetValue(setting.name, out var before);
                        if (before == setting.value) continue;
                        values[setting.name] = setting.value;
                        changes.Add(new SettingChangedEventData(section.hwid, setting.name, before, setting.value));
                    }
                }
            }
            return changes.ToArray();
        }

        [XmlRoot("settings")]
        public class SettingsList
        {
            [XmlElement("settings")] public settingsType[] settings;
        }

        /// <summary>All values, as changes from nothing (what a driver gets when it starts).</summary>
        public SettingChangedEventData[] All()
        {
            // The order follows dictionary enumeration, not the order of the XML.
            lock (_sections)
                return _sections.SelectMany(s => s.Value.Select(v => new SettingChangedEventData(s.Key, v.Key, null, v.Value))).ToArray();
        }
    }
}
