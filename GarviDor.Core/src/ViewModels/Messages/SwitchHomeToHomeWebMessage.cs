/*
 * Messenger message carrying a callback and a title. Both are fixed at construction because their
 * setters are private, and a subscriber can invoke SendRequestAction.
 */
using System;
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class SwitchHomeToHomeWebMessage : MvxMessage
    {
        public Action SendRequestAction { get; private set; }
        public string WebTitle { get; private set; }

        public SwitchHomeToHomeWebMessage(object sender, Action sendRequestAction, string webTitle) : base(sender)
        {
            SendRequestAction = sendRequestAction;
            WebTitle = webTitle;
        }
    }
}
