/*
 * Two messenger messages that carry an edited date. One holds only the DateTime; the other adds a
 * string tag, so subscribers sharing that message type can tell senders apart by the tag.
 */
using System;
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class EndEditingDateTimeMessange : MvxMessage
    {
        public EndEditingDateTimeMessange(object sender, DateTime date) : base(sender)
        {
            Date = date;
        }

        public DateTime Date { get; set; }
    }

    public class EndEditingDateMessage : MvxMessage
    {
        public string Tag { get; set; }
        public DateTime Date { get; set; }
        
        public EndEditingDateMessage(object sender, string tag, DateTime date) : base(sender)
        {
            Tag = tag;
            Date = date;
        }
    }
}
