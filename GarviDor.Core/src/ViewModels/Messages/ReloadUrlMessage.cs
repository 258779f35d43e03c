/*
 * Messenger message carrying a UrlRequest in a public field, set from the constructor argument.
 */
using GarviDor.Core.Models.Params;
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class ReloadUrlMessage : MvxMessage
    {
        public UrlRequest Request;
        public ReloadUrlMessage(object sender, UrlRequest request) : base(sender)
        {
            Request = request;
        }
    }
}
