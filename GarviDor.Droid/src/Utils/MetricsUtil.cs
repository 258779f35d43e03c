/*
 * Reads screen size and density from Android display metrics, converts dip values to pixels, and
 * tints drawables. The screen-size methods go through an Activity's WindowManager and so need an
 * Activity, while density and dip conversion work with any Context.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Support.V4.Graphics.Drawable;
using Android.Util;

namespace GarviDor.Droid.Utils
{
    public static class MetricsUtil
    {
        /// <summary>
        /// 画面の縦ピクセル取得
        /// </summary>
        /// <param name="context">context</param>
        /// <returns>画面の縦ピクセル</returns>
        public static int GetScreenHeightInPixel(Context context)
        {
            DisplayMetrics matrix = new DisplayMetrics();
            // The cast throws InvalidCastException when context is not an Activity.
            Activity activity = (Activity)context;
            // GetMetrics reports the area available to the app, which can be smaller than the
            // physical screen when system bars take space.
            activity.WindowManager.DefaultDisplay.GetMetrics(matrix);
            return matrix.HeightPixels;
        }

        /// <summary>
        /// 画面の横ピクセル取得
        /// </summary>
        /// <param name="context">context</param>
        /// <returns>画面の横ピクセル</returns>
        public static int GetScreenWidthInPixel(Context context)
        {
            DisplayMetrics matrix = new DisplayMetrics();
            Activity activity = (Activity)context;
            activity.WindowManager.DefaultDisplay.GetMetrics(matrix);
            return matrix.WidthPixels;
        }

        /// <summary>
        /// ディスプレイの密度を取得する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>密度</returns>
        public static float GetDensity(Context context)
        {
            return context.Resources.DisplayMetrics.Density;
        }

        /// <summary>
        /// 画面の縦ピクセル取得
        /// </summary>
        /// <param name="context">context</param>
        /// <returns>画面の縦ピクセル</returns>
        public static int GetScreenRealHeightInPixel(Context context)
        {
            DisplayMetrics matrix = new DisplayMetrics();
            Activity activity = (Activity)context;
            // Unlike GetScreenHeightInPixel, GetRealMetrics reports the full physical height,
            // system decorations included.
            activity.WindowManager.DefaultDisplay.GetRealMetrics(matrix);
            return matrix.HeightPixels;
        }

        public static Drawable TintDrawable(Drawable drawable, ColorStateList colors)
        {
            // Wrap can return a different object, so callers must use the returned drawable for
            // the tint to show.
            Drawable wrappedDrawable = DrawableCompat.Wrap(drawable);
            DrawableCompat.SetTintList(wrappedDrawable, colors);
            return wrappedDrawable;
        }

        /// <summary>
        /// dipを画素数に変換
        /// </summary>
        /// <param name="dipValue">dip値</param>
        /// <returns>大凡画素値</returns>
        public static int Dip2px(Context context, float dipValue)
        {
            var scale = context.Resources.DisplayMetrics.Density;
            // Adding 0.5 before truncating rounds to the nearest pixel for non-negative values: 3
            // dip at density 1.5 gives 4.5 + 0.5 = 5.0, hence 5.
            return (int)(dipValue * scale + 0.5f);
        }
    }
}
