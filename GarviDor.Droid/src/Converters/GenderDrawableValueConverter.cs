/*
 * Picks a small drawable for a child from a gender value and an optional integer type parameter,
 * where a type of zero overrides the gender.
 */
using System.Globalization;
using MvvmCross.Converters;
using Android.Graphics.Drawables;
using Android.Content.Res;

namespace GarviDor.Droid.Converters
{
    /// <summary>
    /// 性別の定義
    /// </summary>
    public class GenderDrawableValueConverter : MvxValueConverter<int, int>
    {
        protected override int Convert(int value, System.Type targetType, object parameter, CultureInfo culture)
        {
            int returnResource;
            // Stays -1 unless the parameter is a boxed int, so a missing or non-int parameter
            // falls through to the gender checks.
            int type = -1;
            if (parameter !=null && parameter is int)
            {
                type = (int)parameter;
            }

            //子どもステータスとした
            if (type == 0)
            {
                returnResource = Resource.Drawable.ico_fetus_xxhdpi;
            }
            //女の子の場合
            else if (value == 1)
            {
                returnResource = Resource.Drawable.ico_infant_girl_xxhdpi;
            }
            //男の子の場合
            else
            {
                returnResource = Resource.Drawable.ico_infant_boy_xxhdpi;
            } 

            return returnResource;
        }
    }
}
