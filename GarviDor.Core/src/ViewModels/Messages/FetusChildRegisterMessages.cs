/*
 * Messenger message without payload; only the sender travels with it.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class FetusChildRegisterMessages : MvxMessage
    {
        public FetusChildRegisterMessages(object sender) : base(sender)
        {
        }
    }
}
