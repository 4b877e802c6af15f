/*
 * Filters and rewrites an item's property dictionary into report form using rule tables held in
 * fields: exact and partial key exclusions, value transformers matched by exact key or by a set of
 * substrings, and exact key renames. The tables start empty and the virtual Init methods are
 * empty, so the tables must be filled before GetConfigurationReportProperties does more than copy.
 * Nested types describe mappings for indexed multi-item settings, and ItemMapper resolves an
 * indexed item id to a display name through the platform configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Mobile.Management;
using VideoOS.Mobile.Portable;

namespace VideoOS.Mobile.Administrator.Common.Utilities
{
    public class ConfigurationReportBase
    {

        #region Public

        /// <summary>
        /// For each property the steps run in this order: exclusions, the exact value transformer,
        /// the first matching partial value transformer, then the rename. Both transformers can
        /// apply one after the other, and because the rename comes last, every value rule matches
        /// on the original key.
        /// </summary>
        public virtual Dictionary<string, string> GetConfigurationReportProperties(Dictionary<string, string> itemProperties, string name)
        {
            var dictionaryReport = new Dictionary<string, string>();

            foreach (var kvp in itemProperties)
            {
                var key = kvp.Key;
                var value = kvp.Value;

                if (_exactMatchingKeysToExclude.Contains(key))
                {
                    continue;
                }

                // Any listed substring found in the key excludes the property. An empty string in
                // this list would match every key.
                if (_partiallyMatchingKeysToExclude.Any(partialKey => key.Contains(partialKey)))
                {
                    continue;
                }

                if (_exactMatchingKeysValuesToBeReplaced.ContainsKey(key))
                {
                    value = _exactMatchingKeysValuesToBeReplaced[key].Invoke(value);
                }

                // A partial rule matches when the key contains every substring in its set, and the
                // first match in dictionary enumeration order wins. For example, a rule for
                // {"Address","Port"} matches the key "Address0Port".
                var partiallyMatchingKeysValue = _partiallyMatchingKeysValuesToBeReplaces.FirstOrDefault(partialKey => partialKey.Key.All(s => key.Contains(s)));
                // FirstOrDefault returns a default pair with null key and value when nothing
                // matches, and comparing with that default detects the no-match case.
                if (!partiallyMatchingKeysValue.Equals(default(KeyValuePair<IEnumerable<string>, Func<string, string>>)))
                {
                    value = partiallyMatchingKeysValue.Value.Invoke(value);
                }

                if (_exactMatchingKeysToBeReplaced.ContainsKey(key))
                {
                    key = _exactMatchingKeysToBeReplaced[key];
                }

                // The indexer assigns rather than adds, so a rename onto a key already in the
                // report overwrites the earlier value instead of throwing.
                dictionaryReport[key] = value;
            }
            return dictionaryReport;
        }

        /// <summary>
        /// These are empty hooks; subclasses can override them to fill the rule tables.
        /// </summary>
        public virtual void InitExactMatchingKeysToBeRenamed()
        {
        }

        public virtual void InitExactMatchingKeysValuesToBeReplaced()
        {
        }

        public virtual void InitExactMatchingKeysToExclude()
        {
        }

        public virtual void InitPartiallyMatchingKeysToExclude()
        {
        }

        #endregion Public

        #region Fields

        /// <summary>
        /// Rule tables read by GetConfigurationReportProperties. They stay empty until code fills
        /// them.
        /// </summary>
        protected readonly List<string> _exactMatchingKeysToExclude = new List<string>();
        protected readonly List<string> _partiallyMatchingKeysToExclude = new List<string>();
        public readonly Dictionary<string, string> _exactMatchingKeysToBeReplaced = new Dictionary<string, string>();
        public readonly Dictionary<string, Func<string, string>> _exactMatchingKeysValuesToBeReplaced = new Dictionary<string, Func<string, string>>();
        /// <summary>
        /// Keyed by sets of substrings. A key matches only if it contains all substrings in a set.
        /// </summary>
        public readonly Dictionary<IEnumerable<string>, Func<string, string>> _partiallyMatchingKeysValuesToBeReplaces = new Dictionary<IEnumerable<string>, Func<string, string>>();

        #endregion Fields

        #region Inner classes

        public class ItemMapper
        {
            readonly string _itemKindName;

            public ItemMapper(string itemKindName)
            {
                _itemKindName = itemKindName;
            }

            /// <summary>
            /// Reads the kind Guid stored under the indexed form of the kind setting name and
            /// parses itemValue as the item Guid. It then gets the item's name from the platform
            /// configuration and sanitises it with the characters &lt;&gt;' and the replacement
            /// '_'. Non-Guid text in either value makes the Guid constructor throw, and nothing
            /// here catches it.
            /// </summary>
            public string MapName(Dictionary<string, string> properties, int index, string itemValue)
            {
                var value = properties[DictionaryHelper.GetParamPerIndexedValue(_itemKindName, index)];
                var kind = new Guid(value);
                var guid = new Guid(itemValue);
                return CharactersSanitizer.SanitizedCustom(VideoOS.Platform.Configuration.Instance.GetItem(guid, kind).Name, "<>'", '_');
            }
        }

        /// <summary>
        /// Describes one repeated settings group: the setting that holds the count, a name function
        /// per index, the value mappings, and options.
        /// </summary>
        public class MultipleNodesConfiguration
        {
            public MultipleNodesConfiguration(
                string propCountName,
                Func<Dictionary<string, string>, int, string> nameFunc,
                List<Mapping> propMappings)
            {
                // CheckValidity starts null and can be set after construction.
                CheckValidity = null;
                _nameFunc = nameFunc;
                _propMappings = propMappings;
                _countName = propCountName;
            }

            readonly Func<Dictionary<string, string>, int, string> _nameFunc;

            public Func<Dictionary<string, string>, int, string> NameFunc { get { return _nameFunc; } }

            readonly string _countName;

            public string PropCountName { get { return _countName; } }

            readonly List<Mapping> _propMappings;

            public List<Mapping> Mappings { get { return _propMappings; } }

            /// <summary>
            /// SinglePropMapping starts as an empty dictionary and can be replaced through its
            /// setter.
            /// </summary>
            Dictionary<string, string> _singleNames = new Dictionary<string, string>();

            public Dictionary<string, string> SinglePropMapping { get { return _singleNames; } set { _singleNames = value; } }

            /// <summary>
            /// Indexed defaults to true.
            /// </summary>
            bool _indexed = true;

            public bool Indexed { get { return _indexed; } set { _indexed = value; } }

            public Func<Dictionary<string, string>, int, bool> CheckValidity { get; set; }
        }

        public class Mapping
        {
            public string ReadableName { get; private set; }

            public string Key { get; private set; }

            /// <summary>
            /// Mapper is optional and stays null when it is not supplied.
            /// </summary>
            public Func<Dictionary<string, string>, int, string, string> Mapper { get; private set; }

            public Mapping(string readableName, string key,
                Func<Dictionary<string, string>, int, string, string> mapper = null)
            {
                ReadableName = readableName;
                Key = key;
                Mapper = mapper;
            }
        }

        #endregion Inner classes

        #region Addresses mapping

        /// <summary>
        /// Multiple-node configurations, which stay empty until entries are added.
        /// </summary>
        public readonly List<MultipleNodesConfiguration> _multipleNodesConfig = new List<MultipleNodesConfiguration>();

        #endregion
    }
}
