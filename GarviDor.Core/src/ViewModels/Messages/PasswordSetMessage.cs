/*
 * Messenger message carrying a string Type given at construction; subscribers can read it or
 * reassign it.
 */
using System;
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels.Messages
{
    public class PasswordSetMessage : MvxMessage
    {
        public PasswordSetMessage(object sender, string type) : base(sender)
        {
            Type = type;
        }

        public string Type { get; set; }
    }
}
