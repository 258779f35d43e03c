/*
 * Binding converter that negates a boolean in both directions. A two-way binding to the inverse of
 * a flag therefore writes back the original value.
 */
using MvvmCross.Platform.Converters;
using System;

namespace GarviDor.Core
{
    public class NotConverter : MvxValueConverter<bool, bool>
    {
        protected override bool Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !value;
        }
        protected override bool ConvertBack(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !value;
        }
    }
}
