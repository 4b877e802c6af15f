// Stand-in for the installer framework's VideoOS.Installer.Common: reading installer values from a parameter dictionary.
using System;
using System.Collections.Generic;

namespace VideoOS.Installer.Common
{
    public static class DictionaryExtensions
    {
        /// <summary>Null when the key is missing; true for "true", "yes" or "1" (any case).</summary>
        public static bool? GetValueAsNullableBoolean(this Dictionary<string, string> parameters, string name)
        {
            if (parameters == null || !parameters.TryGetValue(name, out string value) || value == null)
            {
                return null;
            }
            value = value.Trim();
            return value.Equals("true", StringComparison.OrdinalIgnoreCase) || value.Equals("yes", StringComparison.OrdinalIgnoreCase) || value == "1";
        }
    }
}
