/*
 * Shows a 24-hour time picker in an alert dialog, kept in step with DateTimePickerViewModel.Time.
 * The picker starts at the view model's time, and each change writes back a new TimeSpan with
 * seconds set to zero. OK runs the view model's SendMessageCommand. EnsureBindingContextIsSet runs
 * before BindingInflate so the inflated layout's bindings have a context to attach to.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using GarviDor.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

namespace GarviDor.Droid.Views
{
    public class TimePickerView : MvxDialogFragment
    {
        public DateTimePickerViewModel TimePickerViewModel { get { return ViewModel as DateTimePickerViewModel; } }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet();

            var view = this.BindingInflate(Resource.Layout.TimePicker, null);
            var timePicker = view.FindViewById<TimePicker>(Resource.Id.ScheduleTimePicker);
            timePicker.SetIs24HourView(Java.Lang.Boolean.True);
            // API 22 and below only offer CurrentHour and CurrentMinute, which take boxed Java
            // integers, hence the cast through Java.Lang.Object; Hour and Minute are used on newer
            // versions.
            if (Build.VERSION.SdkInt <= BuildVersionCodes.LollipopMr1)
            {
                timePicker.CurrentHour = (Java.Lang.Integer)(Java.Lang.Object)TimePickerViewModel.Time.Hours;
                timePicker.CurrentMinute = (Java.Lang.Integer)(Java.Lang.Object)TimePickerViewModel.Time.Minutes;
            }
            else
            {
                timePicker.Hour = TimePickerViewModel.Time.Hours;
                timePicker.Minute = TimePickerViewModel.Time.Minutes;
            }

            timePicker.TimeChanged += (s, e) =>
            {
                // Each change is written back at once, so the view model already holds the last
                // picked time when OK sends the message; for example 7:05 becomes TimeSpan
                // 07:05:00.
                TimePickerViewModel.Time = new TimeSpan(e.HourOfDay, e.Minute, 0);
            };

            var builder = new AlertDialog.Builder(Activity);
            builder.SetView(view)
                   .SetTitle(Resources.GetString(Resource.String.DateTimePickerTitle));

            builder.SetPositiveButton(Resources.GetString(Resource.String.OK), (s, a) =>
            {
                TimePickerViewModel.SendMessageCommand.Execute(null);
            });

            return builder.Create();
        }
    }
}
