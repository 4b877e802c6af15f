/*
 * Stores arbitrary named settings on an ICustomizable as one JSON object in its JsonProps string.
 * Every read deserializes the whole string into a new dictionary. Every write deserializes,
 * changes one key and serializes everything back, so nothing is cached between calls. The typed
 * getters return true only when the key exists and converts, leaving the caller's ref value
 * untouched otherwise, which lets callers seed defaults. A separate formatter re-indents the raw
 * JSON for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelveDex.CustomProperties
{
    public static class IHaShCustomizableExtension
    {
        private const string IndentString = "    ";
        public static Dictionary<string, object> GetCustomProperties(this ICustomizable item)
        {
            // Newtonsoft yields boxed long for JSON integers, double for fractions and JArray for
            // arrays, so the typed readers below convert from those.
            return string.IsNullOrEmpty(item.JsonProps)
                ? new Dictionary<string, object>()
                : JsonConvert.DeserializeObject<Dictionary<string, object>>(item.JsonProps);
        }

        public static string GetRawData(this ICustomizable item)
        {
            return item.JsonProps ?? string.Empty;
        }
        public static string GetRawDataIndented(this ICustomizable item)
        {

            return FormatJson(GetRawData(item));
        }

        /// <summary>
        /// Single pass over the characters: quoteCount counts double quotes, so a comma breaks the
        /// line only after an even count, i.e. outside a string. Braces and brackets open or close
        /// a four-space indent level. For {"a":1,"b":[2]} this yields six lines: {, "a":1, then
        /// "b":[, then 2, then ], then }, indented 0,1,1,2,1,0 levels.
        /// </summary>
        static string FormatJson(string json)
        {
            var indentation = 0;
            var quoteCount = 0;
            var result =
                from ch in json
                let quotes = ch == '"' ? quoteCount++ : quoteCount
                let lineBreak = ch == ',' && quotes % 2 == 0 ? ch + Environment.NewLine +
                               String.Concat(Enumerable.Repeat(IndentString, indentation)) : null
                let openChar = ch == '{' || ch == '[' ?
                               ch + Environment.NewLine + String.Concat(Enumerable.Repeat(IndentString, ++indentation)) : ch.ToString()
                let closeChar = ch == '}' || ch == ']' ?
                                Environment.NewLine + String.Concat(Enumerable.Repeat(IndentString, --indentation)) + ch : ch.ToString()
                select lineBreak ?? (openChar.Length > 1 ? openChar : closeChar);

            return String.Concat(result);
        }

        public static bool GetCustomProperty(this ICustomizable item, string propertyName, out object val)
        {
            var allCp = item.GetCustomProperties();

            return allCp.TryGetValue(propertyName, out val);
        }
        public static bool GetCustomProperty(this ICustomizable item, string propertyName, ref string val)
        {
            var allCp = item.GetCustomProperties();

            var exists = allCp.TryGetValue(propertyName, out var v);
            if (!exists)
                return false;

            val = Convert.ToString(v);
            return true;
        }
        public static bool GetCustomProperty(this ICustomizable item, string propertyName, ref int val)
        {
            var allCp = item.GetCustomProperties();

            var exists = allCp.TryGetValue(propertyName, out var v);
            if (!exists)
                return false;

            try
            {
                // A stored "12" becomes 12 and 3.7 rounds to 4; non-numeric text or an
                // out-of-range number throws and is reported as false with val unchanged.
                val = Convert.ToInt32(v);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public static bool GetCustomProperty(this ICustomizable item, string propertyName, ref decimal val)
        {
            var allCp = item.GetCustomProperties();

            var exists = allCp.TryGetValue(propertyName, out var v);
            if (!exists)
                return false;

            try
            {
                val = Convert.ToDecimal(v);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public static bool GetCustomProperty(this ICustomizable item, string propertyName, ref double val)
        {
            var allCp = item.GetCustomProperties();

            var exists = allCp.TryGetValue(propertyName, out var v);
            if (!exists)
                return false;

            try
            {
                val = Convert.ToDouble(v);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool GetCustomProperty(this ICustomizable item, string propertyName, out List<string> val)
        {
            // val is always a list, left empty when the key is missing, is not a JSON array, or
            // its items cannot convert to strings.
            val = new List<string>();
            var allCp = item.GetCustomProperties();

            var exists = allCp.TryGetValue(propertyName, out var v);
            if (!exists)
                return false;

            try
            {
                if (v is JArray array)
                {
                    val.AddRange(array.ToObject<List<string>>());
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
        public static void SetCustomProperty(this ICustomizable item, string propName, string propValue)
        {
            var allCp = item.GetCustomProperties();

            // Other keys are kept; each call rewrites the whole JsonProps string.
            allCp[propName] = propValue;
            item.JsonProps = JsonConvert.SerializeObject(allCp);
        }

        public static void SetCustomProperty(this ICustomizable item, string propName, double propValue)
        {
            var allCp = item.GetCustomProperties();

            allCp[propName] = propValue;
            item.JsonProps = JsonConvert.SerializeObject(allCp);
        }
        public static void SetCustomProperty(this ICustomizable item, string propName, int propValue)
        {
            var allCp = item.GetCustomProperties();

            allCp[propName] = propValue;
            item.JsonProps = JsonConvert.SerializeObject(allCp);
        }

        public static void SetCustomProperty(this ICustomizable item, string propName, DateTime propValue)
        {
            var allCp = item.GetCustomProperties();

            allCp[propName] = propValue;
            item.JsonProps = JsonConvert.SerializeObject(allCp);
        }
        public static void SetCustomProperty(this ICustomizable item, string propName, object propValue)
        {
            var allCp = item.GetCustomProperties();

            allCp[propName] = propValue;
            item.JsonProps = JsonConvert.SerializeObject(allCp);
        }

        public static void RemoveCustomProperty(this ICustomizable item, string propName)
        {
            var allCp = item.GetCustomProperties();

            if (allCp == null)
                return;

            // JsonProps is rewritten only when the key was present, so removing an absent key
            // leaves the string exactly as it was.
            if (allCp.ContainsKey(propName))
            {
                allCp.Remove(propName);
                item.JsonProps = JsonConvert.SerializeObject(allCp);
            }

        }

        public static IEnumerable<string> GetCustomPropertiesNames(this ICustomizable item)
        {
            var allCp = item.GetCustomProperties();

            // Keys of a dictionary built for this call, so later writes to JsonProps do not show
            // up in it.
            return allCp.Keys;
        }
    }
}
