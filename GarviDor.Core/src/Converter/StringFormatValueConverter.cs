/*
 * Formats a bound value using a format specifier taken from the binding parameter. A null value
 * passes through as null, and a missing parameter returns the value unchanged.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace GarviDor.Core.Converter
{
    public class StringFormatValueConverter : MvxValueConverter
    {
        public override object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            if(value == null)
            {
                return null;
            }

            if(parameter == null)
            {
                return value;
            }

            // The parameter becomes the format item, so "N0" builds "{0:N0}". The current culture
            // applies, not the culture argument.
            return String.Format("{0:" + parameter.ToString() + "}", value);
        }

    }
}
