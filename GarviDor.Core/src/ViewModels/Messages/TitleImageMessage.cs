/*
 * Messenger message with nothing but its sender.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class TitleImageMessage : MvxMessage
    {
        public TitleImageMessage(object sender) : base(sender)
        {
        }
    }
}
