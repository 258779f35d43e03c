/*
 * Maps a count to Visible or Collapsed, where the bool binding parameter chooses whether a
 * positive count shows the view or hides it.
 */
using System;
using System.Globalization;
using MvvmCross.Plugin.Visibility;
using MvvmCross.UI;

namespace GarviDor.Droid.Converters
{
    /// <summary>
    /// 件数の状態で表示または非表示
    /// </summary>
    public class CountVisibilityValueConverter : MvxVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            bool returnValue = (bool)parameter;
            // Example: count 3 with parameter true gives Visible; count 0 with parameter false
            // also gives Visible, because the two flags match.
            bool isVisible = (int)value > 0;

            return isVisible == returnValue ? MvxVisibility.Visible : MvxVisibility.Collapsed; 
        }
    }
}
