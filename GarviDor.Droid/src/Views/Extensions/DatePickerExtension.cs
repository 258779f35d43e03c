/*
 * Shows date, date-time and time picker dialogs over an MvxActionBarActivity. Each method builds
 * its view model directly through MvxUtil.LoadViewModel instead of navigation, copies the caller's
 * values into it, attaches it to a new dialog fragment and shows that fragment under the given
 * tag.
 */
using System;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using GarviDor.Core.Delegate;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;

namespace GarviDor.Droid.Views.Extensions
{
    /// <summary>
    /// ActivityにDateTimePickerを表示する拡張メソッド。
    /// </summary>
    public static class DatePickerExtension
    {
        /// <summary>
        /// ActivityにDateTimePickerViewを表示する。
        /// </summary>
        public static void OpenDateTimePicker(this MvxActionBarActivity activity, DateTime baseDate, DateTime maxDate, DateTime minDate, TimeSpan time, string tag)
        {
            // The as-cast yields null if the loaded model is of another type, and the property
            // writes below would then throw.
            var viewModel = MvxUtil.LoadViewModel(
                new MvxViewModelRequest<DateTimePickerViewModel>()) as DateTimePickerViewModel;

            viewModel.Date = baseDate;
            viewModel.Time = time;
            viewModel.MaxDate = maxDate;
            viewModel.MinDate = minDate; 

            var screen = new DateTimePickerView()
            {
                ViewModel = viewModel
            };
            // Not cancelable, so a back press or a tap outside does not dismiss the dialog.
            screen.Cancelable = false;

            // The tag names the fragment in the activity's SupportFragmentManager, so callers can
            // find it again later.
            screen.Show(activity.SupportFragmentManager, tag);
        }

        public static void OpenDatePicker(this MvxActionBarActivity activity, DateTime baseDate, DateTime maxDate, DateTime minDate, string tag, bool useCustomTitle = false)
        {
            var request = new MvxViewModelRequest<DatePickerViewModel>();
            var viewModel = MvxUtil.LoadViewModel(request) as DatePickerViewModel;

            viewModel.Date = baseDate;
            viewModel.MaxDate = maxDate;
            viewModel.MinDate = minDate;

            var screen = new DatePickerView(useCustomTitle);
            screen.ViewModel = viewModel;
            screen.Cancelable = false;

            if (useCustomTitle)
            {
                // Subscribed only when useCustomTitle is true; the handler moves the view model
                // date to DateTime.Today.
                screen.SetPickerToday += () =>
                {
                    viewModel.Date = DateTime.Today;
                };
            }

            screen.Show(activity.SupportFragmentManager, tag);
        }

        public static void OpenTimePicker(this MvxActionBarActivity activity, TimeSpan time, string tag)
        {
            // Reuses the date-time view model but sets only Time, leaving Date, MinDate and
            // MaxDate at whatever values a new model starts with.
            var viewModel = MvxUtil.LoadViewModel(
                new MvxViewModelRequest<DateTimePickerViewModel>()) as DateTimePickerViewModel;

            viewModel.Time = time;

            var screen = new TimePickerView()
            {
                ViewModel = viewModel
            };
            screen.Cancelable = false;

            screen.Show(activity.SupportFragmentManager, tag);
        }
    }
}
