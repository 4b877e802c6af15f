using System;
using System.Collections.Generic;

namespace VideoOS.Mobile.Mappings
{
    /// <summary>
    /// The settings of one module: plain keys, indexed arrays ("Key{i}" with a count key) and id groups ("Prefix.Id.Key").
    /// </summary>
    public interface IPropertiesSchema
    {
        IEnumerable<IdGroupMapping> IdGroupProperties { get; }
        IEnumerable<ArrayMapping> ArrayProperties { get; }
        IEnumerable<Mapping> SingleProperties { get; }
    }

    /// <summary>
    /// One setting: its readable name, its key and how its value reads. Text properties hold personal data (left out of reports on request).
    /// </summary>
    public class Mapping
    {
        public Mapping(string readableName, string key, Func<Dictionary<string, string>, int, string, string> mapper = null, bool isTextProperty = false)
        {
            ReadableName = readableName;
            Key = key;
            Mapper = mapper;
            IsTextProperty = isTextProperty;
        }

        public string ReadableName { get; }
        public string Key { get; }
        public Func<Dictionary<string, string>, int, string, string> Mapper { get; }
        public bool IsTextProperty { get; }
        public bool IsSensitive => IsTextProperty;
    }

    /// <summary>
    /// Indexed entries: PropCountName holds the count, PropIdName{i} the id of entry i, Mapping.Key{i} its values.
    /// </summary>
    public class ArrayMapping
    {
        public ArrayMapping(string propCountName, string propIdName, Func<string, string> nameFunc, IEnumerable<Mapping> mappings)
        {
            PropCountName = propCountName;
            PropIdName = propIdName;
            NameFunc = nameFunc;
            Mappings = mappings;
        }

        public string PropCountName { get; }
        public string PropIdName { get; }
        public Func<string, string> NameFunc { get; }
        public IEnumerable<Mapping> Mappings { get; }
        public bool Indexed { get; set; }
        public Func<Dictionary<string, string>, int, bool> CheckValidity { get; set; }
    }

    /// <summary>
    /// Entries whose keys read KeyPrefix.Id.Mapping.Key.
    /// </summary>
    public class IdGroupMapping
    {
        public IdGroupMapping(string keyPrefix, Func<string, string> nameFunc, IEnumerable<Mapping> mappings)
        {
            KeyPrefix = keyPrefix;
            NameFunc = nameFunc;
            Mappings = mappings;
        }

        public string KeyPrefix { get; }
        public Func<string, string> NameFunc { get; }
        public IEnumerable<Mapping> Mappings { get; }
        public Func<Dictionary<string, string>, bool> CheckValidity { get; set; }
    }

    public static class ParamMappers
    {
        public const string Mask = "********";

        /// <summary> Hides a secret whatever its value. </summary>
        public static string MaskValue(Dictionary<string, string> settings, int index, string value) => Mask;
    }

    public static class MappingHelper
    {
        /// <summary> The stored value, null when the key is absent. </summary>
        public static string GetNonMappedValue(Mapping mapping, Dictionary<string, string> settings, string prefix = null)
        {
            return settings != null && settings.TryGetValue(prefix + mapping.Key, out var value) ? value : null;
        }

        /// <summary> The readable value of prefix + key (null when absent). </summary>
        public static string GetValue(Mapping mapping, Dictionary<string, string> settings, string prefix = null)
        {
            return Map(mapping, settings, 0, GetNonMappedValue(mapping, settings, prefix));
        }

        /// <summary> The readable value of entry index of an array. </summary>
        public static string GetIndexedValue(Mapping mapping, Dictionary<string, string> settings, int index)
        {
            var key = Management.DictionaryHelper.GetParamPerIndexedValue(mapping.Key, index);
            return Map(mapping, settings, index, settings != null && settings.TryGetValue(key, out var value) ? value : null);
        }

        private static string Map(Mapping mapping, Dictionary<string, string> settings, int index, string value)
        {
            return value == null || mapping.Mapper == null ? value : mapping.Mapper(settings, index, value);
        }
    }
}

namespace VideoOS.Mobile.Management
{
    public static class DictionaryHelper
    {
        /// <summary> The key of entry index of an indexed setting: "Name" + index. </summary>
        public static string GetParamPerIndexedValue(string name, int index) => name + index;
    }
}
