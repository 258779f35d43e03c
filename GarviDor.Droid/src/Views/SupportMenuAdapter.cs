/*
 * Flattens grouped menu entries into one list for a ListView, with a null entry standing for each
 * group's header row. AddList builds the flat list. GetView inflates a spacer layout for null
 * entries and a titled row for the others. SetSourceList rebuilds the list from new groups so the
 * owner can then call NotifyDataSetChanged.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using GarviDor.Core.ViewModels;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using System;
using System.Collections.Generic;

namespace GarviDor.Droid.Views
{
    public class SupportMenuAdapter : MvxAdapter
    {
        public Action DeleteDataAction { get; set; }

        Context _context;
        List<SettingMenuContent> _list;
        List<string> _sectionList;
        List<int> _sectionIndexList;

        public SupportMenuAdapter(Context context, IMvxAndroidBindingContext bindingContext, List<SettingListGroup> list) : base(context, bindingContext)
        {
            _context = context;
            _list = new List<SettingMenuContent>();
            _sectionList = new List<string>();
            _sectionIndexList = new List<int>();
            AddList(list);
            ItemsSource = _list;
        }

        void AddList(List<SettingListGroup> list)
        {
            // Example: group A with a1 and a2 and group B with b1 give _list [null, a1, a2, null,
            // b1]; A and B are appended to _sectionList, and positions 0 and 3 to
            // _sectionIndexList.
            int i = 0;
            foreach (SettingListGroup row in list)
            {
                _list.Add(null);
                _sectionList.Add(row.Key);
                _sectionIndexList.Add(i);
                i++;
                foreach (SettingMenuContent menu in row)
                {
                    _list.Add(menu);
                    i++;
                }
            }
            ItemsSource = _list;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = null;

            // convertView is never reused, so a fresh row is inflated on every call.
            LayoutInflater inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
            if (_list[position] == null)
            {
                view = inflater.Inflate(Resource.Layout.Item_SettingMenuViewSection_Space, parent, false);
            }
            else
            {
                view = inflater.Inflate(Resource.Layout.Item_MenuRow, parent, false);
                ((TextView)view.FindViewById(Resource.Id.MenuViewMenuContentTextView)).Text = _list[position].Title;
            }
            return view;
        }

        // 選んだデータの内容を上書き
        public void SetSourceList(List<SettingListGroup> list)
        {
            // The list object itself stays the same, so ItemsSource and any cast of it see the
            // rebuilt contents.
            _list.Clear();
            AddList(list);
        }
    }
}
