/*
 * A dialog fragment that shows the bound DatePicker layout in an AlertDialog. The fragment's Tag
 * is copied to the view model, which tells it which picker sent the message. OK runs
 * SendMessageCommand. Schedule and completion pickers also get Cancel, which first changes the Tag
 * to CancelPickerTag and then runs the same command. With a custom title, a button runs the
 * SetPickerToday action the caller supplies.
 */
using System;
using System.Linq.Expressions;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using GarviDor.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;

namespace GarviDor.Droid.Views
{
    public class DatePickerView : MvxDialogFragment
    {
        public const string SchedulePickerTag = "SchedulePickerTag";
        public static string CompletionPickerTag = "CompletionPickerTag";
        public static string CancelPickerTag = "CancelPickerTag";
        public bool UseCustomTitle;
        public Action SetPickerToday { get; set; }

        public DatePickerView(bool useCustomTitle = false)
        {
            this.UseCustomTitle = useCustomTitle;
        }

        public DatePickerViewModel DatePickerViewModel => ViewModel as DatePickerViewModel;

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // The binding context must exist before BindingInflate can bind the layout to the view
            // model.
            this.EnsureBindingContextIsSet();
            var view = this.BindingInflate(Resource.Layout.DatePicker, null);
            // Set before any button can fire, so OK sends with the fragment's own tag.
            DatePickerViewModel.Tag = this.Tag;

            var builder = new AlertDialog.Builder(Activity);
            builder.SetView(view);
            if (!this.UseCustomTitle)
            {
                builder.SetTitle(Resources.GetString(Resource.String.DatePickerTitle));
            }
            else
            {
                var title = this.BindingInflate(Resource.Layout.DatePickerTitle, null);
                builder.SetCustomTitle(title);
                // SetPickerToday may be null; the click then does nothing.
                var btnSetPickerToday = title.FindViewById<Button>(Resource.Id.btnSetPickerToday);
                btnSetPickerToday.Click += (object sender, EventArgs e) =>
                {
                    SetPickerToday?.Invoke();
                };

            }
            builder.SetPositiveButton(Resources.GetString(Resource.String.OK), (s, e) =>
            {
                DatePickerViewModel.SendMessageCommand.Execute(null);
            });
            // Other tags get only OK, so closing them another way sends no message.
            if (this.Tag.Equals(SchedulePickerTag) || this.Tag.Equals(CompletionPickerTag))
            {
                builder.SetNegativeButton(Resources.GetString(Resource.String.Cancel), (s, a) =>
                {
                    DatePickerViewModel.Tag = CancelPickerTag;
                    DatePickerViewModel.SendMessageCommand.Execute(null);
                });
            }

            return builder.Create();
        }
    }
}
