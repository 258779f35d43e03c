/*
 * Messenger message carrying a share URL. A null url leaves BookShareUrl at its default null, so
 * subscribers should check it.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class BookShareMessage : MvxMessage
    {
        public string BookShareUrl { get; set; }
        public BookShareMessage(object sender, string url) : base(sender)
        {
            if (url != null)
            {
                BookShareUrl = url;
            }
        }
    }
}
