/*
 * Maps an integer schedule value to an Android drawable resource id for MvvmCross bindings,
 * picking one small icon for each value from 0 to 3.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace GarviDor.Droid.Converters
{
    public class ScheduleDrawableValueConverter : MvxValueConverter<int, int>
    {
        protected override int Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value outside 0 to 3 leaves this at 0, so the binding gets 0 instead of a
            // resource id; for example, 5 returns 0.
            int drawableId = 0;
            switch (value)
            {
                case 1:
                    drawableId = Resource.Drawable.ico_will_s_xxhdpi;
                    break;
                case 0:
                    drawableId = Resource.Drawable.ico_guide_s_xxhdpi;
                    break;
                case 2:
                    drawableId = Resource.Drawable.ico_event_s_xxhdpi;
                    break;
                case 3:
                    drawableId = Resource.Drawable.ico_health_s_xxhdpi;
                    break;
            }

            return drawableId;
        }
    }
}
