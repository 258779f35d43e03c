/*
 * Adapts a list of Home's record items to a grid. GetView builds each cell from the item at its
 * position, setting an icon looked up from the item's file path and the item's title as text.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using GarviDor.Core.ViewModels;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// Home's record grid: one cell per RecordItemContent, its icon and title, in the list's order.
    /// </summary>
    public class GridViewAdapter : MvxAdapter
    {
        Context _context;

        public GridViewAdapter(Context context, IMvxAndroidBindingContext bindingContext, List<HomeViewModel.RecordItemContent> list) : base(context, bindingContext)
        {
            _context = context;
            SetRecordContentsList(list);
        }

        public void SetRecordContentsList(List<HomeViewModel.RecordItemContent> list)
        {
            // The constructor also sets its list through here, so both paths feed the same
            // ItemsSource.
            ItemsSource = list;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = (HomeViewModel.RecordItemContent)GetRawItem(position);
            // The cell is inflated with attachToRoot false, so the grid, not the adapter, adds it
            // to its parent.
            View view = LayoutInflater.From(_context).Inflate(Resource.Layout.Item_RecordView, parent, false);
            view.FindViewById<ImageView>(Resource.Id.RecordContentIcon).SetImageResource(FileUtil.GetDrawResourceID(_context, item.RecordItemFilePath));
            view.FindViewById<TextView>(Resource.Id.RecordContentTitle).Text = item.RecordItemTitle;
            return view;
        }
    }
}
