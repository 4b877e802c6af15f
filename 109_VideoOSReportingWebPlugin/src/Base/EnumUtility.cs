using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace VideoOS.Reporting.Web.Plugin.Base
{
    public static class EnumUtility
    {
        /// <summary>
        /// Verifies whether the enumeration is a flagged enum (i.e., is decorated with the FlagsAttribute).
        /// </summary>
        /// <param name="enumType">The enum type to be verified.</param>
        /// <returns>True if the enum is flagged, false otherwise.</returns>
        public static bool IsFlaggedEnum(Type enumType)
        {
            if (enumType == null)
            {
                throw new ArgumentNullException("enumType");
            }

            if (!enumType.IsEnum)
            {
                return false;
            }

            object[] attributes = enumType.GetCustomAttributes(true);
            foreach (object o in attributes)
            {
                if (o.ToString() == "System.FlagsAttribute")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Verifies that a flagged enum has a valid value. 
        /// A flagged enum is valid if it was initialized to a combination of the enumeration's flags or to 0.
        /// Note that this method will still succeed if initialization is improper in case if the unnamable flags.
        /// </summary>
        /// <param name="valueToValidate">Flagged enum value to be validated.</param>
        /// <returns>True if the enum is a valid flagged enum, false otherwise.</returns>
        public static bool IsValidFlaggedEnum(Enum valueToValidate)
        {
            if (valueToValidate == null)
            {
                throw new ArgumentNullException("valueToValidate");
            }

            int combinedValue = 0;

            // Non-int underlying types are rejected outright, even when the value is valid.
            Type flagType = Enum.GetUnderlyingType(valueToValidate.GetType());
            if (flagType != typeof(int)) // Only int enum flags are supported.
            {
                return false;
            }

            // The foreach casts each value to int, which the int-only check above makes safe.
            foreach (int value in Enum.GetValues(valueToValidate.GetType()))
            {
                combinedValue = combinedValue | value;
            }

            // compute dummy flags
            int dummyFlags = ~combinedValue;

            int intValueToValidate = Convert.ToInt32(valueToValidate, CultureInfo.InvariantCulture);

            // A valid enum initialized to a legal combination of flags will not contain 1 bits where the enum does not have flags. 
            if ((intValueToValidate & dummyFlags) > 0)
            {
                return false;
            }

            // otherwise OK
            return true;
        }

        /// <summary>
        /// Determines whether the specified enumValue has been appropriately initialized:
        /// - If the enum is flagged, it should be initialized to a combination of the enum's defined
        /// Flags (ex: defaultValue | Flag1 | Flag2), or be initialized to 0. 
        /// - If the enum is not flagged, it should be initialized to one of the enum's defined values 
        /// (ex: defaultValue, or Value1).
        /// </summary>
        /// <param name="valueToValidate">The enum value to be validated.</param>
        /// <returns>True if the enum has a valid value, false otherwise.</returns>
        public static bool IsValidEnum(Enum valueToValidate)
        {
            if (valueToValidate == null)
            {
                throw new ArgumentNullException("valueToValidate");
            }

            if (IsFlaggedEnum(valueToValidate.GetType()))
            {
                return IsValidFlaggedEnum(valueToValidate);
            }
            else
            {
                // A non-flag value is valid only if it equals a named member exactly.
                if (Enum.GetName(valueToValidate.GetType(), valueToValidate) == null)
                {
                    return false;
                }
            }

            return true;
        }

        private static List<string> TrimAll(List<string> stringList)
        {
            List<string> returnList = new List<string>();

            foreach (string s in stringList)
            {
                returnList.Add(s.Trim());
            }

            return returnList;
        }

        /// <summary>
        /// This method tries to parse a CSV (comma-separated-values) list of strings 
        /// into an enumerator of specified type. The CSV list may be a single value 
        /// if the enumeration is not decorated FlagsAttribute. On the other hand, 
        /// if the enum is a flagged enum, the CSV list may contain multiple values separated by commas. 
        /// Note that the function is case insensitive and ignores whitespace.
        /// </summary>
        /// <param name="enumType">Specifies the enumeration type.</param>
        /// <param name="enumCsvList">CSV list string.</param>
        /// <param name="enumerator">After execution, this will either be null (if the function fails) or the parsed Enum value.</param>
        /// <returns>True if the function succeeded, or false if it failed.</returns>
        public static bool TryParseEnum(Type enumType, string enumCsvList, out Enum enumerator)
        {
            if (enumType == null)
            {
                throw new ArgumentNullException("enumType");
            }

            if (!enumType.IsEnum)
            {
                throw new ArgumentOutOfRangeException("enumType", "Input parameter 'enumType' does not represent an enum.");
            }

            if (enumCsvList == null || enumCsvList.Length == 0)
            {
                enumerator = null;
                return false;
            }

            List<string> allNames = new List<string>(Enum.GetNames(enumType));
            List<string> csvListItems = new List<string>(enumCsvList.Split(','));

            csvListItems = TrimAll(csvListItems);

            if (csvListItems.Count > 1 && !IsFlaggedEnum(enumType))
            {
                throw new ArgumentOutOfRangeException("enumCsvList", "Multiple values in 'enumCSVList' requires that enumType has the FlagsAttribute.");
            }

            foreach (string val in csvListItems)
            {
                // Every name is checked first so an unknown name returns false instead of
                // Enum.Parse throwing.
                if (!allNames.Contains(val, StringComparer.OrdinalIgnoreCase))
                {
                    enumerator = null;
                    return false;
                }
            }

            // Convert a CSV tokenized string (e.g., "val1,val2,val3") into a comma-separated string (e.g., "val1, val2, val3").
            enumerator = (Enum)Enum.Parse(enumType, string.Join(", ", csvListItems.ToArray()), true);
            return true;
        }

        /// <summary>
        /// Check if the value is defined in the enum type
        /// </summary>
        /// <param name="enumType">The enum type to check</param>
        /// <param name="value">The value to check if it defined in the enum type</param>
        public static bool IsDefined(Type enumType, string value)
        {
            if (enumType == null)
            {
                throw new ArgumentNullException("enumType");
            }

            if (!enumType.IsEnum)
            {
                throw new ArgumentOutOfRangeException("enumType", "Input parameter 'enumType' does not represent an enum.");
            }

            List<string> allNames = new List<string>(Enum.GetNames(enumType));

            if (allNames.Contains(value, StringComparer.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }
    }
}
