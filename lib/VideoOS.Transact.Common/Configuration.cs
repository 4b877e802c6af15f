// The transaction add-on's configuration items (VideoOS.Transact.Common.Configuration): sources and definitions kept as
// item properties, so that the host's configuration store saves and copies them whole.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using VideoOS.Platform;
using VideoOS.Platform.Transact;
using VideoOS.Platform.Transact.Connector.Property;

namespace VideoOS.Transact.Common.Configuration
{
    /// <summary>
    /// Stored by member name, in a definition's MatchType property and in each event rule's
    /// PatternType, and read back with Enum.Parse, so renaming a member stops stored items that use
    /// the old name from loading.
    /// </summary>
    public enum MatchType { ExactMatch, Wildcards, RegularExpression }

    /// <summary>What a filter does with the text it matches: drop it, replace it, or end the line there.</summary>
    public enum FilterAction { None, Substitution, NewLine }

    /// <summary>An event raised when a transaction line matches the pattern.</summary>
    public class EventRule
    {
        /// <summary>
        /// FindDuplicatedEventNamesInOtherDefinitions compares these names across definitions
        /// without regard to case, so "Sale" and "SALE" count as the same name.
        /// </summary>
        public string Name { get; set; }
        public MatchType PatternType { get; set; }
        public string Pattern { get; set; }
    }

    /// <summary>
    /// A filter on the raw data. Its texts are kept in escaped form: printable characters as they are, other characters
    /// (and '&lt;') as the hex of their bytes in the definition's encoding, e.g. "&lt;0D&gt;&lt;0A&gt;".
    /// </summary>
    public class TransactFilter
    {
        public TransactFilter(string filterText, FilterAction action, string substitution)
        {
            FilterText = filterText; Action = action; Substitution = substitution;
        }

        public string FilterText { get; }
        public FilterAction Action { get; }
        public string Substitution { get; }

        public string ToHexEditString(Encoding encoding) => ToHexEditString(FilterText, encoding);

        /// <summary>Escaped text to the characters as they appear in data decoded with the encoding.</summary>
        public static string ToHexEditString(string text, Encoding encoding)
        {
            if (text == null) return null;
            var result = new StringBuilder();
            // Escaped bytes are gathered until a plain character or the end of the text, so a
            // character of several bytes decodes in one piece: in UTF-8, "<C3><A9>" gives "é",
            // which decoding each byte alone would not.
            var bytes = new List<byte>();
            for (int i = 0; i < text.Length; i++)
            {
                // A token is exactly '<', two hex digits and '>'; anything else, such as "<0G>" or
                // a lone '<', is copied as plain text.
                if (text[i] == '<' && i + 3 < text.Length && text[i + 3] == '>' &&
                    byte.TryParse(text.Substring(i + 1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var b))
                {
                    bytes.Add(b);
                    i += 3;
                    continue;
                }
                // Pending bytes are decoded before the plain character is appended, so the
                // characters keep their order.
                Flush();
                result.Append(text[i]);
            }
            Flush();
            return result.ToString();

            void Flush()
            {
                if (bytes.Count == 0) return;
                result.Append(encoding.GetString(bytes.ToArray()));
                bytes.Clear();
            }
        }

        /// <summary>Characters as they appear in decoded data to the escaped text.</summary>
        public static string FromHexEditString(string text, Encoding encoding)
        {
            if (text == null) return null;
            var result = new StringBuilder();
            foreach (var c in text)
            {
                // Control characters and '<' become one token per encoded byte, so ToHexEditString
                // turns the result back into the same characters: with UTF-8, CR LF gives
                // "<0D><0A>" and '<' gives "<3C>", which keeps a literal '<' from being read as
                // the start of a token.
                if (char.IsControl(c) || c == '<')
                    foreach (var b in encoding.GetBytes(new[] { c })) result.Append('<').Append(b.ToString("X2", CultureInfo.InvariantCulture)).Append('>');
                else
                    result.Append(c);
            }
            return result.ToString();
        }
    }

    /// <summary>A transaction source: the connector it reads from, its properties, definition, cameras and retention.</summary>
    public class TransactSourceItem : Item
    {
        /// <summary>
        /// Connector properties are kept under this prefix, e.g. key "Port" as "Connector.Port",
        /// apart from the item's own keys such as "ConnectorId".
        /// </summary>
        private const string ConnectorPrefix = "Connector.";

        /// <summary>
        /// A new source starts with 30 retention days and writes each given connector property into
        /// Properties; a property of a type WriteConnectorProperty does not handle throws
        /// ArgumentException.
        /// </summary>
        public TransactSourceItem(ServerId serverId, Guid id, string name, Guid connectorId, IEnumerable<ConnectorProperty> connectorProperties)
            : base(serverId, Guid.Empty, id, name, FolderType.No, TransactKind.TransactSource)
        {
            TransactConnectorId = connectorId;
            RetentionDays = 30;
            connectorProperties?.ForEach(WriteConnectorProperty);
        }

        /// <summary>The source held by a stored item configuration.</summary>
        public TransactSourceItem(Item item) : base(item.FQID, item.Name)
        {
            // A new dictionary, so edits to this source leave the stored item's properties
            // unchanged; licence state is not among the properties and starts at its defaults.
            Properties = new Dictionary<string, string>(item.Properties);
            Enabled = item.Enabled;
        }

        public Guid TransactConnectorId
        {
            // A missing key reads as Guid.Empty; a stored value that is not a Guid makes
            // Guid.Parse throw FormatException.
            get => GetGuid("ConnectorId");
            set => Properties["ConnectorId"] = value.ToString();
        }

        public Guid TransactDefinitionId
        {
            get => GetGuid("DefinitionId");
            set => Properties["DefinitionId"] = value.ToString();
        }

        public int RetentionDays
        {
            // A missing value reads as 0, although the constructor for new sources sets 30; values
            // are written and read in the invariant culture.
            get => Properties.TryGetValue("RetentionDays", out var v) ? int.Parse(v, CultureInfo.InvariantCulture) : 0;
            set => Properties["RetentionDays"] = value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>The associated cameras, in their order.</summary>
        public ReadOnlyCollection<Guid> RelatedCameras
        {
            // Stored as the Guids joined by commas, e.g. "a,b" for cameras a and b in that order;
            // a missing or empty value reads as no cameras.
            get => new ReadOnlyCollection<Guid>(Properties.TryGetValue("RelatedCameras", out var v) && v.Length > 0 ? v.Split(',').Select(Guid.Parse).ToList() : new List<Guid>());
            set => Properties["RelatedCameras"] = string.Join(",", value);
        }

        /// <summary>Set by the licence manager whenever the source is read.</summary>
        public bool IsLicensed { get; set; }

        /// <summary>
        /// Like IsLicensed, kept only on this instance and not in Properties, so it is not saved
        /// with the item; Clone copies both explicitly.
        /// </summary>
        public DateTime LicenseExpirationDate { get; set; } = DateTime.MaxValue;

        /// <summary>The name as audit entries and messages show it.</summary>
        public string DecoratedName => "'" + Name + "'";

        public void WriteConnectorProperty(ConnectorProperty property)
        {
            string value;
            switch (property)
            {
                // These value forms must match ReadConnectorProperty's parsing: integers in the
                // invariant culture, booleans as lowercase "true" or "false".
                case ConnectorIntegerProperty i: value = i.Value.ToString(CultureInfo.InvariantCulture); break;
                case ConnectorBooleanProperty b: value = b.Value ? "true" : "false"; break;
                case ConnectorStringProperty s: value = s.Value; break;
                case ConnectorPasswordProperty p: value = p.Value; break;
                case ConnectorOptionProperty o: value = o.Value; break;
                default: throw new ArgumentException("Unknown connector property type " + property.GetType().Name);
            }
            Properties[ConnectorPrefix + property.Key] = value;
        }

        /// <summary>The stored value of a connector property, or null when none is stored.</summary>
        public ConnectorProperty ReadConnectorProperty(ConnectorPropertyDefinition definition)
        {
            // The property type comes from the definition, not from the stored text; a definition
            // type not listed below is read back as a string property.
            if (!Properties.TryGetValue(ConnectorPrefix + definition.Key, out var value)) return null;
            switch (definition)
            {
                case ConnectorIntegerPropertyDefinition _: return new ConnectorIntegerProperty(definition.Key, int.Parse(value, CultureInfo.InvariantCulture));
                // Any text other than exactly "true" reads as false.
                case ConnectorBooleanPropertyDefinition _: return new ConnectorBooleanProperty(definition.Key, value == "true");
                case ConnectorPasswordPropertyDefinition _: return new ConnectorPasswordProperty(definition.Key, value);
                case ConnectorOptionsPropertyDefinition _: return new ConnectorOptionProperty(definition.Key, value);
                default: return new ConnectorStringProperty(definition.Key, value);
            }
        }

        public TransactSourceItem Clone()
        {
            var clone = new TransactSourceItem(this) { IsLicensed = IsLicensed, LicenseExpirationDate = LicenseExpirationDate };
            // Gives the clone a fresh FQID built from this one's parts, so the clone's FQID is a
            // separate object from this item's.
            clone.FQID = new FQID(FQID.ServerId, FQID.ParentId, FQID.ObjectId, FQID.FolderType, FQID.Kind);
            return clone;
        }

        /// <summary>Takes over the edited configuration of another copy of this source.</summary>
        public void CopyConfiguration(TransactSourceItem other)
        {
            // Only name, Enabled and properties are taken; FQID and licence state stay this
            // instance's own.
            Name = other.Name;
            Enabled = other.Enabled;
            Properties = new Dictionary<string, string>(other.Properties);
        }

        private Guid GetGuid(string key) => Properties.TryGetValue(key, out var v) ? Guid.Parse(v) : Guid.Empty;
    }

    /// <summary>A transaction definition: how raw data is split into transactions and lines, and the events it raises.</summary>
    public class TransactDefinitionItem : Item
    {
        /// <summary>
        /// The defaults go through the setters, so a new definition's Properties already holds
        /// Encoding "65001" (UTF-8's code page) and empty StartPattern and StopPattern.
        /// </summary>
        public TransactDefinitionItem(FQID fqid, string name) : base(fqid, name)
        {
            FQID.Kind = TransactKind.TransactDefinition;
            Encoding = Encoding.UTF8;
            StartPattern = string.Empty;
            StopPattern = string.Empty;
        }

        public TransactDefinitionItem(ServerId serverId, Guid id, string name)
            : this(new FQID(serverId, Guid.Empty, id, FolderType.No, TransactKind.TransactDefinition), name) { }

        /// <summary>The definition held by a stored item configuration.</summary>
        public TransactDefinitionItem(Item item) : base(item.FQID, item.Name)
        {
            // Copied into a new dictionary so edits do not change the stored item; keys that are
            // not set fall back to the getters' defaults.
            Properties = new Dictionary<string, string>(item.Properties);
            Enabled = item.Enabled;
        }

        public Encoding Encoding
        {
            // Stored as the code page number; a missing value reads as UTF-8, and a null value is
            // stored as UTF-8's code page.
            get => Properties.TryGetValue("Encoding", out var v) ? Encoding.GetEncoding(int.Parse(v, CultureInfo.InvariantCulture)) : Encoding.UTF8;
            set => Properties["Encoding"] = (value ?? Encoding.UTF8).CodePage.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A missing value reads as empty and null is stored as empty, so neither pattern is ever
        /// null.
        /// </summary>
        public string StartPattern { get => Get("StartPattern"); set => Properties["StartPattern"] = value ?? string.Empty; }
        public string StopPattern { get => Get("StopPattern"); set => Properties["StopPattern"] = value ?? string.Empty; }

        public MatchType MatchType
        {
            get => Properties.TryGetValue("MatchType", out var v) ? (MatchType)Enum.Parse(typeof(MatchType), v) : MatchType.ExactMatch;
            set => Properties["MatchType"] = value.ToString();
        }

        public bool OmitRemainingControlCharacters
        {
            // Only the exact text "true" reads as true; a missing value reads as false.
            get => Get("OmitRemainingControlCharacters") == "true";
            set => Properties["OmitRemainingControlCharacters"] = value ? "true" : "false";
        }

        public IEnumerable<TransactFilter> Filters
        {
            // Kept as one XML string, e.g. <Filters><Filter Text="..." Action="NewLine"
            // Substitution=""/></Filters>; each child element is read by its attributes whatever
            // its name, and a missing Action makes Enum.Parse throw.
            get => Elements("Filters").Select(e => new TransactFilter((string)e.Attribute("Text"), (FilterAction)Enum.Parse(typeof(FilterAction), (string)e.Attribute("Action")), (string)e.Attribute("Substitution"))).ToList();
            // Null texts are written as empty strings, so a null Substitution reads back as "";
            // filters are saved in the order given.
            set => Properties["Filters"] = new XElement("Filters", value.Select(f => new XElement("Filter",
                new XAttribute("Text", f.FilterText ?? string.Empty), new XAttribute("Action", f.Action), new XAttribute("Substitution", f.Substitution ?? string.Empty)))).ToString();
        }

        public IEnumerable<EventRule> EventRules
        {
            // A missing PatternType makes Enum.Parse throw; a missing Name or Pattern reads as
            // null.
            get => Elements("EventRules").Select(e => new EventRule { Name = (string)e.Attribute("Name"), Pattern = (string)e.Attribute("Pattern"), PatternType = (MatchType)Enum.Parse(typeof(MatchType), (string)e.Attribute("PatternType")) }).ToList();
            set => Properties["EventRules"] = new XElement("EventRules", value.Select(r => new XElement("EventRule",
                new XAttribute("Name", r.Name ?? string.Empty), new XAttribute("Pattern", r.Pattern ?? string.Empty), new XAttribute("PatternType", r.PatternType)))).ToString();
        }

        public TransactDefinitionItem Clone()
        {
            var clone = new TransactDefinitionItem(this);
            // As with sources, the clone gets an FQID object of its own, built from this one's
            // parts.
            clone.FQID = new FQID(FQID.ServerId, FQID.ParentId, FQID.ObjectId, FQID.FolderType, FQID.Kind);
            return clone;
        }

        /// <summary>
        /// Takes only name and properties; Enabled and FQID stay as they are.
        /// </summary>
        public void CopyConfiguration(TransactDefinitionItem other)
        {
            Name = other.Name;
            Properties = new Dictionary<string, string>(other.Properties);
        }

        private string Get(string key) => Properties.TryGetValue(key, out var v) ? v : string.Empty;

        /// <summary>
        /// Returns the children of the stored XML element, or none when the key is missing; stored
        /// text that is not well-formed XML throws XmlException when read.
        /// </summary>
        private IEnumerable<XElement> Elements(string key) =>
            Properties.TryGetValue(key, out var v) ? XElement.Parse(v).Elements() : Enumerable.Empty<XElement>();
    }
}
