/*
 * Messenger message carrying nothing but its sender; subscribers react to its type alone.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class AppStartFromURLMessage : MvxMessage
    {
        public AppStartFromURLMessage(object sender) : base(sender)
        {
        }
    }
}
