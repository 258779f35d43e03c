/*
 * Converts a bound boolean to visibility directly, so true shows the element and false collapses
 * it. The value is cast straight to bool, so it must be a boxed bool.
 */
using System;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.UI;
using System.Globalization;
using MvvmCross.Plugins.Visibility;

namespace GarviDor.Core.Converter
{
    public class TrueVisibilityValueConverter
        : MvxVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            if ((bool)value)
            {
                return MvxVisibility.Visible;
            }
            else
            {
                return MvxVisibility.Collapsed;
            }
        }
    }
}
