/*
 * Holds a date, a time of day and a pair of date bounds that a picker view binds to, and raises a
 * change notification on every property set. When the send command runs, it merges the chosen time
 * into the date's day and publishes the result through the messenger as an end-of-editing message.
 * The bounds are only stored and notified here.
 */
using System;
using System.Windows.Input;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels.Messages;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels
{
    /// <summary>
    /// Carries an upper and a lower date bound together.
    /// </summary>
    public class LimitDateSet
    {
        public DateTime MaximumDate { get; set; }
        public DateTime MinimumDate { get; set; }
    }

    public class DateTimePickerViewModel : MvxViewModel
    {
        /// <summary>
        /// The injected messenger is kept for the whole life of the view model and is used only by
        /// the send command.
        /// </summary>
        IMvxMessenger _messenger;

        private TimeSpan _time;
        private DateTime _date;
        private DateTime _maxDate;
        private DateTime _minDate;
        private MvxCommand _sendMessageCommand;

        public DateTimePickerViewModel(IMvxMessenger messanger)
        {
            _messenger = messanger;
        }

        /// <summary>
        /// These setters assign and notify without comparing values, so every set raises
        /// PropertyChanged even when the value has not changed.
        /// </summary>
        public TimeSpan Time
        {
            get { return _time; }
            set
            {
                _time = value;
                RaisePropertyChanged(() => Time);
            }
        }
        public DateTime Date
        {
            get { return _date; }
            set
            {
                _date = value;
                RaisePropertyChanged(() => Date);
            }
        }
        public DateTime MaxDate
        {
            get { return _maxDate; }
            set
            {
                _maxDate = value;
                RaisePropertyChanged(() => MaxDate);
            }
        }
        public DateTime MinDate
        {
            get { return _minDate; }
            set
            {
                _minDate = value;
                RaisePropertyChanged(() => MinDate);
            }
        }

        public ICommand SendMessageCommand
        {
            get
            {
                // The command is created on the first read and reused afterwards, so bindings that
                // read the property more than once get the same instance.
                _sendMessageCommand = _sendMessageCommand ?? new MvxCommand(() =>
                {
                    // Rebuilds _date as its own calendar day plus the chosen Time. For example, a
                    // Date at 14:30 with a Time of 09:15 becomes that same day at 09:15. This runs
                    // when the command executes, so the published value has the Time chosen last.
                    this._date = this._date - this._date.TimeOfDay + _time;
                    // Subscribers receive this view model as the sender and the recombined date.
                    _messenger.Publish(new EndEditingDateTimeMessange(this, _date));
                });
                return _sendMessageCommand;
            }
        }
    }
}
