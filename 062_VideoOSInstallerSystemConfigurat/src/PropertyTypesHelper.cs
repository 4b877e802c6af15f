/*
 * Converts .NET values and enum types into the string-based forms configuration properties use.
 * GetPropertyValueInfoItems and the range helpers build ValueTypeInfo arrays that describe the
 * allowed values. The GetValue overloads turn typed values into their stored text using invariant
 * or round-trip formats. PropertyArrayExtensions.SetValue calls GetValue after checking the
 * value's type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using VideoOS.ConfigurationAPI;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    public static class PropertyTypesHelper
    {
        /// <summary>
        /// Builds one entry per value that Enum.GetValues returns. Each entry's Name and Value are
        /// both the member name as ToString gives it.
        /// </summary>
        public static ValueTypeInfo[] GetPropertyValueInfoItems(Type enumType)
        {
            if (enumType == null)
                throw new ArgumentNullException("enumType");
            if (!enumType.IsEnum)
                throw new System.ArgumentException("The parametere must be an enumeration type.", "enumType");

            List<ValueTypeInfo> valueTypeInfo = new List<ValueTypeInfo>();
            foreach (object v in Enum.GetValues(enumType))
            {
                ValueTypeInfo item = new ValueTypeInfo();
                item.Name = v.ToString();
                item.Value = v.ToString();
                // The translation id joins a fixed prefix, the enum type's name and the member
                // name. For an enum Mode with member Fast, this gives "ValueTypeEnumModeFast".
                item.TranslationId = string.Format(CultureInfo.InvariantCulture, "ValueTypeEnum{0}{1}", enumType.Name, v.ToString());
                valueTypeInfo.Add(item);
            }
            return valueTypeInfo.ToArray();
        }

        /// <summary>
        /// Returns exactly two entries, named MinValue and MaxValue, in that order, with invariant
        /// integer text and an empty translation id.
        /// </summary>
        public static ValueTypeInfo[] GetIntegerRange(int min, int max)
        {
            ValueTypeInfo minValue = new ValueTypeInfo() { Name = "MinValue", TranslationId = "", Value = min.ToString(CultureInfo.InvariantCulture) };
            ValueTypeInfo maxValue = new ValueTypeInfo() { Name = "MaxValue", TranslationId = "", Value = max.ToString(CultureInfo.InvariantCulture) };

            return new ValueTypeInfo[]{ minValue, maxValue };
        }

        public static ValueTypeInfo[] GetDoubleRange(double min, double max)
        {
            // The "R" round-trip format gives text that parses back to the same double. For
            // example, 0.1 is stored as "0.1" rather than as a rounded or longer form.
            ValueTypeInfo minValue = new ValueTypeInfo() { Name = "MinValue", TranslationId = "", Value = min.ToString("R", CultureInfo.InvariantCulture) };
            ValueTypeInfo maxValue = new ValueTypeInfo() { Name = "MaxValue", TranslationId = "", Value = max.ToString("R", CultureInfo.InvariantCulture) };

            return new ValueTypeInfo[] { minValue, maxValue };
        }

        /// <summary>
        /// Checks the runtime type of value and passes it to the matching typed overload. The
        /// Convert calls only unbox a value already known to have that type.
        /// </summary>
        internal static string GetValue<T>(T value) 
        {
            if (value is DateTime)
            {
                return GetValue(Convert.ToDateTime(value, CultureInfo.InvariantCulture));
            }
            else if (value is Guid)
            {
                return GetValue((Guid)Convert.ChangeType(value, typeof(Guid), CultureInfo.InvariantCulture));
            }            
            else if (value is long)
            {
                return GetValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            else if (value is Boolean)
            {
                return GetValue(Convert.ToBoolean(value, CultureInfo.InvariantCulture));
            }
            else if (value is Double)
            {
                return GetValue(Convert.ToDouble(value, CultureInfo.InvariantCulture));
            }
            else
            {
                // Any other type, including int, string and enums, uses its own ToString without
                // an explicit culture.
                return value.ToString();
            }
        }

        internal static string GetValue(Guid value)
        {
            // Guid.ToString gives 32 hex digits with hyphens; uppercasing makes the stored text
            // consistent regardless of how the Guid was created.
            return value.ToString().ToUpperInvariant();
        }

        internal static string GetValue(long value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        internal static string GetValue(Boolean value)
        {
            // Stores "True" or "False".
            return value.ToString();
        }

        internal static string GetValue(Double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        internal static string GetValue(DateTime value)
        {
            // The "o" format is the ISO 8601 round-trip pattern. It keeps fractional seconds and
            // the DateTime kind, so the text parses back to the same instant.
            return value.ToString("o", CultureInfo.InvariantCulture);
        }
    }
       
}
