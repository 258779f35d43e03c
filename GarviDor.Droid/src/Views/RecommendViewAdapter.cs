/*
 * Feeds a list of ready-made views to a ViewPager. Each position's page is that list's view: it is
 * added to the container when the page is instantiated and removed when the page is destroyed. A
 * tap on a page raises ItemClick with its index.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V4.View;
using Android.Views;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// Pages of Home's recommendation pager: the views given, in order; tapping a page raises
    /// ItemClick with its position.
    /// </summary>
    public class RecommendViewAdapter : PagerAdapter
    {
        List<View> _viewList;

        public event EventHandler<int> ItemClick;

        public RecommendViewAdapter(Context context, List<View> viewList)
        {
            _viewList = viewList;
            for (int i = 0; i < viewList.Count; i++)
            {
                // The index is copied on each pass so that every handler raises its own index. For
                // example, a tap on the third view reports 2.
                int position = i;
                viewList[i].Click += (sender, e) => ItemClick?.Invoke(this, position);
            }
        }

        public override int Count => _viewList.Count;

        /// <summary>
        /// The page object is the view itself, so the pager matches pages to views by identity.
        /// </summary>
        public override bool IsViewFromObject(View view, Java.Lang.Object objectValue) => view == objectValue;

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            container.AddView(_viewList[position]);
            return _viewList[position];
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            container.RemoveView((View)objectValue);
        }
    }
}
