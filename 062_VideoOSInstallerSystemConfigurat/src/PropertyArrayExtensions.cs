/*
 * Reads and writes values in a sequence of configuration Property objects, where every value is
 * held as a string. Lookups match Key case-insensitively and use the first match. The read methods
 * return false when a key is missing or its value is null. Typed reads parse with invariant
 * culture or as enum names, and report parse failures as ArgumentException naming the property.
 * The write methods go through ValidateValue, which throws for a missing key or a property that is
 * not settable. Typed writes also check that T matches the property's declared ValueType, then
 * format the value with PropertyTypesHelper.GetValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using VideoOS.ConfigurationAPI;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    public static class PropertyArrayExtensions
    {
        /// <summary>
        /// Returns false, leaving value null, both when no key matches and when the matching
        /// property has a null Value. A caller cannot tell these two cases apart.
        /// </summary>
        public static bool TryGetPropertyValue(this IEnumerable<Property> properties, string propertyName, out string value)
        {
            value = null;
            // Only the first property with a matching key is used, so duplicate keys differing
            // only in case are ignored after the first.
            Property prop = properties.FirstOrDefault((Property prop2) => { return prop2.Key.Equals(propertyName, StringComparison.OrdinalIgnoreCase); });
            if (prop == null)
            {
                return false;
            }
            if (prop.Value == null)
            { 
                return false; 
            }            

            value = prop.Value;
            return true;
        }

        /// <summary>
        /// Same lookup as the string overload, then parses the text into T. A missing key or null
        /// value returns false, but text that cannot be parsed throws instead.
        /// </summary>
        public static bool TryGetPropertyValue<T>(this IEnumerable<Property> properties, string propertyName, out T? value) where T: struct
        {
            value = null;
            Property prop = properties.FirstOrDefault((Property prop2) => { return prop2.Key.Equals(propertyName, StringComparison.OrdinalIgnoreCase); });
            if (prop == null)
            {
                return false;
            }
            if (prop.Value == null)
            {
                return false;
            } 
         

            // Enums go through Enum.Parse because Convert.ChangeType cannot produce enum values
            // from strings.
            if (typeof(T).IsEnum)
            {
                try
                {
                    // Enum.Parse here is case-sensitive and also accepts a numeric string. For
                    // example, "Monday" and "1" both parse to DayOfWeek.Monday, but "monday"
                    // throws.
                    value = (T)Enum.Parse(typeof(T), prop.Value);
                }
                catch (ArgumentException exception)
                {
                    // Every conversion failure is rethrown as ArgumentException with the property
                    // name as the parameter name and the original exception kept as the inner
                    // exception.
                    throw new ArgumentException("Unable to cast property value to the desired type.", propertyName, exception);
                }
                catch (OverflowException exception)
                {
                    throw new ArgumentException("Unable to cast property value to the desired type.", propertyName, exception);
                }

            }
            else
            {
                try
                {
                    // Invariant culture makes "1.5" parse as 1.5 for a double regardless of the
                    // machine's decimal separator. A value out of range for T, such as "300" for
                    // byte, raises OverflowException, which becomes ArgumentException below.
                    value = (T)Convert.ChangeType(prop.Value, typeof(T), CultureInfo.InvariantCulture);
                }
                catch (InvalidCastException exception)
                {
                    throw new ArgumentException("Unable to cast property value to the desired type.", propertyName, exception);
                }
                catch (FormatException exception)
                {
                    throw new ArgumentException("Unable to cast property value to the desired type.", propertyName, exception);
                }
                catch (OverflowException exception)
                {
                    throw new ArgumentException("Unable to cast property value to the desired type.", propertyName, exception);
                }

            }
            return true;
        }

        /// <summary>
        /// Overwrites the raw string without any type check. Passing true for ignoreSettable allows
        /// writing a property marked as not settable.
        /// </summary>
        public static void SetValue(this IEnumerable<Property> properties, string key, string value, bool ignoreSettable)
        {
            Property prop = ValidateValue(properties, key, ignoreSettable);          
            prop.Value = value;
        }

        /// <summary>
        /// Respects IsSettable, so writing a read-only property throws ArgumentException.
        /// </summary>
        public static void SetValue(this IEnumerable<Property> properties, string key, string value)
        {
            SetValue(properties, key, value, false);
        }

        /// <summary>
        /// Order matters: the key and settable checks run first, then the type check, and only then
        /// is the value formatted and stored. A rejected value leaves the property unchanged.
        /// </summary>
        public static void SetValue<T>(this IEnumerable<Property> properties, string key, T value, bool ignoreSettable)
        {
            Property prop = ValidateValue(properties, key, ignoreSettable);
            ValidateValueType<T>(prop);            
            // The value is stored in the string form PropertyTypesHelper produces, for example
            // round-trip "R" text for doubles.
            prop.Value = PropertyTypesHelper.GetValue<T>(value);
        }                       

        public static void SetValue<T>(this IEnumerable<Property> properties, string key, T value) where T: struct
        {
            SetValue<T>(properties, key, value, false);            
        }

        /// <summary>
        /// Shared by every SetValue overload. Throws KeyNotFoundException when no key matches
        /// case-insensitively.
        /// </summary>
        private static Property ValidateValue(IEnumerable<Property> properties, string key, bool ignoreSettable)
        {            
            Property prop = properties.FirstOrDefault((Property prop2) => { return prop2.Key.Equals(key, StringComparison.OrdinalIgnoreCase); });
            if (prop == null)
            {
                throw new KeyNotFoundException("key");
            }
            // Writing is refused only when the property is not settable and the caller did not ask
            // to ignore that.
            if (prop.IsSettable == false && ignoreSettable == false)
                throw new System.ArgumentException("value is not settable");
            return prop;
        }

        /// <summary>
        /// Checks T against the property's ValueType string. An "Enum" property needs an enum T,
        /// and a ValueType listed in ValueTypeMap needs one of its listed types. Any other
        /// ValueType is not checked.
        /// </summary>
        private static void ValidateValueType<T>(Property property)
        {
            if (property.ValueType == "Enum" && !typeof(T).IsEnum)
            {
                throw new System.ArgumentException("value is not a valid type");
            }
            Type[] passValueTypes;
            // For example, a property with ValueType "Int" accepts int or long, so SetValue with a
            // short throws. The dictionary lookup uses exact casing, so a ValueType of "int" is
            // not found and passes unchecked.
            if (ValueTypeMap.TryGetValue(property.ValueType, out passValueTypes) && !passValueTypes.Contains(typeof(T)))
            {
                throw new System.ArgumentException("value is not a valid type");
            }
        }

        /// <summary>
        /// Allowed .NET types for each declared ValueType. Keys are compared with the default
        /// case-sensitive comparer.
        /// </summary>
        private static Dictionary<string, Type[]> ValueTypeMap = new Dictionary<string,Type[]>()
        {
            { "DateTime", new Type[] { typeof(DateTime) }},
            { "Button", new Type[] { typeof(string) }},
            { "Double", new Type[] { typeof(double) }},
            { "Int", new Type[] { typeof(int), typeof(long) }},
            { "Label", new Type[] { typeof(string) }},
            { "Path", new Type[] { typeof(string) }},
            { "Progress", new Type[] { typeof(int) }},
            { "Separator", new Type[] { typeof(string) }},
            { "Slider", new Type[] { typeof(int) }},
            { "String", new Type[] { typeof(string) }},
            { "Tick", new Type[] { typeof(Boolean) }}
        };
    }
}
