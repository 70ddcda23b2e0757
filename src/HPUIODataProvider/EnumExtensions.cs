using System;
using System.ComponentModel;
using System.Reflection;

namespace HPUIODataProvider
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Gets the description of an enum member, or its name when it has none
        /// </summary>
        /// <param name="value">Enum member</param>
        /// <returns>Description or name of the member</returns>
        public static string GetDescription(this Enum value)
        {
            // For an unnamed value such as a cast of 5, ToString gives "5", no field is found and
            // "5" is returned.
            FieldInfo field = value.GetType().GetField(value.ToString());
            DescriptionAttribute attribute = field?.GetCustomAttribute<DescriptionAttribute>();
            return attribute?.Description ?? value.ToString();
        }
    }
}
