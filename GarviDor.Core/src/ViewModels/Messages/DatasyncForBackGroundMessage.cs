/*
 * Messenger message without payload; subscribers receive only the sender reference.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class DatasyncForBackGroundMessage : MvxMessage
    {
        public DatasyncForBackGroundMessage(object sender) : base(sender)
        {
        }
    }
}
