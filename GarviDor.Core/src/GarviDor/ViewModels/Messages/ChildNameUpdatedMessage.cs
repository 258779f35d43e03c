/*
 * Messenger message that carries a child's name from its sender. The name defaults to an empty
 * string.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.ViewModels.Messages
{
    public class ChildNameUpdatedMessage : MvxMessage
    {
        public string ChildName { get; set; }

        public ChildNameUpdatedMessage(object sender, string childName = "") : base(sender)
        {
            ChildName = childName;
        }
    }
}
