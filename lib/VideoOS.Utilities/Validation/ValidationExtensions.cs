using System;

namespace VideoOS.Utilities.Validation
{
    public static class ValidationExtensions
    {
        /// <summary>
        /// Throws ArgumentNullException (naming parameterName) when value is null; otherwise
        /// returns value, so a check can stand in an assignment.
        /// </summary>
        public static T NullCheck<T>(this T value, string parameterName = null)
        {
            if (value == null)
                throw new ArgumentNullException(parameterName);
            return value;
        }
    }
}
