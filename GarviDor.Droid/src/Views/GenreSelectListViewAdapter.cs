/*
 * Supplies a list of GenreInfo entries to an MvvmCross list adapter and builds each row by hand,
 * showing the genre name with its selected-check image hidden.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using GarviDor.Core.Models.Entity;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace GarviDor.Droid.Views
{
    public class GenreSelectListViewAdapter : MvxAdapter
    {
        private readonly Context _context;
        private readonly List<GenreInfo> _list;

        /// <summary>
        /// The same list instance is kept in _list and set as the items source, so the positions
        /// passed to GetView index straight into it.
        /// </summary>
        public GenreSelectListViewAdapter(Context context, IMvxAndroidBindingContext bindingContext, List<GenreInfo> list) : base(context, bindingContext)
        {
            _context = context;
            _list = list;
            base.SetItemsSource(_list);
        }

        /// <summary>
        /// Inflates a new row from Item_GenreSelectView on each call and leaves convertView unused,
        /// so every returned row starts with the checkbox image hidden.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var itemView = ((LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.Item_GenreSelectView, parent, false);
            itemView.FindViewById<TextView>(Resource.Id.text_genre_title).Text = _list[position].GenreName;
            // 初めは非表示
            itemView.FindViewById<ImageView>(Resource.Id.image_checkbox_selected).Visibility = ViewStates.Gone;

            return itemView;
        }

        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            return base.GetBindableView(convertView, dataContext, parent, templateId);
        }
    }
}
