using System;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace GarviDor.Core.Enums
{
    /// <summary>
    /// Reads the [Display] attribute of an enum member. A member without the attribute, or
    /// without the asked field, gives null.
    /// </summary>
    public static class EnumUtil<T> where T : struct
    {
        public static string DisplayName(T value) => Display(value)?.Name;

        public static string DisplayDescription(T value) => Display(value)?.Description;

        public static string DisplayGroupName(T value) => Display(value)?.GroupName;

        public static string DisplayPrompt(T value) => Display(value)?.Prompt;

        public static string DisplayShortName(T value) => Display(value)?.ShortName;

        private static DisplayAttribute Display(T value)
        {
            var name = Enum.GetName(typeof(T), value);
            return name == null ? null : typeof(T).GetField(name).GetCustomAttribute<DisplayAttribute>();
        }
    }
}
