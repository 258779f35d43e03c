using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platforms.Android.Binding.Views;
using System;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// Dateピッカーの最小値
    /// </summary>
    public class MvxDatePickerMinDateBinding : MvxConvertingTargetBinding
    {
        public MvxDatePickerMinDateBinding(MvxDatePicker target) : base(target)
        {
        }

        /// <summary>
        /// 値を設定
        /// </summary>
        protected override void SetValueImpl(object target, object value)
        {
            var datePicker = target as MvxDatePicker;
            if(value != null)
            {
                // As in the max binding, the parsed local time is converted to UTC before it counts
                // as epoch milliseconds. A null value leaves the min unchanged.
                var diff = DateTime.Parse(value.ToString()).ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0);
                datePicker.MinDate = (long)diff.TotalMilliseconds;
            }
        }
        /// <summary>
        /// 値
        /// </summary>
        public override Type TargetType => typeof(string);
        /// <summary>
        /// バインド方法
        /// </summary>
        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;
    }
}
