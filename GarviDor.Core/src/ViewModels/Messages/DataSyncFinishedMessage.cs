/*
 * Messenger message without payload; delivery of the type is the whole notification.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class DataSyncFinishedMessage : MvxMessage
    {
        public DataSyncFinishedMessage(object sender) : base(sender)
        {
        }
    }
}
