/*
 * A spinner that adds two custom drawable states, expanded and empty, so its background can style
 * an open list and one with no items. A click sets Expanded. Regaining window focus clears it.
 * Each Invalidate while closed sets Empty from the adapter. Both setters refresh the drawable
 * state only when the value actually changes.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using MvvmCross.Platforms.Android.Binding.Views;

namespace GarviDor.Droid.Views
{
    public class CustomSpinner : MvxSpinner
    {
        bool _expanded = false;
        bool _empty = false;

        protected CustomSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        public CustomSpinner(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs, adapter)
        {

        }

        public CustomSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                if (_expanded == value)
                    return;

                _expanded = value;
                RefreshDrawableState();
            }
        }

        public bool Empty
        {
            get { return _empty; }
            set
            {
                if (_empty == value)
                    return;

                _empty = value;
                RefreshDrawableState();
            }
        }

        /// <summary>
        /// Extra states are merged on top of the base ones. With both flags set, the array is
        /// [state_expanded, state_empty]; with only Empty it is [state_empty]. The base array is
        /// made states.Length longer so the merge fits.
        /// </summary>
        protected override int[] OnCreateDrawableState(int extraSpace)
        {
            if (_expanded || _empty)
            {
                int extradrawbales = (_expanded && _empty ? 2 : 1);
                int[] states = new int[extradrawbales];

                if (_expanded)
                    states[0] = Resource.Attribute.state_expanded;

                if (_empty)
                {
                    states[_expanded ? 1 : 0] = Resource.Attribute.state_empty;
                }

                {
                    var drawableState = base.OnCreateDrawableState(extraSpace + states.Length);
                    View.MergeDrawableStates(drawableState, states);
                    return drawableState;
                }
            }

            return base.OnCreateDrawableState(extraSpace);
        }

        public override bool PerformClick()
        {
            // Expanded is set before the base click opens the list, so the open look is applied
            // first.
            if (!_expanded)
                Expanded = true;

            return base.PerformClick();
        }

        public override void OnWindowFocusChanged(bool hasWindowFocus)
        {
            // The spinner's window getting focus back is taken as the list having closed.
            base.OnWindowFocusChanged(hasWindowFocus);

            if (_expanded & hasWindowFocus)
                Expanded = false;
        }


        public override void Invalidate()
        {
            base.Invalidate();

            // Empty is left alone while the list is open, so the look does not change
            // mid-selection.
            if (!_expanded)
            {
                if (Adapter.IsEmpty)
                    Empty = true;
                else
                    Empty = false;
            }
        }
    }
}
