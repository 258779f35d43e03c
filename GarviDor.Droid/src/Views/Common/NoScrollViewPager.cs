/*
 * Extends ViewPager with a switch that blocks swipe paging and, in step with it, enables or
 * disables the previous and next date buttons in the hosting activity's custom action bar. Touch
 * handling reads the switch on every event, so a change takes effect at once.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Support.V4.View;
using Android.Support.V7.App;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels;
using MvvmCross.Platforms.Android;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using Android.Views.InputMethods;
using GarviDor.Core.ViewModels.Common;
using Android.Runtime;
using MvvmCross;
using ZXing.Mobile;
using ZXing.Net.Mobile.Android;
using Android.Content.PM;
using static ZXing.Mobile.MobileBarcodeScanningOptions;
using Android.Graphics;
using Java.Util;
using GarviDor.Core.Enums;
using MvvmCross.Plugin.Messenger;

namespace GarviDor.Droid.Views.Common
{
    /// <summary>
    /// viewpagerをスワイプで移動できない様にする
    /// </summary>
    public class NoScrollViewPager : ViewPager
    {
        /// <summary>
        /// Kept to reach the action bar; the context must be an AppCompatActivity whose
        /// SupportActionBar has a custom view holding both date buttons, or the cast or lookup
        /// fails.
        /// </summary>
        private Context _context;

        public NoScrollViewPager(Context context) : base(context)
        {
            _context = context;
        }

        public NoScrollViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _context = context;
        }

        /// <summary>
        /// スワイプ操作可能かどうか
        /// </summary>
        private bool _isCanScroll = true;

        /// <summary>
        /// Each assignment pushes the new value to the date buttons, so swiping and button taps are
        /// locked or unlocked together; the initial true is never pushed, so the buttons keep their
        /// layout state until the first assignment.
        /// </summary>
        public bool IsCanScroll
        {
            get => _isCanScroll;
            set
            { 
                _isCanScroll = value;
                EnablePrevNextButton(IsCanScroll);
            }
        }
        
        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            // While disabled, base is never called and false is returned, so the pager neither
            // takes touches from its children nor pages on a drag.
            return IsCanScroll && base.OnInterceptTouchEvent(ev);
        }

        public override bool OnTouchEvent(MotionEvent ev)
        {
            return IsCanScroll && base.OnTouchEvent(ev);
        }

        private void EnablePrevNextButton(bool enabled)
        {
            var customView = ((AppCompatActivity)_context).SupportActionBar.CustomView;
            var prevBtn = customView.FindViewById<ImageView>(Resource.Id.actionBarPrevDateBtn);
            var nextBtn = customView.FindViewById<ImageView>(Resource.Id.actionBarNextDateBtn);
            prevBtn.Enabled = enabled;
            nextBtn.Enabled = enabled;
        }
    }
}
