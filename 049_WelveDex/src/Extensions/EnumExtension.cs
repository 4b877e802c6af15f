using System;
using System.ComponentModel;

namespace WelveDex.Extensions
{
    public static class EnumExtension
    {
        /// <summary>The [Description] text of an enum value, or its name when it has none.</summary>
        public static string ToDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attr = field == null ? null : Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
            return attr?.Description ?? value.ToString();
        }
    }
}
