/*
 * A dialog fragment that shows a bound date-and-time layout with a 24-hour time picker; only OK
 * runs the view model's SendMessageCommand, so dismissing sends nothing.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using GarviDor.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;

namespace GarviDor.Droid.Views
{
    public class DateTimePickerView : MvxDialogFragment
    {
        public DateTimePickerViewModel DateTimePickerViewModel => ViewModel as DateTimePickerViewModel;

        public override Dialog OnCreateDialog(Bundle savedState)
        {
            this.EnsureBindingContextIsSet();

            var view = this.BindingInflate(Resource.Layout.DateTimePicker, null);

            var scheduleTimePicker = view.FindViewById(Resource.Id.ScheduleTimePicker) as TimePicker;
            // Forces 24-hour display whatever the device's clock setting.
            scheduleTimePicker.SetIs24HourView(Java.Lang.Boolean.True);

            var builder = new AlertDialog.Builder(Activity);
            builder.SetView(view).SetTitle(Resources.GetString(Resource.String.DateTimePickerTitle));
            builder.SetPositiveButton(Resources.GetString(Resource.String.OK), (s, a) =>
            {
                DateTimePickerViewModel.SendMessageCommand.Execute(null);
            });

            return builder.Create();
        }
    }
}
