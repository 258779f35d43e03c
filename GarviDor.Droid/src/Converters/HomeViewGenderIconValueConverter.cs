/*
 * Chooses the large home-screen icon for a child: child type zero gets the fetus icon, and
 * otherwise the icon-and-color setting decides between a numbered icon and a gender icon. The
 * setting is read from SettingsManager on every conversion, so each call follows its current
 * value. A null child throws as soon as ChildType is read.
 */
using System.Globalization;
using MvvmCross.Converters;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Utils;

namespace GarviDor.Droid.Converters
{
    public class HomeViewGenderIconValueConverter : MvxValueConverter<Child, int>
    {
        protected override int Convert(Child currentChild, System.Type targetType, object parameter, CultureInfo culture)
        {
            int returnResource;

            // 子どもステータスの場合
            int type = currentChild.ChildType;
            if (type.Equals(0))
            {
                returnResource = Resource.Drawable.ico_fetus_l_xxhdpi;
            }
            // 子どもステータスでない場合
            else
            {
                // 子どもアイコン機能有効の場合
                if (SettingsManager.Settings.ChildIconAndColorChooseEnabled)
                {
                    // アイコンが設定されている場合
                    if (currentChild.Icon != null)
                    {
                        int icon = (int)currentChild.Icon;
                        // Numbers 2 to 5 each map to their own blue icon; 1, 0, negatives and
                        // anything above 5 fall to icon 01, so Icon 7 gives ico_01_l_blue.
                        switch (icon)
                        {
                            case 2:
                                returnResource = Resource.Drawable.ico_02_l_blue_xxhdpi;
                                break;
                            case 3:
                                returnResource = Resource.Drawable.ico_03_l_blue_xxhdpi;
                                break;
                            case 4:
                                returnResource = Resource.Drawable.ico_04_l_blue_xxhdpi;
                                break;
                            case 5:
                                returnResource = Resource.Drawable.ico_05_l_blue_xxhdpi;
                                break;
                            default:
                                returnResource = Resource.Drawable.ico_01_l_blue_xxhdpi;
                                break;
                        }
                    }
                    else // アイコンが設定されていない場合
                    {
                        // A child with no icon set shows the same icon as number 1.
                        returnResource = Resource.Drawable.ico_01_l_blue_xxhdpi;
                    }
                }
                else
                {
                    // Gender 0 and 1 get the boy and girl icons; any other value, such as -1,
                    // shows the not-set icon.
                    switch (currentChild.Gender)
                    {
                        // 男の子
                        case 0:
                            returnResource = Resource.Drawable.ico_boy_l_xxhdpi;
                            break;

                        // 女の子
                        case 1:
                            returnResource = Resource.Drawable.ico_girl_l_xxhdpi;
                            break;

                        default:
                            // 未設定
                            returnResource = Resource.Drawable.ico_nosetting_l_xxhdpi;
                            break;
                    }
                }
            }

            return returnResource;
        }
    }
}
