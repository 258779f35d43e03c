/*
 * Feeds a RecyclerView with one row per Child, showing the name and an icon, and draws as selected
 * the one row whose ChildId matched in SetChildContent. SetChildContent supplies both the list and
 * the selected index, and must run before the adapter is shown, since ItemCount and binding both
 * read that list. OnCreateViewHolder inflates each row and wires its tap to OnClick, which
 * forwards the tapped position to the ItemClick callback. OnBindViewHolder chooses icon and
 * background from ChildType, Icon, Gender, ImgColor and two settings flags. In color mode,
 * selected rows get a rounded colored background built by SetSelectedListItemChildNameBackground.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using GarviDor.Core.Enums;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Utils;
using GarviDor.Droid.Utils;

namespace GarviDor.Droid.Views
{
    public class ChildListViewAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Keeps the row's name text, icon and root view, so each bind reuses these lookups instead
        /// of searching the layout again.
        /// </summary>
        class ChildListViewHolder : RecyclerView.ViewHolder
        {
            public TextView TextView { get; set; }

            public ImageView ImageView { get; set; }

            public View Cell { get; set; }

            public ChildListViewHolder(View v, Action<int> listener) : base(v)
            {
                TextView = v.FindViewById<TextView>(Resource.Id.Name);
                ImageView = v.FindViewById<ImageView>(Resource.Id.Icon);
                Cell = v;

                // The position is read when the tap happens, not captured here, because one holder
                // is rebound to many rows over its life; the listener is the adapter's OnClick.
                Cell.Click += (sender, e) => listener(base.AdapterPosition);
            }
        }

        private Android.Content.Context _context;

        /// <summary>
        /// Held as given by the caller, not copied; list indexes are row positions one to one.
        /// </summary>
        private List<Child> _childList;

        /// <summary>
        /// Is -1 when no child matched the id passed to SetChildContent, and then no row is drawn
        /// as selected.
        /// </summary>
        private int _selectedIndex;

        public ChildListViewAdapter(Android.Content.Context context)
        {
            _context = context;
        }

        public override int ItemCount
        {
            get { return _childList.Count; }
        }

        /// <summary>
        /// Both branches set Activated, the background and the icon on every path, which matters
        /// because a recycled holder still carries the previous row's state.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var h = holder as ChildListViewHolder;
            h.TextView.Text = _childList[position].Name;

            int cellIconId = 0;
            // Selected rows use the "_on" icon variants plus a filled background; other rows use
            // the plain variants on a selector background.
            if (_selectedIndex == position)
            {
                h.Cell.Activated = true;

                // A ChildType of 0 takes the fetus icon; every other value goes down the child
                // path.
                switch (_childList[position].ChildType)
                {
                    case 0:
                        cellIconId = Resource.Drawable.ico_fetus_s_on_xxhdpi;

                        if (SettingsManager.Settings.BabyIconAndColorChooseEnabled)
                        {
                            // An ImgColor of 0 or less falls back to 0 here (the child path falls
                            // back to 1); the enum's description gets a '#' prefix and is parsed,
                            // so it must be hex digits, e.g. "FF8800" becomes "#FF8800".
                            int? colorInt = _childList[position].ImgColor > 0 ? _childList[position].ImgColor : 0;
                            var enabledColor = Color.ParseColor("#" + EnumUtil<FetusIconColorType>.DisplayDescription((FetusIconColorType)colorInt.Value));
                            var backgroundDrawable = SetSelectedListItemChildNameBackground(enabledColor);
                            h.Cell.SetBackgroundDrawable(backgroundDrawable);
                        }
                        else
                        {
                            // With color choice off, a fixed drawable resource replaces the built
                            // background.
                            int cellBackgroundId = Resource.Drawable.HomeViewChildListItemFetusSelectedBackground;
                            h.Cell.SetBackgroundResource(cellBackgroundId);

                        }
                        break;
                    default:
                        if (SettingsManager.Settings.ChildIconAndColorChooseEnabled)
                        {
                            // Icon values 2 to 5 pick icons 02 to 05; 1, 0 or any other value
                            // falls back to icon 01.
                            switch (_childList[position].Icon)
                            {
                                case 2:
                                    cellIconId = Resource.Drawable.ico_02_s_on_xxhdpi;
                                    break;
                                case 3:
                                    cellIconId = Resource.Drawable.ico_03_s_on_xxhdpi;
                                    break;
                                case 4:
                                    cellIconId = Resource.Drawable.ico_04_s_on_xxhdpi;
                                    break;
                                case 5:
                                    cellIconId = Resource.Drawable.ico_05_s_on_xxhdpi;
                                    break;
                                default:
                                    cellIconId = Resource.Drawable.ico_01_s_on_xxhdpi;
                                    break;
                            }
                            // For example an ImgColor of -3 or 0 becomes 1, while 4 stays 4.
                            int? colorInt = _childList[position].ImgColor > 0 ? _childList[position].ImgColor : 1;
                            Color enabledColor;
                            // Which enum turns the color value into hex depends on the baby color
                            // flag, even on this child path.
                            if (SettingsManager.Settings.BabyIconAndColorChooseEnabled)
                            {
                                enabledColor = Color.ParseColor("#" + EnumUtil<FetusIconColorType>.DisplayDescription((FetusIconColorType)colorInt.Value));
                            }
                            else
                            {

                                enabledColor = Color.ParseColor("#" + EnumUtil<ChildIconColorType>.DisplayDescription((ChildIconColorType)colorInt.Value));
                            }
                            var backgroundDrawable = SetSelectedListItemChildNameBackground(enabledColor);
                            h.Cell.SetBackgroundDrawable(backgroundDrawable);
                        }
                        else
                        {
                            // Gender 0 gives the boy icon, 1 the girl icon, and any other value
                            // the not-set icon.
                            switch (_childList[position].Gender)
                            {
                                case 0:
                                    cellIconId = Resource.Drawable.ico_boy_s_on_xxhdpi;
                                    break;
                                case 1:
                                    cellIconId = Resource.Drawable.ico_girl_s_on_xxhdpi;
                                    break;
                                default:
                                    cellIconId = Resource.Drawable.ico_nosetting_s_on_xxhdpi;
                                    break;
                            }
                            int cellBackgroundId = Resource.Drawable.HomeViewChildListItemChildSelectedBackground;
                            h.Cell.SetBackgroundResource(cellBackgroundId);
                        }

                        break;
                }

                h.ImageView.SetImageResource(cellIconId);
            }
            else
            {
                h.Cell.Activated = false;
                // The selector drawable supplies the pressed look for unselected rows.
                h.Cell.SetBackgroundResource(Resource.Drawable.HomeViewChildListItemSelector);

                switch (_childList[position].ChildType)
                {
                    case 0:
                        cellIconId = Resource.Drawable.ico_fetus_s_xxhdpi;
                        break;
                    default:
                        if (SettingsManager.Settings.ChildIconAndColorChooseEnabled)
                        {
                            switch (_childList[position].Icon)
                            {
                                case 2:
                                    cellIconId = Resource.Drawable.ico_02_s_xxhdpi;
                                    break;
                                case 3:
                                    cellIconId = Resource.Drawable.ico_03_s_xxhdpi;
                                    break;
                                case 4:
                                    cellIconId = Resource.Drawable.ico_04_s_xxhdpi;
                                    break;
                                case 5:
                                    cellIconId = Resource.Drawable.ico_05_s_xxhdpi;
                                    break;
                                default:
                                    cellIconId = Resource.Drawable.ico_01_s_xxhdpi;
                                    break;
                            }
                        }
                        else
                        {

                            switch (_childList[position].Gender)
                            {
                                case 0:
                                    cellIconId = Resource.Drawable.ico_boy_s_xxhdpi;
                                    break;
                                case 1:
                                    cellIconId = Resource.Drawable.ico_girl_s_xxhdpi;
                                    break;
                                default:
                                    cellIconId = Resource.Drawable.ico_nosetting_s_xxhdpi;
                                    break;
                            }

                        }
                        break;
                }

                h.ImageView.SetImageResource(cellIconId);
            }
        }

        /// <summary>
        /// Builds a filled shape in one color with a 50dp corner radius, so rows up to 100dp tall
        /// get fully round ends; the 1dp stroke is the same color, so it blends into the fill.
        /// </summary>
        private Android.Graphics.Drawables.StateListDrawable SetSelectedListItemChildNameBackground(Android.Graphics.Color enabledColor)
        {
            var enabledDrawable = new GradientDrawable();
            enabledDrawable.SetColor(enabledColor);
            enabledDrawable.SetCornerRadius(MetricsUtil.Dip2px(_context, 50f));
            enabledDrawable.SetStroke(MetricsUtil.Dip2px(_context, 1f), enabledColor);

            var background = new StateListDrawable();
            // Pressed and enabled both map to the same drawable, so an enabled row keeps its color
            // whether or not it is pressed.
            background.AddState(new int[] { Android.Resource.Attribute.StatePressed }, enabledDrawable);
            background.AddState(new int[] { Android.Resource.Attribute.StateEnabled }, enabledDrawable);

            return background;
        }

        /// <summary>
        /// Replaces the list and recomputes the selection; callers still have to tell the adapter
        /// that its data changed.
        /// </summary>
        public void SetChildContent(List<Child> childList, string childId)
        {
            _childList = childList;
            // FindIndex returns -1 when no ChildId equals childId; string Equals compares
            // ordinally, so case must match.
            _selectedIndex = _childList.FindIndex(child => child.ChildId.Equals(childId));
        }

        /// <summary>
        /// Gets the adapter as sender and the tapped row's adapter position.
        /// </summary>
        public Action<object, int> ItemClick { get; internal set; }

        void OnClick(int position)
        {
            // Does nothing when no handler is set.
            ItemClick?.Invoke(this, position);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because RecyclerView adds row views itself; passing parent
            // still lets the layout's params apply.
            return new ChildListViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.Item_ChildList, parent, false), OnClick);
        }
    }
}
