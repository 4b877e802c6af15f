using System;
using System.Collections.Generic;

namespace VideoOS.Mobile.Helpers
{
    /// <summary>
    /// Helper class.
    /// </summary>
	public static class StringHelper
	{
        /// <summary>
        /// Specifies max string length for hints in Log Viewer
        /// </summary>
		public static readonly int MaxHintLength = 128;

        /// <summary>
        /// Assumes input string always return valid string
        /// </summary>
        /// <param name="s">Source string</param>
        /// <param name="len">max length of sub string</param>
        /// <returns>substring or given string, depends which is the size</returns>
        public static string GetFixedString(string s, int len)
        {
            s = s ?? throw new ArgumentNullException(nameof(s));
            // A negative len passes this check for non-empty strings and makes Substring throw.
            if (s.Length <= len)
                return s;
            return s.Substring(0, len);
        }
        /// <summary>
        /// Shortcut to GetFixedString, with a given length (defined in MaxHintLength)
        /// </summary>
        /// <param name="s">input string</param>
        /// <returns>substring or input string if the size is igger than required.</returns>
        public static string GetFixedStringHint(string s)
        {
            return GetFixedString(s, MaxHintLength);
        }
        /// <summary>
        /// Will parse provided input string into Key/Value pairs, split criteria string will separate key and value.
        /// </summary>
        /// <param name="splitString">split criteria string</param>
        /// <param name="input">input string to be sanitized (using split criteria)</param>
        /// <returns>list of key/value pair splitted by the given string</returns>
        public static IList<KeyValuePair<string, string>> ParseOutput(string splitString, string input)
        {
            input = input ?? throw new ArgumentNullException(nameof(input));
            var ret = new List<KeyValuePair<string, string>>();
            // Lines are split only on Environment.NewLine ("\r\n" on Windows); text with bare "\n"
            // stays as one line.
            var list = input.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var s in list)
            {
                // Lines that do not split into exactly two non-empty parts are skipped, e.g.
                // "a=b=c" with "=".
                var data = s.Split(new[] { splitString }, StringSplitOptions.RemoveEmptyEntries);
                if (data.Length == 2)
                {
                    var dat = new KeyValuePair<string, string>(data[0].Trim(), data[1].Trim());
                    // Duplicate key and value pairs are dropped, but the same key with different
                    // values is kept.
                    if (!ret.Contains(dat))
                        ret.Add(dat);
                }
            }
            return ret;
        }
    }
}
