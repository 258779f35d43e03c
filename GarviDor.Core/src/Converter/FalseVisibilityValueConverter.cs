/*
 * Converts a bound boolean to visibility in reverse, so true collapses the element and false shows
 * it. The value is cast directly, so it must be a boxed bool.
 */
using System;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.UI;
using System.Globalization;
using MvvmCross.Plugins.Visibility;

namespace GarviDor.Core.Converter
{
    public class FalseVisibilityValueConverter
        : MvxVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            if ((bool)value)
            {
                return MvxVisibility.Collapsed;
            }
            else
            {
                return MvxVisibility.Visible;
            }
        }
    }
}
