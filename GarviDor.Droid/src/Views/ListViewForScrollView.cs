/*
 * A list view that measures its full height with every row, so the whole list can sit inside a
 * scroll view without a scroll of its own.
 */
using System;
using Android.Util;
using Android.Content;
using MvvmCross.Platforms.Android.Binding.Views;
using Android.Views;
using Android.Runtime;

namespace GarviDor.Droid.Views
{
    public class ListViewForScrollView : MvxListView
    {
        public ListViewForScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ListViewForScrollView(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs, adapter)
        {
        }

        protected ListViewForScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // A MeasureSpec keeps its mode in the top two bits, so the largest size is shifted
            // right by 2 to fit. AtMost with that size lets the list grow to the height of all its
            // rows.
            int newHeightMeasureSpec = MeasureSpec.MakeMeasureSpec(int.MaxValue >> 2, MeasureSpecMode.AtMost);
            base.OnMeasure(widthMeasureSpec, newHeightMeasureSpec);
        }
    }
}
