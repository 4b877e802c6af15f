/*
 * Builds a flat report that maps readable names to values from a settings dictionary, guided by a
 * properties schema. GetConfigurationReport merges three passes: single properties read from one
 * key each, array properties repeated per index up to a stored count, and id-group properties
 * found from key prefixes. When personal data is excluded, each pass drops mappings flagged
 * sensitive. The array and id-group passes log their failures and keep the entries already
 * collected, so their part of the report can be partial. The single-property pass has no catch of
 * its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using VideoOS.Mobile.Management;
using VideoOS.Mobile.Mappings;
using VideoOS.Mobile.Portable;
using VideoOS.Mobile.Portable.Log;
using VideoOS.Mobile.Portable.Utilities;

namespace VideoOS.Mobile.Administrator.Common.Utilities
{
    public static class ConfigurationReport
    {
        private const string SeparatorType = " - ";

        /// <summary>
        /// With no schema the result is null, not an empty dictionary, so callers must handle both.
        /// Settings must be non-null once the schema has single properties, because that pass calls
        /// ContainsKey on it.
        /// </summary>
        public static Dictionary<string, string> GetConfigurationReport(Dictionary<string, string> settings, IPropertiesSchema schema, bool excludePersonalData)
        {
            if (schema == null)
            {
                return null;
            }
            var configurationReport = new Dictionary<string, string>();
            // Passes run in a fixed order: single, array, id-group. Each one builds its own
            // dictionary before it is merged.
            configurationReport.AddRange(ProcessSingleProperties(settings, schema, excludePersonalData), true);
            configurationReport.AddRange(ProcessMultipleNodes(settings, schema, excludePersonalData), true);
            configurationReport.AddRange(ProcessIdGroupNodes(settings, schema, excludePersonalData), true);
            return configurationReport;
        }

        #region Private methods
        /// <summary>
        /// Process one IdGroupProperty which can contain more adresses or nodes
        /// </summary>
        /// <param name="node">Node containing single of lsit of device configurations</param>
        /// <returns>List of key - value configuration report.</returns>
        private static Dictionary<string, string> ProcessIdGroupNodesNodes(Dictionary<string, string> settings, IdGroupMapping node, bool excludePersonalData)
        {
            // A null node gives an empty result, so the caller's merge does nothing for it.
            var returnValues = new Dictionary<string, string>();
            if (node == null)
            {
                return returnValues;
            }

            try
            {
                // A null CheckValidity means the group is always reported. Otherwise it decides
                // from the whole settings dictionary.
                if (node.CheckValidity == null || node.CheckValidity(settings))
                {
                    //Get all Ids, separate id can be preceded by additional info (For example ip address of device)
                    //Key example is MediaHubInfoAddress.AddressId
                    var allGroupKeys = settings.Where(kvp => kvp.Key.StartsWith(node.KeyPrefix) && !string.IsNullOrWhiteSpace(kvp.Value))
                        .Select(kvp => kvp.Key.Substring(0, kvp.Key.IndexOf('.', node.KeyPrefix.Length)).Trim('.')).Distinct();

                    // Group keys are built lazily, right here. With prefix "Addr." and keys
                    // "Addr.10.Port" and "Addr.10.Host", IndexOf finds the dot at index 7, giving
                    // the single distinct key "Addr.10". A key with no dot after the prefix makes
                    // IndexOf return -1, so Substring throws; the outer catch logs it and no later
                    // groups are processed.
                    foreach (var groupKey in allGroupKeys)
                    {
                        // NameFunc turns the group key into the display prefix shared by every
                        // entry of that group.
                        var itemName = node.NameFunc(groupKey);
                        foreach (var mapping in node.Mappings)
                        {
                            if (excludePersonalData && mapping.IsSensitive)
                            {
                                continue;
                            }
                            // The report key has the form "<item name> - <readable name>".
                            var sb = new StringBuilder();
                            sb.Append(itemName);
                            sb.Append(SeparatorType);
                            sb.Append(mapping.ReadableName);
                            try
                            {
                                // The value is read with the group key plus a dot as its prefix. A
                                // failed read, or a duplicate report key (Add throws on
                                // duplicates), is swallowed, so that entry is simply left out.
                                returnValues.Add(sb.ToString(), MappingHelper.GetValue(mapping, settings, groupKey + "."));
                            }
                            catch (Exception)
                            {
                                //Ignore non existent keys for now
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged. Entries gathered before the failure are still
                // returned.
                Log.Error(MethodBase.GetCurrentMethod().Name, ex.Message, null, true);
            }

            return returnValues;
        }

        /// <summary>
        /// Process one MultipleNode entry which can contain more array properties for multipe devices
        /// </summary>
        /// <param name="nodes">Mapping node containing single of lsit of device configurations</param>
        /// <returns>List of key - value configuration report.</returns>
        private static Dictionary<string, string> ProcessMultipleNodesNodes(Dictionary<string, string> settings, ArrayMapping nodes, bool excludePersonalData)
        {
            var returnValues = new Dictionary<string, string>();
            if (nodes == null)
            {
                return returnValues;
            }

            try
            {
                // The item count is read from the setting named by PropCountName. A missing key or
                // non-numeric text throws into the outer catch and yields an empty result; a null
                // value converts to 0, so no indices are processed.
                var count = Convert.ToInt32(settings[nodes.PropCountName]);
                for (var i = 0; i < count; i++)
                {
                    // When CheckValidity is set, it can skip single indices while the loop goes
                    // on.
                    if (nodes.CheckValidity == null || nodes.CheckValidity(settings, i))
                    {
                        // The display name comes from the id setting at index i. If that key is
                        // missing, the outer catch ends the loop, and every later index is dropped
                        // as well.
                        var itemName = nodes.NameFunc(settings[DictionaryHelper.GetParamPerIndexedValue(nodes.PropIdName, i)]);
                        foreach (var mapping in nodes.Mappings)
                        {
                            try
                            {
                                if (excludePersonalData && mapping.IsSensitive)
                                {
                                    continue;
                                }
                                var sb = new StringBuilder();
                                sb.Append(itemName).Append(SeparatorType);

                                // With Indexed set, the index goes into the key: item "Cam" at
                                // index 2 with readable name "Port" gives "Cam - 2 - Port".
                                // Without it, equal names at different indices produce the same
                                // key, and Add throws.
                                if (nodes.Indexed)
                                {
                                    sb.Append(i).Append(SeparatorType);
                                }

                                sb.Append(mapping.ReadableName);
                                returnValues.Add(sb.ToString(), MappingHelper.GetIndexedValue(mapping, settings, i));
                            }
                            catch (Exception ex)
                            {
                                // A failure in one mapping is logged and skipped, so the other
                                // mappings and indices still run.
                                Log.Error(MethodBase.GetCurrentMethod().Name, ex.Message, null, true);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(MethodBase.GetCurrentMethod().Name, ex.Message, null, true);
            }

            return returnValues;
        }

        private static Dictionary<string, string> ProcessMultipleNodes(Dictionary<string, string> settings, IPropertiesSchema schema, bool excludePersonalData)
        {
            var multiNames = new Dictionary<string, string>();
            // A schema without array properties gives an empty result rather than null, which
            // keeps the caller's merge simple.
            if (schema?.ArrayProperties == null)
            {
                return multiNames;
            }
            foreach (var node in schema.ArrayProperties)
            {
                // The results of each array node are merged in schema order.
                multiNames.AddRange(ProcessMultipleNodesNodes(settings, node, excludePersonalData), true);
            }

            return multiNames;
        }

        private static Dictionary<string, string> ProcessIdGroupNodes(Dictionary<string, string> settings, IPropertiesSchema schema, bool excludePersonalData)
        {
            var multiNames = new Dictionary<string, string>();
            // As with array properties, a missing list gives an empty dictionary.
            if (schema?.IdGroupProperties == null)
            {
                return multiNames;
            }
            foreach (var node in schema.IdGroupProperties)
            {
                multiNames.AddRange(ProcessIdGroupNodesNodes(settings, node, excludePersonalData), true);
            }

            return multiNames;
        }

        private static Dictionary<string, string> ProcessSingleProperties(Dictionary<string, string> settings, IPropertiesSchema schema, bool excludePersonalData)
        {
            var singleNames = new Dictionary<string, string>();
            if (schema?.SingleProperties == null)
            {
                return singleNames;
            }
            foreach (var mapping in schema.SingleProperties)
            {
                // Mappings whose key is absent from settings are skipped without logging.
                if (settings.ContainsKey(mapping.Key))
                {
                    if (excludePersonalData && mapping.IsSensitive)
                    {
                        continue;
                    }
                    // Entries are keyed by readable name alone. Two mappings with the same
                    // readable name make Add throw, and since this pass has no catch, the
                    // exception propagates out of GetConfigurationReport.
                    singleNames.Add(mapping.ReadableName, MappingHelper.GetValue(mapping, settings, null));
                }
            }

            return singleNames;
        }

        #endregion
    }
}
