/*
 * Decides whether a touch falls outside an EditText: the result is true only when the view is an
 * EditText and the event point lies outside the view's rectangle in window coordinates.
 */
using Android.Views;
using Android.Widget;

namespace GarviDor.Droid {
    public class CommonFunction {
        public static bool IsShouldHideInput(View v, MotionEvent ev) {
            if (v != null && v is EditText) {
                int[] location = new int[2];
                v.GetLocationInWindow(location);
                int left = location[0];
                int top = location[1];
                int bottom = top + v.Height;
                int right = left + v.Width;
                // The bounds are strict, so a point exactly on an edge counts as outside. For
                // example, with left 10 and width 100, an x of 10 or 110 returns true.
                if (ev.GetX() > left && ev.GetX() < right && ev.GetY() > top && ev.GetY() < bottom) {
                    return false;
                }
                return true;
            }
            return false;
        }
    }
}
