using System.Windows.Input;
using GarviDor.Core.ViewModels.Messages;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels
{
    /// <summary>
    /// The date-only picker: DateTimePickerViewModel's date and bounds, sending the date with the
    /// Tag that tells the receiver which field it is for.
    /// </summary>
    public class DatePickerViewModel : DateTimePickerViewModel
    {
        readonly IMvxMessenger _messenger;

        public DatePickerViewModel(IMvxMessenger messenger) : base(messenger)
        {
            _messenger = messenger;
        }

        public string Tag { get; set; }

        public new ICommand SendMessageCommand => new MvxCommand(() => _messenger.Publish(new EndEditingDateMessage(this, Tag, Date)));
    }
}
