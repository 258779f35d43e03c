/*
 * A RadioGroup that places its children left to right and wraps them onto new rows when the width
 * runs out, with a 20dp gap between items in a row. density turns that gap into pixels. OnMeasure
 * and OnLayout walk the children the same way. Measuring gives the total height, and layout places
 * each child.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Runtime;
using Android.Util;
using GarviDor.Droid.Utils;

namespace GarviDor.Droid.Views
{
    public class FlowRadioGroup : RadioGroup
    {
        public float density;

        public FlowRadioGroup(Context context) : base(context)
        {
            this.density = MetricsUtil.GetDensity(context);
        }

        public FlowRadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            this.density = MetricsUtil.GetDensity(context);
        }


        /// <summary>
        /// Example: width 300px, density 2 (gap 40px), children 120px wide. The first child gives
        /// xPos 120 with no gap. The second gives 240, plus the gap, so 280, and it fits. The third
        /// gives 400 plus 40, which is over 300, so it wraps to xPos 120 on row 1 and the height is
        /// two rows.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int widthSize = MeasureSpec.GetSize(widthMeasureSpec);

            int count = ChildCount;

            int xPos = 0;
            int measuredHeight = 0;
            int baseHeight = 0;

            for (int i = 0; i < count; i++)
            {
                View child = GetChildAt(i);

                if (child.Visibility != ViewStates.Gone)
                {
                    // A 0,0 spec is unspecified in both directions, so each child reports its
                    // natural size whatever the group's width.
                    child.Measure(0, 0);
                    int childWidth = child.MeasuredWidth;
                    int childHeight = child.MeasuredHeight;

                    xPos += childWidth;
                    if (xPos > childWidth)
                    {
                        xPos += (int)(20 * density);
                    }

                    // Row tops are the row index times the current child's height, so rows line up
                    // only when all children share one height.
                    measuredHeight = baseHeight * childHeight + childHeight;
                    if (xPos > widthSize)
                    {
                        xPos = childWidth;
                        baseHeight++;

                        measuredHeight = baseHeight * childHeight + childHeight;
                    }
                }
            }
            // The rows counted here include the 20dp gaps added in OnLayout, so they wrap the
            // same way once laid out.
            SetMeasuredDimension(widthSize, measuredHeight);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            int count = ChildCount;
            // The group's own width in pixels, which takes the place of the measured width used in
            // OnMeasure.
            int width = r - l;
            int xPos = 0;
            int height = 0;
            int baseHeight = 0;

            for (int i = 0; i < count; i++)
            {
                View child = GetChildAt(i);
                if (child.Visibility != ViewStates.Gone)
                {
                    int childHeight = child.MeasuredHeight;
                    int childWidth = child.MeasuredWidth;

                    xPos += childWidth;
                    height = baseHeight * childHeight + childHeight;

                    // Wraps if the child plus the gap it would get overflows. The gap applies only
                    // when something already sits in the row.
                    if (xPos + (xPos > childWidth ? (int)(20 * density) : 0) > width)
                    {
                        xPos = childWidth;
                        baseHeight++;
                        height = baseHeight * childHeight + childHeight;
                    }

                    if (xPos > childWidth)
                    {
                        xPos += (int)(20 * density);
                    }

                    // xPos is the child's right edge. When the gap was just added, the child sits
                    // after it, giving a left edge of xPos minus childWidth.
                    child.Layout(xPos - childWidth, height - childHeight, xPos, height);
                }
            }
        }
    }
}
