/*
 * Messenger message carrying one bool, CanScroll, taken from the constructor argument.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class MemoUpdatingMessage : MvxMessage
    {
        public bool CanScroll { get; set; }
        public MemoUpdatingMessage(object sender, bool canScroll) : base(sender)
        {
            CanScroll = canScroll;
        }
    }
}
