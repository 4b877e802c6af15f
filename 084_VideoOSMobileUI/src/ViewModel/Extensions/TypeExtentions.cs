using System;
using System.Reflection;

namespace VideoOS.Mobile.UI.ViewModel.Extensions
{
    public static class TypeExtentions
    {
        public static PropertyInfo[] GetAllProperties(this Type type)
        {
            // Only public instance properties; static and non-public ones are excluded.
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
        }

        /// <summary>
        /// Checks whether type is base or derived from specified
        /// </summary>
        /// <param name="type">Source object type</param>
        /// <param name="otherType">Type to compare with</param>
        /// <returns>true if source type is derivative or base of another. Otherwise returns false.</returns>
        public static bool IsFromType(this Type type, Type otherType)
        {
            // Also true when type is an interface implementation of otherType, through
            // IsAssignableFrom.
            return type == otherType
                || type.IsSubclassOf(otherType)
                || otherType.IsAssignableFrom(type);
        }
    }
}
