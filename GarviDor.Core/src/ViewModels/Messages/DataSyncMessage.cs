/*
 * Messenger message holding only its sender, with no extra data.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class DataSyncMessage : MvxMessage
    {
        public DataSyncMessage(object sender) : base(sender)
        {
        }
    }
}
