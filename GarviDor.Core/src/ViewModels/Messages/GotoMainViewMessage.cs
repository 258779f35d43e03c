/*
 * Messenger message with one flag, ShowfirstTab, which stays false unless the sender passes true.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class GotoMainViewMessage : MvxMessage
    {
        public GotoMainViewMessage(object sender, bool showfirstTab = false) : base(sender)
        {
            ShowfirstTab = showfirstTab;
        }

        public bool ShowfirstTab { get; set; }
    }
}
