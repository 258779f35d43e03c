/*
 * Small string extensions over framework calls. As an extension method, IsNullOrEmpty also works
 * on a null receiver. EqualsIgnoreCase compares ordinally, ignoring case, and calls Equals on its
 * source, so the source must be non-null.
 */
using System;

namespace GarviDor.Core.Utils
{
    public static class StringExtensions
    {
        public static string Formats(this string format, params object[] values)
        {
            return string.Format(format, values);
        }

        public static bool EqualsIgnoreCase(this string source, string value) 
        {
            return source.Equals(value, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsNullOrEmpty(this string source)
        {
            return String.IsNullOrEmpty(source);
        }
    }
}
