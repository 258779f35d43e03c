/*
 * Messenger message carrying a URL string; a null url leaves EventUrl at its default null.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class EventMessage : MvxMessage
    {
        public string EventUrl { get; set; }
        public EventMessage(object sender, string url) : base(sender)
        {
            if (url != null)
            {
                EventUrl = url;
            }
        }
    }
}
