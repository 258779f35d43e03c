using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using GarviDor.Core.Enums;
using GarviDor.Core.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// Flattens the notice groups into one list of NotificationContent: a NotificationTitle row
    /// carrying the group's Key, then the group's notices with their date and message.
    /// </summary>
    public class NoticeAdapter : MvxAdapter
    {
        Context _context;

        public NoticeAdapter(Context context, IMvxAndroidBindingContext bindingContext, List<NotificationGroup> list) : base(context, bindingContext)
        {
            _context = context;
            SetSourceList(list);
        }

        public void SetSourceList(List<NotificationGroup> list)
        {
            var rows = new List<NotificationContent>();
            foreach (NotificationGroup group in list ?? new List<NotificationGroup>())
            {
                rows.Add(new NotificationContent { NotificationType = (int)NotificationTypeEnum.NotificationTitle, Message = group.Key, HaveRead = true });
                rows.AddRange(group);
            }
            ItemsSource = rows;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var content = (NotificationContent)GetRawItem(position);
            View view = LayoutInflater.From(_context).Inflate(Resource.Layout.Item_NoticeRow, parent, false);
            view.FindViewById<TextView>(Resource.Id.NoticeViewItemDateTxt).Text = content.DisplayDate;
            view.FindViewById<TextView>(Resource.Id.NoticeViewItemMessage).Text = content.Message;
            // A read notice is greyed out (the disabled text colour); group titles stay as they are.
            view.FindViewById<TextView>(Resource.Id.NoticeViewItemMessage).Enabled = !content.HaveRead || content.NotificationType == (int)NotificationTypeEnum.NotificationTitle;
            return view;
        }
    }
}
