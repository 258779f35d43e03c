/*
 * Messenger message with no payload; only its type and sender reach subscribers.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class SaveScheduleSucceedMessage : MvxMessage
    {
        public SaveScheduleSucceedMessage(object sender) : base(sender)
        {
        }
    }
}
