/*
 * Compares the settings from before and after a save against a mapping schema and writes the
 * differences to the default audit log under the server name. Single properties are compared one
 * at a time and logged as changed settings. Array and id-group mappings are first turned into
 * dictionaries from entry id to a readable text block built from their mappings. The old and new
 * blocks are then compared to log added, removed and updated entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VideoOS.Mobile.AuditLog;
using VideoOS.Mobile.Management;
using VideoOS.Mobile.Mappings;
using VideoOS.Mobile.Portable.Utilities;

namespace VideoOS.Mobile.Administrator.Common.Utilities
{
    /// <summary>
    /// Contains all logic to create audit logs based on configured mappings.
    /// </summary>
    public class AuditLogSettings
    {
        /// <summary>
        /// Placed between a mapping's readable name and its value, so each line of an entry's text
        /// reads like "Port: 8081".
        /// </summary>
        const string SEPARATOR_TYPE = ": ";

        /// <summary>
        /// Detects single and multiple settings of mobile server setup that have changed and report those to the audit log.
        /// </summary>
        /// <param name="serverName">The name of the server used by Audit Logging</param>
        /// <param name="schema">All Mappings for this module</param>
        /// <param name="oldSettings">The old settings before save</param>
        /// <param name="newSettings">The new settings after save</param>
        public static void AuditLog(string serverName, IPropertiesSchema schema,  
           Dictionary<string, string> oldSettings, Dictionary<string, string> newSettings)
        {
            // Without a schema nothing is audited. Single properties are always processed, while
            // array and id-group properties are processed only when the schema has any.
            if (schema == null)
            {
                return;
            }

            ProcessSingleProperties(serverName, schema, oldSettings, newSettings);

            if (schema.ArrayProperties != null && schema.ArrayProperties.Any())
            {
                ProcessMultipleProperties(serverName, schema, oldSettings, newSettings);
            }

            if (schema.IdGroupProperties != null && schema.IdGroupProperties.Any())
            {
                ProcessIdGroupProperties(serverName, schema, oldSettings, newSettings);
            }
        }

        private static void ProcessMultipleProperties(string name, IPropertiesSchema schema, Dictionary<string, string> oldSettings, Dictionary<string, string> newSettings)
        {
            foreach (var node in schema.ArrayProperties)
            {
                ProcessMultiNodeConfig(name, node, oldSettings, newSettings);
            }
        }

        private static void ProcessIdGroupProperties(string name, IPropertiesSchema schema,  Dictionary<string, string> oldSettings, Dictionary<string, string> newSettings)
        {
            foreach (var node in schema.IdGroupProperties)
            {
                ProcessIdGroupNodeConfig(name, node, oldSettings, newSettings);
            }
        }

        private static void ProcessMultiNodeConfig(string serverName, ArrayMapping node, Dictionary<string, string> oldSettings, 
            Dictionary<string, string> newSettings)
        {
            if (node == null)
            {
                return;
            }

            // Both dictionaries are parsed with the same node, so their entry texts can be
            // compared by id.
            var newParsedProperties = ParseProperties(node, newSettings);
            var oldParsedProperties = ParseProperties(node, oldSettings);

            // ADD, REMOVE, UPDATE
            
            foreach (var propId in newParsedProperties.SafeExcept(oldParsedProperties))
            {
                // Each id that SafeExcept yields from the new entries is logged as added with its
                // new text. The next loop does the same from the old side and logs those ids as
                // removed.
                AuditLogManager.GetDefaultLog().AddedItem(serverName, node.NameFunc(propId), newParsedProperties[propId]);
            }
            
            foreach (var propId in oldParsedProperties.SafeExcept(newParsedProperties))
            {
                AuditLogManager.GetDefaultLog().RemovedItem(serverName, node.NameFunc(propId), oldParsedProperties[propId]);
            }

            foreach (var propId in newParsedProperties.SafeIntersect(oldParsedProperties, (value1, value2) => !value1.Equals(value2)))
            {
                // The predicate is true when the old and new texts differ, so a change in any one
                // mapped value of an entry makes its texts unequal.
                AuditLogManager.GetDefaultLog().UpdatedItem(serverName, node.NameFunc(propId), oldParsedProperties[propId], 
                    newParsedProperties[propId]);
            }
        }

        /// <summary>
        /// Reads the entry count from the count key, which must be present and numeric, or the
        /// indexer or Convert throws out of AuditLog. Each index that passes the optional validity
        /// check becomes one entry, keyed by the indexed id value, with one "name: value" line per
        /// mapping. For example, a count of "2" where index 1 fails the check yields a single
        /// entry.
        /// </summary>
        private static Dictionary<string, string> ParseProperties(ArrayMapping node, Dictionary<string, string> settings)
        {
            var result = new Dictionary<string, string>();

            if (node == null)
            {
                return result;
            }

            var propCount = Convert.ToInt32(settings[node.PropCountName]);
            for (var i = 0; i < propCount; i++)
            {
                if (node.CheckValidity == null || node.CheckValidity(settings, i))
                {
                    var propId = settings[DictionaryHelper.GetParamPerIndexedValue(node.PropIdName, i)];
                    var builder = new StringBuilder();
                    foreach (var mapping in node.Mappings)
                    {
                        // A mapping whose value cannot be read is skipped without stopping the
                        // entry. Its name and separator, appended first, stay in the text without
                        // a line break.
                        try
                        {
                            builder.Append(mapping.ReadableName).Append(SEPARATOR_TYPE);
                            builder.Append(MappingHelper.GetIndexedValue(mapping, settings, i)).Append(Environment.NewLine);
                        }
                        catch (Exception){}
                    }
                    // Entry ids must be unique within one settings dictionary, since Add throws on
                    // a duplicate.
                    result.Add(propId, builder.ToString());
                }
            }
            return result;
        }

        private static void ProcessIdGroupNodeConfig(string serverName, IdGroupMapping node, Dictionary<string, string> oldSettings,
            Dictionary<string, string> newSettings)
        {
            if (node == null)
            {
                return;
            }

            // Same add, remove and update logging as for array mappings, but the entries are found
            // by key prefix instead of by index.
            var newParsedProperties = ParseIdGroupProperties(node, newSettings);
            var oldParsedProperties = ParseIdGroupProperties(node, oldSettings);

            // ADD, REMOVE, UPDATE

            foreach (var propId in newParsedProperties.SafeExcept(oldParsedProperties))
            {
                AuditLogManager.GetDefaultLog().AddedItem(serverName, node.NameFunc(propId), newParsedProperties[propId]);
            }

            foreach (var propId in oldParsedProperties.SafeExcept(newParsedProperties))
            {
                AuditLogManager.GetDefaultLog().RemovedItem(serverName, node.NameFunc(propId), oldParsedProperties[propId]);
            }

            foreach (var propId in newParsedProperties.SafeIntersect(oldParsedProperties, (value1, value2) => !value1.Equals(value2)))
            {
                AuditLogManager.GetDefaultLog().UpdatedItem(serverName, node.NameFunc(propId), oldParsedProperties[propId],
                    newParsedProperties[propId]);
            }
        }

        /// <summary>
        /// Groups the non-blank settings whose key starts with the node's prefix by the text before
        /// the first dot after that prefix. For example, with prefix "Grp." the keys "Grp.a1.Name"
        /// and "Grp.a1.Port" both give IndexOf 6 and Substring "Grp.a1". After Distinct they form
        /// one entry, whose values are read with the prefix "Grp.a1.".
        /// </summary>
        private static Dictionary<string, string> ParseIdGroupProperties(IdGroupMapping node, Dictionary<string, string> settings)
        {
            var result = new Dictionary<string, string>();

            if (node == null)
            {
                return result;
            }

            // When the node's validity check rejects the settings, the group returns no entries.
            if (node.CheckValidity == null || node.CheckValidity(settings))
            {
                // Every matching key needs a dot after the prefix; otherwise IndexOf returns -1
                // and Substring throws out of AuditLog.
                foreach (var propId in settings
                    .Where(kvp => kvp.Key.StartsWith(node.KeyPrefix) && !string.IsNullOrWhiteSpace(kvp.Value))
                    .Select(kvp => kvp.Key.Substring(0, kvp.Key.IndexOf('.', node.KeyPrefix.Length)).Trim('.'))
                    .Distinct())
                {
                    var builder = new StringBuilder();
                    foreach (var mapping in node.Mappings)
                    {
                        try
                        {
                            builder.Append(mapping.ReadableName).Append(SEPARATOR_TYPE);
                            builder.Append(MappingHelper.GetValue(mapping, settings, $"{propId}.")).Append(Environment.NewLine);
                        }
                        catch (Exception) { }
                    }
                    result.Add(propId, builder.ToString());
                }
            }
            return result;
        }

        private static void ProcessSingleProperties(string serverName, IPropertiesSchema schema, Dictionary<string, string> oldSettings, Dictionary<string, string> newSettings)
        {
            foreach (var property in schema.SingleProperties)
            {
                AuditSingleProperty(serverName, oldSettings, newSettings, property);
            }
        }

        private static void AuditSingleProperty(string serverName, Dictionary<string, string> oldSettings,
            Dictionary<string, string> newSettings, Mapping property)
        {
            // A change is detected on the raw stored values, while the log shows the mapped values
            // that GetValue returns.
            if (MappingHelper.GetNonMappedValue(property, oldSettings) != MappingHelper.GetNonMappedValue(property, newSettings))
            {
                AuditLogManager.GetDefaultLog().SettingChanged(serverName, property.ReadableName,
                    MappingHelper.GetValue(property, oldSettings), MappingHelper.GetValue(property, newSettings));
            }
        }
    }
}
