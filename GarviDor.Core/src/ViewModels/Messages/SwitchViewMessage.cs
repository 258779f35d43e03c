/*
 * Messenger message carrying a UrlRequest in a public field, assigned once by the constructor.
 */
using GarviDor.Core.Models.Params;
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class SwitchViewMessage : MvxMessage
    {
        public UrlRequest Request;
        public SwitchViewMessage(object sender, UrlRequest request) : base(sender)
        {
            Request = request;
        }
    }
}
